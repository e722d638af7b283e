// Stand-in of the NIM SDK's time helper: message times are Unix milliseconds.
using System;

namespace NIM
{
    public static class Helper
    {
        public static long toTicks(DateTime time) => new DateTimeOffset(time).ToUnixTimeMilliseconds();
    }
}
