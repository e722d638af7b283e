using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's stand-in is one process-wide world (objects, frame clock, paths), as the engine
// is: tests that use it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine world for a test: no objects, the clock at zero, an empty persistent folder.
/// Application's paths point into one temporary folder for the whole run (the program keeps paths
/// it read once in static fields, as AppConst does), whose StreamingAssets is a copy of the
/// start's (settings, data files and the hot-update assemblies that the build put there).
/// Collects what the program logs.
/// </summary>
public sealed class TestEngine : IDisposable
{
    static readonly string s_Dir = MakeDir();
    public readonly string Dir = s_Dir;
    /// <summary>What the program logged, on any thread (a snapshot when read).</summary>
    public readonly System.Collections.Concurrent.ConcurrentQueue<string> Log = new System.Collections.Concurrent.ConcurrentQueue<string>();

    static string MakeDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        string assets = Path.Combine(dir, "StreamingAssets");
        string source = Path.Combine(StartScene.StartDir, "StreamingAssets");
        foreach (string f in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(assets, Path.GetRelativePath(source, f));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(f, target);
        }
        return dir;
    }

    public TestEngine()
    {
        EngineLoop.DataPath = Path.Combine(Dir, "Data");
        EngineLoop.StreamingAssetsPath = Path.Combine(Dir, "StreamingAssets");
        EngineLoop.PersistentDataPath = Path.Combine(Dir, "Persistent");
        EngineLoop.TemporaryCachePath = Path.Combine(Dir, "Cache");
        if (Directory.Exists(EngineLoop.PersistentDataPath)) Directory.Delete(EngineLoop.PersistentDataPath, true);
        Directory.CreateDirectory(EngineLoop.PersistentDataPath);
        EngineLoop.Reset();
        ResetProgram();
        Application.logMessageReceived += OnLog;
    }

    /// <summary>What the program keeps for the whole process beside the engine, as a new process
    /// starts without it: the message listeners (a start's hall adds its modules' there), the
    /// pumps that hand HTTP replies and the hall's socket messages to the main thread, made on the
    /// first request's or connection's timer, and the replies the first holds, the parameters handed to the hot-update code, the program's log file and
    /// the engine's log listeners, and the settings: app.txt's, as the start reads them
    /// (AppConst.Init), not what an earlier test set or the program switched to (an analytics or
    /// backup host that is not this machine goes to the ApiHost a test points at its own
    /// server).</summary>
    static void ResetProgram()
    {
        AMessageProcess.m_FuncDicStr.Clear();
        AMessageProcess.m_FuncDicNet.Clear();
        AMessageProcess.m_FuncDicNetCommon.Clear();
        AMessageProcess.m_FuncDicTcp.Clear();
        ILParams.Clear();
        // Device info is asked of the native SDK once a process; a new start asks again.
        AppConst.IsDeviceInfoInited = false;
        typeof(Selrevio.HttpThread).GetField("msTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        // The replies waiting for that pump, with their callbacks into the old objects.
        var replies = (System.Collections.IList)typeof(Selrevio.HttpThread).GetField("msActLst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        lock (replies) replies.Clear();
        typeof(Selrevio.NetManager).GetField("_pump", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Selrevio.NetManager.Inst, null);
        // The log file a start's Debugger writes from its own thread, closed as the start's quit
        // closes it (a second start closed the file under the first one's writer).
        Debugger.Close();
        // The engine's log listeners too (a started game's error log writes to its own test's folder).
        typeof(Application).GetField("logMessageReceived", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        AppConst.Init();
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        Log.Enqueue(type + ": " + condition);
    }

    /// <summary>A web server on this machine (its address in host) that hands each call to answer
    /// and closes it.</summary>
    public static System.Net.HttpListener Serve(Action<System.Net.HttpListenerContext> answer, out string host)
    {
        var web = new System.Net.HttpListener();
        host = "http://127.0.0.1:" + FreePort();
        web.Prefixes.Add(host + "/");
        web.Start();
        System.Threading.Tasks.Task.Run(async () =>
        {
            while (true)
            {
                System.Net.HttpListenerContext call;
                try { call = await web.GetContextAsync(); }
                catch (Exception) { return; }
                answer(call);
                call.Response.Close();
            }
        });
        return web;
    }

    /// <summary>A port on this machine that nothing listens on now.</summary>
    public static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>Runs frames of the start's length until the condition holds or the count is used
    /// up; returns whether it held. The count is game time: a wait on work of other threads (a
    /// socket, a server's reply, a file read) is given 100000 frames, ten seconds or more, as the
    /// frames run much faster than those threads on a busy machine.</summary>
    public bool RunUntil(Func<bool> condition, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            EngineLoop.Tick(StartScene.FrameSeconds);
            if (i % 10 == 9) System.Threading.Thread.Sleep(1);
        }
        return condition();
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
    }
}
