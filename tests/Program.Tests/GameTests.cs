/*
 * Drives the game's runtime services against real local resources: files under the test engine's
 * directory, a loopback TCP listener, small HTTP servers from TestEngine.Serve and throwaway
 * SQLite files. Each test makes its own TestEngine and disposes it at the end. Frame-driven
 * behaviour advances only through engine.RunUntil or EngineLoop.Tick, whose last argument caps the
 * frames run. Tests that change static state, such as AppConst hosts, SqliteManager data kinds or
 * the uploader's token URL, undo it in a finally block so later tests start from the same state.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;
using S.Utility;
using SqliteDriver;
using Xunit;

/// <summary>
/// Game: the settings files, the timers, the TCP link, the SQLite config driver and
/// the threaded file system.
/// </summary>
public class GameTests
{
    [Fact]
    public void AppConstInitReadsAppTxtAndPointsTestBuildsAtTheTestHosts()
    {
        using var engine = new TestEngine();
        // Both fields are blanked first, so the asserted values must come from Init and not from
        // an earlier test.
        AppConst.loginHost = "";
        AppConst.loginPort = "";
        AppConst.Init();
        Assert.Equal("127.0.0.1", AppConst.loginHost);
        Assert.Equal("17001", AppConst.loginPort);
        Assert.True(AppConst.IS_DEV);
        Assert.Equal("http://127.0.0.1:17000/version/", AppConst.webVersionHost);
        Assert.Equal("http://127.0.0.1:17000/update/android-test/", AppConst.downloadURL);
        Assert.Equal("1.0.0", AppConst.WkVersion);
    }

    [Fact]
    public void ConfigHandlerSavesOnTheLastOfARunOfWritesAndReadsItBack()
    {
        using var engine = new TestEngine();
        string path = Path.Combine(engine.Dir, "Persistent", "Config", "userGraphic.txt");
        var config = new ConfigHandler();
        // The file does not exist yet under the fresh engine directory, so Open reports false and
        // the handler starts empty.
        Assert.False(config.Open(path));
        // With the third argument true the value is only held; the next assert shows nothing has
        // reached disk yet.
        config.WriteValue("qualityLevel", 3, true);
        Assert.False(File.Exists(path));
        // A write with false ends the run and saves every held value, so the earlier qualityLevel
        // is in the file too.
        config.WriteValue("graphicHDR", "1", false);
        var reread = new ConfigHandler();
        Assert.True(reread.Open(path));
        // Values come back as strings: the int 3 written above reads as "3".
        Assert.Equal("3", reread.ReadValue("qualityLevel", "0"));
        Assert.Equal("1", reread.ReadValue("graphicHDR", "0"));
        Assert.Equal("none", reread.ReadValue("missing", "none"));
    }

    [Fact]
    public void TimerManagerFiresOnTheFrameLoopAndStopsWhenRemoved()
    {
        using var engine = new TestEngine();
        var timers = new UnityEngine.GameObject("timers").AddComponent<TimerManager>();
        int once = 0, loop = 0;
        // A timer created with repeat false fires once; the assert at 175 checks it fired once
        // while the repeating one fired at least three times.
        timers.CreateTimer(TimerType.REAL, false, 0.1f, () => once++);
        GmTimer repeating = timers.CreateTimer(TimerType.REAL, true, 0.1f, () => loop++);
        Assert.True(engine.RunUntil(() => loop >= 3, 120));
        Assert.Equal(1, once);
        timers.RemoveTimer(repeating);
        int stopped = loop;
        // The condition never holds, so this simply runs 30 more frames, which must add no calls
        // after RemoveTimer.
        engine.RunUntil(() => false, 30);
        Assert.Equal(stopped, loop);
    }

    [Fact]
    public void TheTcpLinkFramesAMessageAndHandsTheReplyToTheHotUpdateCode()
    {
        using var engine = new TestEngine();
        // Port 0 makes the system pick a free port, which is read back from the bound endpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var boot = new UnityEngine.GameObject("Boot");
        boot.AddComponent<ILCodeHelper>();
        var network = boot.AddComponent<NetworkManager>();
        var client = new Gm_SocketClient();
        try
        {
            client.Init();
            client.ConnectServer("127.0.0.1", port);
            using TcpClient server = listener.AcceptTcpClient();
            // AcceptTcpClient above blocks until the client connects; frames then run until the
            // manager reports the link as OK.
            Assert.True(engine.RunUntil(() => network.netStatus == NetStatus.OK, 100000));

            byte[] payload = { 1, 2, 3 };
            // Frame layout used here: an 8-byte header of two ints, the payload length at offset 0
            // and the message ID at offset 4, then the payload. For the 3-byte payload the frame
            // is 11 bytes long.
            var frame = new byte[8 + payload.Length];
            NetUtils.SetBufferInt(frame, payload.Length, 0);
            NetUtils.SetBufferInt(frame, 42, 4);
            payload.CopyTo(frame, 8);
            client.WriteMessage(42, frame, 1, 0);
            var echoed = new byte[frame.Length];
            NetworkStream stream = server.GetStream();
            // NetworkStream.Read may return fewer bytes than asked, so it loops until the whole
            // frame has arrived.
            for (int read = 0; read < echoed.Length;) read += stream.Read(echoed, read, echoed.Length - read);
            Assert.Equal(frame, echoed);
            // The same bytes are sent back as the server's reply.
            stream.Write(echoed, 0, echoed.Length);

            // The reply reaches the hot update side as a RecvMsg at the head of
            // ILParams.ms_SysParamList; its m_Bts holds only the payload, without the 8-byte
            // header.
            Assert.True(engine.RunUntil(() => ILParams.ms_SysParamList.Count > 0 && ILParams.ms_SysParamList[0] is RecvMsg, 100000));
            var msg = (RecvMsg)ILParams.ms_SysParamList[0];
            Assert.Equal(42, msg.ID);
            Assert.Equal(payload, msg.m_Bts);

            server.Close();
            // Closing the server end must move the status away from OK.
            Assert.True(engine.RunUntil(() => network.netStatus != NetStatus.OK, 100000));
        }
        finally
        {
            // Runs even when an assert fails, so the socket and listener do not outlive the test.
            client.Close();
            listener.Stop();
        }
    }

    /// <summary>
    /// One row of the test tables, filled by Create.
    /// </summary>
    class ConfItem
    {
        public int id;
        public string name;
    }

    /// <summary>
    /// Maps column 0 to id and column 1 to name; the tables built below have exactly these two
    /// columns.
    /// </summary>
    static ConfItem Create(DataTable row) => new ConfItem { id = row.GetInt32(0), name = row.GetString(1) };

    /// <summary>
    /// Writes a SQLite file named after the table, holding that table with rows (1, wolf) and (2,
    /// seer), and returns its path.
    /// </summary>
    static string BuildData(string dir, string table)
    {
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, table + ".bytes");
        // Pooling=False lets disposing the connection release the file, so SqliteManager can open
        // it afterwards.
        using (var c = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            c.Open();
            var cmd = c.CreateCommand();
            cmd.CommandText = "CREATE TABLE " + table + " (sn INTEGER PRIMARY KEY, name TEXT); " +
                              "INSERT INTO " + table + " VALUES (1, 'wolf'), (2, 'seer');";
            cmd.ExecuteNonQuery();
        }
        return path;
    }

    [Fact]
    public void ConfigHelperReadsRowsByKeyAndWholeTablesFromADataFile()
    {
        using var engine = new TestEngine();
        string path = BuildData(engine.Dir, "conf_role");
        // Registers the file under the TB_COMMON kind; reads below name the kind and the table.
        SqliteManager.Initialize(EDataTableType.TB_COMMON, path, null, null);
        try
        {
            // The key is given as the int 2, while the next line passes "1" as a string; both find
            // their row.
            Assert.True(ConfigHelper<ConfItem>.GetConfig(EDataTableType.TB_COMMON, 2, "conf_role", Create, out var seer));
            Assert.Equal("seer", seer.name);
            Assert.Equal("wolf", ConfigHelper<ConfItem>.Get(EDataTableType.TB_COMMON, "1", "conf_role", Create).name);
            Assert.Equal(2, ConfigHelper<ConfItem>.GetArrayList(EDataTableType.TB_COMMON, "conf_role", Create).Count);
        }
        finally
        {
            // Closing the kind here leaves it free for the next test's Initialize.
            SqliteManager.CloseSql(EDataTableType.TB_COMMON);
        }
    }

    [Fact]
    public void AMissingRowOrTableGivesNoConfigAndAnErrorForTheTable()
    {
        using var engine = new TestEngine();
        string path = BuildData(engine.Dir, "conf_card");
        string error = null;
        // The last argument receives error messages; the test keeps the latest one.
        SqliteManager.Initialize(EDataTableType.TB_HALL, path, null, e => error = e);
        try
        {
            // A key with no row gives false and leaves the out value null.
            Assert.False(ConfigHelper<ConfItem>.GetConfig(EDataTableType.TB_HALL, 9, "conf_card", Create, out var none));
            Assert.Null(none);
            Assert.False(ConfigHelper<ConfItem>.GetConfig(EDataTableType.TB_HALL, "1", "conf_nothing", Create, out _));
            // A missing table also gives false, and the error names the table.
            Assert.Contains("conf_nothing", error);
        }
        finally
        {
            SqliteManager.CloseSql(EDataTableType.TB_HALL);
        }
    }

    [Fact]
    public void FileSystemWritesThenReadsAFileOnItsWorkers()
    {
        using var engine = new TestEngine();
        string path = Path.Combine(engine.Dir, "Persistent", "cache", "note.txt");
        var fs = FileSystem.instance;
        // Result blocks until the worker's task completes.
        Assert.True(fs.WriteTextAsync(path, "hello").Result.success);
        var read = fs.ReadTextAsync(path).Result;
        Assert.True(read.success);
        Assert.Equal("hello", read.data);
        // A read of a missing file maps to FileCode.NotFile through ArgsToFileCode.
        Assert.Equal(FileCode.NotFile, fs.ArgsToFileCode(fs.ReadBytesAsync(path + ".missing").Result));
    }

    [Fact]
    public void ASecondInitializeOfADataKindReadsTheNewDataFile()
    {
        using var engine = new TestEngine();
        SqliteManager.Initialize(EDataTableType.TB_COMMON, BuildData(engine.Dir, "conf_before"), null, null);
        try
        {
            // The old file lacks the table: its whole-table read gives nothing, and is asked again.
            Assert.Null(ConfigHelper<ConfItem>.GetArrayList(EDataTableType.TB_COMMON, "conf_after", Create));
            // The same kind initialized again with another file; the reads that follow must come
            // from the new file.
            SqliteManager.Initialize(EDataTableType.TB_COMMON, BuildData(engine.Dir, "conf_after"), null, null);
            Assert.Equal("seer", ConfigHelper<ConfItem>.Get(EDataTableType.TB_COMMON, "2", "conf_after", Create).name);
            Assert.Equal(2, ConfigHelper<ConfItem>.GetArrayList(EDataTableType.TB_COMMON, "conf_after", Create).Count);
        }
        finally
        {
            SqliteManager.CloseSql(EDataTableType.TB_COMMON);
        }
    }

    [Fact]
    public void AResumedDownloadFromAServerThatSendsTheWholeFileSavesTheFileOnce()
    {
        using var engine = new TestEngine();
        byte[] content = System.Text.Encoding.ASCII.GetBytes("0123456789abcdef");
        string dir = Path.Combine(engine.Dir, "Persistent", "big");
        Directory.CreateDirectory(dir);
        // Three bytes already on disk make this a resumed download starting at offset 3.
        File.WriteAllBytes(Path.Combine(dir, "res.bin"), new byte[] { (byte)'0', (byte)'1', (byte)'2' });
        // A server without ranges: every request gets the whole file with 200.
        using var web = TestEngine.Serve(call =>
        {
            call.Response.ContentLength64 = content.Length;
            // A HEAD request gets only the length; any other request gets all 16 bytes with status
            // 200.
            if (call.Request.HttpMethod != "HEAD") call.Response.OutputStream.Write(content, 0, content.Length);
        }, out string host);
        var loader = new MWebClientModify();
        int code = -1;
        var done = new System.Threading.ManualResetEventSlim();
        loader.DownLoadFileCompleted = (name, c, err) => { code = c; done.Set(); };
        loader.DownLoadFileAsync(host + "/res.bin", "res.bin", dir);
        // The callback comes from another thread, hence the event and its 20-second limit.
        Assert.True(done.Wait(20000));
        Assert.Equal(0, code);
        // The file must hold the 16 bytes exactly once, not the 3 old bytes followed by the whole
        // file.
        Assert.Equal(content, File.ReadAllBytes(Path.Combine(dir, "res.bin")));
    }

    // A file whose length the server does not give (sent in chunks, or its HEAD answered 203) is
    // reported failed by both downloaders, not as downloaded with nothing fetched.
    [Fact]
    public void ADownloadWhoseLengthTheServerDoesNotGiveIsReportedAsFailed()
    {
        using var engine = new TestEngine();
        using var web = TestEngine.Serve(call =>
        {
            if (call.Request.Url.AbsolutePath.EndsWith("203.bin")) call.Response.StatusCode = 203;
            else call.Response.SendChunked = true;
            if (call.Request.HttpMethod != "HEAD") call.Response.OutputStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
        }, out string host);
        var codes = new System.Collections.Concurrent.ConcurrentDictionary<string, int>();
        // Two files for each of two downloaders: four callbacks, each signalling once.
        var done = new System.Threading.CountdownEvent(4);
        string dir = Path.Combine(engine.Dir, "Persistent");
        // Keys carry the downloader's name and the file name, so all four results stay apart.
        var modify = new MWebClientModify { DownLoadFileCompleted = (name, c, err) => { codes["modify " + name] = c; done.Signal(); } };
        var client = new MWebClient { DownLoadFileCompleted = (name, c, err) => { codes["client " + name] = c; done.Signal(); } };
        foreach (string name in new[] { "chunked.bin", "203.bin" })
        {
            modify.DownLoadFileAsync(host + "/" + name, name, dir);
            // MWebClient is given the host's root and the file name apart.
            client.DownLoadFileAsync(host + "/", name, dir);
        }
        Assert.True(done.Wait(20000));
        Assert.Equal(4, codes.Count);
        // Code 1 marks a failed download.
        Assert.All(codes.Values, c => Assert.Equal(1, c));
    }

    [Fact]
    public void AFailedWholeFileDownloadIsReportedAsFailedWithItsFileName()
    {
        using var engine = new TestEngine();
        string dir = Path.Combine(engine.Dir, "Persistent", "sys");
        Directory.CreateDirectory(dir);
        var loader = new MWebClientSystem();
        string name = null;
        int code = -1;
        var done = new System.Threading.ManualResetEventSlim();
        loader.DownLoadFileCompleted = (n, c, err) => { name = n; code = c; done.Set(); };
        // Nothing listens on the port, so the request fails and the callback must still fire with
        // code 1 and the file name.
        loader.DownLoadFileAsync("http://127.0.0.1:" + TestEngine.FreePort() + "/res.bin", "res.bin", dir);
        Assert.True(done.Wait(20000));
        Assert.Equal(1, code);
        Assert.Equal("res.bin", name);
    }

    [Fact]
    public void PausingTheAppTellsTheHotUpdateCodeItWentToTheBackgroundAndResumingTheForeground()
    {
        using var engine = new TestEngine();
        var boot = new UnityEngine.GameObject("Boot");
        boot.AddComponent<ILCodeHelper>();
        var network = boot.AddComponent<NetworkManager>();
        // OnApplicationPause is not public, so it is called through reflection as the engine
        // would.
        var pause = typeof(NetworkManager).GetMethod("OnApplicationPause", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // 0 is the background (WolfKillAgoraMod sends Back = value == 0), -1 the foreground.
        pause.Invoke(network, new object[] { true });
        Assert.Equal(0, ILParams.ms_SysParamList[0]);
        pause.Invoke(network, new object[] { false });
        Assert.Equal(-1, ILParams.ms_SysParamList[0]);
        // A second pause sends 0 again, so each call reports its state, not only the first one.
        pause.Invoke(network, new object[] { true });
        Assert.Equal(0, ILParams.ms_SysParamList[0]);
    }

    [Fact]
    public void AnUploadWhoseTokenReplyDoesNotParseEndsInsteadOfWaitingForever()
    {
        using var engine = new TestEngine();
        using var web = TestEngine.Serve(call =>
        {
            // An HTML body that the uploader cannot parse as a token reply.
            byte[] body = System.Text.Encoding.UTF8.GetBytes("<html>Bad Gateway</html>");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out string host);
        // Saved so the finally block can restore the shared config.
        string tokenHost = AliyunFileUploader.Config.GetSecurityToken;
        AliyunFileUploader.Config.GetSecurityToken = host + "/Oss/sts";
        try
        {
            // The uploader logs "Init finished" when its wait for the token ends.
            Debugger.Create(Path.Combine(engine.Dir, "Persistent", "Log"));
            new UnityEngine.GameObject("timers").AddComponent<TimerManager>();
            string file = Path.Combine(engine.Dir, "Persistent", "upload.txt");
            File.WriteAllText(file, "log");
            AliyunFileUploader.UploadFile(file, "", null, null);
            // engine.Log collects logged lines; the joined log is the failure message.
            Assert.True(engine.RunUntil(() => System.Linq.Enumerable.Any(engine.Log, l => l.Contains("Init finished")), 100000), string.Join("\n", engine.Log));
        }
        finally
        {
            AliyunFileUploader.Config.GetSecurityToken = tokenHost;
        }
    }

    [Fact]
    public void ACountdownRestartedFromItsFinishStaysShownAndFinishesAgain()
    {
        using var engine = new TestEngine();
        var countdown = new UnityEngine.GameObject("countdown").AddComponent<UITimeCountDown>();
        var label = new UnityEngine.GameObject("time", typeof(UnityEngine.RectTransform)).AddComponent<UIText>();
        label.fontIndex = "";
        label.transform.SetParent(countdown.transform);
        // The countdown writes its time into this label and shows or hides it.
        countdown._text = label;
        int first = 0, second = 0;
        countdown.SetTimer(0.1f, () =>
        {
            first++;
            // The countdown is restarted from inside its own finish callback.
            countdown.SetTimer(0.1f, () => second++);
        });
        Assert.True(engine.RunUntil(() => first == 1, 60));
        // Still shown after the first finish, because the callback restarted it.
        Assert.True(label.gameObject.activeSelf);
        Assert.True(engine.RunUntil(() => second == 1, 60));
        // With no restart after the second finish, the label is hidden.
        Assert.False(label.gameObject.activeSelf);
    }

    [Fact]
    public void TheUnscaledCountdownsRunOnWhileTheGameIsPaused()
    {
        using var engine = new TestEngine();
        // Scaled time stops at a time scale of 0; both countdowns must still finish within 60
        // frames.
        UnityEngine.Time.timeScale = 0;
        int finished = 0;
        new UnityEngine.GameObject("seconds").AddComponent<UITimeSecondCountDown>().SetTimer(0.1f, "", () => finished++);
        new UnityEngine.GameObject("countdown").AddComponent<UITimeCountDown>().SetTimer(0.1f, () => finished++);
        Assert.True(engine.RunUntil(() => finished == 2, 60));
    }

    [Fact]
    public void ClearingTheGameUIStackClosesEveryPanelOnIt()
    {
        using var engine = new TestEngine();
        var root = new UnityEngine.GameObject("UIRoot");
        new UnityEngine.GameObject("UICamera").AddComponent<UnityEngine.Camera>().transform.SetParent(root.transform);
        // Eight layer transforms under the root, handed to UIRoot as its layers.
        var layers = new UnityEngine.Transform[8];
        for (int i = 0; i < layers.Length; i++)
        {
            layers[i] = new UnityEngine.GameObject("Layer" + i).transform;
            layers[i].SetParent(root.transform);
        }
        root.AddComponent<UIRoot>().m_LayerTrs = layers;
        root.AddComponent<UIManager>();
        new UnityEngine.GameObject("Resources").AddComponent<ResourceManager>();
        new UnityEngine.GameObject("Boot").AddComponent<ILCodeHelper>();
        // One tick lets the components added above run their first frame before the controller is
        // fetched.
        UnityEngine.EngineLoop.Tick(StartScene.FrameSeconds);
        WolfKillUIController controller = UIManager.instance.GetWolfKillUIController();
        var panels = new System.Collections.Generic.List<UISystem>();
        foreach (string name in new[] { "DlgWkA", "DlgWkB", "DlgWkC" })
        {
            var panel = new UnityEngine.GameObject(name).AddComponent<UISystem>();
            panel.uiName = name;
            // Each panel starts hidden and is registered as a DlgSystem under its name, so Open
            // finds it.
            panel.uiState = UIState.Hide;
            var dlg = new DlgSystem(name, null, null, null, null) { m_System = panel };
            UIManager.instance.SetDlgSystem(name, dlg);
            controller.Open(name, null, null);
            panels.Add(panel);
        }
        // Each of the three opens pushes one entry and activates its panel.
        Assert.Equal(3, controller.GetStackCount());
        Assert.All(panels, p => Assert.True(p.gameObject.activeSelf));

        // ClearStack must empty the stack and deactivate every panel that was on it.
        controller.ClearStack();
        Assert.Equal(0, controller.GetStackCount());
        Assert.All(panels, p => Assert.False(p.gameObject.activeSelf));
    }
}
