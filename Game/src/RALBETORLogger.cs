/*
 * Wraps Unity's logger with a fixed bold [SDK] tag and a static switch that starts off, so Log and
 * LogError write nothing until SetEnable(true) is called.
 */
using System;

public static class RALBETORLogger
{
    // SDK日志方法
    private const string Tag = "<B>[SDK]</B>";
    private static bool s_Enable = false;
    public static void SetEnable (bool enable)
    {
        // The change is logged before the field updates, so the line shows old and new values.
        // Setting the current value again logs nothing.
        if (s_Enable != enable) 
        {
            UnityEngine.Debug.unityLogger.Log(Tag, $"GameSDKLogger.SetEnable => {s_Enable} to {enable}");
            s_Enable = enable;
        }
    }
    public static void Log(object message)
    {
        if (s_Enable)
        {
            UnityEngine.Debug.unityLogger.Log(Tag, message);
        }
    }

    public static void LogError(object message)
    {
        if (s_Enable)
        {
            UnityEngine.Debug.unityLogger.LogError(Tag, message);
        }
    }

    public static void LogError(Exception ex)
    {
        // A null exception is skipped, and only ex.Message is logged, without a stack trace. The
        // two-argument overload puts content directly in front of the message with no separator.
        if (s_Enable && ex != null)
        {
            UnityEngine.Debug.unityLogger.LogError(Tag, ex.Message);
        }
    }

    public static void LogError(string content, Exception ex)
    {
        if (s_Enable && ex != null)
        {
            UnityEngine.Debug.unityLogger.LogError(Tag, content + ex.Message);
        }
    }
    
    /// <summary>
    /// 上报期间错误统一使用的方法
    /// </summary>
    public static void ReportError(string error)
    {
        if (s_Enable)
        {
        }
    }
    
    /// <summary>
    /// 上报期间错误统一使用的方法
    /// </summary>
    public static void ReportError(string format, params object[] args)
    {
        if (s_Enable)
        {
        }
    }

    public static void ReportExceptionLua(string exMessage)
    {
        if (s_Enable)
        {
        }
    }
    
    public static void ReportException(Exception ex)
    {
        if (s_Enable)
        {
        }
    }
}
