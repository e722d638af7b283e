// Stand-in of UnityEngine.Debug: writes to the console (errors to standard error) and raises
// Application.logMessageReceived, as the engine's log does.
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; }
        void Log(string tag, object message);
        void LogError(string tag, object message);
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; } = true;
        public void Log(string tag, object message) { if (logEnabled) Debug.Write(LogType.Log, tag + ": " + message); }
        public void LogError(string tag, object message) { if (logEnabled) Debug.Write(LogType.Error, tag + ": " + message); }
    }

    public static class Debug
    {
        static readonly object s_Lock = new object();
        public static ILogger unityLogger { get; } = new Logger();

        internal static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (!unityLogger.logEnabled) return;
            lock (s_Lock)
            {
                var w = type == LogType.Log || type == LogType.Warning ? Console.Out : Console.Error;
                w.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);
                w.Flush();
            }
            // Listeners always get an empty stack trace here, where the engine passes the call
            // stack.
            Application.Emit(text, "", type);
        }

        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        /// <summary>
        /// The context object is ignored; the engine links the message to it.
        /// </summary>
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
        public static void LogAssertion(object message) => Write(LogType.Assert, message);
    }
}
