/*
 * Holds shared constants: HostPos and fixed chat text pieces. string.Format(ItemNumFormatter, 3)
 * yields x3.
 */
namespace Selrevio.Const
{
    public static class Config
    {
        public const int HostPos = 2; // 群主位置
    }

    public static class CHAT_MSG_STR
    {
        public const string Open = "打开";
        public const string Award = "打赏";
        public const string Give = "赠送";
        public const string Gain = "获得";
        public const string ItemNumFormatter = "x{0}";
    }
}
