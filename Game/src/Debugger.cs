/*
 * Wraps Unity's Debug logging behind a per-channel switch table, a level filter and a prefix of
 * time and frame number, and optionally mirrors every Unity log message to disk. Create turns
 * logging on and subscribes to Application.logMessageReceived. From then on each message Unity
 * logs, including the ones this class emits, is queued for a background thread that appends it to
 * 5 MB rolling files in a new timestamped folder, while older folders are pruned. Close reverses
 * this and waits for the queue to drain. Threads that must not call Unity directly park text with
 * PushLogErr, and the main thread later emits it through OnMainLogErr.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Security;
using System.Collections.Concurrent;


public static class Debugger
{
    /// <summary>
    /// Stays false until Create is called with openLog true, and Close sets it false again. While
    /// it is false, CheckLogChannel rejects every channel, so all public Log, LogWarning and
    /// LogError calls return at once.
    /// </summary>
    public static bool UseLog { get; private set; }

    /// <summary>
    /// These are compile-time channel switches. Only Default is on, so Log("x", LogChannel.Network)
    /// is dropped even when UseLog is true. Unknown channels fall back to DefaultLog.
    /// </summary>
    private const bool DefaultLog           = true;     // 默认
    private const bool NetworkLog           = false;    // 网络
    private const bool ResourceDownLoadLog  = false;    // 资源下载
    private const bool GameUILog            = false;    // 游戏包UI
    private const bool RoomLog              = false;    // 游戏房间

    private static GameObject _gameConsoleGo = null;
    
    public static bool LogGUIEnable
    {
        get { return _gameConsoleGo != null; }
    }

    public static void LoadIngameDebugConsole()
    {
        // Any console from an earlier call is destroyed first, so at most one exists. If the
        // prefab is missing from Resources, _gameConsoleGo stays null and LogGUIEnable reports
        // false.
        DestroyIngameDebugConsole();
        var prefab = Resources.Load<GameObject>("IngameDebugConsole");
        if (prefab != null)
        {
            _gameConsoleGo = UnityEngine.Object.Instantiate(prefab).gameObject;
        }
    }

    public static void DestroyIngameDebugConsole()
    {
        // Unity's bool conversion is false for both null and destroyed objects.
        if (!_gameConsoleGo)
            return;
        UnityEngine.Object.DestroyImmediate(_gameConsoleGo);
        _gameConsoleGo = null;
    }
    

    #region 对外方法

    public static void OnMainLogErr()
    {
        // Uses the same lock as PushLogErr, so entries added from other threads during the drain
        // wait until the list is cleared. Each entry goes through LogError on the Default channel
        // and is still subject to UseLog and the level filter.
        lock (Lock)
        {
            if (MThreadLogLst.Count > 0)
            {
                foreach (var e in MThreadLogLst)
                    Debugger.LogError(e);
                MThreadLogLst.Clear();
            }
        }
    }

    private static string GetLogFormat(string str)
    {
        var frameCount = 0;
        try
        {
            // Unity's Time API throws when it is called off the main thread. In that case the
            // frame prints as -1. Otherwise the modulo keeps it within 0 to 998, so frame 2500
            // prints as 502.
            frameCount = Time.frameCount % 999;
        }
        catch (Exception)
        {
            frameCount = -1;
        }

        var dt = DateTime.Now;
        // The result is hour:minute:second.millisecond-frame: message. Milliseconds are unpadded,
        // so 7 ms prints as ".7". The one builder is shared by the threads that log (HTTP, sockets).
        lock (Sb)
        {
            Sb.Clear();
            Sb.Append(ConstStringTable.GetTimeIntern(dt.Hour)).Append(":")
                .Append(ConstStringTable.GetTimeIntern(dt.Minute)).Append(":")
                .Append(ConstStringTable.GetTimeIntern(dt.Second)).Append(".")
                .Append(dt.Millisecond).Append("-")
                .Append(frameCount).Append(": ").Append(str);
            return Sb.ToString();
        }
    }

    private static readonly object Lock = new object();
    private static readonly List<string> MThreadLogLst = new List<string>();
    /// <summary>
    /// Keyed by exact message text and never emptied here, so LogErrorOnce emits each distinct text
    /// at most once.
    /// </summary>
    private static readonly Dictionary<string, int> MSOnceLogDic = new Dictionary<string, int>();

    private static void LoggerInternal(string msg, LogType type, Exception ex = null,
        LogChannel channel = LogChannel.Default)
    {
        // The level filter runs before formatting. With LogLevel.Error, Log and Warning calls
        // return here, while Error, Assert and Exception pass.
        if (!_IsLogNeedOutPut(type))
            return;
        msg = GetLogFormat(msg);

        try
        {
            // Each Unity Debug call below also raises logMessageReceived. Once Create has run,
            // OnLogCallBack therefore queues the formatted text for the log file as well.
            switch (type)
            {
                case LogType.Error:
                    UnityEngine.Debug.LogError(msg);
                    break;
                case LogType.Assert:
                    UnityEngine.Debug.LogAssertion(msg);
                    break;
                case LogType.Warning:
                    UnityEngine.Debug.LogWarning(msg);
                    break;
                case LogType.Log:
                    UnityEngine.Debug.Log(msg);
                    break;
                case LogType.Exception:
                    // Only the exception object is logged and the formatted msg is discarded,
                    // which is why LogException passes an empty string.
                    UnityEngine.Debug.LogException(ex);
                    break;
                default:
                    // This throw, like any failure inside Unity's log calls, is caught and dropped
                    // below, so a logging call never throws to its caller.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
        catch (Exception e)
        {
        }
    }

    private static readonly StringBuilder Sb = new StringBuilder(256);

    public static void PushLogErr(string str)
    {
        lock (Lock)
        {
            // Only stores the text. Nothing reaches Unity until the main thread calls
            // OnMainLogErr.
            MThreadLogLst.Add(str);
        }
    }

    #region LogChannel
    private static bool CheckLogChannel(LogChannel channel) {
        if(UseLog) {
        return channel switch
            {
                LogChannel.Default => DefaultLog,
                LogChannel.Network => NetworkLog,
                LogChannel.ResourceDownLoad => ResourceDownLoadLog,
                LogChannel.GameUI => GameUILog,
                LogChannel.Room => RoomLog,
                _ => DefaultLog
            };
        }
        return false;
    }
    #endregion

    public static void Log(string str)
    {
        if(!CheckLogChannel(LogChannel.Default)) return;
        LoggerInternal(str, LogType.Log);
    }

    public static void Log(string str, LogChannel channel)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(str, LogType.Log );
    }

    public static void Log(string str, object arg0, LogChannel channel = LogChannel.Default)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(string.Format(str, arg0), LogType.Log );
    }

    public static void Log(string str,  LogChannel channel=LogChannel.Default,params object[] param)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(string.Format(str, param), LogType.Log);
    }
    
    public static void Log(object message, LogChannel channel = LogChannel.Default) {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(message.ToString(), LogType.Log);
    }

    public static void LogWarning(string str, LogChannel channel = LogChannel.Default)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(str, LogType.Warning);
    }

    public static void LogWarning(string str, object arg0, LogChannel channel = LogChannel.Default)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(string.Format(str, arg0), LogType.Warning);
    }

    public static void LogWarning(string str, LogChannel channel=LogChannel.Default,params object[] param)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(string.Format(str, param), LogType.Warning);
    }
    
    public static void LogWarning(object message, LogChannel channel = LogChannel.Default) {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(message.ToString(), LogType.Warning);
    }
    
    public static void LogError(string str)
    {
        if(!CheckLogChannel(LogChannel.Default)) return;
        LoggerInternal(str, LogType.Error);
    }
    
    /// <summary>
    /// 只需要工具埋点，不做任何OnLog操作
    /// </summary>
    public static void LogError(string str, LogChannel channel)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(str, LogType.Error);
    }

    public static void LogError(string str, object arg0, LogChannel channel=LogChannel.Default)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(string.Format(str, arg0), LogType.Error);
    }

    public static void LogErrorOnce(string str, LogChannel channel = LogChannel.Default) {
        if(!CheckLogChannel(channel)) return;
        // TryAdd returns false when the text is already present. The channel check comes first, so
        // a message dropped because its channel is off is not recorded and can still log later.
        if(!MSOnceLogDic.TryAdd(str, 1)) return;
        LoggerInternal(str, LogType.Error);
    }

    public static void LogError(string str, LogChannel channel=LogChannel.Default,params object[] param)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(string.Format(str, param), LogType.Error);
    }
    
    public static void LogError(object message, LogChannel channel = LogChannel.Default) {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal(message.ToString(), LogType.Error);
    }

    public static void LogException(Exception e, LogChannel channel=LogChannel.Default)
    {
        if(!CheckLogChannel(channel)) return;
        LoggerInternal("", LogType.Exception, e);
    }
    #endregion

    #region LOG配置

    public static void Create(string path, bool openLog = true, LogLevel logLevel = LogLevel.Log)
    {
        UseLog = openLog;
        if (!openLog) return;
        // With openLog false the method returns above without subscribing, starting a thread or
        // opening a file.
        _IsRecording = true;
        _LogLevel = logLevel;
        _LogPath = path;

        _DeleteOldDirectory(path);
        Application.logMessageReceived += OnLogCallBack;

        _LogThread = new Thread(_ProcessLog);
        // A background thread does not keep the process alive if Close is never called.
        _LogThread.IsBackground = true;
        _LogThread.Start();
        var time = DateTime.Now;
        // The folder is the flag followed by year, month and day run together without padding,
        // then hour, minute and second as two digits each. A second Create within the same second
        // reuses the name, and the delete on the next line empties that folder first.
        var dir = string.Format("{0}-{1}{2}{3}_{4:D2}-{5:D2}-{6:D2}", DIRECTORY_FLAG,
            time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        _LogPath = Path.Combine(_LogPath, dir);
        FileUtil.DeleteDirectoryAndContents(_LogPath);
        Directory.CreateDirectory(_LogPath);
        _CreateNewLogFile();
    }

    private static void _DeleteOldDirectory(String path)
    {
        if (!Directory.Exists(path)) return;
        DirectoryInfo directoryInfo = new DirectoryInfo(path);
        if (directoryInfo == null) return;
        DirectoryInfo[] diArr = directoryInfo.GetDirectories();
        // Only subfolders whose names contain the flag count, so other folders under path are left
        // alone.
        diArr = diArr.Where(dir => dir.Name.Contains(DIRECTORY_FLAG)).ToArray();
        if (diArr.Length < MAX_LOG_COUNT) return;

        diArr = diArr.OrderBy(d => d.CreationTime).ToArray();
        // With N matching folders and N at least 10, the oldest N-9 by creation time are deleted,
        // leaving room for the new one. For example, 12 existing folders lose 3, giving 9 plus the
        // new one, which makes 10.
        for (var i = 0; i < diArr.Length - MAX_LOG_COUNT + 1; i++)
        {
            var dir = diArr[i];
            FileUtil.DeleteDirectoryAndContents(dir.FullName);
        }
    }

    private static string _GenerateLogFilePath()
    {
        // The post-increment numbers the files 0, 1, 2 and so on in the order they are opened. The
        // counter is static, so a later Create continues from where it stopped.
        return string.Format("{0}/selrevio_log_{1}.txt", _LogPath, _FileID++);
    }
    #endregion

    #region 对内方法

    /// <summary>
    /// Filled by OnLogCallBack and emptied only by the log thread running _ProcessLog.
    /// </summary>
    private static ConcurrentQueue<string> _LogQueue = new ConcurrentQueue<string>();
    //logThread线程，读取队列中的消息，然后写入文件
    private static void _ProcessLog()
    {
        //_IsRecording为false，而且消息队列为空的时候跳出循环，否则一直保持writelog
        while (_IsRecording || !_LogQueue.IsEmpty)
        {
            string stackInfoFull;
            // An empty queue is polled every 10 ms instead of being waited on.
            if (_LogQueue.TryDequeue(out stackInfoFull))
            {
                _WriteGame(stackInfoFull);
            }
            else
            {
                Thread.Sleep(10);
            }
        }
    }

    private static int _FileID = 0;

    //是否应该记录当前类型
    private static bool _IsLogNeedOutPut(LogType type)
    {
        bool b = false;

        switch (_LogLevel)
        {
            case LogLevel.Log:
                b = true;
                break;
            case LogLevel.Warning:
                b = type == LogType.Warning || type == LogType.Error || type == LogType.Assert ||
                    type == LogType.Exception;
                break;
            case LogLevel.Error:
                b = type == LogType.Error || type == LogType.Assert || type == LogType.Exception;
                break;
        }

        return b;
    } 
    
    //Log消息回调
    private static void OnLogCallBack(string condition, string stackTrace, LogType type)
    {
        string t = "";
        switch (type)
        {
            case LogType.Exception:
            case LogType.Error:
                // Errors and exceptions carry a stack trace, using the current thread's trace when
                // Unity supplies none. Other types keep only the message, and every entry ends
                // with a newline.
                t = string.IsNullOrEmpty(stackTrace)
                    ? string.Format("{0}：{1}\n{2}", type, condition, Environment.StackTrace)
                    : string.Format("{0}：{1}\n{2}", type, condition, stackTrace);
                break;
            default:
                t = condition;
                break;
        }
        t += "\n";
        _LogQueue.Enqueue(t);
    }

    public static void Close()
    {
        UseLog = false;
        Application.logMessageReceived -= OnLogCallBack;
        _IsRecording = false;
        // Join can return only because _IsRecording was cleared first. The thread then exits after
        // writing whatever is still queued.
        _LogThread?.Join();
        // The stream is closed only after the writer thread has finished, so no write can hit a
        // closed stream.
        _fileStreamGame?.Close();
        _fileStreamGame = null;
    }

    private static void _WriteGame(string msg)
    {
        try
        {
            if (_fileStreamGame != null)
            {
                byte[] buffer = StringUtil.StringToByte(msg);
                _fileStreamGame.Write(buffer, 0, buffer.Length);
                _fileStreamGame.Flush();

                _CurFileSize += buffer.Length;

                // The size check follows the write, so a file can end slightly above the limit by
                // up to one message before the next file is opened.
                if (_CurFileSize >= MaxLogSize)
                {
                    _CreateNewLogFile();
                }
            }
        }
        catch (Exception e)
        {
        }
    }

    private static void _CreateNewLogFile()
    {
        string newPath = _GenerateLogFilePath();
        _fileStreamGame?.Close();
        _fileStreamGame = new FileStream(newPath, FileMode.OpenOrCreate);
        _CurFileSize = 0;
    }

    #endregion

    private static LogLevel _LogLevel;
    private static bool _IsRecording;
    private static Thread _LogThread;

    private static FileStream _fileStreamGame = null;
    private static string _LogPath;
    /// <summary>
    /// 5 * 1024 * 1024 = 5,242,880 bytes per file.
    /// </summary>
    private const long MaxLogSize = 5 * 1024 * 1024;
    private static long _CurFileSize = 0;
    private const int MAX_LOG_COUNT = 10;
    private const string DIRECTORY_FLAG = "Selrevio";

    #region addition lua log
    public static void LogExceptionLua(string message) {

    }
    #endregion
}
