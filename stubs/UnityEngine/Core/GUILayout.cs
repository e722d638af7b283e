// Stand-in of the engine's immediate-mode GUI (GUILayout, GUIStyle): a renderer's part, so a label
// is not drawn; the style holds its settings.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;
    }

    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style) { }
    }
}
