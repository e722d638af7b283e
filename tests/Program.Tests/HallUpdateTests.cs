using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The update with hot update on and the quick start: the start's UpdateManager and the
/// hall's DlgMainUpdate (TW_MainUpdateMod) against the update server's stand-in on a folder.</summary>
public class HallUpdateTests
{
    /// <summary>A server folder holding the package's files (as the build put them in
    /// StreamingAssets).</summary>
    static string ServerFolder(TestEngine engine)
    {
        string dir = Path.Combine(engine.Dir, "UpdateServer");
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Path.Combine(engine.Dir, "StreamingAssets"), "*.bytes"))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        return dir;
    }

    /// <summary>Starts with app.txt's hot update and quick start on and bundles read (ResourceMode
    /// 1), the version and update hosts on port, until the update's callback creates the game;
    /// app.txt's values come back after.</summary>
    static void StartWithUpdate(TestEngine engine, int port)
    {
        StartScene.Load(engine.Dir);
        AppConst.msHotFixOpen = true;
        AppConst.isQuickStartGame = true;
        AppConst.resourceMode = 1;
        AppConst.webVersionHost = "http://127.0.0.1:" + port + "/version/";
        AppConst.downloadURL = "http://127.0.0.1:" + port + "/update/android-test/";
        AppConst.apiHost = "http://127.0.0.1:" + port;
        try
        {
            // Frames at the pace of the replies, which come on the client's HTTP threads.
            Assert.True(engine.RunUntil(() => { System.Threading.Thread.Sleep(2); return engine.Log.Any(l => l.Contains("wolf dll +")); }, 5000), string.Join("\n", engine.Log));
        }
        finally
        {
            AppConst.Init();
        }
    }

    [Fact]
    public void ChangedAndNewFilesOnTheServerAreDownloadedAndTheChangedAssemblyIsLoadedFromThePersistentCopy()
    {
        using (var engine = new TestEngine())
        {
            string dir = ServerFolder(engine);
            File.AppendAllText(Path.Combine(dir, "WolfKill.dll.bytes"), "changed");
            File.WriteAllBytes(Path.Combine(dir, "res_hall_lobby"), Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            int port = TestEngine.FreePort();
            using (new HallServer(port) { UpdateDir = dir })
            {
                StartWithUpdate(engine, port);
            }
            string resources = AppConst.resourcesPath;
            // The start's update takes the changed assembly the package holds; the hall's update
            // the hall resource that the package lacks.
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "WolfKill.dll.bytes")), File.ReadAllBytes(resources + "WolfKill.dll.bytes"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "res_hall_lobby")), File.ReadAllBytes(resources + "res_hall_lobby"));
            Assert.Contains(engine.Log, l => l.Contains("DlgMainUpdate::ResUpdateBegin"));
            Assert.Contains(engine.Log, l => l.Contains("ResUpdateFinish success"));
            Assert.Contains(engine.Log, l => l.Contains("wolf dll +file://" + resources + "WolfKill.dll.bytes"));
        }
    }

    [Fact]
    public void AServerWithNothingNewerDownloadsNothingAndTheGameStarts()
    {
        using (var engine = new TestEngine())
        {
            int port = TestEngine.FreePort();
            using (new HallServer(port) { UpdateDir = ServerFolder(engine) })
            {
                StartWithUpdate(engine, port);
            }
            Assert.Contains(engine.Log, l => l.Contains("<UpdateManager> updated 0 of"));
            Assert.Contains(engine.Log, l => l.Contains("m_NeedDloadFile.Count+0"));
            Assert.Contains(engine.Log, l => l.Contains("ResUpdateFinish success"));
            Assert.False(File.Exists(AppConst.resourcesPath + "WolfKill.dll.bytes"));
            Assert.Contains(engine.Log, l => l.Contains("wolf dll +" + AppConst.packagePath + "WolfKill.dll.bytes"));
        }
    }

    [Fact]
    public void AnUnreachableServerQuitsTheUpdateAndTheGameStarts()
    {
        using (var engine = new TestEngine())
        {
            StartWithUpdate(engine, TestEngine.FreePort());
            Assert.Contains(engine.Log, l => l.Contains("版本信息获取失败"));
            Assert.Contains(engine.Log, l => l.Contains("TW_MainUpdateMod::BeginUpdate update quit"));
            Assert.DoesNotContain(engine.Log, l => l.Contains("ResUpdateFinish"));
        }
    }

    [Fact]
    public void TheGameUpdateFinishesOnlyWhenEveryParallelDownloadIsInPlace()
    {
        using (var engine = new TestEngine())
        {
            string dir = Path.Combine(engine.Dir, "UpdateServer");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            // Two of the game's files the package lacks: the hall's two downloaders fetch them
            // at once, and the queue is empty when the first is done.
            File.WriteAllBytes(Path.Combine(dir, "res_wolfkill_a"), Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            File.WriteAllBytes(Path.Combine(dir, "res_wolfkill_b"), Enumerable.Range(0, 900000).Select(i => (byte)(i * 7)).ToArray());
            HallDialogTests.UIScene();
            // The file list the start's update took from the server.
            Directory.CreateDirectory(AppConst.resourcesPath);
            File.WriteAllText(AppConst.resourcesPath + "filelist", FileList.Of(dir, "*"));
            int port = TestEngine.FreePort();
            using (new HallServer(port) { UpdateDir = dir })
            {
                AppConst.webVersionHost = "http://127.0.0.1:" + port + "/version/";
                AppConst.downloadURL = "http://127.0.0.1:" + port + "/update/android-test/";
                // Bundles read, as a release build reads them (no index of the bundles asked for).
                AppConst.resourceMode = 1;
                AppConst.devModel = 0;
                try
                {
                    var update = new TW_GameUpdateMod();
                    update.Init();
                    update.StartUpdate("wolfkill", "wkhavedownloadres");
                    // The record is written as the downloads start; the update runs until it finishes.
                    Assert.True(engine.RunUntil(() => { System.Threading.Thread.Sleep(2); return File.Exists(AppConst.resourcesPath + "wkhavedownloadres.txt") && !update.mIsUpdateIng; }, 100000));
                }
                finally
                {
                    AppConst.Init();
                }
            }
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "res_wolfkill_a")), File.ReadAllBytes(AppConst.resourcesPath + "res_wolfkill_a"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "res_wolfkill_b")), File.ReadAllBytes(AppConst.resourcesPath + "res_wolfkill_b"));
        }
    }
}
