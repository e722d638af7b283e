// Stand-in of Odin Inspector's utilities (Sirenix.Utilities): the string helpers its callers use.
namespace Sirenix.Utilities
{
    public static class StringExtensions
    {
        /// <summary>True for null, empty, or only white space.</summary>
        public static bool IsNullOrWhitespace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }
    }
}
