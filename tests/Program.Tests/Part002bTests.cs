using System;
using System.Collections.Generic;
using UnityEngine;
using WolfKill;
using Xunit;

/// <summary>
/// Part 002 (WolfKill), the root-level files: the jobs they bring in beyond Part002Tests.
/// </summary>
public class Part002bTests
{
    // A private voice message as the IM log holds it is read the way the private-chat dialog reads
    // it: first as a plain message for its kind, then as that kind with its attachment.
    [Fact]
    public void VoiceMessageIsReadWithItsKindSenderAndAttachment()
    {
        const string json = "{\"msg_type\":2,\"to_type\":0,\"from_id\":\"11\",\"talk_id\":\"22\",\"time\":1700,"
            + "\"client_msg_id\":\"c1\",\"log_status\":1,"
            + "\"msg_attach\":{\"dur\":3000,\"url\":\"http://127.0.0.1/a.aac\",\"md5\":\"m5\",\"ext\":\"aac\"}}";

        WKNIMConcreteMessage plain = WKJsonParser.Deserialize<WKNIMConcreteMessage>(json);
        Assert.Equal(WKNIMMessageType.kNIMMessageTypeAudio, plain.MessageType);

        WKNIMAudioMessage audio = WKJsonParser.Deserialize<WKNIMAudioMessage>(json);
        Assert.Equal("11", audio.SenderID);
        Assert.Equal("22", audio.ReceiverID);
        Assert.Equal(WKNIMMsgLogStatus.kNIMMsgLogStatusUnread, audio.MsgLogStatus);
        Assert.Equal(3000, audio.AudioAttachment.Duration);
        Assert.Equal("aac", audio.AudioAttachment.FileExtension);
        Assert.Equal("m5", audio.AudioAttachment.MD5);

        // A broken log entry reads as nothing rather than failing the chat.
        Assert.Null(WKJsonParser.Deserialize<WKNIMAudioMessage>("{\"msg_type\":"));
    }

    // The JSON helper's loose read keeps every key, nested pairs included, and gives null for bad input.
    [Fact]
    public void LooseJsonReadKeepsKeysAndRefusesBrokenInput()
    {
        IDictionary<string, object> dict = WKJsonParser.FromJson("{\"uid\":7,\"name\":\"wolf\",\"pair\":{\"Key\":\"a\",\"Value\":1}}");
        Assert.Equal(7L, dict["uid"]);
        Assert.Equal("wolf", dict["name"]);
        Assert.True(dict.ContainsKey("pair"));

        Assert.Null(WKJsonParser.FromJson("{\"uid\":"));
    }

    // The shop's daily red dot: a day is new until the next midnight is stored, then not again
    // before that midnight.
    [Fact]
    public void DailyMarkHoldsUntilTheNextMidnight()
    {
        using (var engine = new TestEngine())
        {
            Assert.True(WKDateTimeConvert.GetIsNewDay("shop_icon"));
            PlayerPDHelper.SetIntTime("shop_icon", WKDateTimeConvert.GetMidNightTimestamp());
            Assert.False(WKDateTimeConvert.GetIsNewDay("shop_icon"));
        }
    }

    /// <summary>The start scene's UI root and UIManager, after their first frame.</summary>
    static void UIScene()
    {
        var root = new GameObject("UIRoot");
        new GameObject("UICamera").AddComponent<Camera>().transform.SetParent(root.transform);
        root.AddComponent<UIRoot>();
        root.AddComponent<UIManager>();
        new GameObject("Resources").AddComponent<ResourceManager>();
        EngineLoop.Tick(StartScene.FrameSeconds);
    }

    /// <summary>The coin-use confirm as its prefab holds it (its objects in the dialog's order), loaded and shown.</summary>
    static UIToggle LoadedCoinConfirm(DlgBase dlg, out UIText title)
    {
        var go = new GameObject(dlg.mz_Name);
        dlg.m_Dlg = go.AddComponent<UISystem>();
        var objs = new GameObject[11];
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i] = new GameObject("obj" + i);
            objs[i].transform.SetParent(go.transform);
        }
        foreach (int i in new[] { 0, 1, 4, 8, 9 }) objs[i].AddComponent<UIText>();
        objs[2].AddComponent<UIImage>();
        UIToggle toggle = objs[5].AddComponent<UIToggle>();
        dlg.m_Dlg.relatedGameObject = objs;
        dlg.OnInit(go);
        DlgBase.OnDlgShow(dlg.mz_Name);
        title = objs[0].GetComponent<UIText>();
        return toggle;
    }

    // Spending coins in a room asks first: the confirm shows its texts, hands the "don't ask again"
    // choice to the caller's confirm, and closes; a confirm left open closes without an answer
    // when the speaking seat moves on.
    [Fact]
    public void CoinUseConfirmHandsOnTheChoiceAndClosesWhenTheSpeakerMoves()
    {
        var answers = new List<bool>();
        var param = new DlgWkUseCoinConfirm.UIOpenParam { type = 0, titleText = "Use 100 coins", rightBtnAction = on => answers.Add(on) };
        using (new TestEngine())
        {
            UIScene();
            var dlg = DlgWkUseCoinConfirm._ins;
            dlg.Open(null, null, param);
            UIToggle noMoreTips = LoadedCoinConfirm(dlg, out UIText title);
            Assert.Equal("Use 100 coins", title.text);
            noMoreTips.isOn = true;
            DlgBase.OnDlgEvent("DlgWkUseCoinConfirm", (int)UIEventName.UI_BTNCLICK, 2, null);
            Assert.Equal(new[] { true }, answers);
            Assert.False(UIManager.instance.TryGetDlgSystem("DlgWkUseCoinConfirm", out _));
        }
        using (new TestEngine())
        {
            UIScene();
            var dlg = DlgWkUseCoinConfirm._ins;
            dlg.Open(null, null, param);
            LoadedCoinConfirm(dlg, out _);
            Assert.True(UIManager.instance.TryGetDlgSystem("DlgWkUseCoinConfirm", out _));
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NowSpeakSeatChange", 3);
            Assert.False(UIManager.instance.TryGetDlgSystem("DlgWkUseCoinConfirm", out _));
            Assert.Single(answers);
        }
    }

    // A luxury room's entry coin setting whose saved coin is no longer among the offered options
    // (none is marked): confirming without a new pick changes nothing and closes the dialog.
    [Fact]
    public void EntryCoinConfirmWithTheSavedCoinNotOfferedCloses()
    {
        using (var engine = new TestEngine())
        {
            UIScene();
            var dlg = DlgDeluxeCoinSetting._ins;
            dlg.Open(null, null, new RoomSetInfo
            {
                needCoins = 7,
                needCoinsLimits = new List<NeedCoinsLimit>
                {
                    new NeedCoinsLimit { id = 0, value = "0" },
                    new NeedCoinsLimit { id = 1, value = "1000" },
                },
            });
            var go = new GameObject(dlg.mz_Name);
            dlg.m_Dlg = go.AddComponent<UISystem>();
            var objs = new GameObject[5];
            for (int i = 0; i < objs.Length; i++) objs[i] = new GameObject("obj" + i);
            var rows = new GameObject[2];
            for (int r = 0; r < rows.Length; r++)
            {
                var parts = new GameObject[5];
                for (int i = 0; i < parts.Length; i++) parts[i] = new GameObject("part" + i);
                parts[2].AddComponent<UIText>();
                rows[r] = new GameObject("row" + r);
                rows[r].AddComponent<UIItem>().relatedGameObject = parts;
            }
            objs[0].AddComponent<UIItem>().relatedGameObject = rows;
            objs[2].AddComponent<UIText>();
            objs[3].AddComponent<UIScrollView>();
            objs[4].AddComponent<UIImage>();
            dlg.m_Dlg.relatedGameObject = objs;
            dlg.OnInit(go);
            DlgBase.OnDlgShow(dlg.mz_Name);
            Assert.True(UIManager.instance.TryGetDlgSystem("DlgDeluxeCoinSetting", out _));

            DlgBase.OnDlgEvent("DlgDeluxeCoinSetting", 10, 200, null);
            Assert.True(engine.RunUntil(() => !UIManager.instance.TryGetDlgSystem("DlgDeluxeCoinSetting", out _), 60));
        }
    }

    // A full-screen gift played by the native SDK, whose answer has no icon to fly to the seat,
    // ends there: with nothing else queued the gift dialog closes.
    [Fact]
    public void NativeFullGiftAnsweredWithoutAnIconEnds()
    {
        using (var engine = new TestEngine())
        {
            UIScene();
            new GameObject("timers").AddComponent<TimerManager>();
            var dlg = DlgWKShowNativeFullGift._ins;
            var gift = new WKTotalRoomGiftData { teacherid = 5, giftid = 3, svga_app = "https://cdn.example/rose_app.svga" };
            dlg.Open(null, null, new object[] { gift, new Dictionary<int, Transform>() });
            var go = new GameObject(dlg.mz_Name);
            dlg.m_Dlg = go.AddComponent<UISystem>();
            var image = new GameObject("PrefabImage");
            image.AddComponent<UIImage>();
            dlg.m_Dlg.relatedGameObject = new[] { image, new GameObject("ShowImage") };
            dlg.OnInit(go);
            DlgBase.OnDlgShow(dlg.mz_Name);
            engine.RunUntil(() => false, 30); // the queue's timer hands the gift to the SDK

            AMessageProcess.DoMessageStr((int)SDKType.PLAYSVGA, "{\"tag\":8,\"code\":0,\"pos\":\"5\"}");
            Assert.True(engine.RunUntil(() => !UIManager.instance.TryGetDlgSystem("DlgWKShowNativeFullGift", out _), 60));
        }
    }

    // The member lists' last login reads as the largest whole unit ago; an activity's countdown
    // never goes below nothing once its time has passed.
    [Fact]
    public void LastLoginAgoAndCountdownToATime()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Assert.Equal("刚刚", TimeUtil.FormatTimeAgo(TimeUtil.FromTimetag(now - 20_000, true)));
        Assert.Equal("5分钟前", TimeUtil.FormatTimeAgo(TimeUtil.FromTimetag(now - 5 * 60_000 - 1000, true)));
        Assert.Equal("2天前", TimeUtil.FormatTimeAgo(TimeUtil.FromTimetag(now - 50 * 3_600_000L, false)));

        TimeSpan left = TimeUtil.FormatTimeFuture(TimeUtil.FromTimeTagByMilliSecond(now + 3 * 3_600_000L + 60_000, true));
        Assert.Equal(3, left.Hours);
        Assert.Equal(TimeSpan.Zero, TimeUtil.FormatTimeFuture(TimeUtil.FromTimeTagByMilliSecond(now - 1000, true)));
    }
    // A gift dialog slot shows a magic card's price and hands the dialog its id with the tag flag
    // digit, which the dialog reads back as the card's kind; a selected slot shows its worth.
    [Fact]
    public void GiftSlotCarriesTheGiftsIdAndKindToTheDialog()
    {
        using (new TestEngine())
        {
            new GameObject("http").AddComponent<GameCode.Scripts.Manager.HttpLoad>();
            var row = new GameObject("slot");
            var objs = new GameObject[9];
            for (int i = 0; i < objs.Length; i++) objs[i] = new GameObject("obj" + i);
            objs[0].AddComponent<UIButton>();
            objs[2].AddComponent<UIImage>();
            foreach (int i in new[] { 3, 4, 7 }) objs[i].AddComponent<UIText>();
            objs[5].AddComponent<UIImage>();
            objs[8].AddComponent<UIButton>();
            row.AddComponent<UIItem>().relatedGameObject = objs;
            // The hall has a gift cell of the same name: the game's is taken from its own assembly.
            Type cell = typeof(DlgWKGift).Assembly.GetType("GiftListItem");
            object slot = cell.GetMethod("Make").Invoke(null, new object[] { row.transform });
            var card = new WKGiftItemResponse { id = 42, Type = 7, Price = 150, Tag = "x2", Title = "Rose" };
            cell.GetMethod("SetGiftItem").Invoke(null, new object[] { slot, card, 1 });
            int value = Convert.ToInt32(objs[0].GetComponent<UIButton>().value);
            Assert.Equal(421, value);
            Assert.Equal(1, DlgWKGift._ins.GetFirstDigit(value));
            Assert.Equal("15", objs[4].GetComponent<UIText>().text);
            cell.GetMethod("SetCurrent").Invoke(null, new object[] { slot, true, true, false });
            Assert.True(objs[6].activeSelf);
            Assert.False(objs[8].activeSelf);
        }
    }
}
