/*
 * Tests that drive the hall's modules against web servers on this machine and check how each call
 * copes with a refused, failed or unusual answer. Server points AppConst.apiHost at a HallServer
 * and signs in with a test account's passport cookie, while most tests instead serve one fixed
 * handler through TestEngine.Serve, whose out parameter sets the host. UIScene builds the start
 * scene's root, UIManager, resource and timer managers, and HallRoomTests reuses it. Each test
 * runs the engine until a callback, event or dialog shows up, and puts the engine log in the
 * failure message.
 */
using System.Net;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using Xunit;

/// <summary>
/// Hall, joined to the program: the hall's modules as ILCodeMain adds them, their web
/// calls going to the game server's stand-in on this machine through app.txt's ApiHost setting.
/// </summary>
public class HallModuleTests
{
    /// <summary>The stand-in server, the hall's calls pointed at it, and a session signed in as one
    /// of DlgDebug's test accounts.</summary>
    static HallServer Server()
    {
        var server = new HallServer(TestEngine.FreePort());
        AppConst.apiHost = server.Url;
        // The cookie is name=value, the form Store.CookieValue holds it in; the container is
        // replaced with an empty one so these calls start from no collected cookies.
        Store.CookieValue = HallServer.PassportCookie + "=PASSPORT_TOKEN_PLACEHOLDER_01";
        Store.SELREVIO_COOKIES = new CookieContainer();
        return server;
    }

    /// <summary>The start scene's UI root and UIManager, after their first frame.</summary>
    internal static void UIScene()
    {
        var root = new GameObject("UIRoot");
        new GameObject("UICamera").AddComponent<Camera>().transform.SetParent(root.transform);
        root.AddComponent<UIRoot>();
        root.AddComponent<UIManager>();
        new GameObject("Resources").AddComponent<ResourceManager>();
        new GameObject("Timers").AddComponent<TimerManager>();
        // One frame is ticked so the components' first-frame setup has run before a test uses the
        // scene.
        EngineLoop.Tick(StartScene.FrameSeconds);
    }

    [Fact]
    public void Shop_AnUnpaidPurchaseOffersTheRechargeInsteadOfTheGoods()
    {
        using var engine = new TestEngine();
        UIScene();
        using var server = Server();
        bool bought = false;
        // Kept in a variable so DelEvent in the finally block is given the very delegate AddEvent
        // got.
        EventFunction onBought = _ => bought = true;
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuySuccess", onBought);
        try
        {
            IxsaRa.Singleton<TW_ShopMode>.Inst.ShopBuyV2("wheat", 1, 5, 1, 100);

            Assert.True(engine.RunUntil(() => DlgBase.TopUIName == "DlgAndroidRecharge", 100000), string.Join("\n", engine.Log));
            Assert.False(bought);
        }
        finally
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuySuccess", onBought);
        }
    }

    [Fact]
    public void SquareUpload_AnUploadWhoseTokenIsRefusedReportsItsFailure()
    {
        using var engine = new TestEngine();
        using var web = TestEngine.Serve(call =>
        {
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"StatusCode\":\"403\"}");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out string host);
        // Config is static, so the earlier token address is saved here and restored in finally for
        // later tests.
        string tokenHost = AliYunOssSquareFileUploader.Config.GetSecurityToken;
        AliYunOssSquareFileUploader.Config.GetSecurityToken = host + "/upload/getOssToken?format=json";
        try
        {
            new GameObject("Timers").AddComponent<TimerManager>();
            // The file sits in the engine's Persistent folder, and its content only has to exist.
            string file = System.IO.Path.Combine(engine.Dir, "Persistent", "post.png");
            System.IO.File.WriteAllText(file, "png");
            bool reported = false;
            // Starts as "" so that the null checked below proves the callback ran and handed null,
            // the uploader's sign of failure.
            string key = "";
            AliYunOssSquareFileUploader.UploadFile(file, "attachment/image", null, k => { key = k; reported = true; },
                new AliYunOssSquareFileUploader.AttachmentMediaData());
            Assert.True(engine.RunUntil(() => reported, 100000), string.Join("\n", engine.Log));
            Assert.Null(key);
        }
        finally
        {
            AliYunOssSquareFileUploader.Config.GetSecurityToken = tokenHost;
        }
    }

    [Fact]
    public void CardCheck_AFailedCheckStillHandsOnToTheCallersStep()
    {
        using var engine = new TestEngine();
        new GameObject("Timers").AddComponent<TimerManager>();
        // Every request answers 500, so the check can only fail.
        using var web = TestEngine.Serve(call => call.Response.StatusCode = 500, out AppConst.apiHost);
        bool answered = false;

        IxsaRa.Singleton<TW_LoginMod>.Inst.GetCardCheck(() => answered = true);

        Assert.True(engine.RunUntil(() => answered, 100000), string.Join("\n", engine.Log));
        // The callback still ran, but the flag stays false.
        Assert.False(IxsaRa.Singleton<TW_LoginMod>.Inst.playerCardChecked);
    }

    [Fact]
    public void EnterTip_ATipWithoutJumpDataStillRefreshesTheRoomList()
    {
        using var engine = new TestEngine();
        new GameObject("Timers").AddComponent<TimerManager>();
        // An activity notice, whose data is an empty list, as the tips server sends it.
        using var web = TestEngine.Serve(call =>
        {
            // A tips_type 7 entry whose data is an empty list rather than an object.
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"error\":0,\"error_msg\":\"\",\"data\":[{\"tips_type\":7,\"operate\":5,\"data\":[],\"stay_time\":0,\"tips_id\":0}],\"sleep_time\":0,\"jump\":0}");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out AppConst.apiHost);
        bool refreshed = false;
        EventFunction onRefresh = _ => refreshed = true;
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshChatRoomList", onRefresh);
        try
        {
            IxsaRa.Singleton<TW_HallMod>.Inst.GetEnterTip();

            Assert.True(engine.RunUntil(() => refreshed, 100000), string.Join("\n", engine.Log));
        }
        finally
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshChatRoomList", onRefresh);
        }
    }

    [Fact]
    public void Footprints_AFailedPageEndsThePagingAndHandsOnWhatCame()
    {
        using var engine = new TestEngine();
        new GameObject("Timers").AddComponent<TimerManager>();
        int pages = 0;
        // pages counts the requests the server sees.
        using var web = TestEngine.Serve(call => { pages++; call.Response.StatusCode = 500; }, out AppConst.apiHost);
        System.Collections.Generic.List<FootListResponse> list = null;

        // Asked for 30 footprints: the first page fails, so the paging must stop after exactly one
        // request and hand on an empty list rather than retry or never answer.
        TW_MyMod.Inst.GetFullFootList(30, l => list = l);

        Assert.True(engine.RunUntil(() => list != null, 100000), string.Join("\n", engine.Log));
        Assert.Empty(list);
        Assert.Equal(1, pages);
    }

    [Fact]
    public void ProfileEdit_TheTextTypedReachesTheServerWhole()
    {
        using var engine = new TestEngine();
        string value = null;
        using var web = TestEngine.Serve(call =>
        {
            using var reader = new System.IO.StreamReader(call.Request.InputStream);
            // The value is read from the posted form body.
            value = System.Web.HttpUtility.ParseQueryString(reader.ReadToEnd())["value"];
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"error\":0,\"error_msg\":\"\"}");
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out AppConst.apiHost);
        bool? saved = null;

        // The text holds &, =, +, % and #, each meaningful in form encoding; unescaped, the server
        // would read a cut or changed value.
        TW_MyMod.Inst.UpdateUserInfo("desc", "Tea & cake = 2 + 1, 100% #1", (ok, _) => saved = ok);

        Assert.True(engine.RunUntil(() => saved != null, 100000), string.Join("\n", engine.Log));
        Assert.Equal("Tea & cake = 2 + 1, 100% #1", value);
    }

    [Fact]
    public void PrivateChat_TheTextTypedReachesTheFilterWhole()
    {
        using var engine = new TestEngine();
        new GameObject("Timers").AddComponent<TimerManager>();
        string text = null;
        using var web = TestEngine.Serve(call =>
        {
            // Here the text travels in the URL's query, where # would also end the query early.
            text = System.Web.HttpUtility.ParseQueryString(call.Request.Url.Query)["text"];
            // The filter's answer echoes the text back so the send can go on.
            byte[] body = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(new { error = 0, data = new { text } }));
            call.Response.OutputStream.Write(body, 0, body.Length);
        }, out AppConst.apiHost);

        IxsaRa.Singleton<TW_NimMod>.Inst.SendTextMsg("Tea & cake = 2 + 1, 100% #1", "10001");

        Assert.True(engine.RunUntil(() => text != null, 100000), string.Join("\n", engine.Log));
        Assert.Equal("Tea & cake = 2 + 1, 100% #1", text);
    }
}
