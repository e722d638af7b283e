// Stand-in of the engine's immediate-mode GUI (GUI): there is no screen to draw on and no pointer,
// so controls draw nothing and are never clicked; a toggle keeps the value it is given.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Box(Rect position, string text) { }

        public static void Label(Rect position, string text) { }

        public static void Label(Rect position, string text, GUIStyle style) { }

        public static bool Button(Rect position, string text) => false;

        public static bool Button(Rect position, string text, GUIStyle style) => false;

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => value;

        public static void DrawTexture(Rect position, Texture image) { }
    }
}
