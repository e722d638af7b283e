// Stand-in of the NIM SDK's utility namespace: the client settings, id generation and the chat
// time labels that the hall shows.
using System;

namespace NimUtility
{
    public enum SdkLogLevel { Fatal = 1, Error = 2, Warn = 3, App = 5, Pro = 6 }

    public class SdkCommonSetting
    {
        public int MaxLoginRetry { get; set; }
        public bool PredownloadAttachmentThumbnail { get; set; }
        public int PreloadImageQuality { get; set; }
        public string PreloadImageResize { get; set; }
        public bool SyncSessionAck { get; set; }
        public int CustomTimeout { get; set; }
        public SdkLogLevel LogLevel { get; set; }
    }

    public class NimConfig
    {
        public string AppKey { get; set; }
        public SdkCommonSetting CommonSetting { get; set; }
    }

    public static class Utilities
    {
        public static string GenerateGuid() => Guid.NewGuid().ToString("N");
    }

    /// <summary>Millisecond Unix times to the chat's local-time labels (today, yesterday, weekday,
    /// date).</summary>
    public static class DateTimeConvert
    {
        private static readonly DateTime StartedDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime FromTimetag(long timetag, bool toLocalTime = true)
        {
            DateTime dateTime = new DateTime(StartedDateTime.Ticks + timetag * 10000, DateTimeKind.Utc);
            return toLocalTime ? dateTime.ToLocalTime() : dateTime;
        }

        public static long ToTimetag(DateTime dateTime)
        {
            return (dateTime.ToUniversalTime().Ticks - StartedDateTime.Ticks) / 10000;
        }

        public static string ToSelrevioMsgTimeStrFromMsTimestamp(long ms, bool haveHourMin, bool isPrivateChat = false)
        {
            DateTime dt = FromTimetag(ms, true);
            string hm = isPrivateChat || haveHourMin ? " HH:mm" : "";
            switch (Age(dt))
            {
                case 0: return isPrivateChat ? dt.ToString("HH:mm") : haveHourMin ? dt.ToString("今天 HH:mm") : "今天";
                case 1: return dt.ToString("昨天" + hm);
                case 2: return dt.ToString(isPrivateChat || haveHourMin ? "dddd HH:mm" : "dddd");
                case 3: return dt.ToString("MM月dd日" + hm);
                default: return dt.ToString("yyyy年MM月dd日" + hm);
            }
        }

        public static string ToSelrevioMsgTimeStrFromSecTimestamp(int sec, bool haveHourMin)
        {
            return ToSelrevioMsgTimeStrFromMsTimestamp(sec * 1000L, haveHourMin);
        }

        /// <summary>A server's "yyyy-MM-dd HH:mm:ss" time, labelled the same way; the text itself when it doesn't parse.</summary>
        public static string ToSelrevioMsgTimeStrFromStandardTimeStr(string time, bool haveHourMin)
        {
            if (!DateTime.TryParse(time, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime dt)) return time ?? "";
            return ToSelrevioMsgTimeStrFromMsTimestamp(ToTimetag(dt), haveHourMin);
        }

        public static string ToSelrevioMsgTimeStrFromMsTimestampByMsgList(long ms)
        {
            DateTime dt = FromTimetag(ms, true);
            switch (Age(dt))
            {
                case 0: return dt.ToString("HH:mm");
                case 1: return "昨天";
                case 2: return dt.ToString("dddd");
                case 3: return dt.ToString("MM月dd日");
                default: return dt.ToString("yyyy年MM月dd日");
            }
        }

        /// <summary>0 today, 1 yesterday, 2 within the week, 3 this year, 4 an earlier year.</summary>
        private static int Age(DateTime dt)
        {
            DateTime now = DateTime.Now;
            if (now.Year != dt.Year) return 4;
            double days = (now - dt).TotalDays;
            if (now.Date == dt.Date) return 0;
            if (now.Date.AddDays(-1) == dt.Date) return 1;
            return days < 7 ? 2 : 3;
        }
    }
}
