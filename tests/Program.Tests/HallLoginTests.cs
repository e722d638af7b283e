using System.Net;
using Selrevio.Const;
using UnityEngine;
using Xunit;

/// <summary>
/// Hall, the login as a user makes it: DlgLogin's buttons, the phone login's handshake
/// with the game server's stand-in (its key, the code it sends, the passport cookie it sets) and
/// the first page the server holds for the user.
/// </summary>
public class HallLoginTests
{
    const string Phone = "13800138000";

    /// <summary>The start scene (HallDialogTests.UIScene), the stand-in server with the hall's calls
    /// pointed at it, a signed-out session with no saved cookie, and the login dialog loaded.</summary>
    static HallServer Hall()
    {
        HallDialogTests.UIScene();
        // The dialogs by name as this process's hall registers them (a start's hall, loaded from
        // bytes, registers its own DlgLogin first otherwise).
        DlgBase.m_DlgDic.Clear();
        var server = new HallServer(TestEngine.FreePort());
        AppConst.apiHost = server.Url;
        Store.CookieValue = "";
        Store.SELREVIO_COOKIES = new CookieContainer();
        PlayerPrefs.SetString("Cookie", "");
        IxsaRa.Singleton<TW_PlayerMod>.Inst.IsRequestedTargetPage = false;
        IxsaRa.Singleton<TW_HallMod>.Inst.CleanPreloadState();
        DlgLogin._ins.Open();
        Loaded(DlgLogin._ins, typeof(Transform));
        return server;
    }

    /// <summary>Hands the opened dlg its loaded prefab: an object whose related objects are the
    /// prefab's linked parts, in order.</summary>
    static void Loaded(DlgBase dlg, params GameObject[] related)
    {
        var go = new GameObject(dlg.mz_Name);
        dlg.m_Dlg = go.AddComponent<UISystem>();
        dlg.m_Dlg.relatedGameObject = related;
        dlg.OnInit(go);
        DlgBase.OnDlgShow(dlg.mz_Name);
    }

    /// <summary>The same, each linked part an object holding one of the given components.</summary>
    static void Loaded(DlgBase dlg, params System.Type[] related) =>
        Loaded(dlg, System.Array.ConvertAll(related, t => new GameObject(t.Name, t)));

    /// <summary>Home's data asked for as Home's view asks it: what PrepareHomepageData reports.</summary>
    static bool? HomepageData(TestEngine engine)
    {
        bool? ready = null;
        IxsaRa.Singleton<TW_HallMod>.Inst.PrepareHomepageData(r => ready ??= r);
        engine.RunUntil(() => ready != null, 100000);
        return ready;
    }

    /// <summary>Whether the dialog named is open (asked of the UIManager and not closed).</summary>
    static bool Opened(string name) => UIManager.instance.TryGetDlgSystem(name, out _);

    /// <summary>DlgLogin's phone button (400) pressed: the phone login's dialog loaded.</summary>
    static GameObject[] PhoneLogin()
    {
        DlgBase.OnDlgEvent("DlgLogin", 10, 400, null);
        Assert.True(Opened("DlgMobileLogin"));
        Loaded(DlgMobileLogin._ins, typeof(UIInputField), typeof(UIInputField), typeof(UIText), typeof(UIImage), typeof(UIToggle));
        GameObject[] ui = DlgMobileLogin._ins.m_Dlg.relatedGameObject;
        ui[0].GetComponent<UIInputField>().text = Phone;
        ui[4].GetComponent<UIToggle>().isOn = true;
        return ui;
    }

    [Fact]
    public void PhoneLogin_TheCodeTheServerSentSignsInAndOpensTheUsersFirstPage()
    {
        using var engine = new TestEngine();
        using var server = Hall();
        GameObject[] ui = PhoneLogin();

        // The code button (100) asks the server to send a code to the phone.
        DlgBase.OnDlgEvent("DlgMobileLogin", 10, 100, null);
        int? code = server.CodeOf(Phone);
        Assert.NotNull(code);
        Assert.Equal("60s", ui[2].GetComponent<UIText>().text);

        // The login button (200) with that code: the server's passport for the phone's new user.
        ui[1].GetComponent<UIInputField>().text = code.ToString();
        DlgBase.OnDlgEvent("DlgMobileLogin", 10, 200, null);
        string passport = Store.CookieValue.Substring(HallServer.PassportCookie.Length + 1);
        Assert.Equal(Phone, server.Users.ByPassport(passport).Phone);
        Assert.Equal(Store.CookieValue, PlayerPrefs.GetString("Cookie"));

        // A new server holds the home page for its users: opened, the login closed.
        Assert.True(engine.RunUntil(() => Opened("DlgHomePage"), 100000), string.Join("\n", engine.Log));
        Assert.False(Opened("DlgLogin"));
        Assert.False(Opened("DlgMobileLogin"));
    }

    [Fact]
    public void PhoneLogin_AWrongCodeSetsNoCookieAndTheLoginStays()
    {
        using var engine = new TestEngine();
        using var server = Hall();
        PhoneLogin();
        DlgMobileLogin._ins.RequestCode(long.Parse(Phone));
        int code = server.CodeOf(Phone).Value;

        Assert.False(DlgMobileLogin._ins.SMSLogin(long.Parse(Phone), code == 999999 ? 100000 : code + 1));

        Assert.Equal("", Store.CookieValue);
        Assert.True(Opened("DlgMobileLogin"));
        Assert.True(Opened("DlgLogin"));
    }

    [Fact]
    public void TestAccount_PickedInTheDebugListOpensTheFirstPageTheServerHoldsForIt()
    {
        using var engine = new TestEngine();
        using var server = Hall();
        server.Sockets = new RoomSocketServer(TestEngine.FreePort());
        server.Sockets.AddRoom(1001, 1, "聊天室");

        // The guest button (100) opens the test accounts' list: a row of the template per account.
        DlgBase.OnDlgEvent("DlgLogin", 10, 100, null);
        var row = new GameObject("row", typeof(UIToggle));
        new GameObject("label", typeof(UIText)).transform.SetParent(row.transform);
        var list = new GameObject("list", typeof(UnityEngine.UI.ToggleGroup));
        Loaded(DlgDebug._ins, row, list);
        Assert.Equal(22, list.transform.childCount);

        // Account 18713535 picked (its row's toggle), then the login button (500).
        DlgBase.OnDlgEvent("DlgDebug", 22, 4000, 18713535);
        DlgBase.OnDlgEvent("DlgDebug", 10, 500, null);

        Assert.Equal(HallServer.PassportCookie + "=PASSPORT_TOKEN_PLACEHOLDER_04", Store.CookieValue);
        Assert.True(engine.RunUntil(() => Opened("DlgHomePage"), 100000), string.Join("\n", engine.Log));
        Assert.False(Opened("DlgDebug"));
        Assert.False(Opened("DlgLogin"));

        // The program loaded its user from the server, and Home's data holds the server's room.
        var player = IxsaRa.Singleton<TW_PlayerMod>.Inst;
        Assert.True(engine.RunUntil(() => player.m_SelfUserInfo?.uid == 18713535, 100000), string.Join("\n", engine.Log));
        Assert.Equal(18713535, Store.userData.uid);
        Assert.Equal(server.Users.ByUid(18713535).Name, Store.userData.nickName);
        Assert.True(HomepageData(engine));
        Assert.Contains(IxsaRa.Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.peopleSearch, room => room.cid == 1001);
    }

    [Fact]
    public void FirstPage_ANewUserOfTheDevicesSignInChoosesAGenderFirst()
    {
        using var engine = new TestEngine();
        using var server = Hall();

        // The device's sign-in answers with a test account's passport, registered just now.
        AMessageProcess.DoMessageStr(1, "{\"code\":0,\"newUser\":1,\"result\":\"" + HallServer.PassportCookie + "=PASSPORT_TOKEN_PLACEHOLDER_01\"}");

        Assert.True(engine.RunUntil(() => Opened("DlgSelectGender"), 100000), string.Join("\n", engine.Log));
        Assert.False(Opened("DlgHomePage"));
    }

    [Fact]
    public void FirstPage_ASavedCookieTheServerDoesNotKnowIsRefusedAndTheHallOpensAsDefault()
    {
        using var engine = new TestEngine();
        using var server = Hall();
        PlayerPrefs.SetString("Cookie", HallServer.PassportCookie + "=stale");

        // The quick login (500) with the saved cookie: the first page is refused as signed out, so
        // the client's default page (the KaiHei hall) opens instead of the server's home page.
        DlgBase.OnDlgEvent("DlgLogin", 10, 500, null);

        Assert.True(engine.RunUntil(() => Opened("DlgGangUpPage_New"), 100000), string.Join("\n", engine.Log));
        Assert.False(Opened("DlgHomePage"));

        // Home's data on that cookie: the user's load is refused, so the login is asked for again;
        // it enters on the saved cookie again and is refused again, so the KaiHei hall opens anew.
        DlgGangUpPage_New._ins.Close();
        Assert.NotEqual(true, HomepageData(engine));
        Assert.True(engine.RunUntil(() => Opened("DlgGangUpPage_New"), 100000), string.Join("\n", engine.Log));
    }

    [Fact]
    public void PhoneLogin_ASecondTapOnTheCodeButtonInItsFirstSecondSendsNoNewCode()
    {
        using var engine = new TestEngine();
        using var server = Hall();
        GameObject[] ui = PhoneLogin();

        DlgBase.OnDlgEvent("DlgMobileLogin", 10, 100, null);
        int? code = server.CodeOf(Phone);
        DlgBase.OnDlgEvent("DlgMobileLogin", 10, 100, null);

        // The code sent first stays the phone's, and one countdown runs, a second a step.
        Assert.Equal(code, server.CodeOf(Phone));
        var time = ui[2].GetComponent<UIText>();
        Assert.True(engine.RunUntil(() => time.text != "60s", 2 * 60));
        Assert.Equal("59s", time.text);
    }
}
