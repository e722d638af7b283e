// Stand-in of UnityEngine.Application: the paths that the host sets (EngineLoop), the platform
// (Linux player), logging callbacks and quitting.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath => EngineLoop.DataPath;
        public static string streamingAssetsPath => EngineLoop.StreamingAssetsPath;
        public static string persistentDataPath => EngineLoop.PersistentDataPath;

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get; } = "1.0.0";
        public static string identifier => "com.program.client";
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        internal static void Emit(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        public static void Quit() => Quit(0);

        /// <summary>
        /// The exit code is ignored, and the process keeps running after EngineLoop.Quit returns,
        /// whereas the engine's Quit ends the player.
        /// </summary>
        public static void Quit(int exitCode)
        {
            EngineLoop.Quit();
        }

        /// <summary>
        /// This only logs the address; the engine opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }
}
