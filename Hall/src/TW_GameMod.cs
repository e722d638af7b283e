/*
 * Coordinates the hall's move into and out of the game and handles avatar, recharge and join
 * events raised through LE_Event_Mgr. Init subscribes handlers by event name and Dispose removes
 * the same eight, so both lists must change together. The join handlers decode a WKCanJoinData
 * from the server response and, depending on canJoin, enter the game through IntoGame, show a
 * dialog or show a toast. IntoGame fills AppConst._gameParamInfo and calls OnGameStart, which sets
 * isIngame and shuts down hall services and UI; OnGameClose reverses that and returns to a room,
 * the home page or the login screen.
 */
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using IxsaRa;
using static UnityEngine.Application;

public class TW_GameMod : IxsaRa.ModuleBase<TW_GameMod>
{
    /// <summary>
    /// 当前要启动的游戏cid
    /// </summary>
    public int GameCid = 0;
    /// <summary>
    /// 游戏内不进行任何网络请求
    /// </summary>
    public bool isIngame = false;
    /// <summary>
    /// Each AddEvent here has a matching DelEvent in Dispose; adding a handler to only one side
    /// leaves a stale subscription after Dispose.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Debugger.Log("TW_GameMod Init");
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GAME_CLOSE", OnGameClose);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_AVATAR_ONCLOSE", OnAvatarClose);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_AVATAR_ONOPEN", OnAvatarOpen);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_AVATAR_BUYTIP", OnAvatarBuyTip);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_AVATAR_OPEN_SHOP", OnAvatarOpenShop);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OnWkTeamJoin", OnWkTeamJoin);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OnWkRoomQucikJoin", OnWkQuickJoin);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OpenRechargeInOtherPackage", OpenRechargeInOtherPackage);
        Application.logMessageReceived += HandleLog;
    }
    private void HandleLog(string logString, string stackTrace, UnityEngine.LogType type)
    {
    }

    /// <summary>
    /// Unhooks the log callback before base.Dispose, then unsubscribes every event registered in
    /// Init.
    /// </summary>
    public override void Dispose()
    {
        Application.logMessageReceived -= HandleLog;
        base.Dispose();
        Debugger.Log("TW_GameMod Dispose");
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GAME_CLOSE", OnGameClose);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_AVATAR_ONCLOSE", OnAvatarClose);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_AVATAR_ONOPEN", OnAvatarOpen);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_AVATAR_OPEN_SHOP", OnAvatarOpenShop);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OnWkTeamJoin", OnWkTeamJoin);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OnWkRoomQucikJoin", OnWkQuickJoin);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OpenRechargeInOtherPackage", OpenRechargeInOtherPackage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_AVATAR_BUYTIP", OnAvatarBuyTip);
    }

    /// <summary>
    /// Ignores its argument and opens the recharge dialog with no parameters.
    /// </summary>
    private void OnAvatarOpenShop(object b = null)
    {
        DlgIosRecharge._ins.Open(null, null, null);
    }


    /// <summary>
    /// Expects param to be an object array with a PurchaseSC.ConvertData at index 0 and a
    /// HashSet&lt;int&gt; at index 1; a different shape makes the casts throw, except index 1,
    /// which becomes null.
    /// </summary>
    private void OnAvatarBuyTip(object param = null)
    {
        object[] array = (object[])param;
        PurchaseSC.ConvertData convert = (PurchaseSC.ConvertData)array[0];

        HashSet<int> purchase = array[1] as HashSet<int>;
        // Confirming runs DlgAvatar.Purchase with the captured set, but only when CheckNetError
        // returns false.
        UIHallUtils.ShowMessageBoxByDay("提示", "金币、秀券不足，将用<color=#ff6691>钻石或点点币</color>补足", () =>
         {
             if (!DlgAvatar._ins.CheckNetError())
             {
                 DlgAvatar._ins.Purchase(purchase);
             }
         }, null, null, null, "GIFTQUESTION");
    }


    /// <summary>
    /// Switches to the hall view: resets the camera size, shows the background and hides the Wolf
    /// bar, then opens the avatar dialog.
    /// </summary>
    private void OnAvatarOpen(object b = null)
    {
        IxsaRa.SingletonMono<CameraAdjust>.Instance.ResetSize();
        UIRoot.instance.ShowBg(true);
        // The bar message is a serialized GameBarShowMessage of bar names and a flag; it is false
        // here and true when OnAvatarClose returns to the game.
        object info = new GameBarShowMessage<List<string>, bool>(new List<string> { "Wolf" }, false);
        AMessageEvent.DoMessageStr((int)AgoraEventCode.WOLF_BAR_SHOW_OR_HIDE, JsonConvert.SerializeObject(info));
        System.Action action = () =>
           {
               // A null argument is recorded as KillGame, so closing the avatar later restores the
               // game view.
               if (b == null)
               {
                   DlgAvatar._ins.Open(null, null, ConstDefine.AvatarOpenFrom.KillGame);
               }
               else
               {
                   DlgAvatar._ins.Open(null, null, b);
               }
           };
        // Opening is deferred through TimerManager instead of happening inline.
        TimerManager.Instance.CreateTimer(TimerType.MSecond, false, 0.01f, action);
    }

    /// <summary>
    /// Converts b to an int (null becomes 0) and parses it as an AvatarOpenFrom; Enum.Parse accepts
    /// any integer string, so an undefined value reaches the default branch and opens the home
    /// page.
    /// </summary>
    private void OnAvatarClose(object b = null)
    {
        int index = Convert.ToInt32(b);
        ConstDefine.AvatarOpenFrom openFrom = (ConstDefine.AvatarOpenFrom)Enum.Parse(typeof(ConstDefine.AvatarOpenFrom), index.ToString());
        switch (openFrom)
        {
            case ConstDefine.AvatarOpenFrom.SelrevioMessageUserList:
                DlgMessageUserList._ins.Open();
                break;
            case ConstDefine.AvatarOpenFrom.MyPage:
                DlgMy._ins.Open();
                break;
            case ConstDefine.AvatarOpenFrom.Hall:
                DlgHomePage._ins.Open();
                break;
            // These four sources undo OnAvatarOpen: background off, game camera size and the Wolf
            // bar shown again.
            case ConstDefine.AvatarOpenFrom.KillGame:
            case ConstDefine.AvatarOpenFrom.Duokill:
            case ConstDefine.AvatarOpenFrom.BlindBox:
            case ConstDefine.AvatarOpenFrom.NewYearDuokill:
                UIRoot.instance.ShowBg(false);
                IxsaRa.SingletonMono<CameraAdjust>.Instance.SetWolfKillSize();
                object info = new GameBarShowMessage<List<string>, bool>(new List<string> { "Wolf" }, true);
                AMessageEvent.DoMessageStr((int)AgoraEventCode.WOLF_BAR_SHOW_OR_HIDE, JsonConvert.SerializeObject(info));
                break;
            case ConstDefine.AvatarOpenFrom.MyPrivateLetter:
                DlgChatRoom._ins.Open();
                DlgGift._ins.Open(null, null, new object[] { 4, null, 5 });
                break;
            case ConstDefine.AvatarOpenFrom.PrivateLetterChat:
                // DlgPrivateMsg._uid must convert to an int; the gift dialog opens inside the
                // callback once the user info is delivered.
                IxsaRa.Singleton<TW_PlayerMod>.Inst.GetUserInfoByUid(Convert.ToInt32(DlgPrivateMsg._ins._uid), (userinfo) => 
                {
                    DlgGift._ins.Open(null, null, new object[]{  1, userinfo, 5 });
                });
                break;
            default:
                DlgHomePage._ins.Open();
                break;
        }
    }

    /// <summary>
    /// Expects b to be a NetResponse whose data holds WKCanJoinData JSON; a null or other type
    /// makes the data access throw.
    /// </summary>
    private void OnWkQuickJoin(object b = null)
    {
        NetResponse responce = b as NetResponse;
        var info = JsonConvert.DeserializeObject<WKCanJoinData>(responce.data.ToString());
        // These game parameters are written before canJoin is checked, so they are set even when
        // joining is refused.
        AppConst._gameParamInfo["gameid"] = info.gameType;
        AppConst._gameParamInfo["roomId"] = info.fid;
        AppConst._gameParamInfo["pcid"] = info.pcid;
        // canJoin 1 joins at once, 3 offers rank promotion, 0 shows the server message or a
        // default toast, 2 confirms a reconnect, 4 shows server-defined buttons.
        if (info.canJoin == 1)
        {
            IxsaRa.Singleton<TW_GameMod>.Inst.IntoGame(info);
        }
        else if (info.canJoin == 3)
        {
            if (string.IsNullOrEmpty(info.h5_url))
            {
                UIHallUtils.ShowToast("段位不足，请参与答题晋升");
            }
            else
            {
                // With a URL, confirming opens it in RALBETOR's web view; unlike OnWkTeamJoin, no
                // team list is closed first.
                UIHallUtils.ShowMessageBox("段位晋升", "段位不足，是否参与答题晋升？", () => { RALBETOR.OpenWebView(info.h5_url); }, "");
            }
        }
        else if (info.canJoin == 0)
        {
            if (!string.IsNullOrEmpty(responce.error_msg))
            {
                UIHallUtils.ShowToast(responce.error_msg);
            }
            else
            {
                UIHallUtils.ShowToast("该游戏桌暂无法加入");
            }
        }
        else if (info.canJoin == 2)
        {
            // Reconnect case: the dialog text is info.title and confirming enters the same game
            // through IntoGame.
            UIHallUtils.ShowMessageBox("提示", info.title, () =>
            {
                Debugger.LogError("断线重连加入房间");
                IxsaRa.Singleton<TW_GameMod>.Inst.IntoGame(info);
            }, "", null);
        }
        else if (responce.canJoin == 3)
        {
            UIHallUtils.ShowToast("段位不足，请参与答题晋升");
        }
        else if (info.canJoin == 4)
        {
            // An empty JSON array means there are no buttons, so no dialog is shown.
            if (info.button.ToString() != "[]")
            {
                List<WKCanJoinButtonData> btnList = JsonConvert.DeserializeObject<List<WKCanJoinButtonData>>(info.button.ToString());
                // With exactly one server button its label is ignored and one local
                // acknowledgement button with no action is shown; with several, each keeps its
                // server label.
                if (btnList.Count == 1)
                {
                    ButtonInfo[] buttonInfos = new ButtonInfo[btnList.Count];
                    for (int j = 0; j < btnList.Count; j++)
                    {
                        ButtonInfo btninfo1 = new ButtonInfo("我知道了", true, null);
                        buttonInfos[j] = btninfo1;
                    }
                    DlgMessageBox._ins.OpenBox(info.title, info.content, null, buttonInfos);
                }
                else
                {
                    ButtonInfo[] buttonInfos = new ButtonInfo[btnList.Count];
                    for (int i = 0; i < btnList.Count; i++)
                    {
                        // Copies the loop index so each closure reads its own button instead of
                        // the final value of i.
                        int index = i;
                        ButtonInfo btninfo = new ButtonInfo(btnList[i].button, true, () =>
                        {
                            switch (btnList[index].type)
                            {
                                case 4:
                                    break;
                                default:
                                    break;
                            }
                        });
                        buttonInfos[i] = btninfo;
                    }
                    DlgMessageBox._ins.OpenBox(info.title, info.content, null, buttonInfos);

                }

            }
        }
    }


    /// <summary>
    /// Same decision table as OnWkQuickJoin, but it leaves the shared game parameters untouched,
    /// and in the promotion case it closes the team list and opens the URL in DlgFullH5.
    /// </summary>
    private void OnWkTeamJoin(object b = null)
    {
        NetResponse responce = b as NetResponse;
        var info = JsonConvert.DeserializeObject<WKCanJoinData>(responce.data.ToString());
        if (info.canJoin == 1)
        {
            IxsaRa.Singleton<TW_GameMod>.Inst.IntoGame(info);
        }
        else if (info.canJoin == 0)
        {
            if (!string.IsNullOrEmpty(responce.error_msg))
            {
                UIHallUtils.ShowToast(responce.error_msg);
            }
            else
            {
                UIHallUtils.ShowToast("该游戏桌暂无法加入");
            }
        }
        else if (info.canJoin == 2)
        {
            UIHallUtils.ShowMessageBox("提示", info.title, () =>
            {
                Debugger.LogError("断线重连加入房间");
                IxsaRa.Singleton<TW_GameMod>.Inst.IntoGame(info);
            }, "", null);
        }
        else if (info.canJoin == 3)
        {
            if (string.IsNullOrEmpty(info.h5_url))
            {
                UIHallUtils.ShowToast("段位不足，请参与答题晋升");
            }
            else
            {
                UIHallUtils.ShowMessageBox("段位晋升", "段位不足，是否参与答题晋升？", () => 
                {
                    DlgTeamList._ins.Close();
                    DlgFullH5.Ins.Open(null, null, new object[]{ info.h5_url ,true,false,true, null, false });
                }, "");
            }
        }
        else if (info.canJoin == 4)
        {
            if (info.button.ToString() != "[]")
            {
                List<WKCanJoinButtonData> btnList = JsonConvert.DeserializeObject<List<WKCanJoinButtonData>>(info.button.ToString());
                if (btnList.Count == 1)
                {
                    ButtonInfo[] buttonInfos = new ButtonInfo[btnList.Count];
                    for (int j = 0; j < btnList.Count; j++)
                    {
                        ButtonInfo btninfo1 = new ButtonInfo("我知道了", true, null);
                        buttonInfos[j] = btninfo1;
                    }
                    DlgMessageBox._ins.OpenBox(info.title, info.content, null, buttonInfos);
                }
                else
                {
                    ButtonInfo[] buttonInfos = new ButtonInfo[btnList.Count];
                    for (int i = 0; i < btnList.Count; i++)
                    {
                        int index = i;
                        ButtonInfo btninfo = new ButtonInfo(btnList[i].button, true, () =>
                        {
                            switch (btnList[index].type)
                            {
                                case 4:
                                    break;
                                default:
                                    break;
                            }
                        });
                        buttonInfos[i] = btninfo;
                    }
                    DlgMessageBox._ins.OpenBox(info.title, info.content, null, buttonInfos);

                }

            }
        }
    }

    /// <summary>
    /// Marks the entry type, then either diverts to the youth check or records the target room and
    /// starts the game.
    /// </summary>
    public void IntoGame(WKCanJoinData info)
    {
        AppConst._gameParamInfo["entrance_type"] = -10000;
        //拉取新版防沉迷状态
        if (AppConst.umengcode == "2202" && !IxsaRa.Singleton<TW_LoginMod>.Inst.playerCardChecked)
        {
            RALBETOR.OpenYouth(3, IxsaRa.Singleton<TW_LoginMod>.Inst.m_YouthData.pwd, IxsaRa.Singleton<TW_LoginMod>.Inst.m_YouthData.force_tips);
            return;
        }

        // When info.cid has text it is stored in GameCid, which OnGameClose uses to return to that
        // room when its event carries no cid.
        if (!string.IsNullOrEmpty(info.cid.ToString()))
        {
            GameCid = Convert.ToInt32(info.cid);
            AppConst._gameParamInfo["cid"] = GameCid;
        }
        AppConst._gameParamInfo["roomId"] = Convert.ToInt32(info.fid);
        // A fid of -1 also forwards gameArea as a string.
        if (info.fid == -1)
        {
            AppConst._gameParamInfo["gameArea"] = info.gameArea.ToString();
        }
        // Every join path in this module enters the game as EGameType.Werewolf.
        OnGameStart(EGameType.Werewolf);
    }

    /// <summary>
    /// Sets isIngame, then clears RalbeTorMod, leaves the Agora channel, disconnects NetManager and
    /// hides the SVGA, background and status bar before opening DlgWolfLoad; OnGameClose undoes
    /// part of this.
    /// </summary>
    public void OnGameStart(EGameType type)
    {
        Debugger.Log("进入游戏");
        isIngame = true;
        IxsaRa.Singleton<RalbeTorMod>.Inst.Clear();
        AgoraManager.inst.LeaveChannel();
        NetManager.Inst.DisConnect();
        RALBETOR.CloseSvga();
        UIRoot.instance.ShowBg(false);
        StatusBarController.HideStatusBar();
        DlgWolfLoad._ins.Open();
    }

    /// <summary>
    /// Ends the session: clears cookies, closes hall dialogs, leaves the current room, opens the
    /// login dialog, then resets cached state in several modules so the next account starts from
    /// empty caches.
    /// </summary>
    public void LoginOut()
    {
        DlgMy._ins.Close();
        // The cookie string, the CookieContainer and the persisted Cookie pref are all reset, so
        // later requests do not send the old session.
        Selrevio.Const.Store.CookieValue = "";
        Selrevio.Const.Store.SELREVIO_COOKIES = new System.Net.CookieContainer();
        PlayerPrefs.SetString("Cookie", "");

        DlgFloat._ins.Close();
        DlgHomePage._ins.CloseHall();
        DlgSetting._ins.Close();
        DlgMessageUserList._ins.Close();
        IxsaRa.Singleton<TW_RoomMod>.Inst.LeaveRoom();
        DlgLogin._ins.Open();
        DlgLogin._ins.NativeEnterGame();
        DlgBottom._ins.SetCurrentType(0);
        IxsaRa.Singleton<TW_NimMod>.Inst.Clear();
        IxsaRa.Singleton<TW_HallMod>.Inst.CleanPreloadState();
        IxsaRa.Singleton<TW_ShopMode>.Inst.ClearPreloadDataState();
        IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.ClearUserCache();
    }

    /// <summary>
    /// Reverses OnGameStart by clearing isIngame, re-adding RalbeTorMod events, unloading Agora
    /// effects, resetting frame settings and showing the status bar and background.
    /// </summary>
    private void OnGameClose(object b)
    {
        isIngame = false;
        IxsaRa.Singleton<RalbeTorMod>.Inst.AddEvent();
        AgoraManager.inst.UnloadAllEffects();
        FrameListener.inst.SetRegularFrame(false);
        StatusBarController.ShowStatusBar();
        UIRoot.instance.ShowBg(true);
        int cid = 0;
        // Starts from GameCid; a non-null b replaces it with the cid and backTo from its
        // TWRoomInfo JSON, even when that cid is 0.
        if (GameCid != 0)
        {
            cid = GameCid;
        }
        int backTo = 0;
        if (b != null)
        {
            TWRoomInfo info = JsonConvert.DeserializeObject<TWRoomInfo>(b.ToString());
            cid = info.cid;
            backTo = info.backTo;
        }
        // A backTo of -999 logs the user out and returns without reopening any page.
        if (backTo == -999)
        {
            LoginOut();
            return;
        }
        // Example: GameCid 1234 and b null reopen room 1234 through GetRoomInfo with backTo 0; a
        // cid of 0 opens the home page instead.
        if (cid != 0)
        {
            DlgChatRoom._ins.Close();
            IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(cid, true, null, true, backTo, EnterRoomType.None);
        }
        else
        {
            DlgHomePage._ins.Open();
        }
        // Cleared so a later close without a cid does not reopen this room.
        GameCid = 0;
    }

    /// <summary>
    /// Ignores its argument and opens recharge with CurMode 1 and an empty backPage.
    /// </summary>
    private void OpenRechargeInOtherPackage(object list)
    {
        DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData { CurMode = 1, backPage = "" });
    }
}
