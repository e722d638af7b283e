using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Hall, the hall's dialogs: each opens through DlgBase on the engine stand-in's
/// UIManager; the prefab the engine would load from its bundle is the object tree the dialog reads,
/// handed to it as the loader does (OnInit, then OnDlgShow), and the widgets' events come in by the
/// dialog's name as Hall routes them (DlgBase.OnDlgEvent).
/// </summary>
public class HallDialogTests
{
    /// <summary>The start scene's UI root and UIManager, the managers Boot adds and the device's
    /// SDK, after their first frame.</summary>
    internal static void UIScene()
    {
        var root = new GameObject("UIRoot");
        new GameObject("UICamera").AddComponent<Camera>().transform.SetParent(root.transform);
        root.AddComponent<UIRoot>().m_LayerTrs = new Transform[0];
        root.AddComponent<UIManager>();
        // The device's native SDK, under the Java class names the start registers it by.
        var sdk = new NativeSdk.NativeGameSdk((int)SDKType.DEVICE_INFO, (int)SDKType.PAY, (int)SDKType.LOGIN);
        EngineLoop.RegisterJavaClass("com.taole.gamesdk.GameSdkBridge", sdk);
        EngineLoop.RegisterJavaClass("com.taole.gamesdk.AndroidCallUnity", sdk);
        var boot = new GameObject("Boot");
        boot.AddComponent<ResourceManager>();
        boot.AddComponent<TimerManager>();
        boot.AddComponent<StatusBarController>();
        boot.AddComponent<NetworkManager>();
        EngineLoop.Tick(StartScene.FrameSeconds);
    }

    /// <summary>The loaded prefab of dialog: an object holding the dialog's UI component T, whose
    /// fields fill sets.</summary>
    static T Loaded<T>(DlgBase dlg, System.Action<T, GameObject> fill) where T : Component
    {
        var go = new GameObject(dlg.mz_Name);
        dlg.m_Dlg = go.AddComponent<UISystem>();
        T ui = go.AddComponent<T>();
        fill(ui, go);
        dlg.OnInit(go);
        DlgBase.OnDlgShow(dlg.mz_Name);
        return ui;
    }

    /// <summary>Gives every public GameObject and component field of ui an object of its own under
    /// root (the parts a prefab's inspector would link).</summary>
    static void Link(object ui, GameObject root)
    {
        foreach (var f in ui.GetType().GetFields())
        {
            if (f.GetValue(ui) != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(ui, Child(root, f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                f.SetValue(ui, f.FieldType == typeof(Transform) ? Child(root, f.Name).transform : Child(root, f.Name).AddComponent(f.FieldType));
        }
    }

    /// <summary>Points app.txt's ApiHost (where the hall's requests go) at a port on this machine
    /// that nothing answers; returns the host it had.</summary>
    static string ApiHostHere()
    {
        string apiHost = AppConst.apiHost;
        AppConst.apiHost = "http://127.0.0.1:" + TestEngine.FreePort();
        return apiHost;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static T Child<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

    [Fact]
    public void AvatarRecycleTips_ShowsTheReturnedXiuTicketsOnTheirRow()
    {
        using var engine = new TestEngine();
        UIScene();
        var dlg = new DlgAvatarRecycleTips();
        dlg.Open(null, null, new object[] { (int)CurrencyType.xiuTicket, 30 });
        Assert.Equal("DlgAvatarRecycleTips", DlgBase.TopUIName);

        var ui = Loaded<AvatarRecycleTipsUI>(dlg, (u, go) =>
        {
            u.xiuQuan = Child(go, "xiuQuan");
            u.coin = Child(go, "coin");
            u.diamond = Child(go, "diamond");
            u.xiuQuanNum = Child<UIText>(u.xiuQuan, "num");
            u.coinNum = Child<UIText>(u.coin, "num");
            u.diamondNum = Child<UIText>(u.diamond, "num");
        });

        Assert.True(ui.xiuQuan.activeSelf);
        Assert.False(ui.coin.activeSelf);
        Assert.False(ui.diamond.activeSelf);
        Assert.Equal("+30", ui.xiuQuanNum.text);

        // The close button (-1) takes the tip off the dialog stack.
        DlgBase.OnDlgEvent("DlgAvatarRecycleTips", 10, -1, null);
        Assert.DoesNotContain("DlgAvatarRecycleTips", DlgBase.UINameStack);
    }

    [Fact]
    public void PetCallRule_ShowsTheRuleAndClosesOnTheHallsClick()
    {
        using var engine = new TestEngine();
        UIScene();
        var dlg = new DlgPetCallRule();
        dlg.Open(null, null, "feed it daily");
        UIText rule = null;
        Loaded<Transform>(dlg, (t, go) =>
        {
            rule = Child<UIText>(go, "rule");
            dlg.m_Dlg.relatedGameObject = new[] { rule.gameObject };
        });
        Assert.Equal("feed it daily", rule.text);
        Assert.Equal("DlgPetCallRule", DlgBase.TopUIName);

        // The close button sends the click number every hall button sends (10).
        DlgBase.OnDlgEvent("DlgPetCallRule", (int)UIEventName.UI_BTNCLICK, 100, null);
        Assert.DoesNotContain("DlgPetCallRule", DlgBase.UINameStack);
    }

    // The pet's window and the room's scrolling parts.

    [Fact]
    public void Pet_TheDailyVitalityLightsAsManyStarsAsTheLevelItReached()
    {
        using var engine = new TestEngine();
        UIScene();
        new GameObject("Http").AddComponent<GameCode.Scripts.Manager.HttpLoad>();
        // The test's thread is the engine's main thread, where the pet's awaited requests go on.
        EngineLoop.BindMainThread();
        string apiHost = ApiHostHere();
        // UIMod's asynchronous mode: an image queues the sprite it asks for with the resource manager.
        UIMod.ms_isASync = true;
        try
        {
            // 3, 4 and 5 stars at 100, 200 and 300 vitality a day; 150 reached today.
            var levels = new List<LevelMap> { new LevelMap { vitality = "100" }, new LevelMap { vitality = "200" }, new LevelMap { vitality = "300" } };
            var pet = new GetPetInfoResponse { daily = new Daily { vitality = 150, levelMap = levels }, month = new Month { levelMap = new List<LevelMap>() } };
            var dlg = new DlgPet();
            dlg.Open(null, null, pet);
            var stars = new UIImage[5];
            Loaded<RectTransform>(dlg, (t, go) =>
            {
                var gos = new GameObject[21];
                for (int i = 0; i < gos.Length; i++) gos[i] = Child(go, "part" + i);
                gos[0].AddComponent<RectTransform>();
                gos[1].AddComponent<UIImage>(); gos[2].AddComponent<UIImage>(); gos[3].AddComponent<UIText>(); gos[6].AddComponent<UIText>();
                gos[9].AddComponent<PageMgr>(); gos[13].AddComponent<PlayVapVideo>(); gos[14].AddComponent<SvgaComponent>();
                gos[15].AddComponent<UIButton>(); gos[16].AddComponent<UIButton>(); gos[17].AddComponent<UIButton>();
                for (int i = 0; i < 5; i++) stars[i] = Child<UIImage>(gos[7], "star" + i);
                dlg.m_Dlg.relatedGameObject = gos;
            });
            Assert.Equal(new[] { true, true, true, false, false }, System.Array.ConvertAll(stars, Bright));

            // Refreshed after more gifts: the pet has reached the four-star level.
            pet.daily.vitality = 250;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetInfo", pet);
            Assert.Equal(new[] { true, true, true, true, false }, System.Array.ConvertAll(stars, Bright));
        }
        finally
        {
            UIMod.ms_isASync = false;
            AppConst.apiHost = apiHost;
        }
    }

    /// <summary>Whether the image has asked for the bright star's sprite (the art is not here).</summary>
    static bool Bright(UIImage star) =>
        (typeof(CustomUIImage).GetField("m_Loader", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(star) as ResLoader)?.mz_AssetName == "start_bright";

    [Fact]
    public void AlignedList_AnUpwardDragPastTheListsTopGivesTheHeaderOnlyWhatIsLeft()
    {
        using var engine = new TestEngine();
        // A 300x200 list whose content, as high as the list, is pulled 30 below its top; a header
        // at -80 that may rise to -50.
        var list = new GameObject("list", typeof(RectTransform));
        ((RectTransform)list.transform).sizeDelta = new Vector2(300, 200);
        var scroll = list.AddComponent<UnityEngine.UI.ScrollRect>();
        var content = Child(list, "content").AddComponent<RectTransform>();
        content.anchorMin = new Vector2(0, 1);
        content.anchorMax = content.pivot = Vector2.one;
        content.sizeDelta = new Vector2(0, 200);
        content.anchoredPosition = new Vector2(0, -30);
        scroll.content = content;
        scroll.horizontal = false;
        scroll.movementType = UnityEngine.UI.ScrollRect.MovementType.Clamped;
        var align = list.AddComponent<ScrollViewAlignController>();
        align.alignRecttran = Child(list, "header").AddComponent<RectTransform>();
        align.alignRecttran.anchoredPosition = new Vector2(0, -80);
        align.alignTopLeftPos = new Vector2(0, -50);
        align.alignBottomRightPos = new Vector2(0, -200);

        // Dragged up 50 at once: 30 bring the content back to its top, the other 20 lift the header.
        var drag = new UnityEngine.EventSystems.PointerEventData(null);
        scroll.OnBeginDrag(drag);
        align.OnBeginDrag(drag);
        drag.position = drag.delta = new Vector2(0, 50);
        align.OnDrag(drag);
        Assert.Equal(0, content.anchoredPosition.y);
        Assert.Equal(-60, align.alignRecttran.anchoredPosition.y);
    }

    [Fact]
    public void FloatActivities_AListThatComesAfterTheRoomClosedStartsNoCarousel()
    {
        using var engine = new TestEngine();
        UIScene();
        // The room's activity server: two activities, answered once the room has closed.
        var closed = new System.Threading.ManualResetEventSlim();
        using var web = TestEngine.Serve(call =>
        {
            closed.Wait(10000);
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"error\":0,\"data\":[{\"activityid\":1},{\"activityid\":2}]}");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out AppConst.apiHost);
        var page = new GameObject("activities");
        var activities = page.AddComponent<FloatActivityPageController>();
        activities.scroller = Child<EnhancedUI.EnhancedScroller.EnhancedScroller>(page, "scroller");
        activities.flickSnap = Child<FloatActivityFlickSnap>(page, "snap");
        activities.flickSnap.scroller = activities.scroller;
        EngineLoop.Tick(StartScene.FrameSeconds);

        Object.Destroy(page);
        EngineLoop.Tick(StartScene.FrameSeconds);
        closed.Set();
        Assert.True(engine.RunUntil(() => activities.flickSnap.MaxDataElements == 2, 100000), string.Join("\n", engine.Log));

        // Seven seconds on, the closed room's carousel has not moved on by itself.
        engine.RunUntil(() => false, 7 * 60);
        Assert.Equal(0, activities.flickSnap._currentIndex);
    }

    [Fact]
    public void MessageBox_ButtonRunsItsActionThenClosesOnlyWhenItSaysSo()
    {
        using var engine = new TestEngine();
        UIScene();
        var dlg = new DlgMessageBox();
        var clicks = new List<string>();
        bool closed = false;
        dlg.OpenBox("Retry?", "The network failed", () => closed = true,
            new ButtonInfo("Wait", false, () => clicks.Add("wait")),
            new ButtonInfo("Retry", true, () => clicks.Add("retry")));
        var ui = Loaded<MessageBoxUiCtrl>(dlg, (u, go) =>
        {
            u.title = Child<UnityEngine.UI.Text>(go, "title");
            u.content = Child<UnityEngine.UI.Text>(go, "content");
            for (int i = 0; i < 3; i++)
            {
                var item = Child<MessageBoxItem>(go, "btn" + i);
                item.text = Child<UnityEngine.UI.Text>(item.gameObject, "text");
                u.messageBoxItems.Add(item);
            }
        });
        Assert.Equal("Retry?", ui.title.text);
        Assert.Equal("The network failed", ui.content.text);
        Assert.Equal("Retry", ui.messageBoxItems[1].text.text);
        Assert.False(ui.messageBoxItems[2].gameObject.activeSelf);

        // A button that keeps the box open, one with no ButtonInfo, then one that closes it; the
        // numbered buttons never run the close callback.
        DlgBase.OnDlgEvent("DlgMessageBox", 10, 1000, null);
        DlgBase.OnDlgEvent("DlgMessageBox", 10, 1002, null);
        Assert.Equal(new[] { "wait" }, clicks);
        Assert.True(UIManager.instance.TryGetDlgSystem("DlgMessageBox", out _));
        DlgBase.OnDlgEvent("DlgMessageBox", 10, 1001, null);
        Assert.Equal(new[] { "wait", "retry" }, clicks);
        Assert.False(UIManager.instance.TryGetDlgSystem("DlgMessageBox", out _));
        Assert.False(closed);
    }

    [Fact]
    public void ChatList_KeepsOnlyTheRowsInViewAndFollowsTheBottom()
    {
        using var engine = new TestEngine();
        // The room's chat area: a 300x120 view over content anchored at its top, rows of 50.
        var area = new GameObject("ChatArea", typeof(RectTransform));
        ((RectTransform)area.transform).sizeDelta = new Vector2(300, 120);
        var view = area.AddComponent<DyncScrollView>();
        var content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
        content.SetParent(area.transform, false);
        content.anchorMin = content.anchorMax = content.pivot = new Vector2(0, 1);
        content.sizeDelta = new Vector2(300, 0);
        view.content = content;

        var rows = new List<string> { "a", "b", "c", "d", "e", "f" };
        var pool = new Stack<RectTransform>();
        var filled = new List<int>();
        var recycled = new List<string>();
        view.SetItemCountFunc(() => rows.Count);
        view.SetItemSizeFunc(i => new Vector2(300, 50));
        view.SetItemGetAndRecycleFunc(
            i => pool.Count > 0 ? pool.Pop() : new GameObject("row", typeof(RectTransform)).GetComponent<RectTransform>(),
            (i, row) => { recycled.Add(rows[i]); pool.Push(row); });
        view.SetUpdateFunc((i, row) => { row.name = rows[i]; filled.Add(i); });
        view.UpdateData();

        // 120 of 300: rows a to c reach into the view, the content is as high as all six.
        Assert.Equal(new[] { 0, 1, 2 }, filled);
        Assert.Equal(300, content.sizeDelta.y);
        Assert.Equal(2, view.GetBottomIndex());

        // At the bottom, the rows above the view go back to the pool and d to f come out of it.
        view.verticalNormalizedPosition = 0;
        view.UpdateData();
        Assert.Equal(new[] { "a", "b" }, recycled.GetRange(0, 2));
        Assert.Equal(5, view.GetBottomIndex());
        Assert.Equal(new[] { "d", "e", "f" }, ChildNames(content));

        // A new message under a view at the bottom counts as in view, so the panel follows it.
        rows.Add("g");
        view.UpdateData();
        Assert.Equal(6, view.GetBottomIndex());

        // The oldest row leaves while its data still stands (the panel trims so), then the rows
        // after it move up one index.
        view.RemoveIndex(0);
        rows.RemoveAt(0);
        view.UpdateData();
        Assert.Equal(300, content.sizeDelta.y);
    }

    static string[] ChildNames(Transform parent)
    {
        var names = new List<string>();
        for (int i = 0; i < parent.childCount; i++)
            if (parent.GetChild(i).gameObject.activeSelf) names.Add(parent.GetChild(i).name);
        names.Sort();
        return names.ToArray();
    }

    [Fact]
    public void PunishmentWindow_PlaysOnTheDeviceAndClosesAfterTenSecondsWithoutItsEnd()
    {
        using var engine = new TestEngine();
        UIScene();
        var dlg = new DlgGetPunishmentWindow();
        dlg.Open(null, null, new Selrevio.Proto.TotalRoomGiftData { svga_app = "punish.svga" });
        Loaded<Transform>(dlg, (t, go) => dlg.m_Dlg.relatedGameObject = new[]
        {
            Child<UIImage>(go, "head").gameObject, Child(go, "svga"), Child<UIText>(go, "name").gameObject,
            Child<UIText>(go, "desc").gameObject,
        });
        Assert.True(UIManager.instance.TryGetDlgSystem("DlgGetPunishmentWindow", out _));

        // The device stand-in never reports the animation's end: the window's own timer closes it.
        Assert.False(engine.RunUntil(() => !UIManager.instance.TryGetDlgSystem("DlgGetPunishmentWindow", out _), 540));
        Assert.True(engine.RunUntil(() => !UIManager.instance.TryGetDlgSystem("DlgGetPunishmentWindow", out _), 120));
    }

    [Fact]
    public void RechargeCoin_PricesTheChosenAmountInTheChosenCurrency()
    {
        using var engine = new TestEngine();
        UIScene();
        // The dressing server's replies come in below as the request's callback hands them on.
        string apiHost = ApiHostHere();
        try
        {
            var dlg = DlgRechargeCoin._ins;
            dlg.Open(null, null, DlgRechargeCoin.OpenType.Coin);
            var ui = Loaded<RechargeCoinUI>(dlg, (u, go) =>
            {
                var item = Child(go, "item").AddComponent<RechargeCoinItem>();
                Link(item, item.gameObject);
                u.rechargeCoinItem = item.gameObject;
                Link(u, go);
                u.diamondToggle.isOn = true;
            });

            LE_Event_Mgr.Get().DispatchEvent("GetRechargeCoinData",
                "{\"code\":0,\"data\":{\"isLeader\":1,\"wallet\":{\"diamond\":30,\"golds\":7},\"currencyList\":[2500,15000]}}");
            var items = ui.itemRoot.GetComponentsInChildren<RechargeCoinItem>();
            Assert.Equal(new[] { "2500", "1w" }, System.Array.ConvertAll(items, i => i.priceText.text));
            Assert.Equal("7", ui.coinNum.text);
            Assert.True(items[0].selected.activeSelf);
            Assert.Equal(25, dlg.GetCost());

            // Paying in money instead: a thousand coins a unit, the remainder dropped.
            ui.diamondToggle.isOn = false;
            DlgBase.OnDlgEvent("DlgRechargeCoin", (int)ViewType.Toggle, EvToggle.Click, null);
            Assert.Equal(2, dlg.GetCost());
            DlgBase.OnDlgEvent("DlgRechargeCoin", (int)ViewType.Button, XuanZhe.SheZhi, 1);
            Assert.True(items[1].selected.activeSelf);
            Assert.Equal(15, dlg.GetCost());
        }
        finally
        {
            AppConst.apiHost = apiHost;
        }
    }

    [Fact]
    public void TransactionRecord_HidesARowTheListAsksForBeyondTheRecords()
    {
        using var engine = new TestEngine();
        UIScene();
        string apiHost = ApiHostHere();
        try
        {
            var dlg = new DlgTransactionRecord();
            dlg.Open(null, null, null);
            Loaded<Transform>(dlg, (t, go) => dlg.m_Dlg.relatedGameObject = new[]
            {
                Child(go, "type"), Child(go, "types"), Child<PageMgr>(go, "pages").gameObject, Child(go, "list"),
                Child(go, "failed"), Child<UIScrollView>(go, "scroll").gameObject, Child(go, "content"), Child(go, "loading"),
            });

            // The updateable list asks for a row with its own event number (180) and { index, row }:
            // no record has come in yet, so the row is hidden.
            var row = new GameObject("row");
            DlgBase.OnDlgEvent("DlgTransactionRecord", 180, ENUM_TransactionRecord.UpdateableScrollingList, new object[] { 0, row.transform });
            Assert.False(row.activeSelf);
        }
        finally
        {
            AppConst.apiHost = apiHost;
        }
    }

    [Fact]
    public void DatePicker_ConfirmHandsOnTheDateAndLeavesTheDialogStack()
    {
        using var engine = new TestEngine();
        UIScene();
        var picked = new List<System.DateTime>();
        var dlg = new DlgDatePicker();
        dlg.Open(null, null, new DatePickData
        {
            title = "birthday", defaultDateTime = new System.DateTime(2000, 1, 2),
            MinDateTime = new System.DateTime(1950, 1, 1), MaxDateTime = new System.DateTime(2020, 1, 1),
            callback = (ok, date) => picked.Add(date),
        });
        Loaded<Transform>(dlg, (t, go) => dlg.m_Dlg.relatedGameObject = new[]
        {
            Child<DatePickerGroup>(go, "wheels").gameObject, Child<UIText>(go, "title").gameObject,
        });
        Assert.Equal("DlgDatePicker", DlgBase.TopUIName);

        // The ensure button (100) hands on the date and closes, as the back button does.
        DlgBase.OnDlgEvent("DlgDatePicker", UIWidget.Button, 100, null);
        Assert.Equal(new[] { new System.DateTime(2000, 1, 2) }, picked);
        Assert.DoesNotContain("DlgDatePicker", DlgBase.UINameStack);
    }

    [Fact]
    public void NationalGameGameReward_AResultWithNoAwardClosesItselfAndLeavesTheStack()
    {
        using var engine = new TestEngine();
        UIScene();
        var dlg = new DlgNationalGameGameReward();
        dlg.Open(null, null, new NationalGameRewardData
        {
            GameAward = new Selrevio.Proto.GameAward { WinTeam = 1, AwardList = new List<Selrevio.Proto.AwardList>() },
        });
        Loaded<Transform>(dlg, (t, go) => dlg.m_Dlg.relatedGameObject = new[]
        {
            Child<UIText>(go, "title").gameObject, Child<UIText>(go, "game").gameObject, Child(go, "item"),
            Child<UIText>(go, "blue").gameObject, Child<UIText>(go, "red").gameObject,
        });
        Assert.Equal("DlgNationalGameGameReward", DlgBase.TopUIName);

        // Left alone, it closes after five seconds and takes its name off the dialog stack.
        Assert.True(engine.RunUntil(() => !UIManager.instance.TryGetDlgSystem("DlgNationalGameGameReward", out _), 6 * 60));
        Assert.DoesNotContain("DlgNationalGameGameReward", DlgBase.UINameStack);
    }

    [Fact]
    public void TransactionRecord_ShownAgainBuildsItsTabsAndPagesOnce()
    {
        using var engine = new TestEngine();
        UIScene();
        // The record kinds the first open has cached: the dialog builds a tab and a page of each.
        var menus = TW_MyMod.Inst.mTransactionRecordMenus;
        TW_MyMod.Inst.mTransactionRecordMenus = new List<TransactionRecordMenu>
        {
            new TransactionRecordMenu { type = 1, name = "in" }, new TransactionRecordMenu { type = 2, name = "out" },
        };
        // Dialogs are found by name, the first one loaded under it: this test's is.
        DlgBase.m_DlgDic.Remove("DlgTransactionRecord");
        try
        {
            var dlg = new DlgTransactionRecord();
            dlg.Open(null, null, null);
            GameObject types = null, content = null;
            Loaded<Transform>(dlg, (t, go) =>
            {
                var tab = Child(go, "type");
                tab.AddComponent<UIItem>().relatedGameObject = new[]
                {
                    Child<UIToggle>(tab, "toggle").gameObject, Child<UIText>(tab, "name").gameObject, Child<UIText>(tab, "chosen").gameObject,
                };
                types = Child(go, "types");
                var view = new GameObject("view", typeof(RectTransform));
                view.transform.SetParent(go.transform);
                content = Child(view, "content");
                dlg.m_Dlg.relatedGameObject = new[]
                {
                    tab, types, Child<PageMgr>(go, "pages").gameObject, new GameObject("list", typeof(RectTransform)),
                    Child(go, "failed"), Child<UIScrollView>(go, "scroll").gameObject, content, Child(go, "loading"),
                };
            });

            // Hidden and shown again, as when the user comes back to it: the tabs and pages stand once.
            DlgBase.OnDlgHide("DlgTransactionRecord", 0);
            DlgBase.OnDlgShow("DlgTransactionRecord");
            EngineLoop.Tick(StartScene.FrameSeconds);
            Assert.Equal(2, types.transform.childCount);
            Assert.Equal(2, content.transform.childCount);
        }
        finally
        {
            TW_MyMod.Inst.mTransactionRecordMenus = menus;
            DlgBase.m_DlgDic.Remove("DlgTransactionRecord");
        }
    }

    [Fact]
    public void GangUpList_AReloadAfterTheLastPageLetsTheNextPagesLoadAgain()
    {
        using var engine = new TestEngine();
        UIScene();
        // The lobby's list server: ten rooms on page 0, three (the last page) on page 1.
        var pages = new System.Collections.Concurrent.ConcurrentQueue<string>();
        using var web = TestEngine.Serve(call =>
        {
            string page = call.Request.QueryString["page"];
            pages.Enqueue(page);
            string rows = string.Join(",", System.Linq.Enumerable.Repeat("{}", page == "0" ? 10 : 3));
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"error\":0,\"data\":{\"list\":[" + rows + "]}}");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out string host);
        string apiHost = AppConst.apiHost;
        AppConst.apiHost = host;
        try
        {
            // The page as its prefab links it: the list (on a scroll view) and the reload button.
            var go = new GameObject("GangUpPage");
            go.SetActive(false);
            var page = go.AddComponent<GangUpPage>();
            var list = Child<UnityEngine.UI.ScrollRect>(go, "list").gameObject.AddComponent<LoopListView3>();
            var reload = Child(go, "reload");
            Child<UnityEngine.UI.Button>(reload, "ReloadBtn");
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            typeof(GangUpPage).GetField("loopList", flags).SetValue(page, list);
            typeof(GangUpPage).GetField("reloadObj", flags).SetValue(page, reload);
            go.SetActive(true);
            page.Init(new GangUpTypeData { id = 1, quickType = 1 });

            page.Open();
            Assert.True(engine.RunUntil(() => list.ItemTotalCount == 10, 100000), string.Join("\n", engine.Log));
            page.RequestNext();
            Assert.True(engine.RunUntil(() => list.ItemTotalCount == 13, 100000), string.Join("\n", engine.Log));

            // Pulled down to reload: page 0 is full again, so page 1 can be asked for again.
            page.Reload();
            Assert.True(engine.RunUntil(() => pages.Count == 3 && list.ItemTotalCount == 10, 100000), string.Join("\n", engine.Log));
            page.RequestNext();
            Assert.True(engine.RunUntil(() => list.ItemTotalCount == 13, 100000), string.Join("\n", engine.Log));
            Assert.Equal(new[] { "0", "1", "0", "1" }, pages.ToArray());
        }
        finally
        {
            AppConst.apiHost = apiHost;
        }
    }

    // ---- the Android recharge and the chorus rank ----

    [Fact]
    public void AndroidRechargeDD_AnEmptyCustomAmountIsRefusedAtTheMinimum()
    {
        using var engine = new TestEngine();
        UIScene();
        string apiHost = ApiHostHere();
        try
        {
            var dlg = DlgAndroidRecharge_DD._ins;
            dlg.Open(null, null, null);
            Loaded<Transform>(dlg, (t, go) =>
            {
                var custom = Child<UIInputField>(go, "custom");
                custom.gameObject.AddComponent<UIImage>();
                dlg.m_Dlg.relatedGameObject = new[]
                {
                    Child(go, "item"), Child<UIText>(go, "diamond").gameObject, Child(go, "list"), custom.gameObject,
                    Child<UIText>(go, "customNum").gameObject, Child<UIText>(go, "payNum").gameObject,
                    Child<UIText>(go, "diandian").gameObject, Child<UIText>(go, "guanzhu").gameObject,
                };
            });

            // The custom box clicked, left empty, then pay: the minimum's tip, not a payment of 0.
            DlgBase.OnDlgEvent("DlgAndroidRecharge_DD", ComponentID.InputClick, 1002, null);
            DlgBase.OnDlgEvent("DlgAndroidRecharge_DD", ComponentID.Button, 1003, null);
            var tip = typeof(DlgTips).GetField("message", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.Equal("单次自定义充值金额最低¥10哦", (string)tip.GetValue(DlgTips._ins));
        }
        finally
        {
            AppConst.apiHost = apiHost;
        }
    }

    /// <summary>An object under parent whose UIItem links related (a prefab's row or view).</summary>
    static GameObject Item(GameObject parent, string name, params GameObject[] related)
    {
        var go = Child(parent, name);
        go.AddComponent<UIItem>().relatedGameObject = related;
        return go;
    }

    /// <summary>A rank row as the rank views read it: rank, name and score at 4 to 6.</summary>
    static GameObject RankRow(GameObject parent) => Item(parent, "self", null, null, null, Child(parent, "other"),
        Child<UIText>(parent, "rank").gameObject, Child<UIText>(parent, "name").gameObject, Child<UIText>(parent, "score").gameObject, Child(parent, "top"));

    [Fact]
    public void ChorusBigRank_ShownAgainHoldsEachPageOnce()
    {
        using var engine = new TestEngine();
        UIScene();
        // The chorus server: two songs sung, and no rank yet for either.
        int ranks = 0;
        using var web = TestEngine.Serve(call =>
        {
            bool history = call.Request.QueryString["type"] == "2";
            if (!history) System.Threading.Interlocked.Increment(ref ranks);
            byte[] body = System.Text.Encoding.UTF8.GetBytes(history
                ? "{\"error\":0,\"data\":{\"list\":[{\"song_code\":\"1\",\"name\":\"a\"},{\"song_code\":\"2\",\"name\":\"b\"}]}}"
                : "{\"error\":0,\"data\":{\"list\":[]}}");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out string host);
        string apiHost = AppConst.apiHost;
        AppConst.apiHost = host;
        try
        {
            var dlg = DlgChorusBigRank._ins;
            dlg.Open(null, null, null);
            PageMgr pages = null;
            Loaded<Transform>(dlg, (t, go) =>
            {
                pages = Child<UIScrollView>(go, "pages").gameObject.AddComponent<PageMgr>();
                var page = Item(go, "page", Child<UIWrapContent>(go, "rows").gameObject, RankRow(go));
                page.AddComponent<PageChild>();
                var song = Item(go, "song", Child<UIText>(go, "name").gameObject, Child<UIImage>(go, "chosen").gameObject);
                song.AddComponent<UIButton>();
                var tabs = new GameObject[2];
                for (int i = 0; i < 2; i++)
                {
                    tabs[i] = Child(go, "tab" + i);
                    Child(tabs[i], "Select");
                    Child(tabs[i], "UnSelect");
                }
                var players = new GameObject[3];
                for (int i = 0; i < 3; i++)
                    players[i] = Item(go, "player", Child<UIImage>(go, "head").gameObject, Child<UIText>(go, "name").gameObject, Child<UIText>(go, "score").gameObject);
                var total = Item(go, "total", Child<UIWrapContent>(go, "rows").gameObject, RankRow(go), Item(go, "top3", players));
                total.AddComponent<PageChild>();
                dlg.m_Dlg.relatedGameObject = new[]
                {
                    Child<UIScrollView>(go, "songs").gameObject, new GameObject("songList", typeof(RectTransform)), pages.gameObject,
                    Child(go, "pageList"), Child(go, "reload"), Child(go, "loading"), song, page, Child(go, "empty"),
                    Item(go, "tabs", tabs), total,
                };
            });
            Assert.True(engine.RunUntil(() => ranks == 1, 100000), string.Join("\n", engine.Log));
            Assert.Equal(3, pages.pageLst.Count);

            // Hidden and shown again: the two song pages and the total page, each once.
            DlgBase.OnDlgHide("DlgChorusBigRank", 0);
            DlgBase.OnDlgShow("DlgChorusBigRank");
            Assert.True(engine.RunUntil(() => ranks == 2, 100000), string.Join("\n", engine.Log));
            Assert.Equal(3, pages.pageLst.Count);
        }
        finally
        {
            AppConst.apiHost = apiHost;
        }
    }

    // ---- the user's home page ----

    /// <summary>Objects under parent, one a letter of kinds: o plain, r a rect, i an image, t a
    /// text, m a rich text, p a page manager, s a scroll view, w a raw image, d a dropdown.</summary>
    static GameObject[] Slots(GameObject parent, string kinds)
    {
        var slots = new GameObject[kinds.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            slots[i] = Child(parent, "slot" + i);
            var kind = kinds[i] switch
            {
                'r' => typeof(RectTransform), 'i' => typeof(UIImage), 't' => typeof(UIText), 'm' => typeof(UITextMeshPro),
                'p' => typeof(PageMgr), 's' => typeof(UIScrollView), 'w' => typeof(UIRawImage), 'd' => typeof(UnityEngine.UI.Dropdown),
                _ => null,
            };
            if (kind != null) slots[i].AddComponent(kind);
        }
        return slots;
    }

    [Fact]
    public void UserMainPage_OwnProfileTakesATapBeforeItsDataAndOffersToAddALabelWithoutAny()
    {
        using var engine = new TestEngine();
        UIScene();
        new GameObject("Http").AddComponent<GameCode.Scripts.Manager.HttpLoad>();
        // The profile server: the home page (once the test lets it), then the details, which
        // carry no label list.
        var homePage = new System.Threading.ManualResetEventSlim();
        using var web = TestEngine.Serve(call =>
        {
            string path = call.Request.Url.AbsolutePath;
            if (path == "/user/getHomePage") homePage.Wait(10000);
            string data = path == "/user/getHomePage" ? "{\"image_photo\":[\"\"],\"nick_name\":\"me\",\"desc\":\"hi\"}"
                : path == "/user/getUserMaterial" ? "{\"vip_info\":{},\"award\":[],\"skill\":[],\"user_info\":{}}" : null;
            if (data == null) { call.Response.StatusCode = 404; return; }
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"error\":0,\"data\":" + data + "}");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out AppConst.apiHost);
        Selrevio.Const.Store.userData.uid = 9;
        DlgBase.m_DlgDic.Remove("DlgUserMainPage");
        try
        {
            var dlg = new DlgUserMainPage();
            dlg.Open(null, null, null);
            GameObject content = null;
            // The prefab's parts: the header's, the tab item (15), the details page (17: its labels
            // at 13, the label item at 25), the pages' holder (18) and the gift wall page (27).
            Loaded<Transform>(dlg, (t, go) =>
            {
                var slots = Slots(go, "oitiitittt" + "miittoooop" + "osoioowood" + "oo");
                slots[15] = Item(go, "type", Slots(go, "ttt"));
                slots[15].GetComponent<UIItem>().relatedGameObject[0].AddComponent<UIToggle>();
                var details = Slots(go, "ritoooottt" + "ioiotttiti" + "ioooooiioo" + "ooo");
                details[25] = Item(go, "label", Slots(go, "ot"));
                details[25].GetComponent<UIItem>().relatedGameObject[0].AddComponent<UIButton>();
                slots[17] = Item(go, "details", details);
                slots[27].SetActive(false);
                slots[27].AddComponent<GiftWall>();
                content = slots[18];
                dlg.m_Dlg.relatedGameObject = slots;
            });
            // The bio and the photo tapped before the home page has come: nothing opens.
            DlgBase.OnDlgEvent("DlgUserMainPage", UIEvent.Click, 1001, null);
            DlgBase.OnDlgEvent("DlgUserMainPage", UIEvent.Click, 1000, null);
            Assert.Equal("DlgUserMainPage", DlgBase.TopUIName);
            homePage.Set();
            // Once it has come (a page a tab), the bio opens its editor.
            Assert.True(engine.RunUntil(() => content.transform.childCount == 4, 100000), string.Join("\n", engine.Log));
            DlgBase.OnDlgEvent("DlgUserMainPage", UIEvent.Click, 1001, null);
            Assert.Equal("DlgSingleItemEdit", DlgBase.TopUIName);

            // The page manager's event for page 0, the details: its labels hold the add item alone.
            var page = content.transform.GetChild(0);
            DlgBase.OnDlgEvent("DlgUserMainPage", UIEvent.Page_Change, 101, new object[] { 0, page });
            var labels = page.GetComponent<UIItem>().relatedGameObject[13].transform;
            Assert.True(engine.RunUntil(() => labels.childCount == 1, 100000), string.Join("\n", engine.Log));
        }
        finally
        {
            DlgBase.m_DlgDic.Remove("DlgUserMainPage");
        }
    }
}
