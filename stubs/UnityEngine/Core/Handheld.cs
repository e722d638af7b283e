// Stand-in of UnityEngine.Handheld, the phone's own features (a device, not rebuilt).
namespace UnityEngine
{
    /// <summary>The phone's own features; no vibration motor here.</summary>
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
