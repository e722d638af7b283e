/*
 * Tests the Common library's pieces by what they do: SimpleJSON parsing and writing, the LE pool
 * and event manager, the module manager, config tables read from a SQLite file, the RTC server,
 * DlgBase dialogs, the H5 window, HotHttpUtils against a local HTTP listener, the message
 * dispatchers and the VAP video layout. Several of these keep static registries of listeners,
 * dialogs or handlers, so each test that registers something removes it again in a finally block.
 * Tests that need scene objects or frames create a TestEngine in a using block and step it with
 * RunUntil until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Config;
using IxsaRa;
using Microsoft.Data.Sqlite;
using Selrevio.Rtc;
using UnityEngine;
using Vuplex.WebView;
using SimpleJSON;
using SqliteDriver;
using Xunit;

/// <summary>
/// Common: one test a job, then the rules and error paths those rest on.
/// </summary>
public class CommonTests
{
    // ---- SimpleJSON: parse and write back ----

    [Fact]
    public void SimpleJson_ParsesAndWritesBack()
    {
        const string text = "{\"error\":0,\"data\":{\"list\":[{\"id\":7,\"title\":\"a\\\"b\\u4e2d\"},{\"id\":8}],\"ok\":true,\"none\":null},\"rate\":1.5}";
        JSONNode node = JSONNode.Parse(text);

        // The implicit conversion to int reads the number, so Assert compares plain ints.
        int error = node["error"];
        Assert.Equal(0, error);
        Assert.Equal(2, node["data"]["list"].Count);
        Assert.Equal(7, node["data"]["list"][0]["id"].AsInt);
        Assert.Equal("a\"b中", (string)node["data"]["list"][0]["title"]);
        Assert.True(node["data"]["ok"].AsBool);
        Assert.Equal(1.5, (double)node["rate"]);

        // Assigning to an existing key replaces its value in place, while a new key is appended
        // after the existing ones.
        node["error"] = 555;
        node["error_msg"] = "failed";
        Assert.Equal(text.Replace("\"error\":0", "\"error\":555").Replace("\\u4e2d", "中").TrimEnd('}') + ",\"error_msg\":\"failed\"}",
            node.ToString());
        // Parsing the written text and writing it again must give the same string.
        Assert.Equal(node.ToString(), JSONNode.Parse(node.ToString()).ToString());
    }

    [Fact]
    public void SimpleJson_MissingAndNullReadAsNullZeroAndFalse()
    {
        JSONNode node = JSON.Parse("{\"a\":null,\"n\":3}");

        // A missing key and an explicit null both compare equal to null, and indexing further into
        // a missing node still compares to null instead of throwing.
        Assert.True(node["missing"] == null);
        Assert.True(node["a"] == null);
        Assert.True(node["missing"]["deeper"] == null);
        Assert.False(node["n"] == null);
        // Conversions from a missing node fall back to defaults: 0 for int, null for string, false
        // for bool, null for AsArray and 0 for Count.
        Assert.Equal(0, (int)node["missing"]);
        Assert.Null((string)node["missing"]);
        Assert.False(node["missing"].AsBool);
        Assert.Null(node["missing"].AsArray);
        Assert.Equal(0, node["missing"].Count);
    }

    [Fact]
    public void SimpleJson_ComparesByValue()
    {
        JSONNode node = JSONNode.Parse("{\"error\":3,\"name\":\"x\",\"code\":\"12\",\"flag\":true}");

        // The operators compare a node's value with a C# literal; != 0 is the form used to test
        // for a nonzero error code.
        Assert.True(node["error"] != 0);
        Assert.True(node["error"] == 3);
        Assert.True(node["name"] == "x");
        // The string "12" equals the number 12, yet the number 3 does not equal the string "3":
        // the test pins this one-sided conversion.
        Assert.True(node["code"] == 12);
        Assert.False(node["error"] == "3");
        Assert.True(node["flag"] == true);
    }

    [Fact]
    public void SimpleJson_BuildsObjectsAndArrays()
    {
        // Ints and nested objects are added to the array through implicit conversions.
        var speakers = new JSONArray();
        speakers.Add(1);
        speakers.Add(new JSONObject { ["uid"] = 2 });
        // Collection initialisers set keys on a JSONObject; a null value is kept and written out
        // as null.
        JSONNode result = new JSONObject
        {
            ["backType"] = "volume",
            ["errorMsg"] = null,
            ["speakers"] = speakers,
        };

        // Keys come out in the order they were set, with no spaces.
        Assert.Equal("{\"backType\":\"volume\",\"errorMsg\":null,\"speakers\":[1,{\"uid\":2}]}", result.ToString());
        var seen = new List<int>();
        // An array enumerates both as key-value pairs and as plain nodes, and each value converts
        // to int, so the two loops fill one list with 4, 5, 6.
        foreach (KeyValuePair<string, JSONNode> item in JSONNode.Parse("[4,5]").AsArray) seen.Add(item.Value);
        foreach (JSONNode item in JSONNode.Parse("[6]").AsArray) seen.Add(item);
        Assert.Equal(new[] { 4, 5, 6 }, seen);
    }

    /// <summary>
    /// Each input breaks one rule: empty text, an unclosed object, a missing colon, text after a
    /// complete value, an unterminated string and a misspelt literal. Every one must throw
    /// FormatException rather than return a partial node.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("{\"a\":1")]
    [InlineData("{\"a\" 1}")]
    [InlineData("[1,2] x")]
    [InlineData("{\"a\":\"open}")]
    [InlineData("{\"a\":tru}")]
    public void SimpleJson_MalformedTextThrows(string text)
    {
        Assert.Throws<FormatException>(() => JSONNode.Parse(text));
    }

    // ---- LE pool and events ----

    sealed class PooledItem : LE_Pool_O
    {
        /// <summary>
        /// The counters show how often the pool called Init when handing the object out and Clear
        /// when taking it back.
        /// </summary>
        public int Inits;
        public int Clears;
        public override void Init() { Inits++; }
        public override void Clear() { Clears++; }
    }

    [Fact]
    public void LePool_ReusesReturnedObjects()
    {
        // Create hands out an object and calls its Init once.
        LE_Pool<PooledItem> pool = LE_Pool<PooledItem>.Get();
        PooledItem first = pool.Create();
        Assert.Equal(1, first.Inits);

        // Destroy takes the object back and calls Clear; the object keeps its field values, so its
        // counters carry on.
        pool.Destroy(first);
        Assert.Equal(1, first.Clears);

        // A returned object goes to the back: it comes out again once the fresh ones before it are used.
        var handedOut = new HashSet<PooledItem>();
        PooledItem again = null;
        // Up to 200 creates are tried. The set fails the test if any object comes out twice before
        // first reappears, and first must reappear within the limit.
        for (int i = 0; i < 200 && again == null; i++)
        {
            PooledItem item = pool.Create();
            Assert.True(handedOut.Add(item));
            if (item == first) again = item;
        }
        Assert.Same(first, again);
        // Coming out of the pool a second time runs Init again, so Inits reads 2.
        Assert.Equal(2, first.Inits);
    }

    [Fact]
    public void LeEvents_CallEachHandlerOnceAndDropEmptyEvents()
    {
        var calls = new List<string>();
        EventFunction a = o => calls.Add("a" + o);
        EventFunction b = null;
        // b removes itself from the manager while its own dispatch is running.
        b = o =>
        {
            calls.Add("b" + o);
            LE_Event_Mgr.Get().DelEvent("testEvent", b);
        };
        LE_Event_Mgr events = LE_Event_Mgr.Get();

        // a is added twice and b once, yet the expected calls show a running once per dispatch.
        events.AddEvent("testEvent", a);
        events.AddEvent("testEvent", b);
        events.AddEvent("testEvent", a);
        // Dispatch 1 calls b, which removes itself, and a; dispatch 2 reaches only a; once a is
        // removed, dispatch 3 finds no handler and records nothing.
        events.DispatchEvent("testEvent", 1);
        events.DispatchEvent("testEvent", 2);
        events.DelEvent("testEvent", a);
        events.DispatchEvent("testEvent", 3);

        // The expected order lists b before a, even though a was added first.
        Assert.Equal(new[] { "b1", "a1", "a2" }, calls);
    }

    // ---- the module manager ----

    static readonly List<string> ModuleCalls = new List<string>();

    /// <summary>
    /// Each module writes its name and step to the shared ModuleCalls list. xUnit runs the tests of
    /// one class one after another, and both module tests clear the list before they start.
    /// </summary>
    class LoginMod : ModuleBase<LoginMod>
    {
        public override void Init() { ModuleCalls.Add("login.Init"); }
        public override void Start() { ModuleCalls.Add("login.Start"); }
        public override void Update() { ModuleCalls.Add("login.Update"); }
    }

    /// <summary>
    /// RoomMod overrides Init, Update and Dispose but not Start, so it logs nothing during Start;
    /// Fail makes Update throw after logging.
    /// </summary>
    class RoomMod : ModuleBase<RoomMod>
    {
        public bool Fail;
        public override void Init() { ModuleCalls.Add("room.Init"); }
        public override void Update()
        {
            ModuleCalls.Add("room.Update");
            if (Fail) throw new InvalidOperationException("room broke");
        }
        public override void Dispose() { ModuleCalls.Add("room.Dispose"); }
    }

    class ChatMod : ModuleBase<ChatMod>
    {
        public override void Update() { ModuleCalls.Add("chat.Update"); }
        /// <summary>
        /// ChatMod's Dispose always throws, so the second test can show what a failing Dispose
        /// leaves behind.
        /// </summary>
        public override void Dispose() { throw new InvalidOperationException("chat broke"); }
    }

    [Fact]
    public void ModuleManager_RunsItsModulesInTheOrderAdded()
    {
        ModuleCalls.Clear();
        var manager = new ModuleManager();
        // Inst is used here, while the second test builds fresh instances with new; the manager
        // accepts either.
        manager.AddModule(LoginMod.Inst);
        manager.AddModule(RoomMod.Inst);

        manager.Init();
        manager.Start();
        manager.Update();
        manager.Dispose();

        // Each phase runs over all modules in the order they were added before the next phase
        // starts. Login has no Dispose entry and room no Start entry because neither overrides
        // that step. After Dispose the manager's list is empty.
        Assert.Equal(new[] { "login.Init", "room.Init", "login.Start", "login.Update", "room.Update", "room.Dispose" }, ModuleCalls);
        Assert.Empty(manager.Modules);
    }

    [Fact]
    public void ModuleManager_AFailingModuleStopsThePassAndIsRethrown()
    {
        ModuleCalls.Clear();
        var room = new RoomMod { Fail = true };
        var manager = new ModuleManager();
        manager.AddModule(room);
        manager.AddModule(new ChatMod());

        // Room's Update throws first, so chat's Update never runs and the exception reaches the
        // caller with its own type.
        Assert.Throws<InvalidOperationException>(() => manager.Update());
        Assert.Equal(new[] { "room.Update" }, ModuleCalls);

        // A failed Dispose keeps the modules listed.
        room.Fail = false;
        // Room disposes and logs, then chat's Dispose throws, and the manager still lists both
        // modules.
        Assert.Throws<InvalidOperationException>(() => manager.Dispose());
        Assert.Equal(2, manager.Modules.Count);
    }

    // ---- Common's config tables ----

    [Fact]
    public void ConfigTables_ReadTheirRowsFromCommonData()
    {
        // TestEngine supplies a temporary directory, Dir, and is disposed when the test ends.
        using var engine = new TestEngine();
        string path = Path.Combine(engine.Dir, "CommonData.bytes");
        // Pooling=False makes the connection release the database file when it is disposed, before
        // SqliteManager opens the same path.
        using (var c = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            c.Open();
            var cmd = c.CreateCommand();
            // Row 5 has angle as a bracketed list and position as a bare comma list; row 6 has an
            // empty angle and a NULL position. "order" is quoted because it is an SQL keyword.
            cmd.CommandText = "CREATE TABLE conf_AvatarBG (sn INTEGER PRIMARY KEY, editor_name TEXT, background_name INTEGER, prefab_name TEXT, " +
                              "icon TEXT, effect_name TEXT, currency_type INTEGER, cost INTEGER, isDefault INTEGER, \"order\" INTEGER, angle TEXT, " +
                              "position TEXT, scale REAL, grounding INTEGER, sortWeight INTEGER);" +
                              "INSERT INTO conf_AvatarBG VALUES (5, 'garden', 1, 'bg_garden', 'icon', '', 1, 100, 0, 2, '[0, 90.5, 0]', '1,2,3', 1.5, 1, 10);" +
                              "INSERT INTO conf_AvatarBG VALUES (6, 'room', 1, 'bg_room', 'icon', '', 1, 0, 1, 1, '', NULL, 1, 1, 20);";
            cmd.ExecuteNonQuery();
        }
        // Registers the file as the TB_COMMON table set; the finally block closes it so later
        // tests start without it.
        SqliteManager.Initialize(EDataTableType.TB_COMMON, path, null, null);
        try
        {
            ConfAvatarBG garden = ConfAvatarBG.Get(5);
            Assert.Equal("bg_garden", garden.prefab_name);
            // Both text forms parse to float arrays: "[0, 90.5, 0]" gives 0, 90.5, 0 and "1,2,3"
            // gives 1, 2, 3.
            Assert.Equal(new[] { 0f, 90.5f, 0f }, garden.angle);
            Assert.Equal(new[] { 1f, 2f, 3f }, garden.position);
            Assert.Equal(1.5f, garden.scale);

            // DressDataBase<ConfAvatarBG>.Get reads the same table as ConfAvatarBG.Get; an empty
            // string and NULL both read as empty arrays.
            ConfAvatarBG room = DressDataBase<ConfAvatarBG>.Get(6);
            Assert.Empty(room.angle);
            Assert.Empty(room.position);
            // A missing key gives null rather than throwing, and so does PlayerDataSC, which has
            // no table in this file.
            Assert.Null(DressDataBase<ConfAvatarBG>.Get(7));
            Assert.Null(DressDataBase<PlayerDataSC>.Get(6));
        }
        finally
        {
            SqliteManager.CloseSql(EDataTableType.TB_COMMON);
        }
    }

    [Fact]
    public void DressData_ReadsTheDressingServersReply()
    {
        // FromJson maps the reply's fields, nested object and lists onto PlayerDataSC by name.
        PlayerDataSC reply = DressDataBase<PlayerDataSC>.FromJson(
            "{\"code\":0,\"message\":\"\",\"data\":{\"sex\":1,\"characterPartId\":0,\"scene\":3," +
            "\"manAvatarTabsList\":[{\"avatarTabsSn\":2001,\"avatarPartSn\":11,\"colorID\":4,\"type\":1}]," +
            "\"purchasedSceneList\":[{\"sceneSn\":3}]}}");

        Assert.Equal(0, reply.code);
        Assert.Equal(3, reply.data.scene);
        AvatarTabData worn = Assert.Single(reply.data.manAvatarTabsList);
        Assert.Equal((2001, 11, 4, 1), (worn.avatarTabsSn, worn.avatarPartSn, worn.colorID, worn.type));
        Assert.Equal(3, reply.data.purchasedSceneList[0].sceneSn);
        // ToJson writes the nested list back out under the same field names.
        Assert.Contains("\"avatarPartSn\":11", reply.ToJson());
    }

    // ---- the RTC server on the voice stand-in ----

    static SelrevioRtcServer StartRtcServer()
    {
        var server = new SelrevioRtcServer();
        server.SetUseSDKType(RtcType.Agora);
        // Every test that starts a server calls Release in a finally block.
        server.InitSDK(new AgoraRTCInitConfig { AppID = "test-app", LogPath = Path.GetTempPath() });
        return server;
    }

    static AgoraJoinChannelData Channel(string name, uint uid)
    {
        return new AgoraJoinChannelData { Token = "token", ChannelName = name, UserID = uid, Options = new Agora.Rtc.ChannelMediaOptions() };
    }

    [Fact]
    public void RtcServer_JoinsAChannelAndReportsIt()
    {
        SelrevioRtcServer server = StartRtcServer();
        Assert.True(server.HasInited);
        // The join and leave callbacks fire on another thread, so the test waits on these events
        // for at most 5 seconds.
        var joined = new System.Threading.ManualResetEventSlim();
        var left = new System.Threading.ManualResetEventSlim();
        string joinedChannel = null;
        uint joinedUid = 0;
        server.OnJoinChannelDelegate += (channel, uid) => { joinedChannel = channel; joinedUid = uid; joined.Set(); };
        server.OnLeaveChannelDelegate += (channel, uid) => left.Set();
        var messages = new List<string>();
        Action<string> onMessage = messages.Add;
        // Listener 1 on AMessageEvent receives the string notice the server hands on; it is
        // removed in finally.
        AMessageEvent.AddMessageListenerStr(1, onMessage);
        try
        {
            Assert.Equal(0, server.JoinChannel(Channel("room-rtc-1", 1001)));
            Assert.True(joined.Wait(5000));
            Assert.Equal(("room-rtc-1", 1001u), (joinedChannel, joinedUid));

            // The SDK's thread only queues the notice; the game's frame hands it on.
            server.Update();
            // The notice is JSON carrying the channel name, checked by substring.
            Assert.Contains(messages, m => m.Contains("\"channelName\":\"room-rtc-1\""));

            Assert.Equal(0, server.LeaveChannel());
            Assert.True(left.Wait(5000));
        }
        finally
        {
            AMessageEvent.DelMessageListenerStr(1, onMessage);
            server.Release();
        }
    }

    [Fact]
    public void RtcServer_SideChannelsAreJoinedOnceAndLeftByName()
    {
        SelrevioRtcServer server = StartRtcServer();
        try
        {
            // Publishing the microphone before any channel is joined returns -1. After JoinChannel
            // it returns 0, and after LeaveChannel it returns -1 again.
            Assert.Equal(-1, server.PublishMicrophoneTrack(true));
            Assert.Equal(0, server.JoinChannel(Channel("room-rtc-2", 7)));
            Assert.Equal(0, server.PublishMicrophoneTrack(true));

            // A side channel is keyed by name and user. Joining the same pair twice returns -1,
            // and leaving with another user id returns -1 and keeps the channel.
            Assert.Equal(0, server.JoinChannelEx(Channel("side-2", 7)));
            Assert.Equal(-1, server.JoinChannelEx(Channel("side-2", 7)));
            Assert.True(server.HasChannelEx("side-2", 7));
            Assert.False(server.HasChannelEx("side-2", 8));
            Assert.Equal(-1, server.LeaveChannelEx("side-2", 8));
            Assert.Equal(0, server.LeaveChannelEx("side-2", 7));
            Assert.False(server.HasChannelEx("side-2", 7));

            Assert.Equal(0, server.LeaveChannel());
            Assert.Equal(-1, server.PublishMicrophoneTrack(true));
        }
        finally
        {
            server.Release();
        }
    }

    [Fact]
    public void RtcServer_PreloadsASongAndOpensItOnTheMusicPlayer()
    {
        SelrevioRtcServer server = StartRtcServer();
        try
        {
            // MediaPlayerID is -1 until InitMusicPlayer creates a player, then positive.
            Assert.Equal(-1, server.MediaPlayerID());
            Assert.Equal(0, server.InitMusicPlayer(new AgoraInitMusicPlayerData { AppID = "a", AppKey = "k", Token = "t", UserID = "1" }));
            Assert.True(server.MediaPlayerID() > 0);

            long song = server.GetSongCode("6625526605", "");
            Assert.True(song > 0);
            // IsPreloaded returns nonzero before PreLoadSong and 0 after it.
            Assert.NotEqual(0, server.IsPreloaded(song));
            Assert.Equal(0, server.PreLoadSong(song));
            Assert.Equal(0, server.IsPreloaded(song));
            Assert.Equal(0, server.Open(song));
            // Removing the cache of a song code returns 0, while code 0 returns -1.
            Assert.Equal(0, server.RemoveCache(song));
            Assert.Equal(-1, server.RemoveCache(0));
            // A second init only renews the token.
            Assert.Equal(0, server.InitMusicPlayer(new AgoraInitMusicPlayerData { Token = "t2" }));
        }
        finally
        {
            server.Release();
        }
    }

    // ---- dialogs through DlgBase ----

    class DlgTest : DlgBase
    {
        public int Shows;
        public int Hides;
        /// <summary>
        /// The overrides call the base first so DlgBase's own show and hide handling still runs,
        /// then count the calls.
        /// </summary>
        public override void OnShow() { base.OnShow(); Shows++; }
        public override void OnHide(int code) { base.OnHide(code); Hides++; }
    }

    [Fact]
    public void DlgBase_ShowsHidesAndRoutesEventsByName()
    {
        var dlg = new DlgTest { mz_Name = "DlgTest" };
        // Adding a second dialog under the same name keeps the first, since GetDlgByName still
        // returns dlg.
        DlgBase.AddDlg(dlg.mz_Name, dlg);
        DlgBase.AddDlg(dlg.mz_Name, new DlgTest());
        (int, object) got = default;
        // The handler records its two arguments so the test can see which event reached it.
        dlg.SetEvent(1, 7, (control, value) => got = (control, value));

        DlgBase.OnDlgShow("DlgTest");
        // A second show of an open dialog does not call OnShow again, so Shows stays 1.
        DlgBase.OnDlgShow("DlgTest");
        Assert.True(dlg.m_OnOpen);
        Assert.Equal(1, dlg.Shows);
        Assert.Same(dlg, DlgBase.GetDlgByName("DlgTest"));

        DlgBase.OnDlgEvent("DlgTest", 1, 7, "tap");
        // An event carrying 8 instead of 7 does not reach the handler, so got keeps the first
        // event.
        DlgBase.OnDlgEvent("DlgTest", 1, 8, "ignored");
        Assert.Equal((7, (object)"tap"), got);

        dlg.mz_CurShowPanelName = "gifts";
        // Hiding with code 2 keeps the current panel name, while hiding with code 1 below clears
        // it to an empty string.
        DlgBase.OnDlgHide("DlgTest", 2);
        Assert.False(dlg.m_OnOpen);
        Assert.Equal("gifts", dlg.mz_CurShowPanelName);
        DlgBase.OnDlgShow("DlgTest");
        DlgBase.OnDlgHide("DlgTest", 1);
        Assert.Equal("", dlg.mz_CurShowPanelName);
        // The repeated show on an already open dialog was not counted, so two shows match two
        // hides.
        Assert.Equal((2, 2), (dlg.Shows, dlg.Hides));

        // Destroy removes the dialog from the registry by name and empties its event dictionary.
        DlgBase.OnDlgDestroy("DlgTest");
        Assert.Null(DlgBase.GetDlgByName("DlgTest"));
        Assert.Empty(dlg.m_EventDic);
    }

    [Fact]
    public void DlgBase_CloseWithoutANameDoesNothing()
    {
        int closed = 0;
        var unnamed = new DlgTest();
        // Close on a dialog without mz_Name does not call m_CloseFunc.
        unnamed.m_CloseFunc = () => closed++;
        unnamed.Close();
        Assert.Equal(0, closed);
    }

    // ---- the H5 window ----

    [Fact]
    public void H5Window_LoadsAPageAndHandsItsMessagesToTheirHandlers()
    {
        using var engine = new TestEngine();
        new GameObject("Timers").AddComponent<TimerManager>();
        var prefab = new GameObject("H5").AddComponent<CanvasWebViewPrefab>();
        var states = new List<ProgressChangeType>();
        // OnLoadStateChanged returns the window, so the state list is attached in the same
        // expression; it records each progress change type.
        Common.H5Window window = Common.H5Window.OpenUrl("https://h5.example.test/game", prefab).OnLoadStateChanged(a => states.Add(a.Type));
        // RunUntil steps the engine until isLoaded is true; the assertion fails if its limit runs
        // out first.
        Assert.True(engine.RunUntil(() => window.isLoaded));
        Assert.Equal("https://h5.example.test/game", prefab.WebView.Url);

        JSONNode received = null;
        Action<Common.H5Window, JSONNode> handler = (w, node) => received = node;
        // Handlers are keyed by the message's "type" number and receive the parsed JSON; the
        // static registration is removed in finally.
        Common.H5Window.AddMsgEvent(9004, handler);
        // The cast gives access to EmitMessage, which raises a page message as if the page had
        // posted it.
        var view = (StandInWebView)prefab.WebView;
        try
        {
            view.EmitMessage("{\"type\":9004,\"value\":\"hi\"}");
            Assert.Equal("hi", (string)received["value"]);

            // A second page goes through about:blank, whose load does not count.
            window.Load("https://h5.example.test/two");
            // Load clears isLoaded at once, before the new page finishes.
            Assert.False(window.isLoaded);
            Assert.True(engine.RunUntil(() => window.isLoaded));
            // Finished appears twice in total, once for each real page.
            Assert.Equal(2, states.FindAll(t => t == ProgressChangeType.Finished).Count);

            // Once closed, the page's messages no longer arrive.
            received = null;
            window.Close();
            view.EmitMessage("{\"type\":9004,\"value\":\"late\"}");
            Assert.Null(received);
        }
        finally
        {
            Common.H5Window.DelMsgEvent(9004, handler);
        }
    }

    // ---- HotHttpUtils against a server on this machine ----

    [Fact]
    public async System.Threading.Tasks.Task HotHttp_ReadsTheServersCodeAndTreatsABadBodyAsFailure()
    {
        // FreePort supplies an unused port for the listener.
        int port = TestEngine.FreePort();
        using var listener = new System.Net.HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // The server answers three requests in turn, one body each: success, an error with a
        // message, and a body that is not JSON. The client calls below must come in the same
        // order.
        var served = System.Threading.Tasks.Task.Run(async () =>
        {
            foreach (string body in new[] { "{\"error\":0,\"data\":{}}", "{\"error\":3,\"error_msg\":\"busy\"}", "<html>" })
            {
                var context = await listener.GetContextAsync();
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        });

        IWebResponse ok = await HotHttpUtils.GetAsync($"http://127.0.0.1:{port}/room", "id=1");
        // IsSuccess is true when error is 0.
        Assert.True(ok.IsSuccess());

        IWebResponse busy = await HotHttpUtils.PostAsync($"http://127.0.0.1:{port}/room", new { id = 1 });
        Assert.False(busy.IsSuccess());
        // GetServerCode and GetServerError read the error and error_msg fields.
        Assert.Equal((3, "busy"), (busy.GetServerCode(), busy.GetServerError()));

        IWebResponse bad = await HotHttpUtils.GetAsync($"http://127.0.0.1:{port}/room", "");
        // A body that is not JSON gives code -1 and a null error, so it counts as a failure
        // instead of throwing.
        Assert.Equal(-1, bad.GetServerCode());
        Assert.Null(bad.GetServerError());
        // Awaiting the server task surfaces any exception it raised and confirms all three
        // requests were served.
        await served;
    }

    [Fact]
    public void AMessageProcess_AListenerMayUnregisterWhileItsMessageIsDispatched()
    {
        var got = new List<string>();
        Action<string> once = null;
        // once removes itself during its own dispatch. always, added after it, still gets "a" in
        // that dispatch, and only always gets "b".
        once = m => { got.Add("once " + m); AMessageProcess.DelMessageListenerStr(9005, once); };
        Action<string> always = m => got.Add("always " + m);
        Action<Selrevio.NetResponse> onceNet = null;
        // The Net channel is checked the same way with NetResponse messages.
        onceNet = m => { got.Add("once net"); AMessageProcess.DelMessageListenerNet(9005, onceNet); };
        Action<Selrevio.NetResponse> alwaysNet = m => got.Add("always net");
        AMessageProcess.AddMessageListenerStr(9005, once);
        AMessageProcess.AddMessageListenerStr(9005, always);
        AMessageProcess.AddMessageListenerNet(9005, onceNet);
        AMessageProcess.AddMessageListenerNet(9005, alwaysNet);
        try
        {
            AMessageProcess.DoMessageStr(9005, "a");
            AMessageProcess.DoMessageStr(9005, "b");
            AMessageProcess.DoMessageNet(9005, new Selrevio.NetResponse());
            Assert.Equal(new[] { "once a", "always a", "always b", "once net", "always net" }, got);
        }
        finally
        {
            // once and onceNet removed themselves, so only the other two are left to remove.
            AMessageProcess.DelMessageListenerStr(9005, always);
            AMessageProcess.DelMessageListenerNet(9005, alwaysNet);
        }
    }

    [Fact]
    public void CommonUtils_EmitSendsItsTypeAndDataOnTheRoomSocket()
    {
        var sent = new List<string>();
        // emit and disconnect listen on two AMessageEvent ids, and only the emit id may receive a
        // message.
        Action<string> emit = m => sent.Add("emit " + m);
        Action<string> disconnect = m => sent.Add("disconnect");
        AMessageEvent.AddMessageListenerStr(-700003, emit);
        AMessageEvent.AddMessageListenerStr(-700002, disconnect);
        try
        {
            Common.CommonUtils.Emit("initlist", new { cid = 1001 });
            // Emit wraps the name and payload as {"type": name, "data": payload}, with the
            // anonymous object's properties as data's fields, and sends it as one string.
            Assert.Equal(new[] { "emit {\"type\":\"initlist\",\"data\":{\"cid\":1001}}" }, sent);
        }
        finally
        {
            AMessageEvent.DelMessageListenerStr(-700003, emit);
            AMessageEvent.DelMessageListenerStr(-700002, disconnect);
        }
    }

    [Fact]
    public void AgoraManager_ResumeKeepsTheVoiceEngine()
    {
        using var engine = new TestEngine();
        var agora = new GameObject("Boot").AddComponent<AgoraManager>();
        // AgoraManager sets inst once it is running, and RunUntil waits for that.
        Assert.True(engine.RunUntil(() => AgoraManager.inst == agora));

        agora.Pause();
        agora.Resume();
        // A voice engine call after Pause and Resume still returns 0, so the engine survives the
        // pair.
        Assert.Equal(0, agora.EnableAudioVolumeIndication(500, 3, false));
    }

    // ---- the video component's VAP layout ----

    [Fact]
    public void VideoComponent_AnUnreadableVapLayoutKeepsTheLastOne()
    {
        using var engine = new TestEngine();
        var video = new GameObject("Video").AddComponent<VideoComponent>();
        video.material = new Material(Shader.Find("UI/VAP"));
        video.url = "https://v.example.test/pet.mp4";
        // The layout describes a 1000 by 800 video whose left half is the colour frame and right
        // half the alpha frame, shown at 300 by 400.
        const string layout = "{\"info\":{\"v\":2,\"f\":1,\"w\":300,\"h\":400,\"fps\":25,\"videoW\":1000,\"videoH\":800,\"isVapx\":0,\"orien\":0,\"rgbFrame\":[0,0,500,400],\"aFrame\":[500,0,500,400]}}";
        video.SetVapJson(layout);
        var panel = (RectTransform)video.transform.GetChild(0);
        // The child panel takes the w and h values, 300 and 400.
        Assert.Equal(new Vector2(300, 400), panel.sizeDelta);
        Vector4 rgb = video.material.GetVector("_MainTex_ST");
        // x is 0.5: the colour frame's width 500 over the video width 1000.
        Assert.Equal(0.5f, rgb.x);

        // Malformed text, a failed download's empty text, a frame of three numbers.
        foreach (string json in new[] { "{\"info\":", "", layout.Replace("[0,0,500,400]", "[0,0,500]") })
        {
            // Each bad input is applied in turn, and size and material vector must keep the last
            // good layout's values.
            video.SetVapJson(json);
            Assert.Equal(new Vector2(300, 400), panel.sizeDelta);
            Assert.Equal(rgb, video.material.GetVector("_MainTex_ST"));
        }
    }

    [Fact]
    public void PlayVap_AnUnreadableCachedLayoutPlaysNothing()
    {
        using var engine = new TestEngine();
        // mVidoePlayer is not public on PlayVapNew, so reflection sets it.
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        string dir = AppConst.resourcesPath + "DowLoadVideo/";
        Directory.CreateDirectory(dir);
        // Lower-case hex of the MD5 of the URL's UTF-8 bytes.
        string Md5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
        const string video = "https://v.example.test/bad.mp4", json = "https://v.example.test/bad.json";
        // Each file is written both under the URL's last part and under the MD5 name. The mp4s are
        // empty, and the layout is truncated under the plain name and empty under the MD5 name.
        File.WriteAllText(dir + "bad.mp4", "");
        File.WriteAllText(dir + "bad.json", "{\"info\":");
        File.WriteAllText(dir + Md5(video) + ".mp4", "");
        File.WriteAllText(dir + Md5(json) + ".json", "");

        var vapNew = new GameObject("VapNew").AddComponent<PlayVapNew>();
        var vap = new GameObject("Vap").AddComponent<PlayVap>();
        var players = new[] { new GameObject("P1").AddComponent<UnityEngine.Video.VideoPlayer>(), new GameObject("P2").AddComponent<UnityEngine.Video.VideoPlayer>() };
        typeof(PlayVapNew).GetField("mVidoePlayer", flags).SetValue(vapNew, players[0]);
        vap.mVidoePlayer = players[1];
        vapNew.mRawImg = new GameObject("I1").AddComponent<UnityEngine.UI.RawImage>();
        vap.mRawImg = new GameObject("I2").AddComponent<UnityEngine.UI.RawImage>();
        vapNew.m_Mat = vap.m_Mat = new Material(Shader.Find("UI/VAP"));
        // The second player starts inactive, and both players must still be inactive after the
        // calls.
        players[1].gameObject.SetActive(false);

        // PlayVapNew's cached layout is empty, PlayVap's malformed: neither plays at size zero.
        vapNew.PlayByUrl(video, json);
#pragma warning disable CS0618
        // CS0618 is suppressed because PlayVap.Play is marked obsolete.
        vap.Play(video, json);
#pragma warning restore CS0618
        foreach (var player in players) Assert.False(player.gameObject.activeSelf);
        // The raw images keep 100 by 100, so no layout was applied to either.
        Assert.Equal(new Vector2(100, 100), vapNew.mRawImg.rectTransform.sizeDelta);
        Assert.Equal(new Vector2(100, 100), vap.mRawImg.rectTransform.sizeDelta);
    }

    [Fact]
    public void H5Window_ASecondLoadBeforeTheFirstEndsReportsNoFailure()
    {
        using var engine = new TestEngine();
        new GameObject("Timers").AddComponent<TimerManager>();
        var prefab = new GameObject("H5").AddComponent<CanvasWebViewPrefab>();
        var states = new List<ProgressChangeType>();
        Common.H5Window window = Common.H5Window.OpenUrl("https://h5.example.test/game", prefab).OnLoadStateChanged(a => states.Add(a.Type));
        // The second Load comes right after OpenUrl, before the first page finishes.
        window.Load("https://h5.example.test/two");
        Assert.True(engine.RunUntil(() => window.isLoaded));

        // Past the first load's timeout.
        engine.RunUntil(() => false, (window.timeout + 1) * 60);
        // With a predicate that is never true, RunUntil runs its whole limit of (timeout + 1) *
        // 60, and the replaced first load must not report Failed.
        Assert.DoesNotContain(ProgressChangeType.Failed, states);
    }
}
