using System;
using System.Collections.Generic;
using UnityEngine;
using WolfKill;
using Xunit;

/// <summary>
/// WolfKill, the root-level files: the jobs they bring in beyond WolfKillTests.
/// </summary>
public class WolfKillRootFileTests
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
            ShownWithParts(dlg, o =>
            {
                var rows = new GameObject[2];
                for (int r = 0; r < rows.Length; r++)
                {
                    var parts = new GameObject[5];
                    for (int i = 0; i < parts.Length; i++) parts[i] = new GameObject("part" + i);
                    parts[2].AddComponent<UIText>();
                    rows[r] = new GameObject("row" + r);
                    rows[r].AddComponent<UIItem>().relatedGameObject = parts;
                }
                o[0].GetComponent<UIItem>().relatedGameObject = rows;
            }, typeof(UIItem), null, typeof(UIText), typeof(UIScrollView), typeof(UIImage));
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
            HallDialogTests.UIScene(); // with the device's SDK, which plays the gift
            var dlg = DlgWKShowNativeFullGift._ins;
            var gift = new WKTotalRoomGiftData { teacherid = 5, giftid = 3, svga_app = "https://cdn.example/rose_app.svga" };
            dlg.Open(null, null, new object[] { gift, new Dictionary<int, Transform>() });
            ShownWithParts(dlg, null, typeof(UIImage), null);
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
    // A countdown shown as a draining ring alone, with no time text, still tells its caller when
    // it runs out, and the ring goes.
    [Fact]
    public void RingCountdownWithoutTextTellsItsEnd()
    {
        using var engine = new TestEngine();
        var countdown = new GameObject("countdown").AddComponent<WkTimeSecondCountDown>();
        countdown._Img = new GameObject("ring").AddComponent<UIImage>();
        countdown._Img.transform.SetParent(countdown.transform);
        bool finished = false;
        countdown.SetTimer(0.1f, "", null, () => finished = true);
        Assert.True(engine.RunUntil(() => finished, 60));
        Assert.False(countdown._Img.gameObject.activeSelf);
    }

    // The ring counts on while the game is paused.
    [Fact]
    public void RingCountdownRunsOnWhileTheGameIsPaused()
    {
        using var engine = new TestEngine();
        Time.timeScale = 0;
        bool finished = false;
        new GameObject("countdown").AddComponent<WkTimeSecondCountDown>().SetTimer(0.1f, "", null, () => finished = true);
        Assert.True(engine.RunUntil(() => finished, 60));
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

    // A member of a nine-digit uid on the family's manager rows: picked for a seat, the row hands
    // the dialog the uid joined with the seat's role, which the dialog asks the server to appoint;
    // a member row's recall button holds the joined number too.
    [Fact]
    public void ManagerRowHandsALargeUidToTheAppointCall()
    {
        using var engine = new TestEngine();
        string asked = null;
        using var web = TestEngine.Serve(call => asked = call.Request.Url.PathAndQuery, out AppConst.apiHost);
        new GameObject("http").AddComponent<GameCode.Scripts.Manager.HttpLoad>();
        var head = new GameObject[3];
        for (int i = 0; i < head.Length; i++) head[i] = new GameObject("head" + i);
        head[0].AddComponent<UIImage>().gameObject.AddComponent<GifTextureContent>();
        head[1].AddComponent<UIImage>();
        head[2].AddComponent<UIText>();
        var objs = new GameObject[11];
        for (int i = 0; i < objs.Length; i++) objs[i] = new GameObject("obj" + i);
        objs[0].AddComponent<UIItem>().relatedGameObject = head;
        foreach (int i in new[] { 0, 5, 6 }) objs[i].AddComponent<UIButton>();
        foreach (int i in new[] { 2, 9 }) objs[i].AddComponent<UIImage>();
        foreach (int i in new[] { 1, 3, 4, 7, 8, 10 }) objs[i].AddComponent<UIText>();
        var row = new GameObject("row");
        row.AddComponent<UIItem>().relatedGameObject = objs;
        var member = new RoomManagerItemData { Uid = 300000001, State = 2, Name = "wolf", LevelName = "Lv1", isChoosePage = true, selectType = 1 };

        RoomManagerListItem.SetItem(RoomManagerListItem.Make(row.transform), member, 0, true);
        long value = objs[5].GetComponent<UIButton>().value;
        Assert.Equal(3000000011, value);
        var dlg = DlgMember._ins;
        dlg.m_Dlg = new GameObject("DlgMember").AddComponent<UISystem>();
        dlg.m_Dlg.relatedGameObject = Array.ConvertAll(new int[7], i => new GameObject("page"));
        dlg.OnInit(dlg.m_Dlg.gameObject);
        dlg.OnEvent((int)UIEventName.UI_BTNCLICK, 1500, value);
        Assert.True(engine.RunUntil(() => asked != null, 100000), string.Join("\n", engine.Log));
        Assert.Equal("/permanent/addRoomManager?roomId=0&managerId=300000001&roleType=1", asked);

        member.isChoosePage = false;
        RoomManagerListItem.SetItem(RoomManagerListItem.Make(row.transform), member, 0, true);
        Assert.Equal(3000000011, objs[6].GetComponent<UIButton>().value);
    }

    // A luxury room's privilege row set again (a new season's data on the same row) loads its new
    // image from the address its host placeholder stands for, as the first load did.
    [Fact]
    public void PrivilegeRowSetAgainLoadsItsImageFromTheHost()
    {
        using var engine = new TestEngine();
        var asked = new System.Collections.Concurrent.ConcurrentQueue<string>();
        using var web = TestEngine.Serve(call => asked.Enqueue(call.Request.Url.AbsolutePath), out string host);
        HttpMgr.UserAvatarUrls["#t#"] = host + "/";
        try
        {
            new GameObject("http").AddComponent<GameCode.Scripts.Manager.HttpLoad>();
            var item = new GameObject("privilege").AddComponent<WKPrivilegeItem>();
            item.ImgBg = new GameObject("bg").AddComponent<UIImage>();
            item.TextExp = new GameObject("exp").AddComponent<UIText>();
            item.TextTitle = new GameObject("title").AddComponent<UIText>();
            item.BtnItem = new GameObject("btn").AddComponent<UIButton>();
            item.ArrowGo = new GameObject("arrow");
            var award = new LuxuryRoomSaijiLevelAwardData { uiTextName = "Lv1", rewardListBtnIcon = "#t#a.gif", awardList = new List<LuxuryRoomSaijiAwardData>() };
            item.SetData(award, 1);
            award.rewardListBtnIcon = "#t#b.gif";
            item.SetData(award, 2);
            Assert.True(engine.RunUntil(() => System.Linq.Enumerable.Contains(asked, "/b.gif"), 100000), string.Join("\n", engine.Log));
        }
        finally
        {
            HttpMgr.UserAvatarUrls.Remove("#t#");
        }
    }

    /// <summary>A dialog's prefab as its UI objects in the dialog's order, each with the component
    /// given for it (null: none more), arranged as the prefab holds them, loaded and shown.</summary>
    static GameObject[] ShownWithParts(DlgBase dlg, Action<GameObject[]> arrange, params Type[] parts)
    {
        var go = new GameObject(dlg.mz_Name, typeof(RectTransform));
        dlg.m_Dlg = go.AddComponent<UISystem>();
        var objs = new GameObject[parts.Length];
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i] = new GameObject("obj" + i, typeof(RectTransform));
            objs[i].transform.SetParent(go.transform);
            if (parts[i] != null) objs[i].AddComponent(parts[i]);
        }
        arrange?.Invoke(objs);
        dlg.m_Dlg.relatedGameObject = objs;
        dlg.OnInit(go);
        DlgBase.OnDlgShow(dlg.mz_Name);
        return objs;
    }

    // Each game notice goes when its own time is up: a short notice shown after a long one leaves
    // first, and the long one stays its full time.
    [Fact]
    public void GameNoticesLeaveEachAfterItsOwnTime()
    {
        using (new TestEngine())
        {
            UIScene();
            new GameObject("Timers").AddComponent<TimerManager>();
            var dlg = DlgWkMessage._ins;
            try
            {
                dlg.Open(null, null, new object[] { "long", DlgMsgType.Normal, 5 });
                // The text sits on its background, so a clone of the background carries it.
                GameObject[] objs = ShownWithParts(dlg, o =>
                {
                    o[1].transform.SetParent(o[0].transform);
                    o[3].transform.SetParent(o[2].transform);
                }, null, typeof(UIText), null, typeof(UIText));
                dlg.Open(null, null, new object[] { "short", DlgMsgType.Normal, 2 });
                Transform root = objs[0].transform.parent;
                Func<string> shown = () =>
                {
                    var texts = new List<string>();
                    for (int i = 0; i < root.childCount; i++)
                    {
                        GameObject child = root.GetChild(i).gameObject;
                        // Only this test's notices: a toast an earlier test's game socket left queued may show too.
                        string text = Array.IndexOf(objs, child) < 0 && child.activeSelf ? child.GetComponentInChildren<UIText>().text : null;
                        if (text == "long" || text == "short") texts.Add(text);
                    }
                    return string.Join(",", texts);
                };
                Assert.Equal("long,short", shown());
                for (int i = 0; i < 180; i++) EngineLoop.Tick(1f / 60);
                Assert.Equal("long", shown());
                for (int i = 0; i < 150; i++) EngineLoop.Tick(1f / 60);
                Assert.Equal("", shown());
            }
            finally
            {
                DlgBase.OnDlgHide(dlg.mz_Name, 1);
            }
        }
    }

    // A course quiz resumed at a question already answered right shows the way on, so the player
    // can go to the next question.
    [Fact]
    public void QuizResumedAtAnAnsweredQuestionLetsThePlayerGoOn()
    {
        QuestionOption Option(int id, bool right) => new QuestionOption { id = id, answerRight = right, answerSelect = right, showName = "o" + id };
        CourseQuestion Question(int id, bool answered) => new CourseQuestion
        {
            id = id, questionName = "q" + id,
            questionOptions = new List<QuestionOption> { Option(1, false), Option(2, answered), Option(3, false), Option(4, false) },
        };
        using (new TestEngine())
        {
            UIScene();
            CourseQuestionData before = WkAnswerMod.Inst.CourseQuestionData;
            WkAnswerMod.Inst.CourseQuestionData = new CourseQuestionData
            {
                courseQuestions = new List<CourseQuestion> { Question(10, true), Question(11, false) },
                totalQtCount = 2,
                answerQtCount = 1,
            };
            var dlg = DlgWkAnswerNew._ins;
            try
            {
                dlg.Open(null, null, 3);
                var parts = new Type[12];
                for (int i = 0; i < 4; i++) parts[i] = typeof(UIButton);
                foreach (int i in new[] { 5, 6, 8, 10, 11 }) parts[i] = typeof(UIText);
                parts[9] = typeof(UISlider);
                // Each answer slot: its selected mark, its text, its right and wrong marks.
                GameObject[] objs = ShownWithParts(dlg, o =>
                {
                    for (int i = 0; i < 4; i++)
                    {
                        var marks = new[] { new GameObject("sel"), new GameObject("text"), new GameObject("right"), new GameObject("wrong") };
                        marks[1].AddComponent<UIText>();
                        o[i].AddComponent<UIItem>().relatedGameObject = marks;
                    }
                }, parts);
                Assert.True(objs[7].activeSelf);
                DlgBase.OnDlgEvent(dlg.mz_Name, 10, 200, null);
                Assert.Equal("2.q11", objs[5].GetComponent<UIText>().text);
                Assert.False(objs[7].activeSelf);
            }
            finally
            {
                DlgBase.OnDlgHide(dlg.mz_Name, 1);
                WkAnswerMod.Inst.CourseQuestionData = before;
            }
        }
    }

    // A page of the luxury room's reward dispatch history shows every record it holds, the
    // fifteenth too.
    [Fact]
    public void DispatchHistoryPageShowsAllItsRecords()
    {
        using (new TestEngine())
        {
            UIScene();
            new GameObject("Timers").AddComponent<TimerManager>();
            var dlg = DlgWkPrivilegeRewardDispatchHistory._ins;
            try
            {
                dlg.Open(null, null, 9);
                // The row template holds its four texts.
                GameObject[] objs = ShownWithParts(dlg, o =>
                {
                    var texts = new UIText[4];
                    for (int i = 0; i < 4; i++)
                    {
                        var text = new GameObject("text" + i, typeof(RectTransform));
                        text.transform.SetParent(o[1].transform);
                        texts[i] = text.AddComponent<UIText>();
                    }
                    var cell = o[1].GetComponent<WKPrivilegeRewardHistoryItem>();
                    cell.TextSender = texts[0]; cell.TextItem = texts[1]; cell.TextReceiver = texts[2]; cell.TextTime = texts[3];
                }, null, typeof(WKPrivilegeRewardHistoryItem), typeof(UIText), typeof(UIButton), typeof(UIButton), typeof(UIText));
                var page = new LuxuryRoomSaijiAwardRecordData { currentPageNum = 1, totalPageNum = 1, recordList = new List<LuxuryRoomSaijiAwardRecordItemData>() };
                for (int i = 0; i < 15; i++)
                {
                    page.recordList.Add(new LuxuryRoomSaijiAwardRecordItemData { operatorName = "op", awardName = "award" + i, receiveName = "to", datetime = 1700000000000 });
                }
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuxuryRoomDispatchHistoryRefresh", page);
                Transform content = objs[0].transform;
                int shown = 0;
                for (int i = 0; i < content.childCount; i++)
                {
                    if (content.GetChild(i).gameObject.activeSelf) shown++;
                }
                Assert.Equal(15, shown);
            }
            finally
            {
                DlgBase.OnDlgHide(dlg.mz_Name, 1);
            }
        }
    }

    // A luxury room with no event notices opens its notice list empty.
    [Fact]
    public void EventNoticeListOpensEmpty()
    {
        using (new TestEngine())
        {
            UIScene();
            var dlg = DlgWkLuxuryRoom_NoticeEvent._ins;
            try
            {
                dlg.Open(null, null, new List<PicWallNotice>());
                GameObject[] objs = ShownWithParts(dlg, null, null, typeof(UIImage), null, null, null);
                Assert.True(dlg.m_OnOpen);
                Assert.Equal(0, objs[2].transform.childCount);
            }
            finally
            {
                DlgBase.OnDlgHide(dlg.mz_Name, 1);
            }
        }
    }

    /// <summary>A GameObject holding script, inactive, each public field of it filled with a
    /// child of that name (holding the field's component), as a prefab holds its parts.</summary>
    static GameObject WithParts(Type script, GameObject parent = null)
    {
        var go = new GameObject(script.Name, typeof(RectTransform));
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform);
        Component item = go.AddComponent(script);
        foreach (var field in script.GetFields())
        {
            var part = new GameObject(field.Name, typeof(RectTransform));
            part.transform.SetParent(go.transform);
            field.SetValue(item, field.FieldType == typeof(GameObject) ? part : part.AddComponent(field.FieldType));
        }
        return go;
    }

    // A room created on either create-room panel without tapping a background is made with the
    // background shown checked, the first one.
    [Fact]
    public void RoomCreatedWithoutATapTakesTheCheckedBackground()
    {
        using var engine = new TestEngine();
        var posted = new System.Collections.Concurrent.ConcurrentQueue<string>();
        using var web = TestEngine.Serve(call =>
        {
            if (call.Request.HttpMethod != "POST") return;
            posted.Enqueue(new System.IO.StreamReader(call.Request.InputStream).ReadToEnd());
            // Refused without a message, so no toast is shown.
            byte[] refused = System.Text.Encoding.UTF8.GetBytes("{\"code\":1}");
            call.Response.OutputStream.Write(refused, 0, refused.Length);
        }, out string host);
        string createRoom = LE_API_WolfKill.Create_Room;
        LE_API_WolfKill.Create_Room = host + "/buildRoom/buildV2";
        try
        {
            new GameObject("http").AddComponent<GameCode.Scripts.Manager.HttpLoad>();
            var msg = Newtonsoft.Json.JsonConvert.DeserializeObject<CreateRoomInfoResponse>("{\"data\":{\"roomInfo\":{\"roomName\":\"r\"},"
                + "\"buildTypeInfos\":[{\"typeId\":1,\"costInfo\":[{\"costType\":2,\"costNum\":10}],\"roomTypes\":[{\"id\":3,\"name\":\"t\"}],"
                + "\"imageAttachments\":[{\"id\":7,\"fileName\":\"" + host + "/7.png\"},{\"id\":8,\"fileName\":\"" + host + "/8.png\"}]}]}}");
            foreach (var kind in new[] { (typeof(LuxuryRoomCreateRoomInfo), typeof(LuxuryRoomCreateRoomTab), typeof(LuxuryRoomCreateRoomBackgroundItem)),
                (typeof(CreateRoomInfo), typeof(CreateRoomTab), typeof(CreateRoomBackgroundItem)) })
            {
                GameObject go = WithParts(kind.Item1);
                dynamic panel = go.GetComponent(kind.Item1);
                panel.objItemTab = WithParts(kind.Item2, panel.objParentTab);
                panel.objItemBackground = WithParts(kind.Item3, panel.objParentBackground);
                go.SetActive(true);
                if (panel is CreateRoomInfo plain) plain.InitUI(msg);
                else panel.InitUI(msg, null);
                panel.OnClickCreateRoom(0, null);
            }
            Assert.True(engine.RunUntil(() => posted.Count == 2, 100000), string.Join("\n", engine.Log));
            Assert.All(posted, body => Assert.Contains("\"roomBgImg\":7", body));
        }
        finally
        {
            LE_API_WolfKill.Create_Room = createRoom;
        }
    }

    // A luxury privilege's animation stops spawning while its dialog is hidden, and plays again
    // when the dialog is shown again.
    [Fact]
    public void PrivilegeAnimationStopsWhileHiddenAndPlaysWhenShownAgain()
    {
        using (var engine = new TestEngine())
        {
            UIScene();
            new GameObject("Timers").AddComponent<TimerManager>();
            var dlg = DlgWKPrivilegeSpShowItem._ins;
            try
            {
                var award = new LuxuryRoomSaijiAwardData { typeNum = 1, spUrl = "a.svga" };
                dlg.Open(null, null, new DlgWKPrivilegeSpShowItemParam { awardData = award });
                // The animation's template, asleep as in the prefab, so its copies load nothing.
                GameObject[] objs = ShownWithParts(dlg, o => { o[0].SetActive(false); o[0].AddComponent<SvgaComponent>(); },
                    null, null, null, null, null, null, typeof(UIImage));
                Transform shown = objs[1].transform;
                Assert.True(engine.RunUntil(() => shown.childCount == 1, 60));
                DlgBase.OnDlgHide(dlg.mz_Name, 1);
                Assert.False(engine.RunUntil(() => shown.childCount > 0, 60));
                DlgBase.OnDlgShow(dlg.mz_Name);
                Assert.True(engine.RunUntil(() => shown.childCount == 1, 60));
            }
            finally
            {
                DlgBase.OnDlgHide(dlg.mz_Name, 1);
            }
        }
    }

    // A busy member drawn on a row of the heir list that last showed an offline member shows no
    // state tag, as the room manager list shows a busy member; an offline member shows it again.
    [Fact]
    public void InheritRowOfABusyMemberDropsTheOfflineTag()
    {
        using var engine = new TestEngine();
        new GameObject("http").AddComponent<GameCode.Scripts.Manager.HttpLoad>();
        var head = new GameObject[5];
        for (int i = 0; i < head.Length; i++) head[i] = new GameObject("head" + i);
        foreach (int i in new[] { 0, 1, 3 }) head[i].AddComponent<UIImage>();
        foreach (int i in new[] { 2, 4 }) head[i].AddComponent<UIText>();
        var objs = new GameObject[8];
        for (int i = 0; i < objs.Length; i++) objs[i] = new GameObject("obj" + i);
        objs[0].AddComponent<UIItem>().relatedGameObject = head;
        foreach (int i in new[] { 0, 5 }) objs[i].AddComponent<UIButton>();
        objs[2].AddComponent<UIImage>();
        foreach (int i in new[] { 1, 3, 4, 6 }) objs[i].AddComponent<UIText>();
        var row = new GameObject("row");
        row.AddComponent<UIItem>().relatedGameObject = objs;
        var member = new Member { uid = 5, name = "wolf", status = 0, userRatingInfo = new UserRatingInfo { ratingName = "Lv1" } };

        InheritMemberListItem.SetItem(InheritMemberListItem.Make(row.transform), member, true, false);
        member.status = 2;
        InheritMemberListItem.SetItem(InheritMemberListItem.Make(row.transform), member, true, false);
        Assert.False(head[3].activeSelf);
        Assert.False(head[4].activeSelf);
        member.status = 0;
        InheritMemberListItem.SetItem(InheritMemberListItem.Make(row.transform), member, true, false);
        Assert.True(head[3].activeSelf && head[4].activeSelf);
    }
}
