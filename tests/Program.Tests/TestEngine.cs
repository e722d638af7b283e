using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's stand-in is one process-wide world (objects, frame clock, paths), as the engine
// is: tests that use it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine world for a test: no objects, the clock at zero, Application's paths in a new
/// temporary folder whose StreamingAssets is a copy of the start's (settings, data files and the
/// hot-update assemblies that the build put there). Collects what the program logs.
/// </summary>
public sealed class TestEngine : IDisposable
{
    public readonly string Dir;
    public readonly List<string> Log = new List<string>();

    public TestEngine()
    {
        EngineLoop.Reset();
        Dir = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        string assets = Path.Combine(Dir, "StreamingAssets");
        Directory.CreateDirectory(assets);
        string source = Path.Combine(StartScene.StartDir, "StreamingAssets");
        foreach (string f in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(assets, Path.GetRelativePath(source, f));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(f, target);
        }
        EngineLoop.DataPath = Path.Combine(Dir, "Data");
        EngineLoop.StreamingAssetsPath = assets;
        EngineLoop.PersistentDataPath = Path.Combine(Dir, "Persistent");
        EngineLoop.TemporaryCachePath = Path.Combine(Dir, "Cache");
        Directory.CreateDirectory(EngineLoop.PersistentDataPath);
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        lock (Log) Log.Add(type + ": " + condition);
    }

    /// <summary>Runs frames of the start's length until the condition holds or the count is used
    /// up; returns whether it held.</summary>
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
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
