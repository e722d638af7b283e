using System;

/// <summary>The hall's time sums: now, in milliseconds since 1970 (the IM's time tags).</summary>
public static class Gm_Mathf
{
    public static long GetDateLong() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
}
