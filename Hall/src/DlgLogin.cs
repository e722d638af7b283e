/*
 * Login dialog that obtains a session cookie and hands the player to the first page. Open skips
 * the screen when a cookie is saved in PlayerPrefs; otherwise it asks RALBETOR for the privacy
 * step or the login. The answers come back as message 4 (OnPrivacyFinish) and message 1
 * (OnLoginFinish), whose listeners exist only between OnShow and OnHide. Every route, including a
 * cookie chosen in DlgDebug, ends in EnterGame, which saves the cookie, connects, and asks the
 * server through GetAppFirstPage which page to open before closing this dialog.
 */
using IxsaRa;
using System;
using System.Diagnostics;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

using LitJson;
using Newtonsoft.Json;

public class DlgLogin : DlgBase
{
    public static DlgLogin _ins = new DlgLogin();
    private string m_Cookie;
    protected override string daDianName { get => "login"; }
    private Transform Center;
    /// <summary>
    /// Set from the first-page response; true sends the player to DlgSelectGender instead of a main
    /// page.
    /// </summary>
    public bool isNerUser = false;
    private int newUser;//0:old 1:new
    /// <summary>
    /// Page used whenever the first-page response is empty, reports an error, or gives no usable
    /// chat room.
    /// </summary>
    TargetType defaultTargetType = TargetType.KaiHei;
    /// <summary>
    /// 接口执行时间计时器
    /// </summary>
    private Stopwatch stopWatch = new Stopwatch();
    public override void Open(Action closeF, Transform trs, object param)
    {
        // A saved cookie means an earlier EnterGame ran with a cookie, so the game is entered
        // without loading the prefab.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("Cookie")))
        {
            m_Cookie = PlayerPrefs.GetString("Cookie");
            EnterGame();
            return;
        }

        // The "Privacy" key is written only by OnPrivacyFinish, so the privacy step is requested
        // until it has once succeeded.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("Privacy")))
        {
            RALBETOR.Privacy();
        }
        else
        {
            RALBETOR.Login();
        }
        LoadPrefab("DlgLogin", closeF, trs);
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;
        // Center is shown only when AppConst.isOpenGuest is on (see OnShow).
        Center = objs[0].transform;
        SetEvent((int)UIEvent.BUTTON_CLICK, 100, OnGuestButtonClick);
        SetEvent((int)UIEvent.BUTTON_CLICK, 400, OnMobileButtonClick);
        SetEvent((int)UIEvent.BUTTON_CLICK, 500, OnQuickButtonClick);
    }
    private void OnPrivacyFinish(string response)
    {
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
        // A non-zero code leaves the flag unset and starts nothing, so the privacy step is
        // requested again on the next Open.
        if (data.code == 0)
        {
            PlayerPrefs.SetString("Privacy", "1");
            RALBETOR.Login();
        }
    }
    private void OnLoginFinish(string response)
    {
        Debugger.Log("OnLoginFinish");
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
        if (data.code == 0)
        {
            AndroidDataHandler.instance.UploadAndroidData(true);
            // The new-user flag, login type, cookie and client MAC are stored before EnterGame,
            // which returns early without m_Cookie; newUser is also sent as newreg by
            // GetAppFirstPage.
            newUser = data.newUser;
            IxsaRa.Singleton<TW_PlayerMod>.Inst.isNewUser = newUser == 1;
            IxsaRa.Singleton<TW_HallMod>.Inst.LoginType_DaDian = data.login_type;
            m_Cookie = data.result;

            Debugger.Log("OnLoginFinish=======:"  + data.client_mac);
            AppConst.ClientMac = data.client_mac;
            UnityEngine.PlayerPrefs.SetString("ClientMac", AppConst.ClientMac);

            EnterGame();
        }
        else
        {
            // On failure data.result is used as the toast text.
            UIHallUtils.ShowToast(data.result);
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removing the listeners here stops this dialog from handling login and privacy answers
        // once it is hidden.
        AMessageProcess.DelMessageListenerStr(1, OnLoginFinish);
        AMessageProcess.DelMessageListenerStr(4, OnPrivacyFinish);
        Center.gameObject.SetActive(false);
    }

    public override void OnShow()
    {
        // This is the event that DlgDebug's login button dispatches.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshCoookie", OnCookieChange);
        AMessageProcess.AddMessageListenerStr(1, OnLoginFinish);
        AMessageProcess.AddMessageListenerStr(4, OnPrivacyFinish);
        Center.gameObject.SetActive(AppConst.isOpenGuest);
    }
    void OnCookieChange(object b)
    {
        m_Cookie = b.ToString();
        EnterGame();
    }

    void OnConnectServerClick(int a, object b)
    {
        EnterGame();
    }
    void EnterGame()
    {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("EnterRoom");
        // Without a cookie nothing is saved or connected.
        if (string.IsNullOrEmpty(m_Cookie))
            return;
        Store.CookieValue = m_Cookie;
        // Saving the cookie is what lets the next Open or a quick login skip the login screen.
        PlayerPrefs.SetString("Cookie", Store.CookieValue);

        IxsaRa.Singleton<TW_LoginMod>.Inst.SyncCookie();

        CommonSocketMgr.instance.Connect();

        GetAppFirstPage((FirstPage page) => 
        {
            // A new user chooses a gender first (SelectGender clears the flag once the server takes
            // it); the youth and card checks are skipped.
            isNerUser = page.isNewUser;
            if (!isNerUser)
            {
                IxsaRa.Singleton<TW_LoginMod>.Inst.GetYouth();
                IxsaRa.Singleton<TW_LoginMod>.Inst.GetCardCheck();
                switch (page.targetType)
                {
                    case TargetType.Home:
                        DlgHomePage._ins.Open();
                        break;
                    case TargetType.KaiHei:
                        DlgGangUpPage_New._ins.Open();
                        break;
                    case TargetType.ChatRoom:
                        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.GangUp;
                        // The hide page is set before the room request, and the room comes from
                        // the chat room id in the response.
                        IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(page.cid, false, null, false, 0, EnterRoomType.LoginAuto, false);
                        break;
                }

            }
            else
            {
                DlgSelectGender._ins.Open();
            }
            // The dialog closes on every path once the next page has been chosen.
            Close();

            DlgNewTeamInvite.GetNewTeamTips();
        }
        );
       

        // Called as soon as GetAppFirstPage returns, independent of when the page callback runs.
        IxsaRa.Singleton<TW_HallMod>.Inst.PreLanuch();
    }
    void OnGuestButtonClick(int a, object b)
    {
        // Opens the account picker, whose choice comes back through OnCookieChange.
        DlgDebug._ins.Open();
    }
    void OnMobileButtonClick(int a, object b)
    {
        DlgMobileLogin._ins.Open();
    }

    void OnQuickButtonClick(int a, object b)
    {
        // Same saved-cookie path as Open, but a toast is shown when nothing is stored.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("Cookie")))
        {
            m_Cookie = PlayerPrefs.GetString("Cookie");
            Debugger.Log("use local cookie");
            EnterGame();
            return;
        }
        UIHallUtils.ShowToast("本地cookie为空，请先用账号登录");
    }

    public void NativeEnterGame()
    {
    }
    /// <summary>
    /// 第一启动页目标，用来判定默认应该跳转到啥页面
    /// 0：首页
    /// 1：开黑大厅
    /// 2：聊天室(聊天室改为房间v4）
    /// </summary>
    /// <param name="callBack">闭包传递</param>
    private void GetAppFirstPage(Action<FirstPage> callBack)
    {
        // The stopwatch times only this request; the elapsed time is logged when the answer
        // arrives.
        stopWatch.Restart();
        // firstReq is 1 while TW_PlayerMod.IsRequestedTargetPage is false and 0 once it is set; it
        // is set right away, so any later call sends 0. newreg is 0 unless OnLoginFinish has set
        // newUser.
        string api = $"{LE_API_Hall.GetEnterAppFirst}&firstReq={(IxsaRa.Singleton<TW_PlayerMod>.Inst.IsRequestedTargetPage ? 0 : 1)}&newreg={newUser}";
        IxsaRa.Singleton<TW_PlayerMod>.Inst.IsRequestedTargetPage = true;
        HttpRequestUtil.AsyncGet(api, (string json) =>
        {
            Debugger.Log($"获取默认页时间：{stopWatch.ElapsedMilliseconds} ms");
            stopWatch.Stop();
            Debugger.Log("获取目标页：URL:" + api);
            Debugger.Log("获取目标页：" + json);
            FirstPage page = null;
            var targetType = defaultTargetType;
            // An empty body or a non-zero error falls back to defaultTargetType with isNewUser
            // false.
            if (string.IsNullOrEmpty(json))
            {
                page = new FirstPage() { targetType = targetType, isNewUser = false };
            }
            else
            {
                var jsonObj = JSONNode.Parse(json);
                if (jsonObj["error"] != 0)
                {
                    page = new FirstPage() { targetType = targetType, isNewUser = false };
                }
                else
                {
                    var cData = jsonObj["data"]["chatroom"];
                    // A missing chatroom object yields cid and fid of 0.
                    int cid = cData == null ? 0 : (int)cData["id"];
                    int fid = cData == null ? 0 : (int)cData["fid"];

                    int targetId = (int)jsonObj["data"]["targetId"];
                    // targetId 0 gives Home and 1 gives KaiHei; 2 gives ChatRoom only with a
                    // non-zero room id, so targetId 2 with cid 0 still lands on KaiHei; any other
                    // value keeps the default.
                    if (targetId == 0)
                        targetType = TargetType.Home;
                    else if (targetId == 1)
                        targetType = TargetType.KaiHei;
                    else if (targetId == 2)
                    {
                        if (cid == 0)
                        {
                            targetType = defaultTargetType;
                        }
                        else
                        {
                            targetType = TargetType.ChatRoom;
                        }
                    }
                    page = new FirstPage()
                    {
                        cid = cid,
                        fid = fid,
                        isNewUser = jsonObj["data"]["isNewUser"],
                        targetType = targetType
                    };
                }
            }
            // Every branch builds a page, so the callback never receives null.
            callBack?.Invoke(page);
        });
    }

    private enum TargetType
    {
        None, Home, KaiHei, ChatRoom
    }

    /// <summary>
    /// Result handed to EnterGame; cid is read there only for the ChatRoom target.
    /// </summary>
    class FirstPage
    {
        public bool isNewUser;
        public int cid; //聊天室id
        public int fid; //家族id
        public TargetType targetType;
    }
}
