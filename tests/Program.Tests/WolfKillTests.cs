using System;
using System.IO;
using Google.Protobuf;
using Microsoft.Data.Sqlite;
using SqliteDriver;
using WolfKill;
using WolfKill.Config;
using Xunit;

/// <summary>
/// WolfKill: the game's jobs through its own code, then the rules they rest on.
/// </summary>
public class WolfKillTests
{
    // A snapshot as the game server sends it (id 3) is parsed by the game's message pool with
    // every part the table shows: the table, the stage, the speaker and the vote.
    [Fact]
    public void SnapshotFromTheServerIsParsedWhole()
    {
        var sent = new SCSnapshotData
        {
            TableInfo = new SCTableInfo { TableId = 7, BoardID = 9, SelfId = 3 },
            TimeStageInfo = new SCTimeStageInfo { TimeStageEnum = PBTimeStageEnum.Night, Days = 2 },
            ScSpeakNotice = new SCSpeakNotice { SpeakerSeatID = 4, EndTime = 1000 },
            VoteShow = new SCVoteTicketTypeShow { Type = 1, OutSeatID = 5 },
            PoliceSeatId = 0,
            GameId = "g-1",
        };
        sent.TableInfo.PlayerInfos.Add(new PBPlayerInfo { SeatID = 3 });

        var got = (SCSnapshotData)MsgPool.GetMsg(3, sent.ToByteArray());

        Assert.Equal(sent, got);
        Assert.Equal(9, got.TableInfo.BoardID);
        Assert.Equal(PBTimeStageEnum.Night, got.TimeStageInfo.TimeStageEnum);
        Assert.Equal(4, got.ScSpeakNotice.SpeakerSeatID);
        Assert.True(got.HasPoliceSeatId); // an optional field set to its zero value still counts
        Assert.Null(got.XunfeiInfo);
    }

    // The ids the pool knows map to their own message types; an id in a gap has no message, and
    // a payload that is not the message is refused rather than read as an empty one.
    [Fact]
    public void MessagePoolMapsIdsAndRefusesBadPayloads()
    {
        Assert.IsType<SCPhaseInfo>(MsgPool.GetMsg((int)MsgId.ScphaseInfo, new SCPhaseInfo { PhaseTableID = 12 }.ToByteArray()));
        Assert.IsType<SCUseSkillResponse>(MsgPool.GetMsg(9, new SCUseSkillResponse { SkillID = 3 }.ToByteArray()));
        Assert.Null(MsgPool.GetMsg(8, Array.Empty<byte>()));
        Assert.ThrowsAny<InvalidProtocolBufferException>(() => MsgPool.GetMsg(3, new byte[] { 0x0a, 0x05, 0x01 }));
    }

    // The game's config classes read their rows from WolfKillData.bytes as the build made it, once
    // WolfKillGame has opened it as the WolfKill table file, whatever table name each class uses.
    [Fact]
    public void ConfigRowsAreReadFromTheGamesDataFile()
    {
        using var engine = new TestEngine();
        // A copy: the package's own file is shared by the whole run (the update tests compare it).
        string db = Path.Combine(engine.Dir, "Persistent", "WolfKillData.bytes");
        File.Copy(Path.Combine(engine.Dir, "StreamingAssets", "WolfKillData.bytes"), db);
        AddRow(db, "conf_TableBotAction", 7, "wait", 1, 3, 2, "[10,11]", "[60,40]", "", "[1]");
        SqliteManager.Initialize(EDataTableType.WolfKill, db, _ => { }, _ => { });
        try
        {
            ConfTableBotAction row = ConfTableBotAction.Get(7);
            Assert.Equal("wait", row.des);
            Assert.Equal(new[] { 10, 11 }, row.node_1);
            Assert.Equal(new[] { 60, 40 }, row.weight_1);
            Assert.Empty(row.node_2);
            Assert.Null(ConfTableBotAction.Get(8));
        }
        finally
        {
            SqliteManager.CloseSql(EDataTableType.WolfKill);
        }
    }

    internal static void AddRow(string db, string table, params object[] values)
    {
        using var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = db, Pooling = false }.ToString());
        connection.Open();
        using var command = connection.CreateCommand();
        var names = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            names[i] = "$p" + i;
            command.Parameters.AddWithValue(names[i], values[i]);
        }
        command.CommandText = "INSERT INTO " + table + " VALUES (" + string.Join(", ", names) + ")";
        command.ExecuteNonQuery();
    }

    // A phase change as the server sends it (SCPhaseInfo, id 17) reaches the game's listeners for
    // that id, parsed; a listener taken off hears no more, and another id's listener hears nothing.
    [Fact]
    public void PhaseChangeReachesTheListenersOfItsId()
    {
        SCPhaseInfo heard = null;
        int votes = 0;
        Action<object> onPhase = msg => heard = (SCPhaseInfo)msg;
        Action<object> onVote = msg => votes++;
        MsgHandler.RegisterListener(MsgId.ScphaseInfo, onPhase);
        MsgHandler.RegisterListener(MsgId.ScvotableSeatIds, onVote);
        try
        {
            MsgHandler.OnMessage((int)MsgId.ScphaseInfo, new SCPhaseInfo { PhaseTableID = 301, EndTime = 9000 }.ToByteArray());
            Assert.Equal(301, heard.PhaseTableID);
            Assert.Equal(9000, heard.EndTime);
            Assert.Equal(0, votes);

            MsgHandler.UnRegisterListener(MsgId.ScphaseInfo, onPhase);
            MsgHandler.OnMessage((int)MsgId.ScphaseInfo, new SCPhaseInfo { PhaseTableID = 302 }.ToByteArray());
            Assert.Equal(301, heard.PhaseTableID);
        }
        finally
        {
            MsgHandler.Clear();
        }
    }

    // A listener that fails stops the dispatch of that message and the failure reaches the socket
    // that read it; an id the game does not know is dropped without parsing.
    [Fact]
    public void DispatchFailuresAndUnknownIds()
    {
        using var engine = new TestEngine();
        MsgHandler.RegisterListener(MsgId.ScphaseInfo, msg => throw new InvalidOperationException("listener"));
        try
        {
            Assert.Throws<InvalidOperationException>(() => MsgHandler.OnMessage((int)MsgId.ScphaseInfo, new SCPhaseInfo().ToByteArray()));
            MsgHandler.OnMessage(987654, new byte[] { 0xff, 0xff });
        }
        finally
        {
            MsgHandler.Clear();
        }
    }

    sealed class RecordingState : IGameState
    {
        public readonly System.Collections.Generic.List<string> Calls;
        public RecordingState(EWKStates state, System.Collections.Generic.List<string> calls) { State = state; Calls = calls; }
        public EWKStates State { get; }
        public void Enter() => Calls.Add("enter " + State);
        public void Exit() => Calls.Add("exit " + State);
    }

    // The game's state machine leaves the state it is in before it enters the next, keeps the one
    // before, and refuses a state nobody registered, staying where it is.
    [Fact]
    public void StateMachineLeavesBeforeEnteringAndRefusesUnknownStates()
    {
        var calls = new System.Collections.Generic.List<string>();
        GameState.AddStates(new RecordingState(EWKStates.ROOM, calls));
        GameState.AddStates(new RecordingState(EWKStates.GAME, calls));

        GameState.EnterState(EWKStates.ROOM);
        GameState.EnterState(EWKStates.GAME);
        Assert.Equal(new[] { "enter ROOM", "exit ROOM", "enter GAME" }, calls);
        Assert.Equal(EWKStates.GAME, GameState.CurrentState.State);
        Assert.Equal(EWKStates.ROOM, GameState.PreState.State);

        GameState.EnterState(EWKStates.LUXURYGAME);
        Assert.Equal(EWKStates.GAME, GameState.CurrentState.State);
        Assert.DoesNotContain("enter LUXURYGAME", calls);
    }

    /// <summary>The game's web API on this machine (app.txt's ApiHost pointed at it for this test;
    /// the next TestEngine reads app.txt again): the path answered with body and its request
    /// handed to asked, any other path not found.</summary>
    static System.Net.HttpListener GameApiAnswering(string path, string body, Action<System.Net.HttpListenerRequest> asked)
    {
        var web = TestEngine.Serve(call =>
        {
            if (call.Request.Url.AbsolutePath == path)
            {
                asked?.Invoke(call.Request);
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
                call.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else call.Response.StatusCode = 404;
        }, out AppConst.apiHost);
        return web;
    }

    // A luxury room's claim typed with '&', '#' and '+' reaches the game's web API whole, as the
    // text to save.
    [Fact]
    public void LuxuryRoomClaimReachesTheServerWhole()
    {
        using var engine = new TestEngine();
        new UnityEngine.GameObject("Timers").AddComponent<TimerManager>();
        string content = null;
        using var web = GameApiAnswering("/permanent/editClaim", "{\"code\":1,\"message\":\"\"}", r => content = r.QueryString["content"]);
        IxsaRa.Singleton<LuxuryRoomMod>.Inst.ResetRoomClaim("Wolves & seers #1 + 2");
        Assert.True(engine.RunUntil(() => content != null, 100000));
        Assert.Equal("Wolves & seers #1 + 2", content);
    }

    // The lucky bag's red point shows for a pool updated since the player last opened it, and not
    // for the update the player has seen (LuckyBagInfo stores it on opening).
    [Fact]
    public void LuckyBagRedPointShowsOnlyForAnUnseenUpdate()
    {
        using var engine = new TestEngine();
        new UnityEngine.GameObject("Timers").AddComponent<TimerManager>();
        object shown = null;
        EventFunction onRed = o => shown = o;
        LE_Single<LE_Event_Mgr>.Get().AddEvent("LuckyBagNewInfo", onRed);
        using var web = GameApiAnswering("/coinBox/lotteryUpdateInfo", "{\"code\":0,\"data\":{\"updateTime\":1700}}", null);
        try
        {
            UnityEngine.PlayerPrefs.SetString(LuckyBagMod.PlayerPrefsLuckyBagUpdateTime, "1700");
            UnityEngine.PlayerPrefs.SetInt(LuckyBagMod.PlayerPrefsFirstInstall, 1);
            Assert.False(LuckyBagMod.GetRedState());
            Assert.True(engine.RunUntil(() => shown != null, 100000));
            Assert.Equal(false, shown);

            UnityEngine.PlayerPrefs.SetString(LuckyBagMod.PlayerPrefsLuckyBagUpdateTime, "1600");
            shown = null;
            LuckyBagMod.GetRedState();
            Assert.True(engine.RunUntil(() => shown != null, 100000));
            Assert.Equal(true, shown);
        }
        finally
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuckyBagNewInfo", onRed);
        }
    }

    // The season pass keeps its home data from one open to the next: hiding the screen leaves the
    // data's level rewards and pass configs, which the next open shows and its buy buttons read.
    [Fact]
    public void SeasonPassHideLeavesTheKeptHomeData()
    {
        using var engine = new TestEngine();
        var data = new SeasonPassHomeDataResponse
        {
            passportRewards = new System.Collections.Generic.List<SeasonPassLvReward> { new SeasonPassLvReward { level = 1 }, new SeasonPassLvReward { level = 2 } },
            passportConfigVos = new System.Collections.Generic.List<SeasonPassLvConf> { new SeasonPassLvConf { goodsId = "star" }, new SeasonPassLvConf { goodsId = "vip" } },
        };
        DlgWkSeasonPass._ins.ResetViewData(data);
        DlgWkSeasonPass._ins.OnHide(0);
        Assert.Equal(new[] { 1, 2 }, data.passportRewards.ConvertAll(r => r.level));
        Assert.Equal(new[] { "star", "vip" }, data.passportConfigVos.ConvertAll(c => c.goodsId));
    }

    // A picture banner turns its pages by itself; a drag past its first page settles back on
    // that page with its dot lit, and a drag too short to turn a page leaves the paging going on.
    [Fact]
    public void BannerSettlesAfterADragAndKeepsPaging()
    {
        using var engine = new TestEngine();
        var view = new UnityEngine.GameObject("banner", typeof(UnityEngine.RectTransform));
        ((UnityEngine.RectTransform)view.transform).sizeDelta = new UnityEngine.Vector2(600, 300);
        var scroll = view.AddComponent<UnityEngine.UI.ScrollRect>();
        var content = new UnityEngine.GameObject("content", typeof(UnityEngine.RectTransform));
        content.transform.SetParent(view.transform, false);
        scroll.content = (UnityEngine.RectTransform)content.transform;
        var dots = new UnityEngine.GameObject("dots");
        dots.transform.SetParent(view.transform, false);
        dots.AddComponent<UnityEngine.UI.ToggleGroup>();
        var toggles = new UnityEngine.UI.Toggle[3];
        for (int i = 0; i < 3; i++)
        {
            new UnityEngine.GameObject("page" + i, typeof(UnityEngine.RectTransform)).transform.SetParent(content.transform, false);
            var dot = new UnityEngine.GameObject("dot" + i);
            dot.transform.SetParent(dots.transform, false);
            toggles[i] = dot.AddComponent<UnityEngine.UI.Toggle>();
        }
        var banner = view.AddComponent<PictureBannerWidget>();
        Assert.True(engine.RunUntil(() => toggles[0].isOn));
        banner.SetSliderTime(1);

        banner.OnBeginDrag(null);
        scroll.horizontalNormalizedPosition = -0.05f;
        banner.OnEndDrag(null);
        Assert.True(toggles[0].isOn);
        Assert.True(engine.RunUntil(() => Math.Abs(scroll.horizontalNormalizedPosition) < 0.01f, 30));

        banner.OnBeginDrag(null);
        banner.OnEndDrag(null);
        Assert.True(engine.RunUntil(() => toggles[1].isOn, 120));
    }
}
