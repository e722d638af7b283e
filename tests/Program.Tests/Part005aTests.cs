using System.Linq;
using System.Net;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 005 (Hall), joined to the program: the hall's modules as ILCodeMain adds them, their web
/// calls going to the game server's stand-in on this machine through app.txt's ApiHost setting.
/// </summary>
public class Part005aTests
{
    /// <summary>The stand-in server, the hall's calls pointed at it, and a signed-out session.</summary>
    static HallServer Server()
    {
        var server = new HallServer(TestEngine.FreePort());
        AppConst.apiHost = server.Url;
        Store.CookieValue = "";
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
        EngineLoop.Tick(StartScene.FrameSeconds);
    }

    [Fact]
    public void Login_ThePassportLoginKeepsTheServersSessionCookie()
    {
        using var engine = new TestEngine();
        using var server = Server();

        bool ok = IxsaRa.Singleton<TW_LoginMod>.Inst.OAuth("openid-1", "union-1", "token-1", "name", "icon", "app");

        Assert.True(ok);
        Assert.StartsWith(HallServer.PassportCookie + "=", Store.CookieValue);
        Assert.Contains(Store.SELREVIO_COOKIES.GetAllCookies(), c => c.Name == HallServer.PassportCookie && c.Domain == ".selrevio.com");
    }

    [Fact]
    public void Login_RefusedByTheServerKeepsNoSession()
    {
        using var engine = new TestEngine();
        using var server = Server();

        bool ok = IxsaRa.Singleton<TW_LoginMod>.Inst.OAuth("", "union-1", "token-1", "name", "icon", "app");

        Assert.False(ok);
        Assert.Equal("", Store.CookieValue);
    }

    [Fact]
    public void Shop_AnUnpaidPurchaseOffersTheRechargeInsteadOfTheGoods()
    {
        using var engine = new TestEngine();
        UIScene();
        using var server = Server();
        bool bought = false;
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
}
