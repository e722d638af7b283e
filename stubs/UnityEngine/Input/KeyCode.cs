// Stand-in of the engine's key codes.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        A = 97,
        B = 98,
        E = 101,
        F = 102,
        H = 104,
        I = 105,
        S = 115,
    }
}
