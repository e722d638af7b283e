/*
 * Chat message wording constants; ItemNumFormatter turns a count of 3 into x3 through
 * string.Format.
 */
namespace Selrevio.Const
{
    public static class CHAT_MSG_STR
    {
        public const string Open = "打开";
        public const string Award = "打赏";
        public const string Give = "赠送";
        public const string Gain = "获得";
        public const string ItemNumFormatter = "x{0}";
    }
}
