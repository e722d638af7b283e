// Stand-in of the engine's input: no keyboard is attached, so no key is ever pressed.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => false;
    }
}
