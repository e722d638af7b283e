/*
 * Converts between Unix-epoch timestamps (milliseconds or seconds) and DateTime values, and turns
 * message times into relative Chinese labels. Every timestamp path goes through FromTimetag, which
 * adds the elapsed ticks to a UTC 1970 epoch and can convert the result to local time. The string
 * entry points check the text against a regex, parse it with Convert.ToDateTime and pass it to a
 * formatter. Each formatter compares the value with local DateTime.Now to pick today, yesterday,
 * weekday, month-day or full-date output. The epoch helpers at the end work in whole UTC seconds.
 */
using System;
using System.Text.RegularExpressions;

public class WKDateTimeConvert
{
    /// <summary>
    /// Unix epoch in UTC; the timetag conversions below add or subtract ticks from it.
    /// </summary>
    private static readonly DateTime StartedDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static DateTime FromTimetag(long timetag, bool toLocalTime = true)
    {
        // One millisecond is 10,000 ticks, so a timetag of 1000 adds 10,000,000 ticks, one second.
        // The new DateTime has Unspecified kind, which ToLocalTime treats as UTC.
        DateTime dateTime = new DateTime(StartedDateTime.Ticks + timetag * 10000);
        return toLocalTime ? dateTime.ToLocalTime() : dateTime;
    }

    public static DateTime FromTimetagSec(int timetag, bool toLocalTime = true)
    {
        // The multiplication uses long because a current seconds value times 1000 is far beyond
        // int range.
        return FromTimetag(timetag * 1000L, toLocalTime);
    }


    public static string FromTimetagSec(int timetag, bool toLocalTime, string formatter)
    {
        return FromTimetag(timetag * 1000L, toLocalTime, formatter);
    }


    public static string FromTimetag(long timetag, bool toLocalTime, string formatter)
    {
        DateTime dateTime = new DateTime(StartedDateTime.Ticks + timetag * 10000);
        DateTime tempTime = toLocalTime ? dateTime.ToLocalTime() : dateTime;
        return tempTime.ToString(formatter);
    }

    public static long ToTimetag(DateTime dateTime)
    {
        // Any Unspecified or Local value is shifted to UTC before subtracting the epoch, and
        // integer division drops sub-millisecond ticks.
        return (dateTime.ToUniversalTime().Ticks - StartedDateTime.Ticks) / 10000;
    }

    // 将startTime > endTime日期的相差天数
    public static double DiffDays(DateTime startTime, DateTime endTime)
    {
        // Compares raw Ticks without regard to Kind, so both values should be in the same zone. A
        // start of 10:00 and an end at 16:00 the next day gives 1.25.
        TimeSpan ts = new TimeSpan(endTime.Ticks - startTime.Ticks);
        return ts.TotalDays;
    }

    public static double DiffDays(DateTime startTime)
    {
        TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - startTime.Ticks);
        return ts.TotalDays;
    }

    public static bool IsThisYear(DateTime startTime)
    {
        var current = DateTime.Now;
        // Comparing the "yyyy" strings is the same as comparing the Year values.
        return (current.ToString("yyyy") == startTime.ToString("yyyy"));
    }

    private static DateTime ToDataTime(string timeStr)
    {
        return System.Convert.ToDateTime(timeStr);
    }

    public static long ToTimetagFromStandardTimeStr(string timeStr)
    {
        // Accepts "yyyy-MM-dd HH:mm" with optional ":ss". The regex checks only the shape, so
        // out-of-range parts still reach Convert.ToDateTime, which throws on them.
        string timeStrFormat = @"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}(:\d{2})?$";
        var isValid = Regex.IsMatch(timeStr, timeStrFormat);
        if (!isValid)
        {
            return 0;
        }

        DateTime dt = ToDataTime(timeStr);
        return ToTimetag(dt);
    } 
    
    public static string ToSelrevioMsgTimeStrFromStandardTimeStr(string timeStr, bool haveHourMin)
    {
        string timeStrFormat = @"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}(:\d{2})?$";
        var isValid = Regex.IsMatch(timeStr, timeStrFormat);
        if (!isValid)
        {
            // Text that does not match is shown as it is rather than converted.
            return timeStr;
        }
        DateTime dt = ToDataTime(timeStr);
        return ToSelrevioMsgTimeStrFromDateTime(dt, haveHourMin);
    }


    //私聊的visitedChat
    private static string ToSelrevioMsgTimeStrFromDateTime(DateTime dt, bool haveHourMin, bool isPrivateChat = false)
    {
        DateTime now = DateTime.Now;
        bool isThisYear = IsThisYear(dt);
        // diffDay is the difference in day-of-month, not in calendar days. diffDays is the real
        // elapsed time and guards it: the same day-of-month a month earlier gives diffDay 0 but
        // diffDays near 30, so that case skips the today branch.
        int diffDay = now.Day - dt.Day;

        double diffDays = DiffDays(dt, now);
        {
            if (isThisYear)
            {
                // 今天
                if (diffDay == 0 && diffDays < 2)
                {
                    // Private-chat mode ignores haveHourMin and always includes the time. For
                    // today it shows the bare time with no "今天" label.
                    if (isPrivateChat)
                    {
                        return dt.ToString("HH:mm");
                    }

                    return haveHourMin ? dt.ToString("今天 HH:mm") : "今天";
                }
                else if(diffDay == 1 && diffDays < 2)
                {
                    if (isPrivateChat)
                    {
                        return dt.ToString("昨天 HH:mm");
                    }
                    return haveHourMin ? dt.ToString("昨天 HH:mm") : "昨天";
                }
                // 一周内
                else if(diffDay < 7 && diffDays < 9)
                {
                    if (isPrivateChat)
                    {
                        return dt.ToString("ddddd HH:mm");
                    }
                    return dt.ToString(haveHourMin ? "ddddd HH:mm" : "dddd");
                }
                else
                {
                    if (isPrivateChat)
                    {
                        return dt.ToString("MM月dd日 HH:mm");
                    }
                    return dt.ToString(haveHourMin ? "MM月dd日 HH:mm" : "MM月dd日");
                }
            }
            else
            {
                // A date in another year always shows the year, with hour and minute as the flags
                // decide.
                if (isPrivateChat)
                {
                    return dt.ToString("yyyy年MM月dd日 HH:mm");
                }
                return dt.ToString(haveHourMin ? "yyyy年MM月dd日 HH:mm" : "yyyy年MM月dd日");
            }
        }

    }


    //私聊的sessionList
    
    public static string ToSelrevioMsgTimeStrFromMsTimestamp(long ms, bool haveHourMin,bool isPrivateChat = false)
    {
        // The timestamp is turned into local time first because the formatter compares it with
        // local DateTime.Now.
        return ToSelrevioMsgTimeStrFromDateTime(FromTimetag(ms, true), haveHourMin,isPrivateChat);
    }
    
    // 传入的参数单位是秒
    public static string ToSelrevioMsgTimeStrFromSecTimestamp(int sec, bool haveHourMin)
    {
        // isPrivateChat is left at false here, so only haveHourMin shapes the output.
        return ToSelrevioMsgTimeStrFromMsTimestamp(sec * 1000L, haveHourMin);
    }

    /// <summary>
    /// The message-list variant shows only the time for today and no time at all for older dates.
    /// It uses a tighter today guard of under one elapsed day.
    /// </summary>
    public static string ToSelrevioMsgTimeStrFromMsTimestampByMsgList(long ms)
    {
        DateTime dt = FromTimetag(ms, true);
        DateTime now = DateTime.Now;
        bool isThisYear = IsThisYear(dt);
        int diffDay = now.Day - dt.Day;

        double diffDays = DiffDays(dt, now);
        {
            if (isThisYear)
            {
                // 今天
                if (diffDay == 0 && diffDays < 1)
                {
                    return dt.ToString("HH:mm");
                }
                else if (diffDay == 1 && diffDays < 2)
                {
                    return "昨天";
                }
                // 一周内
                else if (diffDay < 7 && diffDays < 9)
                {
                    return dt.ToString("dddd");
                }
                else
                {
                    return dt.ToString("MM月dd日");
                }
            }
            else
            {
                return dt.ToString("yyyy年MM月dd日");
            }
        }
    }

    public static string ToSelrevioMsgTimeStrFromStandardTimeStrByMsgList(string timeStr)
    {
        string timeStrFormat = @"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}(:\d{2})?$";
        var isValid = Regex.IsMatch(timeStr, timeStrFormat);
        if (!isValid)
        {
            return timeStr;
        }

        DateTime dt = ToDataTime(timeStr);
        // The parsed value is formatted by the DateTime version of the message-list rules.
        return ToSelrevioMsgTimeStrFromMsTimestampByMsgListDate(dt);
    }
    
    public static string ToSelrevioMsgTimeStrFromStandardTimeStrByMsgListSys(string timeStr)
    {
        // Expects slashes, with a one- or two-digit month and day. Anything else fails the
        // match, and the string is returned unchanged.
        string timeStrFormat = @"^\d{4}/\d{1,2}/\d{1,2} \d{2}:\d{2}(:\d{2})?$";
        var isValid = Regex.IsMatch(timeStr, timeStrFormat);
        if (!isValid)
        {
            return timeStr;
        }

        // Convert.ToDateTime parses with the current culture, so the slash form must be readable
        // there.
        DateTime dt = ToDataTime(timeStr);
        return ToSelrevioMsgTimeStrFromMsTimestampByMsgListDate(dt);
    }

    /// <summary>
    /// Uses the same branch rules as ToSelrevioMsgTimeStrFromMsTimestampByMsgList but takes a
    /// DateTime that is already parsed. The DateTime is compared as given with local now.
    /// </summary>
    public static string ToSelrevioMsgTimeStrFromMsTimestampByMsgListDate(DateTime dt)
    {
        DateTime now = DateTime.Now;
        bool isThisYear = IsThisYear(dt);
        int diffDay = now.Day - dt.Day;

        double diffDays = DiffDays(dt, now);
        {
            if (isThisYear)
            {
                // 今天
                if (diffDay == 0 && diffDays < 1)
                {
                    return dt.ToString("HH:mm");
                }
                else if (diffDay == 1 && diffDays < 2)
                {
                    return "昨天";
                }
                // 一周内
                else if (diffDay < 7 && diffDays < 9)
                {
                    return dt.ToString("dddd");
                }
                else
                {
                    return dt.ToString("MM月dd日");
                }
            }
            else
            {
                return dt.ToString("yyyy年MM月dd日");
            }
        }
    }

    /// <summary>
    /// 时间戳Timestamp转换成日期
    /// </summary>
    /// <param name="sec">时间戳（秒）</param>
    /// <returns></returns>
    public static string TimeStampToDateTime(long sec)
    {
        long timestamp = sec;
        // The epoch is shifted into the local zone before the seconds are added, so the result
        // reads as local time. ToString uses the current culture's default format.
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
        return dateTimeStart.AddSeconds(timestamp).ToString();
    }

    /// <summary>
    /// 获得当前时间总秒数
    /// </summary>
    /// <returns></returns>
    public static long GetCurrentTimeSeconds()
    {
        var startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);  //获取1970年1月1日时间
        // The cast truncates fractional seconds.
        return (long)(DateTime.UtcNow - startTime).TotalSeconds;
    }

    //当前时间的下一天0点时间戳
    public static int GetMidNightTimestamp()
    {
        // Date of UtcNow, so the next midnight is UTC midnight, not local midnight.
        DateTime now = DateTime.UtcNow.Date;
        DateTime nextDay = now.AddDays(1);;

        DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        TimeSpan diffs = nextDay - baseTime;

        // Whole seconds from the epoch to that midnight, cast to int.
        int seconds = (int)(diffs.TotalMilliseconds / 1000);

        return seconds;
    }

    public static bool GetIsNewDay( string key )
    {
        // The result is true only when the current Unix second count is strictly greater than the
        // stored int. An equal value counts as not a new day.
        int lastTime = PlayerPDHelper.GetIntTime( key );
        if ( GetCurrentTimeSeconds() > lastTime )
        {
            return true;
        }

        return false;
    }

}
