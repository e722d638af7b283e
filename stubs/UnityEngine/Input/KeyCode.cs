// Stand-in of the engine's key codes.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
    }
}
