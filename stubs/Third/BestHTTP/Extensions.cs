// Stand-in of Best HTTP's string extensions (BestHTTP.Extensions): the number parse its callers use.
namespace BestHTTP.Extensions
{
    public static class Extensions
    {
        /// <summary>The string as an int, or defaultValue when it is not one.</summary>
        public static int ToInt32(this string str, int defaultValue = 0)
        {
            return int.TryParse(str, out int result) ? result : defaultValue;
        }
    }
}
