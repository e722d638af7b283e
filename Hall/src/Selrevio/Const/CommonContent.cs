/*
 * Holds shared UI strings as public static fields: a network-error tip, the icon name shown with
 * it, and the default head icon name.
 */
namespace Selrevio.Const
{
    public static class CommonContent
    {
        public static string Tip_NetworkError = "网络开小差啦~";
        public static string Icon_NetworkError = "loading_fail";
        public static string Icon_DefaultHead = "DefaultHead";
    }
}
