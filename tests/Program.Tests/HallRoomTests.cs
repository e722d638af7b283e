extern alias Hall;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using Xunit;

/// <summary>
/// Hall, a chat room on the hall server's stand-in and its socket server. The program's
/// modules are one process's singletons, so the program is one client; the second is a connection
/// the test drives in the client's own wire form (the room info call, then frames of
/// {"type", "data"} over wss, as NetManager sends them).
/// </summary>
public class HallRoomTests
{
    const int Room = 1001;

    /// <summary>The servers, the hall's calls pointed at them, the program signed in as the
    /// server's first test account, the start scene with Boot's ILCodeHelper and the voice manager
    /// ILCodeMain adds, and the modules ILCodeMain adds for a room.</summary>
    static HallServer Servers(out IxsaRa.ModuleManager modules)
    {
        var server = new HallServer(TestEngine.FreePort()) { Sockets = new RoomSocketServer(TestEngine.FreePort()) };
        server.Sockets.AddRoom(Room, 1, "聊天室");
        AppConst.apiHost = server.Url;
        Store.CookieValue = HallServer.PassportCookie + "=PASSPORT_TOKEN_PLACEHOLDER_01";
        Store.SELREVIO_COOKIES = new CookieContainer();
        HallModuleTests.UIScene();
        var boot = new GameObject("Boot");
        boot.AddComponent<ILCodeHelper>();
        boot.AddComponent<AgoraManager>();
        modules = new IxsaRa.ModuleManager();
        modules.AddModule(IxsaRa.Singleton<TW_LoginMod>.Inst);
        modules.AddModule(IxsaRa.Singleton<TW_RoomMod>.Inst);
        modules.Init();
        return server;
    }

    /// <summary>A second client of the room: the room info call with its own passport, then the
    /// room's socket, logged in with what the call answered.</summary>
    sealed class SecondClient : IDisposable
    {
        readonly ClientWebSocket _socket = new ClientWebSocket();
        public readonly BlockingCollection<JsonObject> Received = new BlockingCollection<JsonObject>();
        public readonly int Uid;

        public SecondClient(HallServer server, string passport)
        {
            var http = new System.Net.Http.HttpClient();
            http.DefaultRequestHeaders.Add("Cookie", HallServer.PassportCookie + "=" + passport);
            var info = JsonNode.Parse(http.GetStringAsync(server.Url + "/Agora/appv2info?apiver=3&format=json&channel=" + Room).Result)["data"];
            Uid = (int)info["uid"];
            _socket.Options.RemoteCertificateValidationCallback = (s, c, ch, e) => true;
            _socket.ConnectAsync(new Uri("wss://" + info["socket_domain"] + ":" + info["socket_port"]), CancellationToken.None).Wait();
            new Thread(Receive) { IsBackground = true }.Start();
            Emit("login", new { room = 1, uid = Uid, time = (int)info["time"], token = (string)info["socket_token"], ver = 1 });
        }

        public void Emit(string type, object data)
        {
            var bytes = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(new { type, data }));
            _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        }

        void Receive()
        {
            var buffer = new byte[16 * 1024];
            try
            {
                while (true)
                {
                    var result = _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).Result;
                    if (result.MessageType == WebSocketMessageType.Close) break;
                    Received.Add((JsonObject)JsonNode.Parse(Encoding.UTF8.GetString(buffer, 0, result.Count)));
                }
            }
            catch (AggregateException) { }
            Received.CompleteAdding();
        }

        /// <summary>The next frame of typeid that comes in.</summary>
        public JsonObject Next(int typeid)
        {
            while (Received.TryTake(out var frame, 5000))
            {
                if ((int)frame["typeid"] == typeid) return frame;
            }
            return null;
        }

        public void Dispose() => _socket.Abort();
    }

    static bool Heard(ChatMsgType type, Func<object, bool> match) =>
        Enumerable.Range(0, ChatReceiver.instance.msgCount).Select(ChatReceiver.instance.GetMsgData)
            .Any(m => m.msgType == type && match(m.data));

    [Fact]
    public void ChatRoom_TwoClientsMeetSitAndTalkInOneRoom()
    {
        using var engine = new TestEngine();
        using var server = Servers(out var modules);
        var room = IxsaRa.Singleton<TW_RoomMod>.Inst;
        try
        {
            string voice = null;
            GameObject.Find("Boot").GetComponent<AgoraManager>().OnJoinChannel += (channel, uid) => voice = channel + " " + uid;
            bool loggedIn = false;
            EventFunction onLogin = _ => loggedIn = true;
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomLogin", onLogin);
            room.GetRoomInfo(Room);
            // The server takes the program's login, then answers its seat list (empty).
            Assert.True(engine.RunUntil(() => loggedIn, 100000), string.Join("\n", engine.Log));
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomLogin", onLogin);
            int self = Store.userData.uid;
            Assert.Equal(21837085, self);
            // The room's voice channel joined with the key the room info gave, as the program's
            // join callback reports it.
            Assert.True(engine.RunUntil(() => voice == "room" + Room + " " + self, 100000), voice);

            using var second = new SecondClient(server, "PASSPORT_TOKEN_PLACEHOLDER_02");
            Assert.NotNull(second.Next(0));
            Assert.True(engine.RunUntil(() => Heard(ChatMsgType.Enter, d => ((Selrevio.Proto.ChatEnterMsgResponseData)d).uid == second.Uid), 100000));

            // The program takes seat 3: both seat lists show it.
            room.SetWheat(self, 3);
            Assert.True(engine.RunUntil(() => room.m_WheatList.TryGetValue(3, out var s) && s.uid == self, 100000));
            var seats = second.Next(1);
            Assert.Equal(self, (int)seats["data"][0]["uid"]);

            // A chat text the second client sends, in the client's form, reaches the program's chat list.
            second.Emit("message", new { data = Newtonsoft.Json.JsonConvert.SerializeObject(new { uid = new { uid = second.Uid, nickname = "second" }, mode = 1, content = "你好" }) });
            Assert.True(engine.RunUntil(() => Heard(ChatMsgType.Text, d => ((Selrevio.Proto.TextMsgResponseData)d).message == "你好"), 100000));
        }
        finally
        {
            NetManager.Inst.DisConnect();
            ChatReceiver.instance.Stop();
            modules.Dispose();
        }
    }

    /// <summary>A chorus seat as DlgChorusRoom's prefab holds it (the objects IniChorustRoom
    /// reads, and its Perfect child's Animator), set up as OnInit does and given its singer as
    /// the user-list push does (Hall::, as WolfKill holds a PlayerItem of its own).</summary>
    static Hall::PlayerItem ChorusSeat(long uid)
    {
        var seat = new GameObject("Seat");
        var parts = Enumerable.Range(0, 11).Select(i => new GameObject("Part" + i)).ToArray();
        var charm = new GameObject("Charm");
        charm.AddComponent<UIImage>();
        parts[2].transform.SetParent(charm.transform);
        parts[0].AddComponent<UIImage>();
        parts[1].AddComponent<UIText>();
        parts[2].AddComponent<UIText>();
        parts[3].AddComponent<UIButton>();
        foreach (int i in new[] { 5, 6, 7 }) parts[i].AddComponent<SvgaComponent>();
        parts[8].AddComponent<UIImage>();
        parts[10].AddComponent<UIButton>();
        seat.AddComponent<UIItem>().relatedGameObject = parts;
        new GameObject("Perfect").AddComponent<Animator>().transform.SetParent(seat.transform);
        var item = seat.AddComponent<Hall::PlayerItem>();
        item.IniChorustRoom();
        item.SetChorusUserListItem(new ChorusUserInfo { uid = uid, nickname = "用户" + uid, avatar = "" });
        return item;
    }

    [Fact]
    public void ChorusRoom_APerfectPushPlaysOnItsSingersSeat()
    {
        using var engine = new TestEngine();
        using var server = Servers(out var modules);
        modules.AddModule(IxsaRa.Singleton<TW_ChorusMod>.Inst);
        // The seats load their singers' avatars through the loader Boot adds beside the voice manager.
        GameObject.Find("Boot").AddComponent<GameCode.Scripts.Manager.HttpLoad>();
        var chorus = IxsaRa.Singleton<TW_ChorusMod>.Inst;
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        // Reflection, kept to the dialog's seat list (OnInit fills it) and the listener OnShow
        // adds: both need the whole prefab.
        var seats = (System.Collections.Generic.List<Hall::PlayerItem>)typeof(DlgChorusRoom).GetField("_DistPlayerItemList", flags).GetValue(DlgChorusRoom._ins);
        var onPerfect = (EventFunction)Delegate.CreateDelegate(typeof(EventFunction), DlgChorusRoom._ins, "_OnPerfect");
        try
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(Room);
            Assert.True(engine.RunUntil(() => NetManager.Inst.IsConnected, 100000), string.Join("\n", engine.Log));
            // The hall server's stand-in holds no chorus data, so TW_RoomMod's chorus entry can't
            // run: the chorus is entered here as that entry does once GetBaseData has kept its
            // data (an empty one, so that Leave can run).
            typeof(TW_ChorusMod).GetField("_BaseData", flags).SetValue(chorus, new ChorusBaseData());
            chorus.Enter();
            seats.Add(ChorusSeat(7001));
            seats.Add(ChorusSeat(7002));
            LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_PERFECT", onPerfect);

            // The push as the room socket's connection hands it on.
            var push = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(
                "{\"typeid\":33,\"error\":0,\"type\":108,\"cid\":" + Room + ",\"data\":{\"mark\":\"perfect\",\"uid_list\":[7002]}}");
            AMessageProcess.DoMessageNet(push.TypeId, push);

            bool Perfect(Hall::PlayerItem seat) => seat.transform.Find("Perfect").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("perfect");
            Assert.True(Perfect(seats[1]));
            Assert.False(Perfect(seats[0]));
        }
        finally
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_PERFECT", onPerfect);
            seats.Clear();
            chorus.Leave();
            NetManager.Inst.DisConnect();
            ChatReceiver.instance.Stop();
            modules.Dispose();
        }
    }

    [Fact]
    public void ChatRoom_ARoomTheServerDoesNotHoldIsRefused()
    {
        using var engine = new TestEngine();
        using var server = Servers(out var modules);
        try
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(Room + 1);
            // The client's refusal: its toast, and no room socket.
            var toast = typeof(DlgMessage).GetField("m_Message", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.True(engine.RunUntil(() => (string)toast.GetValue(DlgMessage._ins) == "网络连接失败", 100000), string.Join("\n", engine.Log));
            Assert.False(NetManager.Inst.IsConnected);
        }
        finally
        {
            modules.Dispose();
        }
    }

    [Fact]
    public void TeamList_AnEntryWithNoLiveTypeIsListedAndTheKTVRoomLeftOut()
    {
        using var engine = new TestEngine();
        HallModuleTests.UIScene();
        // The room's team list: a team whose live type is empty, and a KTV room (live 13), which a
        // build before KTV (the stand-in's version 1.0.0) leaves out.
        using var web = TestEngine.Serve(call =>
        {
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"error\":0,\"data\":[{\"fid\":1,\"live\":\"\"},{\"fid\":2,\"live\":\"13\"}]}");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out string host);
        string apiHost = AppConst.apiHost;
        bool arraign = AppConst.IsArraign;
        AppConst.apiHost = host;
        // A hall out of the arraignment mode (app.txt's isArraign), which asks for the list.
        AppConst.IsArraign = false;
        var room = IxsaRa.Singleton<TW_RoomMod>.Inst;
        var roomInfo = room.RoomInfo;
        room.RoomInfo = new Selrevio.Proto.LoginRoomInfoData();
        try
        {
            bool listed = false;
            room.GetTeamDataByHttpRequesetAsync(() => listed = true);
            Assert.True(engine.RunUntil(() => listed, 100000), string.Join("\n", engine.Log));
            Assert.Equal(new object[] { 1L }, room.m_TeamInfoList.Select(t => t.fid).ToArray());
        }
        finally
        {
            room.RoomInfo = roomInfo;
            AppConst.IsArraign = arraign;
            AppConst.apiHost = apiHost;
        }
    }

    [Fact]
    public void ChorusRoom_AnEmptyRecordFileGivesTheDefaults()
    {
        using var engine = new TestEngine();
        HallModuleTests.UIScene();
        new GameObject("Boot").AddComponent<AgoraManager>();
        EngineLoop.Tick(StartScene.FrameSeconds);
        var chorus = IxsaRa.Singleton<TW_ChorusMod>.Inst;
        // The room dialog's original-vocal switch, which the record is applied to (OnInit makes
        // it from the prefab).
        var origin = typeof(DlgChorusRoom).GetField("_OriginViewCtr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var view = new GameObject("Origin");
        new GameObject("Open").transform.SetParent(view.transform);
        new GameObject("Close").transform.SetParent(view.transform);
        origin.SetValue(DlgChorusRoom._ins, new ChorusOriginViewCtr(view));
        try
        {
            // A write cut short leaves the record file empty.
            System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "ChorusLocalData.txt"), "");
            chorus.LoadLocalData();
            Assert.Equal(2, chorus.LocalRecordData.Origin);
        }
        finally
        {
            origin.SetValue(DlgChorusRoom._ins, null);
        }
    }

    // ---- the chorus and KTV role actions on the voice stand-in ----

    [Fact]
    public void KTVAudience_TheSubChannelJoinEndsOnlyOnItsOwnCallback()
    {
        using var engine = new TestEngine();
        var boot = new GameObject("Boot");
        boot.AddComponent<ILCodeHelper>();
        var agora = boot.AddComponent<AgoraManager>();
        Assert.True(engine.RunUntil(() => AgoraManager.inst == agora));
        // The device reports joins one after another: the first one's report is held, so that the
        // main channel's comes after the action has subscribed, and before the sub channel's.
        var held = new ManualResetEventSlim();
        AudienceJoinSubChannelAction action = null;
        bool finishedBeforeItsJoin = false;
        agora.OnJoinChannel += (channel, uid) =>
        {
            if (channel == "held") held.Wait();
            if (channel == "sub") finishedBeforeItsJoin = action.IsFinish;
        };
        agora.JoinOrUpdateMultiChannel("held", "key", 1, new Agora.Rtc.ChannelMediaOptions());
        agora.JoinChannel("room" + Room, "key");
        action = new AudienceJoinSubChannelAction("sub", "key", 2, 9);
        action.Update();
        held.Set();
        Assert.True(SpinWait.SpinUntil(() => action.IsFinish, 10000));
        Assert.False(finishedBeforeItsJoin);
        action.Dispose();
    }

    [Fact]
    public void ChorusAudience_JoinsOnceTheSongHasLoadedAfterTheFirstUpdate()
    {
        using var engine = new TestEngine();
        var agora = new GameObject("Boot").AddComponent<AgoraManager>();
        Assert.True(engine.RunUntil(() => AgoraManager.inst == agora));
        var chorus = IxsaRa.Singleton<TW_ChorusMod>.Inst;
        var song = typeof(TW_ChorusMod).GetField("_CurSongInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        song.SetValue(chorus, new ChorusSongInfo { song_code = "40289" });
        try
        {
            var action = new ChorusAudienceJoinChorusAction(Room);
            // Asked to join while the song can't load yet (the music service has no token), and
            // updated once.
            action.Update();
            action.Update();
            // The service comes up and the song loads: the next update asks to join (no host is
            // seated, so the answer, false, comes at once and ends the action).
            agora.InitMusicPlayer("token", "1");
            chorus.PreLoadSong("40289");
            action.Update();
            Assert.True(action.IsFinish);
        }
        finally
        {
            song.SetValue(chorus, null);
        }
    }
}
