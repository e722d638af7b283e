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
