using System;

/// <summary>
/// Times of the member and activity lists: a timestamp in milliseconds read as a date (as
/// WKDateTimeConvert reads a timetag), how long ago a date was, and how long until one is.
/// </summary>
public static class TimeUtil
{
    public static DateTime FromTimetag(long timetag, bool toLocalTime)
    {
        return WKDateTimeConvert.FromTimetag(timetag, toLocalTime);
    }

    public static DateTime FromTimeTagByMilliSecond(long milliseconds, bool toLocalTime)
    {
        return WKDateTimeConvert.FromTimetag(milliseconds, toLocalTime);
    }

    /// <summary>The time left until the date; none once it has passed.</summary>
    public static TimeSpan FormatTimeFuture(DateTime time)
    {
        TimeSpan left = time - Now(time);
        return left > TimeSpan.Zero ? left : TimeSpan.Zero;
    }

    /// <summary>How long ago the date was, in the largest whole unit: 刚刚, 5分钟前, 3小时前, 2天前.</summary>
    public static string FormatTimeAgo(DateTime time)
    {
        TimeSpan ago = Now(time) - time;
        if (ago.TotalMinutes < 1) return "刚刚";
        if (ago.TotalHours < 1) return $"{(int)ago.TotalMinutes}分钟前";
        if (ago.TotalDays < 1) return $"{(int)ago.TotalHours}小时前";
        return $"{(int)ago.TotalDays}天前";
    }

    private static DateTime Now(DateTime time)
    {
        return time.Kind == DateTimeKind.Local ? DateTime.Now : DateTime.UtcNow;
    }
}
