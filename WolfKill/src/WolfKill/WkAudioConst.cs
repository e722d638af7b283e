/*
 * Holds three audio name strings, each its field name with a lowercase first letter.
 */
namespace WolfKill
{
    public class WkAudioConst
    {
        public static string Wf3d_speakTouchStart = "wf3d_speakTouchStart";
        public static string Wf3d_speakTouchEnd = "wf3d_speakTouchEnd";
        public static string Wf3d_ui_prophesy = "wf3d_ui_prophesy";
        
    }
}
