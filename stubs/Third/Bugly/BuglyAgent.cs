// Stand-in of the Bugly crash-reporting agent. Bugly's service is not rebuilt: the agent keeps its
// settings, and what it would report (its own log lines and, once its exception handler is on,
// unhandled exceptions) goes to the engine's log on this machine instead.
using System;
using UnityEngine;

public enum LogSeverity
{
    Log,
    LogDebug,
    LogInfo,
    LogWarning,
    LogAssert,
    LogError,
    LogException,
}

public static class BuglyAgent
{
    public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

    static bool s_DebugMode;
    static bool s_Initialized;
    static bool s_HandlerOn;

    public static string AppId { get; private set; }
    public static string Channel { get; private set; }
    public static string Version { get; private set; }
    public static string UserId { get; private set; }
    public static LogSeverity AutoReportLevel { get; private set; } = LogSeverity.LogError;
    public static bool AutoQuitApplication { get; private set; }

    public static void ConfigDebugMode(bool enable) => s_DebugMode = enable;

    public static void ConfigDefault(string channel, string version, string user, long delay)
    {
        Channel = channel;
        Version = version;
        UserId = user;
    }

    public static void ConfigAutoReportLogLevel(LogSeverity level) => AutoReportLevel = level;

    public static void ConfigAutoQuitApplication(bool autoQuit) => AutoQuitApplication = autoQuit;

    public static void RegisterLogCallback(LogCallbackDelegate handler)
    {
    }

    public static void InitWithAppId(string appId)
    {
        AppId = appId;
        s_Initialized = true;
    }

    /// <summary>Unhandled exceptions are logged from then on.</summary>
    public static void EnableExceptionHandler()
    {
        if (s_HandlerOn) return;
        s_HandlerOn = true;
        AppDomain.CurrentDomain.UnhandledException += (sender, e) => Debug.LogError("[Bugly] " + e.ExceptionObject);
    }

    public static void SetUserId(string userId) => UserId = userId;

    public static void PrintLog(LogSeverity level, string format, params object[] args)
    {
        if (!s_Initialized || !s_DebugMode) return;
        string text = "[Bugly] " + (args == null || args.Length == 0 ? format : string.Format(format, args));
        if (level >= LogSeverity.LogError) Debug.LogError(text);
        else if (level == LogSeverity.LogWarning) Debug.LogWarning(text);
        else Debug.Log(text);
    }
}
