/*
 * Runs the werewolf game room screen: it caches the prefab's widgets, builds one avatar item per
 * seat from RoomMod's seat list, and keeps the start, ready, speak, match, invite and drawer
 * buttons in step with the player's role and the room's speak mode. OnInit wires click handlers
 * and caches references once. Each OnShow subscribes to string-keyed LE_Event_Mgr events, typed
 * Events.Room callbacks and WebSocket listeners, then rebuilds the seat items. OnHide removes
 * every one of those subscriptions and destroys the items. Seat callbacks reach an item through
 * mPlayerItemList[seatId - 1], so that list is the state most handlers share. Voice on/off is
 * reported to the server through SendVoiceStatusReq.
 */
using Const = Selrevio.Const;
using System;
using System.Collections.Generic;
using System.Net;
using Common;
using DG.Tweening;
using Google.Protobuf;
using Newtonsoft.Json;
using SelveVia;
using Spine.Unity;
using WolfKill;
using UnityEngine;
using static UnityEngine.Object;
using UnityEngine.UI;
using IxsaRa;
using Selrevio;
using Common.Config;
using DG.Tweening.Core;
using ILCode.WolfKill.UI;



/// <summary>
/// Holds the widget references cached by InitUIObjs plus per-showing state that OnShow resets; the
/// single shared instance lives in _ins.
/// </summary>
public class DlgWkRoom : DlgBase
{
    private GameObject mRightItem;
    private GameObject mLeftItem;
    /// <summary>
    /// One of these three parents receives the cloned player items; GetAndSetListRoot picks it from
    /// the table board's seat count.
    /// </summary>
    private Transform mListRoot6;
    private Transform mListRoot9;
    private Transform mListRoot12;
    private UIText mOkBtnText;

    private GameObject mOkBtnGo;
    private UIImage imgBtnOK;
    private GameObject mReadyBtnGo;
    private UIImage imgBtnReady;

    private UIText textReady;

    private GameObject mUnReadyBtnGo;
    private UIImage imgBtnUnReady;
    private UIText textUnReady;

    private GameObject mSpeakImg;
    private UIImage imgMicPhone;
    private GameObject mWaveGo;
    private SkeletonAnimation waveSpine;
    private GameObject mMatchBtn;
    private GameObject speak_btn;//发言按钮
    private UIImage imgSpeakBtn;

    private UIText _speakBtnText;//按住发言  or  点击发言

    private GameObject playerItem;//游戏中玩家
    private GameObject inviteBtn;

    private GameObject friendBtn; //非队长的、邀请按钮

    private GameObject chatBtn;//密聊按钮

    private GameObject teacherToast;//队长小弹幕

    private UIText teacherMessage;

    private GameObject teacherToast_temp;//临时队长小弹幕
    private UIText teacherMessage_temp;
    private UIText teacherTime;

    private GameObject teacherToast_normal;//解聘队长小弹幕
    private UIText teacherMessage_normal;

    private Drawer_InRoom drawer_inRoom;//抽屉
    private GameObject drawerIcon;//抽屉 按钮
    private GameObject drawerBtn_redPoint;//抽屉红点
    private GameObject parent_btn; //进度  密聊  抽屉
    private GameObject chat_redpoint;//密聊红点
    private UIText text_chat_red;//密聊红点未读数量

    private GameObject captainTaskBtn;//队长任务按钮

    /// <summary>
    /// Rebuilt from mPlayerItemList just before each emoji is sent, keyed by 0-based item index,
    /// and cleared in ClearPlayerList.
    /// </summary>
    private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();//麦位transform 对应 麦位id 的字典

    private GameObject childPopParent;

    /// <summary>
    /// Created when the type is first used; the public getters at the end of the class check this
    /// instance's m_OnOpen flag rather than their own.
    /// </summary>
    public static DlgWkRoom _ins = new DlgWkRoom();

    //匹配
    GameObject panelPipei;
    UIText textPipei;

    /// <summary>
    /// Created by CreateGiftTimer with a 1-second interval and handed back to TimerManager by
    /// RemoveGiftTimer on hide or before a new one is made.
    /// </summary>
    private GmTimer _gmTimer;  //计时器

    /// <summary>
    /// 自己是否是房主
    /// </summary>
    private bool mIsOwner;

    /// <summary>
    /// 玩家头像item缓存
    /// </summary>
    private List<GameObject> mPlayerItemList;

    /// <summary>
    /// On means the wave animation is showing instead of the mic icon; OnShow resets it to Off, and
    /// OnSitClick refuses a seat change while it is Off.
    /// </summary>
    private eSpeakStatus mSpeakstatus;

    /// <summary>
    /// Gates the ready button: it starts as RoomMod's remembered microphone flag and becomes true
    /// whenever the player turns speaking on.
    /// </summary>
    private bool mIsCheckMic = false;

    //是否长按讲话
    private bool _isPressHoldSpeak = false;
    //是否长按状态
    private bool _isPressHoldState = false;

    /// <summary>
    /// Recomputed by RefreshBtnState (only while the in-game drawer is closed) and by
    /// ResetDrawerBtn (ignoring the drawer).
    /// </summary>
    private bool isCaptain = false;

    /// <summary>
    /// Ensures the QR invite dialog opens automatically at most once per showing; OnShow clears it.
    /// </summary>
    private bool showQRCode = false;

    /// <summary>
    /// Set by GetIsOffLineRoom; it hides the boss toasts, hides the chat button and sends invite
    /// clicks to the QR dialog instead of the friend list.
    /// </summary>
    private bool isOfflineRoom = false; //是否离线房


    /// <summary>
    /// Custom open.
    /// </summary>
    /// <param name="closeF">Close finish.</param>
    /// <param name="trs">Trs.</param>
    public override void Open(Action closeF, Transform trs, object param)
    {
        // The param argument is not used; only the close callback and parent transform reach
        // LoadPrefab.
        LoadPrefab("DlgWkRoom", closeF, trs);
    }


    /// <summary>
    /// Custom init.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        // Handlers are bound and widget references cached here, and OnShow relies on those
        // references already being set.
        InitUIEvent();
        InitUIObjs();
    }

    #region 界面信息&初始化

    /// <summary>
    /// Maps each EWKRoomUIEvent id to its handler. The speak button gets three bindings (click,
    /// press, release); _isPressHoldSpeak decides whether the click path or the press/release path
    /// acts.
    /// </summary>
    private void InitUIEvent()
    {
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.background, OnBgBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.okBtn, OnOkBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.speakBtn, OnSpeakBtnClick);
        SetEvent((int)EUIEventID.OnPress, (int)EWKRoomUIEvent.speakBtn, OnSpeakBtnPressHold);
        SetEvent((int)EUIEventID.OnRelease, (int)EWKRoomUIEvent.speakBtn, OnSpeakBtnPressHoldEnd);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.readyBtn, OnReadyBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.unReadyBtn, OnUnReadyBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.matchBtn, OnMatchBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.match_btn_owner, OnMatchOwnerBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.emojiBtn, OnEmojiBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.chatBtn, OnChatBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.friendBtn, OnFriendBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.inviteBtn, OnInviteBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.captainTaskBtn, OnCaptainTaskBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.drawerBtn, OnDrawerBtnClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.drawerBtnHide, OnDrawerHideBtn);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.playerClick, OnPlayerClick);
        SetEvent((int)EUIEventID.OnClick, (int)EWKRoomUIEvent.onSitClick, OnSitClick);
    }

    /// <summary>
    /// Every index must match the order of relatedGameObject in the prefab; reordering that array
    /// would make these lookups grab the wrong objects or fail on GetComponent.
    /// </summary>
    private void InitUIObjs()
    {
        mRightItem = m_Dlg.relatedGameObject[0];
        mLeftItem = m_Dlg.relatedGameObject[1];
        mListRoot6 = m_Dlg.relatedGameObject[2].transform;
        mListRoot9 = m_Dlg.relatedGameObject[3].transform;
        mListRoot12 = m_Dlg.relatedGameObject[4].transform;
        mReadyBtnGo = m_Dlg.relatedGameObject[5];
        imgBtnReady = mReadyBtnGo.GetComponent<UIImage>();
        mUnReadyBtnGo = m_Dlg.relatedGameObject[6];
        imgBtnUnReady = mUnReadyBtnGo.GetComponent<UIImage>();
        mSpeakImg = m_Dlg.relatedGameObject[7];
        imgMicPhone = mSpeakImg.GetComponent<UIImage>();
        mWaveGo = m_Dlg.relatedGameObject[8];
        waveSpine = mWaveGo.GetComponent<SkeletonAnimation>();
        mMatchBtn = m_Dlg.relatedGameObject[9];
        mOkBtnText = m_Dlg.relatedGameObject[10].GetComponent<UIText>();
        mOkBtnGo = m_Dlg.relatedGameObject[11];
        imgBtnOK = mOkBtnGo.GetComponent<UIImage>();
        speak_btn = m_Dlg.relatedGameObject[12];
        imgSpeakBtn = speak_btn.GetComponent<UIImage>();
        _speakBtnText = m_Dlg.relatedGameObject[13].GetComponent<UIText>();
        playerItem = m_Dlg.relatedGameObject[14];
        inviteBtn = m_Dlg.relatedGameObject[15];

        drawer_inRoom = m_Dlg.relatedGameObject[16].GetComponent<Drawer_InRoom>();
        drawerIcon = m_Dlg.relatedGameObject[17];
        drawerBtn_redPoint = m_Dlg.relatedGameObject[18];
        parent_btn = m_Dlg.relatedGameObject[19];
        chat_redpoint = m_Dlg.relatedGameObject[20];
        text_chat_red = m_Dlg.relatedGameObject[21].GetComponent<UIText>();

        friendBtn = m_Dlg.relatedGameObject[22];
        chatBtn = m_Dlg.relatedGameObject[23];

        teacherToast_temp = m_Dlg.relatedGameObject[24];
        teacherMessage_temp = m_Dlg.relatedGameObject[25].GetComponent<UIText>();
        teacherTime = m_Dlg.relatedGameObject[26].GetComponent<UIText>();

        teacherToast_normal = m_Dlg.relatedGameObject[27];
        teacherMessage_normal = m_Dlg.relatedGameObject[28].GetComponent<UIText>();
        captainTaskBtn = m_Dlg.relatedGameObject[29];
        childPopParent = m_Dlg.relatedGameObject[30];
        textReady = m_Dlg.relatedGameObject[31].GetComponent<UIText>();
        textUnReady = m_Dlg.relatedGameObject[32].GetComponent<UIText>();
        panelPipei = m_Dlg.relatedGameObject[33];
        textPipei = m_Dlg.relatedGameObject[34].GetComponent<UIText>();

        // Stored under a string key instead of a field; OnRoomMatchBtnInfo reads it back with the
        // same key and casts it to GameObject.
        m_Cmp["match_btn_owner"] = m_Dlg.relatedGameObject[35];
        // playerItem is only a template: SetPlayerList clones and activates copies, so the
        // original stays hidden.
        playerItem.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Subscriptions come first so events raised during the refresh calls below already reach this
    /// dialog; OnHide undoes each of them.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        InitEventMgr();
        InitEventListener();//监听事件
        DicpatchEvent();//发送事件
        OpenSubView();//打开子界面

        showQRCode = false;

        drawer_inRoom.SetHide();
        captainTaskBtn.SetActive(false);
        // ClearPlayerList sets this list to null on hide, so a new one must exist before
        // SetPlayerList adds items to it.
        mPlayerItemList = new List<GameObject>();


        // Starting from Off makes ReloadGameSpeakUI below show the mic icon rather than the wave
        // animation on every fresh showing.
        mSpeakstatus = eSpeakStatus.Off;
        mMatchBtn.SetActive(false);

        //切换主题
        SceneMod.Inst.ChangeDayNight(true); //默认使用白天皮肤
        WKShopMod.Inst.GetShopMonthCardRed();
        SetViewThemeInfo();
        SetMicInfo();
        ReloadGameSpeakUI();
        SetPlayerList();
        RefreshBtnState();
        RefreshInviteBtn();
        RefreshRedPoint(WKNimMod.Inst.UnReadCount);
        GetSomeViewData();
        CreateGiftTimer();//读秒
        RefreshGiftPack();
        SetDressUp();//设置装扮
        // SetPipeiInfo returns at once on null, so a room with no cached match info leaves the
        // match panel as it was.
        SetPipeiInfo(RoomMod.Inst.GetRoomPipeiInfo());//匹配
        WKPassportMod.Inst.GetPassportBanner(false, 0);
        RoomMod.Inst.HandleSCSnapshotDataWhenDlgOpen();
        // Replays the boss info RoomMod last stored, so the captain toasts are correct even if
        // OnRoomBossInfo fired while the dialog was closed.
        OnRoomBossInfo(RoomMod.Inst.lastBossInfoWK);
    }

    /// <summary>
    /// Must mirror InitEventMgr and InitEventListener exactly; a handler added in OnShow but not
    /// removed here would keep firing against a hidden dialog whose item list is null.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        WolfKill.DlgWkRoomTopInfo._ins.Close();//隐藏子界面
        Debugger.Log("RefreshDressUp OnHide");

        LE_Single<LE_Event_Mgr>.Get().DelEvent("OnSimpleModChage", OnSimpleModChage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ClosePackTimer", OnClosePackTimer);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GetRoomBuildTypeId", GetIsOffLineRoom);

        AMessageProcess.DelMessageListenerNet((int)EWebSocketMessageType.AgoraVolume, AgoraVolume);
        // inRoomAvatarType is set non-zero by OnAvatarOpen just before it closes this dialog; in
        // that case the player's voice status is reported as NoSpeak on the way out, and
        // DicpatchEvent resets the type to 0 on the next show.
        if (RoomMod.Inst.inRoomAvatarType != 0)
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.NoSpeak);
        }
        ResetDrawerBtn();
        //事件 src中监听
        Events.Room.OnRoomSeatInfoChanged -= OnRoomSeatInfoChanged;
        Events.Room.OnRoomIdentifyChange -= OnRoomIdentifyChange;
        Events.Room.OnRoomOwnerChange -= OnRoomOwnerChange;
        Events.Room.OnPlayerSpeakStateChange -= OnPlayerSpeakStateChange;
        Events.Room.OnStandUpSuccess -= OnStandUpSuccess;
        Events.Room.OnSCWWPutOnDressID -= RefreshDressUp;
        Events.TableBoard.OpenOrUpdateDrawer -= OpenOrUpdateDrawer;//刷新抽屉
        Events.DrawerEvent.drawer_update_red_point_item -= Drawer_update_red_point_item;
        Events.Room.OnRoomOnline -= OnRoomOnline;
        Events.Room.OnRoomBossInfo -= OnRoomBossInfo;
        Events.Room.OnAiStateChange -= OnRoomMatchBtnInfo;
        //监听
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshSpeakTypeState", RefreshSpeakTypeState);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_REFRESH_ROOM_PRIVATE_CHAT_RED_DOT", RefreshRoomPrivateChatRedDot); 
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Event_SendEmoji_WK", OnSendEmojiSucc);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SHOW_GIFT_BARRAGE_WK", OnGiftBarrage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("EnterCdTimeClear", EnterCdTimeClear);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataWillLoad", OnAvatarDataWillLoad);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataLoad", OnAvatarDataLoad);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_AVATAR_ONOPEN", OnAvatarOpen);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ANSWER_ONOPEN", OnAnswerOpen);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SetRoomPipeiInfo", SetPipeiInfo);
        AMessageProcess.DelMessageListenerNet((int)EWebSocketMessageType.PermissionTipContent, OnReceivePerssion);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshPassportRed", RefreshGiftPack);

        if (AppConst.IS_DEV)
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("DebugTriggerAnim", DebugPlayAnim);
        }

        //模型显示
        HideActor();

        // Destroys the cloned items and nulls the list, which OnShow recreates before the next
        // SetPlayerList.
        ClearPlayerList();
        RemoveGiftTimer();

        WolfKill.DlgWkMessage._ins.Close();
        ILCode.WolfKill.UI.DlgWkBarrage._ins.Close();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// 初始化监听事件
    /// </summary>
    private void InitEventMgr()
    {
        // Event names are plain strings and must match the DelEvent calls in OnHide character for
        // character, or the removal silently misses.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OnSimpleModChage", OnSimpleModChage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ClosePackTimer", OnClosePackTimer);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GetRoomBuildTypeId", GetIsOffLineRoom);

        LE_Single<LE_Event_Mgr>.Get().AddEvent("SHOW_GIFT_BARRAGE_WK", OnGiftBarrage);//显示addgift弹幕
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Event_SendEmoji_WK", OnSendEmojiSucc);//显示 添加弹幕
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshSpeakTypeState", RefreshSpeakTypeState);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_REFRESH_ROOM_PRIVATE_CHAT_RED_DOT", RefreshRoomPrivateChatRedDot); 
        LE_Single<LE_Event_Mgr>.Get().AddEvent("EnterCdTimeClear", EnterCdTimeClear);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataWillLoad", OnAvatarDataWillLoad);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataLoad", OnAvatarDataLoad);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_AVATAR_ONOPEN", OnAvatarOpen);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ANSWER_ONOPEN", OnAnswerOpen);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SetRoomPipeiInfo", SetPipeiInfo);

        // Network listeners keyed by WebSocket message type: AgoraVolume drives the per-seat mic
        // indicators, PermissionTipContent opens the permission prompt.
        AMessageProcess.AddMessageListenerNet((int)EWebSocketMessageType.AgoraVolume, AgoraVolume);
        AMessageProcess.AddMessageListenerNet((int)EWebSocketMessageType.PermissionTipContent, OnReceivePerssion);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshPassportRed", RefreshGiftPack);
        if (AppConst.IS_DEV)
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("DebugTriggerAnim", DebugPlayAnim);
        }
    }

    /// <summary>
    /// 初始化 事件监听
    /// </summary>
    private void InitEventListener()
    {
        // Typed room, table-board and drawer events; each += here has a matching -= in OnHide.
        Events.Room.OnRoomSeatInfoChanged += OnRoomSeatInfoChanged;
        Events.Room.OnRoomIdentifyChange += OnRoomIdentifyChange;
        Events.Room.OnRoomOwnerChange += OnRoomOwnerChange;
        Events.Room.OnPlayerSpeakStateChange += OnPlayerSpeakStateChange;
        Events.Room.OnStandUpSuccess += OnStandUpSuccess;
        Events.Room.OnSCWWPutOnDressID += RefreshDressUp;
        Events.TableBoard.OpenOrUpdateDrawer += OpenOrUpdateDrawer;//刷新抽屉
        Events.DrawerEvent.drawer_update_red_point_item += Drawer_update_red_point_item;
        Events.Room.OnRoomOnline += OnRoomOnline;
        Events.Room.OnRoomBossInfo += OnRoomBossInfo;
        Debugger.LogError("InitEventListener");

        Events.Room.OnAiStateChange += OnRoomMatchBtnInfo;
    }

    /// <summary>
    /// 发出事件
    /// </summary>
    private void DicpatchEvent()
    {
        if (ServerVersionUpdateCheckMod.Inst.isNeedUpdateVersion)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NeedUpdateVersion");
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);

        if (!WKNimMod.Inst.wkEventOff)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("REFRESH_ROOM_RED_DOT");
        }

        if (RoomMod.Inst.inRoomAvatarType != 0)
        {
            // Type 8 triggers DispatchAvatarGift; any non-zero type is then reset to 0 so it is
            // consumed on a single showing.
            if (RoomMod.Inst.inRoomAvatarType == 8)
            {
                RoomMod.Inst.DispatchAvatarGift();
            }
            RoomMod.Inst.inRoomAvatarType = 0;
        }
    }

    /// <summary>
    /// 打开子界面
    /// </summary>
    private void OpenSubView()
    {
        // The top info panel goes under the first child panel root and the barrage under the
        // dialog's first child; OnHide closes both.
        WolfKill.DlgWkRoomTopInfo._ins.Open(null, m_Dlg.relatedChildPanelRoots[0].transform);
        ILCode.WolfKill.UI.DlgWkBarrage._ins.Open(null, m_Dlg.transform.GetChild(0));
    }
    /// <summary>
    /// 设置主题内容
    /// </summary>
    private void SetViewThemeInfo()
    {
        // Sprite names and text colors come from RoomMod's current theme; OnShow calls this right
        // after ChangeDayNight(true), so the day skin's values are read.
        RoomMod mod = RoomMod.Inst;
        Color fontColor = mod.GetThemeBtn2Color();
        Color fontColor2 = mod.GetThemeBtnColor();
        string okBtnBg = mod.GetSmallBtnImage();
        string readyBtnBg = mod.GetSmallBtnReadyImage();
        string speakBtnBg = mod.GetBigBtnImage();
        string micPhoneBg = mod.GetMicphoneImage();
        string unReadyBtnBg = mod.GetSmallBtnUnreadyImage();

        imgBtnOK.SetSprite(okBtnBg);
        imgBtnReady.SetSprite(readyBtnBg);
        imgBtnUnReady.SetSprite(unReadyBtnBg);
        imgSpeakBtn.SetSprite(speakBtnBg);
        imgMicPhone.SetSprite(micPhoneBg);

        mOkBtnText.color = fontColor;
        textReady.color = fontColor;
        textUnReady.color = fontColor;
        _speakBtnText.color = fontColor2;//按住，说话文字
    }

    /// <summary>
    /// 设置麦克风相关信息
    /// </summary>
    private void SetMicInfo()
    {
        // In the automatic speak mode the player is reported as Free and the remembered microphone
        // flag is forced on; otherwise the earlier flag is kept as is.
        if (TableBoardMod.Inst.IsGameSpeakAuto())//自由发言.强制拾音
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.Free);
            RoomMod.Inst.isInRoomOpenMicrophone = true;
        }
        // Copying the flag here lets a microphone opened in an earlier showing satisfy the
        // ready-button check without another tap.
        mIsCheckMic = RoomMod.Inst.isInRoomOpenMicrophone;
    }

    /// <summary>
    /// 设置玩家数据显示
    /// </summary>
    private void SetPlayerList()
    {
        // Rebuilds RoomMod's uid lookup from scratch; if a uid repeats, only its first SeatInfo is
        // stored.
        List<SeatInfo> _seatInfoList = RoomMod.Inst.SeatInfoList;
        RoomMod.Inst.UidForPlayer.Clear();
        // With no seat list, no items are built and mPlayerItemList stays empty.
        if (_seatInfoList == null) { return; }
        foreach (var item in _seatInfoList)
        {
            if (!RoomMod.Inst.UidForPlayer.ContainsKey(item.UserID))
            {
                RoomMod.Inst.UidForPlayer.Add(item.UserID, item);
            }
        }

        int _count;
        // The item count can exceed the seat list: a 9-seat board yields 12 items, so with 9 seat
        // entries items 9 to 11 get null seat info and show as empty slots.
        Transform _root = GetAndSetListRoot(out _count);
        GameObject _childItem;
        float t = RoomMod.Inst.GetEnterCdTime();
        for (int i = 0; i < _count; i++)
        {
            _childItem = Instantiate<GameObject>(playerItem, _root);
            SeatInfo _sinfo;
            _childItem.SetActive(true);
            if (_seatInfoList.Count > i)
            {
                _sinfo = _seatInfoList[i];
                _childItem.GetComponent<GamePlayerUIData>().SetData_Ready(_sinfo);

                // A role icon from the last settlement is shown only while the enter cooldown is
                // still running and the settled seat equals the player's current seat; the icon
                // sits at -41.7 on left seats and 41.7 on right seats.
                if (t > 0 && RoomMod.Inst.settleInfoDic != null && RoomMod.Inst.settleInfoDic.TryGetValue(_sinfo.UserID, out Tuple<int, int> tp))
                {
                    if (tp.Item1 == _sinfo.SeatID)
                    {
                        var info = WolfKill.Config.ConfTableRoleBase.Get(tp.Item2);
                        _childItem.GetComponent<GamePlayerUIData>().SetIdentity(info.roleIcon, RoomMod.Inst.CheckSeatIDIsLeft(_sinfo.SeatID) ? -41.7f : 41.7f);
                    }
                }
            }
            else
            {
                _sinfo = null;
                _childItem.GetComponent<GamePlayerUIData>().SetData_Ready(_sinfo);
            }
            // Item i pairs with _seatInfoList[i]; the seat callbacks later address items as seatId
            // - 1, which expects seat ids to start at 1 and follow list order.
            mPlayerItemList.Add(_childItem);//添加缓存
        }
    }

    /// <summary>
    /// 获取界面显示像需要的数据
    /// </summary>
    private void GetSomeViewData()
    {
        // The 3D avatar is skipped when the player has no seat info or the device runs in
        // low-memory mode.
        if (RoomMod.Inst.MySelfSeatInfo != null && !AppConst.isLowMemMode)
        {
            ShowActor(); //设置模型
        }

        AgoraManager.inst.CheckPermissions();

        RoomMod.Inst.GetSelectRoomExtend(false);

        //获取餐币数量
        WkCurrencyMod.Inst.GetWallInfo();
        SeasonPassMod.Inst.GetSeasonId();

        DrawerAndGiftPackMod.Inst.RequestHomePageRedPoint();//抽屉红点
    }

    private void CreateGiftTimer()
    {
        // Removing first keeps at most one timer from this dialog registered when OnShow runs
        // again.
        RemoveGiftTimer();

        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.TIME, true, 1f, () =>
        {
            // The private message refresh is skipped while WKNimMod's wkEventOff flag is set.
            if (!WKNimMod.Inst.wkEventOff)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("REFRESH_WOLF_KILL_PRIVATE_MESSAGE");
            }
        });
    }

    private void RemoveGiftTimer()
    {
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
    }

    /// <summary>
    /// 设置房间内的装扮
    /// </summary>
    private void SetDressUp()
    {
        // A pending dress-up list is applied once and then cleared, so the next showing does not
        // apply it again.
        if (RoomMod.Inst.PutDressUp == null)
        {
            return;
        }
        RefreshDressUp(RoomMod.Inst.PutDressUp);
        RoomMod.Inst.PutDressUp = null;
    }


    private void ClearPlayerList()
    {
        for (int i = 0; i < mPlayerItemList.Count; i++)
        {
            Destroy(mPlayerItemList[i]);
        }
        mPlayerItemList.Clear();
        mPlayerItemList = null;
        wheatPosDic.Clear();
    }

    /// <summary>
    /// Room build ids 4 and 5 mark an offline room, but only when AppConst.IsImport is set. For
    /// example, id 4 with IsImport true hides the chat button and opens the QR dialog; a second id
    /// 4 in the same showing finds showQRCode set and stops there.
    /// </summary>
    private void GetIsOffLineRoom(object obj)
    {
        var id = (int)obj;
        if (id == 4 || id == 5)
        {
            isOfflineRoom = true;
        }
        else
        {
            isOfflineRoom = false;
        }
        if (!AppConst.IsImport)
        {
            isOfflineRoom = false;
        }
        chatBtn.SetActive(GetChatBtnState());
        if (showQRCode)
        {
            return;
        }
        if (isOfflineRoom)
        {
            showQRCode = true;
            WolfKill.DlgWkRoomInviteQRCode._ins.Open(null);
        }
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the app-version check below 509 applies only when
    /// IsImport is set; an offline room disables chat on its own.
    /// </summary>
    private bool GetChatBtnState()
    {
        bool state = true;
        if ((isOfflineRoom || AppConst.IsImport && CommonUtils.GetAppVersion() < 509))
        {
            state = false;
        }
        return state;
    }

    #region 逻辑处理
    /// <summary>
    /// Hides the in-room drawer if it was created; ResetDrawerBtn is not called here.
    /// </summary>
    private void OnClosePackTimer(object O)
    {
        if (drawer_inRoom != null)
        {
            drawer_inRoom.SetHide();
        }
    }
    /// <summary>
    /// 显示模型变化
    /// </summary>
    /// <param name="O"></param>
    private void OnSimpleModChage(object O)
    {
        // The payload is unboxed to int but not used further; AppConst.isLowMemMode alone decides
        // between hiding and showing the avatar.
        int mod = (int)O;
        if (AppConst.isLowMemMode)
        {
            HideActor();
        }
        else
        {
            ShowActor();
        }
    }

    /// <summary>
    /// 显示为模型
    /// </summary>
    private void ShowActor()
    {
        // Reads MySelfSeatInfo.UserID, so it expects the player to have seat info; the avatar is
        // lifted 1.18 units on the y axis.
        Vector3 PLAYER_POS = new Vector3(0f, 1.18f, 0f);
        CommonAvatarModel actor = m_Dlg.GetComponent<CommonAvatarModel>();
        if (actor != null)
        {
            actor.PLAYER_POS = PLAYER_POS;
            actor.ShowActor(RoomMod.Inst.MySelfSeatInfo.UserID, true);
        }
    }

    /// <summary>
    /// 隐藏模型
    /// </summary>
    private void HideActor()
    {
        CommonAvatarModel actor = m_Dlg.GetComponent<CommonAvatarModel>();
        if (actor != null)
        {
            actor.HideActor();
        }
    }

    /// <summary>
    /// 创建模型
    /// </summary>
    /// <param name="str"></param>
    private void CreateActor(string str)
    {
        CommonAvatarModel actor = m_Dlg.GetComponent<CommonAvatarModel>();
        if (actor != null)
        {
            actor.CreateActor(str);
        }
    }

    /// <summary>
    /// 刷新礼包
    /// </summary>
    /// <param name="obj"></param>
    private void RefreshGiftPack(object obj = null)
    {
        // When WxCodeInfo is present, its picture and title are URL-encoded into a web view
        // address and the method returns, so the first-win and drawer requests are skipped on that
        // call.
        if (RoomMod.Inst.WxCodeInfo != null)
        {
            string pic = WebUtility.UrlEncode(RoomMod.Inst.WxCodeInfo.Pic);
            string title = WebUtility.UrlEncode(RoomMod.Inst.WxCodeInfo.Title);
            RALBETOR.OpenWebView(string.Format(LE_API_WolfKill.JoinCrowdUrl, pic, title), "", 1);
            return;
        }
        //首胜礼包
        if (DrawerAndGiftPackMod.Inst.GetIsFirstWinGift() && DrawerAndGiftPackMod.Inst.IsHasData_Settlement())
        {
            // The first-win gift is requested once: the flag is cleared right after the request is
            // sent.
            DrawerAndGiftPackMod.Inst.RequestFirstWinGift_Settlement();
            DrawerAndGiftPackMod.Inst.SetFirstWinGift(false);
        }
        DrawerAndGiftPackMod.Inst.RequestDrawer_giftPack(() =>
        {
            // The drawer response arrives later; if the dialog has been hidden by then, the red
            // point is left untouched.
            if (!m_OnOpen) return;
            drawerBtn_redPoint.gameObject.SetActive(DrawerAndGiftPackMod.Inst.GetInit_RedPoint_Drawer());
        });
        DrawerAndGiftPackMod.Inst.InGameDrawShow = false;
    }

    private void OnReceivePerssion(NetResponse obj)
    {
        // Acts only on Huawei builds. Each known permission tag picks two localized lines joined
        // by a newline; an unknown tag leaves the text empty but the box still opens. The right
        // button passes the tag back to p.callback, and the left button does nothing.
        if (!AppConst.isHuaWei) return;
        var p = (PermissionTipData)obj.data;
        var desc = "";
        switch (p.tag)
        {
            case (int)EPopOutPermissionType.AudioPlayerPermission:
                if (p.useType == 0)
                {
                    desc = $"{ConfLocalize.Get(10020097).str}\n{ConfLocalize.Get(10020047).str}";
                }
                else
                {
                    desc = $"{ConfLocalize.Get(10020046).str}\n{ConfLocalize.Get(10020047).str}";
                }

                break;

            case (int)EPopOutPermissionType.SystemNotifyPermission:
                desc = $"{ConfLocalize.Get(10020050).str}\n{ConfLocalize.Get(10020051).str}";
                break;

            case (int)EPopOutPermissionType.SuspensionPermission:
                desc = $"{ConfLocalize.Get(10020048).str}\n{ConfLocalize.Get(10020049).str}";
                break;

            case (int)EPopOutPermissionType.HiddenHomePermission:
                desc = $"{ConfLocalize.Get(10020052).str}\n{ConfLocalize.Get(10020053).str}";
                break;
        }

        var param = new DialogCommonBoxParam()
        {
            text = desc,
            titleText = ConfLocalize.Get(10020022).str,
            leftBtnText = WkStrHelper.GetSafeStr(10180002),
            rightBtnText = WkStrHelper.GetSafeStr(10180001),
            leftBtnAction = () => { },
            rightBtnAction = () => { p.callback(p.tag); }
        };
        WolfKill.DlgMessageBox_wk._ins.Open(null, null, param);
    }

    /// <summary>
    /// 刷新邀请按钮
    /// </summary>
    void RefreshInviteBtn()
    {
        // Both buttons stay hidden until the HTTP reply arrives. invite == 1 shows the leader
        // invite button; any other value, an error code or missing data shows the friend button;
        // an empty reply leaves both hidden.
        inviteBtn.SetActive(false);
        friendBtn.SetActive(false);
        var url = string.Format(LE_API_WolfKill.ShowLeaderInvite, Const.Store.userData.uid);
        RoomMod.Inst.GetUrl(url, "", (json) =>
        {
            // Guards against a reply that arrives after the dialog was hidden.
            if (!m_OnOpen) { return; }
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            var rootData = JsonConvert.DeserializeObject<WKRoomLeaderInviteResponse>(json);
            if (rootData != null && rootData.error == 0 && rootData.data != null)
            {

                var isShow = rootData.data.invite == 1;
                inviteBtn.SetActive(isShow);
                friendBtn.SetActive(!isShow);
            }
            else
            {
                friendBtn.SetActive(true);
            }

        });
    }

    /// <summary>
    /// 设置房间密聊红点
    /// </summary>
    private void RefreshRoomPrivateChatRedDot(object b = null)
    {
        // The unread count is capped at 5: a payload of 8 stores and shows 5. A null payload
        // changes nothing.
        if (b == null) return;
        var number = Math.Min(5, Convert.ToInt32(b));
        WKNimMod.Inst.UnReadCount = number;
        RefreshRedPoint(WKNimMod.Inst.UnReadCount);
    }

    /// <summary>
    /// 刷新未读数
    /// </summary>
    /// <param name="count"></param>
    private void RefreshRedPoint(int count)
    {
        // Zero hides the badge; any other value shows it with that number as text.
        chat_redpoint.SetActive(count != 0);
        text_chat_red.SetText(count.ToString());
    }

    /// <summary>
    /// 等队倒计时结束，去掉身份图片
    /// </summary>
    /// <param name="b"></param>
    private void EnterCdTimeClear(object b)
    {
        // Clears the role icon on every item, passing the left-side offset.
        foreach (var playerItem in mPlayerItemList)
        {
            playerItem.GetComponent<GamePlayerUIData>().SetIdentity(null, -41.7f);
        }
    }

    /// <summary>
    /// avatar 数据开始请求
    /// </summary>
    /// <param name="b"></param>
    private void OnAvatarDataWillLoad(object b)
    {
        // The payload is converted to an int uid and avatar data is requested for it in OneByOne
        // load mode.
        if (b == null) return;
        var uid = Convert.ToInt32(b);
        AvatarNetMod.Inst.GetAvatarData(uid, true, AvatarDataLoadMode.OneByOne, 5);
    }
    /// <summary>
    /// avatar 数据返回
    /// </summary>
    /// <param name="obj"></param>
    private void OnAvatarDataLoad(object obj)
    {
        // When RoomMod limits user info for matches, the player's avatar is built from the default
        // JSON for their sex. Otherwise another user's data only has its resources checked, while
        // the player's own data builds their avatar. Low-memory mode never builds one.
        var netResponse = obj as AvatarNetData;
        if (netResponse != null)
        {
            if (!RoomMod.Inst.IsMatchLimitUserInfo())
            {
                if (netResponse.Uid != Const.Store.userData.uid)
                {
                    AvatarNetMod.Inst.CheckAvatarResComplete(netResponse, out string path);
                }
                else
                {
                    if (!AppConst.isLowMemMode)
                    {
                        CreateActor(netResponse.Data);
                    }
                }
            }
            else
            {
                if (!AppConst.isLowMemMode)
                {
                    CreateActor(AvatarNetMod.Inst.GetDefaultJson(netResponse.Sex));
                }
            }
        }
    }

    public void DebugPlayAnim(object obj)
    {
        // Registered only in dev builds. Expects an object[] of at least two entries; only the
        // first is read, as an Animator trigger name that is fired on every Animator under the
        // avatar.
        object[] datas = obj as object[];
        if (datas.Length >= 2)
        {
            string triggerName = datas[0] as string;
            if (!string.IsNullOrEmpty(triggerName))
            {
                CommonAvatarModel actor = m_Dlg.GetComponent<CommonAvatarModel>();
                if (actor != null)
                {
                    Animator [] animators = actor.ActorEntity.GameObject.GetComponentsInChildren<Animator>();
                    for (int i = 0; i < animators.Length; i++)
                    {
                        animators[i].SetTrigger(triggerName);
                    }                    
                }                
            }            
        }                
    }

    /// <summary>
    /// Each SeatInfo updates the head frame on the item at SeatID - 1.
    /// </summary>
    private void RefreshDressUp(List<SeatInfo> seatInfos)
    {
        if (seatInfos == null)
        {
            return;
        }
        Debugger.Log("RefreshDressUp count:" + seatInfos);
        foreach (var seatInfo in seatInfos)
        {
            Debugger.Log("RefreshDressUp:" + seatInfo.HeadFrame);
            mPlayerItemList[seatInfo.SeatID - 1].GetComponent<GamePlayerUIData>().RefreshHeadFrame(seatInfo);
            Debugger.Log("RefreshDressUp after:" + seatInfo.HeadFrame);
        }
    }

    #endregion

    #region 回调
    /// <summary>
    /// Button state is refreshed first, then each item gets its owner flag, uid, head frame and
    /// season rank, matched by list index.
    /// </summary>
    private void OnRoomOwnerChange()
    {
        RefreshBtnState();

        List<SeatInfo> _seatInfoList = RoomMod.Inst.SeatInfoList;
        for (int i = 0; i < _seatInfoList.Count; i++)
        {
            SeatInfo item = _seatInfoList[i];
            mPlayerItemList[i].GetComponent<GamePlayerUIData>().SetOwner(item.RoomOwner, item.UserID, item.HeadFrame, item.SeasonRankLevel);
        }
    }

    private void OnRoomSeatInfoChanged(int seatId, SeatInfo _info)
    {
        // Seat ids are 1-based. A null info or a seat beyond the built items is ignored; otherwise
        // the item is redrawn and the buttons are refreshed, since the player's own ready state
        // may have changed.
        int _index = seatId - 1;
        if (_info != null && _index < mPlayerItemList.Count)
        {
            mPlayerItemList[_index].GetComponent<GamePlayerUIData>().SetData_Ready(_info);
            RefreshBtnState();
        }
    }

    private void OnRoomOnline(int seatId, SeatInfo _info)
    {
        // Same 1-based indexing and guards as OnRoomSeatInfoChanged, but only the item's online
        // marker is updated.
        int _index = seatId - 1;
        if (_info != null && _index < mPlayerItemList.Count)
        {
            mPlayerItemList[_index].GetComponent<GamePlayerUIData>().SetOnline(_info);
        }
    }

    private void OnRoomMatchBtnInfo(bool bossInfoWK)
    {
        ((m_Cmp["match_btn_owner"] as GameObject)).SetActive(bossInfoWK);
    }

    private void OnRoomBossInfo(BossInfoWK bossInfoWK)
    {
        // In an offline room both captain toasts stay hidden whatever the payload says.
        if (isOfflineRoom)
        {
            teacherToast_temp.SetActive(false);
            teacherToast_normal.SetActive(false);
            return;
        }
        if (bossInfoWK == null)
        {
            return;
        }
        // A temporary captain sees the timer toast; active and game times use one color once
        // isComplete is set and another before that. Any other captain sees the plain toast. Both
        // toasts get the same message text.
        if (bossInfoWK.isTempCaptain)
        {
            teacherToast_temp.SetActive(true);
            teacherToast_normal.SetActive(false);
            var color = bossInfoWK.isComplete ? "4EF557" : "FEE9AA";
            var activeTime = CommonUIUtils.SetColor(CommonUIUtils.GetFormatTime_BossInfo(bossInfoWK.activeNum), color);
            var gameTime = CommonUIUtils.SetColor(CommonUIUtils.GetFormatTime_BossInfo(bossInfoWK.gameNum), color);
            teacherTime.gameObject.SetActive(true);
            teacherTime.text = $"{WkStrHelper.GetSafeStr(10190077)}{activeTime}\n{ WkStrHelper.GetSafeStr(10190078) }{ gameTime}";
        }
        else
        {
            teacherToast_temp.SetActive(false);
            teacherToast_normal.SetActive(true);
        }
        teacherMessage_temp.text = bossInfoWK.showMessage;
        teacherMessage_normal.text = bossInfoWK.showMessage;
    }

    private void OnRoomIdentifyChange(int seatId, SeatInfo _info)
    {
        if (_info != null)
        {
            // Clears the role icon on the seat whose identity changed, using the left-side offset.
            mPlayerItemList[seatId - 1].GetComponent<GamePlayerUIData>().SetIdentity(null, -41.7f);
        }
    }
    #endregion

    #region UI显示
    /// <summary>
    /// 获取显示头像的父物体
    /// </summary>
    /// <param name="count">座位数量</param>
    /// <returns></returns>
    private Transform GetAndSetListRoot(out int count)
    {
        //获取桌面id
        int _id = RoomMod.Inst.RoomTableBoardId;
        // A missing board is only logged; the seat count is read from it on the next line.
        WolfKill.Config.ConfTableBoardBase _tableInfo = WolfKill.Config.ConfTableBoardBase.Get(_id);
        if (_tableInfo == null)
        {
            Debugger.LogError("板子ID错误" + _id);
        }
        //桌面中座位数量
        int _tableCount = _tableInfo.number;
        // Seat count picks parent and item count: 4 or 6 use the 6-layout with that many items; 9
        // and 10 both use the 9-layout with 12 items (9 + 3 and a fixed 12); 12 uses the
        // 12-layout. Any other count is logged and falls back to 6 items in the 6-layout.
        switch (_tableCount)
        {
            case 4:
                count = _tableCount;
                return mListRoot6;
            case 6:
                count = _tableCount;
                return mListRoot6;
            case 9:
                count = _tableCount + 3;
                return mListRoot9;
            case 12:
                count = 12;
                return mListRoot12;
            case 10:
                count = 12;
                return mListRoot9;
            default:
                Debugger.LogError("桌人数错误：" + _tableCount);
                count = 6;
                return mListRoot6;
        }
    }

    /// <summary>
    /// 自己是队长
    /// </summary>
    private void IsOwnerSelf()
    {
        // The owner gets the start button unless matching is in progress, no ready buttons, and
        // the debug match button only in dev builds.
        mOkBtnGo.SetActive(!RoomMod.Inst.IsMatching());
        mReadyBtnGo.SetActive(false);
        mUnReadyBtnGo.SetActive(false);
        mMatchBtn.SetActive(AppConst.IS_DEV);
        ReloadGameSpeakUI();
        if (TableBoardMod.Inst.IsGameSpeakAuto())
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.Free);
        }
    }

    /// <summary>
    /// 围观队长
    /// </summary>
    private void IsAudienceOwner()
    {
        // Runs for a player whose seat info is flagged as audience: every action button is hidden,
        // and in automatic speak mode the player is reported as NoSpeak.
        mOkBtnGo.SetActive(false);
        mReadyBtnGo.SetActive(false);
        mUnReadyBtnGo.SetActive(false);
        mMatchBtn.SetActive(false);
        speak_btn.SetActive(false);
        if (TableBoardMod.Inst.IsGameSpeakAuto())
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.NoSpeak);
        }
    }

    /// <summary>
    /// 围观
    /// </summary>
    private void IsAudienceSelf()
    {
        // Runs when the player has no seat info at all; it hides the same buttons but sends no
        // voice status.
        mOkBtnGo.SetActive(false);
        mReadyBtnGo.SetActive(false);
        mUnReadyBtnGo.SetActive(false);
        mMatchBtn.SetActive(false);
        speak_btn.SetActive(false);
    }

    /// <summary>
    /// 自己正常玩家
    /// </summary>
    private void IsNormalSelf()
    {
        // At most one of ready and unready is visible, chosen by IsReady; during matching neither
        // is.
        bool _bIsReady = RoomMod.Inst.MySelfSeatInfo.IsReady;
        mOkBtnGo.SetActive(false);
        mReadyBtnGo.SetActive(!_bIsReady && !RoomMod.Inst.IsMatching());
        mUnReadyBtnGo.SetActive(_bIsReady && !RoomMod.Inst.IsMatching());
        mMatchBtn.SetActive(false);
        ReloadGameSpeakUI();
        if (TableBoardMod.Inst.IsGameSpeakAuto())
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.Free);
        }
    }
    #endregion
    /// <summary>
    /// Branch order: no seat info, then audience, then owner, then normal player. mIsOwner is only
    /// updated for a seated non-audience player, so it keeps its previous value otherwise, and
    /// OnOkBtnClick reads it.
    /// </summary>
    private void RefreshBtnState()
    {
        // While the drawer is open in game, the captain task button stays hidden even for a
        // captain.
        isCaptain = RoomMod.Inst.MySelfSeatInfo != null && RoomMod.Inst.MySelfSeatInfo.isTeacher && !DrawerAndGiftPackMod.Inst.InGameDrawShow;//是队长且游戏中没有展开抽屉
        captainTaskBtn.SetActive(isCaptain);
        SeatInfo _info = RoomMod.Inst.MySelfSeatInfo;
        if (_info == null)
        {
            IsAudienceSelf();
            return;
        }
        if (_info.isAudience)
        {
            IsAudienceOwner(); return;
        }
        mIsOwner = RoomMod.Inst.MySelfSeatInfo.RoomOwner;
        if (mIsOwner)
        {
            IsOwnerSelf();
        }
        else
        {
            IsNormalSelf();
        }
    }

    private void OnStandUpSuccess()
    {
        Debugger.Log("OnStandUpSuccess ");
    }

    /// <summary>
    /// 说话状态改变
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="status"></param>
    private void OnPlayerSpeakStateChange(int uid, int status)
    {
        // The player's own uid is ignored here; their own item's speaking flag is set by the
        // press-and-hold handlers instead.
        if (uid == Const.Store.userData.uid)
            return;
        int seatId = RoomMod.Inst.GetSeatIdByUid(uid);
        Debugger.Log($"====== OnPlayerSpeakStateChange ==== seatId:{seatId}");
        // seatId from RoomMod must be at least 1 and within the built items; status 1 marks the
        // seat as speaking, any other value clears it.
        if (seatId > 0 && mPlayerItemList.Count >= seatId)
        {
            mPlayerItemList[seatId - 1].GetComponent<GamePlayerUIData>().SetSpeaking(status == 1);
        }
    }

    /// <summary>
    /// 上报自己语音开启状态
    /// </summary>
    /// <param name="status"></param>
    public void SendVoiceStatusReq(int status)
    {
        // Sends a protobuf CSVoiceStatus with the player's uid, the room id as text and the status
        // code over the WebSocket.
        CSVoiceStatus request = new CSVoiceStatus();
        request.Uid = Const.Store.userData.uid;
        request.RoomNum = RoomMod.Inst.RoomID.ToString();
        request.Status = status;
        WebSocketManager.Inst.Send((int)EWebSocketMessageType.VoiceStatus, request.ToByteArray(), -100);
        //记录本地，作为是否能打开麦克风的依据
        WolfKillAgoraMod.Inst.SelfCanOpenMic = status == (int)EUpLoadSpeakType.Free;
    }

    /// <summary>
    /// 设置发言状态
    /// </summary>
    public void SetSpeakButtonStatus(bool status)
    {
        // Switches only the local visuals and mSpeakstatus; it sends nothing, so callers report
        // the voice status themselves.
        if (status)
        {
            mSpeakstatus = eSpeakStatus.On;
            mSpeakImg.SetActive(false);
            // The wave animation name comes from RoomMod so it matches the current theme.
            string _waveName = RoomMod.Inst.GetWaveSpineName();
            waveSpine.AnimationName = _waveName;
            mWaveGo.SetActive(true);
        }
        else
        {
            mSpeakstatus = eSpeakStatus.Off;
            mSpeakImg.SetActive(true);
            mWaveGo.SetActive(false);
        }
    }
    #region OnClick事件

    /// <summary>
    /// 点击空白处，关闭抽屉
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnBgBtnClick(int a, object b)
    {
        // drawerIcon is hidden while the drawer is open and shown again by ResetDrawerBtn, so a
        // background tap only closes an open drawer.
        if (drawerIcon.activeSelf) return;
        drawer_inRoom.SetHide();
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnOkBtnClick(int a, object b)
    {
        // Only the owner can start. The request is blocked while the enter cooldown runs, when
        // RoomMod says the room cannot start (toast), or when a server version update is pending
        // (tips).
        if (mIsOwner)
        {
            if (RoomMod.Inst.GetEnterCdTime() > 0)
            {
                //等队中
                return;
            }
            //队长首先进行检测
            if (!RoomMod.Inst.IsCanStart)
            {
                CommonUIUtils.ShowToast(10171006);
                return;
            }
            //服务器版本检测
            if (ServerVersionUpdateCheckMod.Inst.isNeedUpdateVersion)
            {
                ServerVersionUpdateCheckMod.Inst.ShowTips();
                return;
            }
            CSRoomStartGame _request = new CSRoomStartGame();
            int _id = RoomMod.Inst.RoomID;
            _request.RoomId = _id.ToString();
            _request.RoomName = "sdsd";
            _request.BoardId = 47;//是哪一个游戏 47狼人杀
            WebSocketManager.Inst.Send((int)EWebSocketMessageType.RoomStartGame, _request.ToByteArray(), 0);
        }
    }
    /// <summary>
    /// 点击说话按钮
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnSpeakBtnClick(int a, object b)
    {
        // In press-and-hold mode a click is ignored, so the press/release handlers alone control
        // the microphone.
        if (_isPressHoldSpeak) { return; }
        int _mSeatId = RoomMod.Inst.GetSeatIdByUid(Const.Store.userData.uid);
        // A click toggles between Free and NoSpeak. Turning speaking off leaves mIsCheckMic and
        // the remembered microphone flag set, so the ready check stays passed.
        if (mSpeakstatus == eSpeakStatus.Off)//开启
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.Free);
            WkAudioMod.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_speakTouchStart);
            mIsCheckMic = true;
            RoomMod.Inst.isInRoomOpenMicrophone = true;
            SetSpeakButtonStatus(true);
        }
        else
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.NoSpeak);
            SetSpeakButtonStatus(false);
            WkAudioMod.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_speakTouchEnd);
        }
    }
    /// <summary>
    /// 点击说话按钮
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnSpeakBtnPressHold(int a, object b)
    {
        // Acts only in press-and-hold mode; _isPressHoldState stops repeated press events from
        // resending Free before a release.
        if (!_isPressHoldSpeak) { return; }
        if (_isPressHoldState) { return; }
        _isPressHoldState = true;
        SendVoiceStatusReq((int)EUpLoadSpeakType.Free);
        SetSpeakButtonStatus(true); //开启
        int _mSeatId = RoomMod.Inst.GetSeatIdByUid(Const.Store.userData.uid);
        WkAudioMod.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_speakTouchStart);
        // The player's own item is found through their seat id minus one.
        mPlayerItemList[_mSeatId - 1].GetComponent<GamePlayerUIData>().SetSpeaking(true);
        mIsCheckMic = true;
        RoomMod.Inst.isInRoomOpenMicrophone = true;//这两个变量存一个

    }

    private void OnSpeakBtnPressHoldEnd(int a, object b)
    {
        // The hold flag is cleared before the mode check, so a release after the mode changed
        // still resets it.
        if (!_isPressHoldState) { return; }
        _isPressHoldState = false;
        if (!_isPressHoldSpeak) { return; }
        SendVoiceStatusReq((int)EUpLoadSpeakType.NoSpeak);
        SetSpeakButtonStatus(false);//关闭
        WkAudioMod.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_speakTouchEnd);
        int _mSeatId = RoomMod.Inst.GetSeatIdByUid(Const.Store.userData.uid);
        mPlayerItemList[_mSeatId - 1].GetComponent<GamePlayerUIData>().SetSpeaking(false);
    }
    /// <summary>
    /// 房间准备点击
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnReadyBtnClick(int a, object b)
    {
        // Ready is refused with a toast until the microphone has been turned on at least once.
        if (!mIsCheckMic)
        {
            CommonUIUtils.ShowToast(10171007);
            return;
        }
        if (!RoomMod.Inst.MySelfSeatInfo.IsReady)
        {
            RoomMod.Inst.SendReadyReq();
        }
    }
    /// <summary>
    /// 房间未准备点击
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnUnReadyBtnClick(int a, object b)
    {
        if (RoomMod.Inst.MySelfSeatInfo.IsReady)
        {
            RoomMod.Inst.SendUnReadyReq();
        }
    }
    /// <summary>
    /// 开启匹配-房主
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnMatchOwnerBtnClick(int a, object b)
    {
        // Empty seats are those whose NickName is the empty string. With 9 seats and 2 empty the
        // count is 2 and the robot request is sent with only the room id; with 0 a toast is shown.
        // A non-zero code in the reply shows the server message.
        int _curSeatCount = 0;
        List<SeatInfo> _seatInfoList = RoomMod.Inst.SeatInfoList;
        for (int i = 0; i < _seatInfoList.Count; i++)
        {
            if (_seatInfoList[i].NickName == string.Empty)
            {
                _curSeatCount++;
            }
        }
        if (_curSeatCount == 0)
        {
            CommonUIUtils.ShowToast("座位已满");
            return;
        }
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.ADD_ROBOT1, RoomMod.Inst.RoomID), (s) =>
        {
            if (!string.IsNullOrEmpty(s))
            {
                WKRootResponse data = JsonConvert.DeserializeObject<WKRootResponse>(s);
                if (data.code != 0)
                {
                    CommonUIUtils.ShowToast(data.message);
                }
            }
        });
    }

    /// <summary>
    /// 自动匹配（add_robot接口add_num参数填0 ）
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnMatchBtnClick(int a, object b)
    {
        // Counts empty seats the same way, and that count is passed as the second URL argument: 2
        // empty seats request with 2. The reply is not read.
        int _curSeatCount = 0;
        List<SeatInfo> _seatInfoList = RoomMod.Inst.SeatInfoList;
        for (int i = 0; i < _seatInfoList.Count; i++)
        {
            if (_seatInfoList[i].NickName == string.Empty)
            {
                _curSeatCount++;
            }
        }
        if (_curSeatCount == 0)
        {
            CommonUIUtils.ShowToast(10171007);
            return;
        }
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.ADD_ROBOT, RoomMod.Inst.RoomID, _curSeatCount));
    }

    /// <summary>
    /// 点击emoji
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnEmojiBtnClick(int a, object b)
    {
        // Blocked while RoomMod limits gifts for matches; otherwise the gift dialog opens only if
        // some seat holds a uid other than 0 and other than the player's.
        if (RoomMod.Inst.IsMatchLimitGift())
        {
            CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10191007));
            return;
        }
        int _curSeatCount = 0;
        List<SeatInfo> _seatInfoList = RoomMod.Inst.SeatInfoList;
        for (int i = 0; i < _seatInfoList.Count; i++)
        {
            int _uid = _seatInfoList[i].UserID;
            if (_uid != 0 && _uid != Const.Store.userData.uid)
            {
                _curSeatCount++;
            }
        }
        if (_curSeatCount > 0)
        {
            DlgWKGift._ins.Open();
        }
        else
        {
            CommonUIUtils.ShowToast("当前房间内没有其他玩家");
        }
    }

    /// <summary>
    /// 密聊按钮
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnChatBtnClick(int a, object b)
    {
        // Uses the same rule that sets the chat button's visibility, so an offline room or an old
        // imported app version gets a toast.
        bool state = GetChatBtnState();
        if (!state)
        {
            CommonUIUtils.ShowToast(10190027);
            return;
        }

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PRIVATE_OPEN_MESSAGE");
    }

    /// <summary>
    /// 打开邀请列表
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnFriendBtnClick(int a, object b)
    {
        // An offline room shows the QR invite dialog; otherwise the invite dialog opens and the
        // ordinary friend list is fetched.
        if (isOfflineRoom)
        {
            WolfKill.DlgWkRoomInviteQRCode._ins.Open();
        }
        else
        {
            DlgWkRoomInvite._ins.Open();
            RoomMod.Inst.GetInviteFriendList();
        }
    }

    /// <summary>
    /// 打开 队长类型的邀请列表
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnInviteBtnClick(int a, object b)
    {
        // Same split as OnFriendBtnClick, but the leader's invite list is fetched.
        if (isOfflineRoom)
        {
            WolfKill.DlgWkRoomInviteQRCode._ins.Open();
        }
        else
        {
            DlgWkRoomInvite._ins.Open();
            RoomMod.Inst.GetLeaderInviteFriendList();
        }
    }

    /// <summary>
    /// 打开队长任务界面
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnCaptainTaskBtnClick(int a, object b)
    {
        // The page address switches to its test host in dev builds and carries the game's cid; the
        // last argument is 4 on Android and 3 elsewhere.
        RALBETOR.OpenWebView(string.Format("https://y{0}.captain.example/captain_task_u3d?cid={1}&index=1&ver=1", AppConst.IS_DEV ? "-test" : "", WolfKill.WolfKillGame.msCid), "队长任务", Application.platform == RuntimePlatform.Android ? 4 : 3);
    }

    /// <summary>
    /// 打开抽屉
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnDrawerBtnClick(int a, object b)
    {
        // The captain button is hidden at once; the drawer is filled only after the drawer data
        // request returns, and closing it runs ResetDrawerBtn.
        captainTaskBtn.SetActive(false);
        DrawerAndGiftPackMod.Inst.RequestDrawer_giftPack(() =>
        {
            drawer_inRoom.SetData(DrawerAndGiftPackMod.Inst.GetDrawerData(), () =>
            {
                ResetDrawerBtn();
            });
            drawerIcon.SetActive(false);
            parent_btn.SetActive(false);
            DrawerAndGiftPackMod.Inst.OpenParentTransform = childPopParent.transform;
            // This flag keeps RefreshBtnState from showing the captain button and
            // ReloadGameSpeakUI from showing the bottom button row while the drawer is open.
            DrawerAndGiftPackMod.Inst.InGameDrawShow = true;
        });

    }
    /// <summary>
    /// 收起抽屉
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnDrawerHideBtn(int a, object b)
    {
        drawer_inRoom.SetHide();
    }

    /// <summary>
    /// 打开个人信息面板
    /// </summary>
    /// <param name="_uid"></param>
    private void OnPlayerClick(int a, object _uid)
    {
        PersonalInfo _info = new PersonalInfo();
        _info.seatInfo = RoomMod.Inst.GetSeatInfoByUid((long)_uid);
        RoomMod.Inst.OpenPlayerInfo(_info);
    }

    /// <summary>
    /// 坐下
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnSitClick(int a, object b)
    {
        int _seatId = Convert.ToInt32(b);

        if (!RoomMod.Inst.MySelfSeatInfo.isAudience)
        {
            if (mSpeakstatus == eSpeakStatus.Off)
            {
                CommonUIUtils.ShowToast(10171002);
                return;
            }
            bool _bIsReady = RoomMod.Inst.MySelfSeatInfo.IsReady;
            bool _bIsRoomOwner = RoomMod.Inst.MySelfSeatInfo.RoomOwner;
            if (_bIsReady && !_bIsRoomOwner)
            {
                Debugger.LogError("---已准备，无法坐下---");
                CommonUIUtils.ShowToast(10171003);
                return;
            }
        }

        CSSitDown _sitReq = new CSSitDown();
        _sitReq.SeatInfo = new PBBaseSeatInfo();
        _sitReq.SeatInfo.SeatNo = _seatId;
        _sitReq.SeatInfo.UserId = Const.Store.userData.uid;
        _sitReq.RoomNum = RoomMod.Inst.RoomID.ToString();
        _sitReq.GameType = (int)EWolfKillGameType.WOLF_KILL;
        WebSocketManager.Inst.Send((int)EWebSocketMessageType.SitDown, _sitReq.ToByteArray(), -100);
    }
    #endregion

    private void OpenOrUpdateDrawer()
    {
        // Any drawer open-or-update event from the table board just hides the in-room drawer.
        OnDrawerHideBtn(0, null);
    }
    /// <summary>
    /// 重置抽屉按钮的显示
    /// </summary>
    private void ResetDrawerBtn()
    {
        // Restores the state OnDrawerBtnClick changed. The captain button follows isTeacher alone,
        // and the bottom button row returns only for a seated non-audience player.
        drawerIcon.SetActive(true);

        isCaptain = RoomMod.Inst.MySelfSeatInfo != null && RoomMod.Inst.MySelfSeatInfo.isTeacher;//是队长
        captainTaskBtn.SetActive(isCaptain);
        DrawerAndGiftPackMod.Inst.InGameDrawShow = false;
        SeatInfo _info = RoomMod.Inst.MySelfSeatInfo;
        if (_info == null || _info.isAudience)
        {
            return;
        }
        parent_btn.SetActive(true);
    }

    /// <summary>
    /// 控制 红点图片隐藏
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isShow"></param>
    private void Drawer_update_red_point_item(EDrawerItemType type, bool isShow)
    {
        // Updates the single item's dot, then recomputes the drawer button's dot from the module's
        // overall state.
        drawer_inRoom.UpdateDrawerItemPoint(type, isShow);
        drawerBtn_redPoint.gameObject.SetActive(DrawerAndGiftPackMod.Inst.GetUpdate_RedPoint_Drawer());
    }

    private void OnSendEmojiSucc(object obj)
    {
        // The dictionary is rebuilt each time, so it always matches the current items; it is empty
        // only when no items were built.
        SetWheatPosTransDic();

        if(wheatPosDic.Count < 1)
        {
            CommonUIUtils.ShowToast("当前房间内没有其他玩家");
            return;
        }
       
        RoomMod.Inst.ShowGiftEmoji(obj, wheatPosDic);
    }

    private void SetWheatPosTransDic()
    {
        // Keys are 0-based item indices, so key 0 is the item for seat 1.
        wheatPosDic.Clear();
        for (int i = 0; i < mPlayerItemList.Count; i++)
        {
            wheatPosDic.Add(i, mPlayerItemList[i].transform);
        }
    }

    //接受addgift弹幕
    private void OnGiftBarrage(object obj)
    {
        RoomMod.Inst.ShowGiftBarrage(obj);
    }


    /// <summary>
    /// 声音大小返回
    /// </summary>
    /// <param name="response"></param>
    private void AgoraVolume(NetResponse response)
    {
        // Skipped when there is no seat list or the dialog is closed; empty seats (uid 0) are
        // skipped too.
        if (RoomMod.Inst.SeatInfoList == null) return;
        if (!m_OnOpen) { return; }

        List<SeatInfo> _seatInfoList = RoomMod.Inst.SeatInfoList;
        for (int i = 0; i < _seatInfoList.Count; i++)
        {
            int _userId = _seatInfoList[i].UserID;
            if (_userId == 0) continue;
            //判断是否是自己
            if (_userId == Const.Store.userData.uid)
            {
                // The player's own volume is queried with uid 0 rather than their own uid; when
                // the mic is inactive the level passed is 0.
                bool active = AgoraManager.inst.GetVolumeByUid(0);
                mPlayerItemList[i].GetComponent<GamePlayerUIData>().CheckAndActiveMic(active, active ? AgoraManager.inst.GetVolumeValueByUid(0) : 0);
            }
            else
            {
                bool active = AgoraManager.inst.GetVolumeByUid(_userId);
                mPlayerItemList[i].GetComponent<GamePlayerUIData>().CheckAndActiveMic(active, active ? AgoraManager.inst.GetVolumeValueByUid(_userId) : 0);
            }
        }
    }

    private void ReloadGameSpeakUI()
    {
        // Rebuilds the speak controls from the board's speak type. The bottom button row is hidden
        // while the drawer is open, and the speak button is hidden for audience, for a player
        // without seat info and in automatic speak mode.
        SeatInfo _info = RoomMod.Inst.MySelfSeatInfo;
        //当前板子发言模式
        int _speakType = TableBoardMod.Inst.GetGameSpeakType();
        //发言模式-自由
        bool _bIsFreeType = TableBoardMod.Inst.IsGameSpeakAuto();
        try
        {
            parent_btn.SetActive(!DrawerAndGiftPackMod.Inst.InGameDrawShow);
            if (_info == null || _info.isAudience || _bIsFreeType)
            {
                //是围观状态
                speak_btn.SetActive(false);
            }
            else
            {
                speak_btn.SetActive(true);
                mSpeakImg.SetActive(true);
                mWaveGo.SetActive(false);

                // Speak type 1 means press-and-hold; any other type means tap to toggle.
                _isPressHoldSpeak = _speakType == 1;
                _speakBtnText.SetText(_isPressHoldSpeak ? "按住发言" : "点击发言");

                // Reapplies the current mSpeakstatus so the icon and wave match it after the
                // controls are reset above.
                if (mSpeakstatus == eSpeakStatus.Off)
                {
                    SetSpeakButtonStatus(false);
                }
                else
                {
                    SetSpeakButtonStatus(true);
                }
            }
        }
        catch (Exception e)
        {
            var eStr = "DlgWkRoom.ReloadGameSpeakUI err== " + e;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", eStr);
        }
    }

    private void RefreshSpeakTypeState(object b)
    {
        // A null payload changes nothing. Leaving automatic mode reports NoSpeak; entering it
        // reports Free and marks the microphone as checked. The speak UI is rebuilt afterwards
        // either way.
        if(b == null) return;
        if(!TableBoardMod.Inst.IsGameSpeakAuto())
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.NoSpeak);
        }
        else
        {
            SendVoiceStatusReq((int)EUpLoadSpeakType.Free);
            mIsCheckMic = true;
            RoomMod.Inst.isInRoomOpenMicrophone = true;
        }
        ReloadGameSpeakUI();
    }

    private void OnAnswerOpen(object b)
    {
        // A player who is ready is switched back to unready when the answer view opens.
        if (RoomMod.Inst.MySelfSeatInfo.IsReady)
        {
            Debugger.LogError("---已准备，自动关闭---");
            RoomMod.Inst.SendUnReadyReq();
        }
    }

    /// <summary>
    /// 设置匹配信息
    /// </summary>
    /// <param name="b"></param>
    private void SetPipeiInfo(object b)
    {
        // The panel shows when the match is not from the home page or quick match is on. For
        // example, home-page match with quick match off hides it; home-page quick match in a room
        // with 9 roles shows string 10180165, and 12 or more roles show 10180166.
        if (b == null) return;
        
        SCWWRoomQuickMatch data = b as SCWWRoomQuickMatch;
        RoomMod mod = RoomMod.Inst;
        bool IsQiuckMatch = data.QuickState;
        bool flag = !data.HomePageMatch;
        bool state = flag || IsQiuckMatch;
        panelPipei.SetActive(state);
        //匹配状态
        if (flag)
        {
            textPipei.SetText(WkStrHelper.GetSafeStr(10180164));
            return;
        }
        if (IsQiuckMatch)
        {
            int _strId = mod.GetCurRoomRoleNum() < 12 ? 10180165 : 10180166;
            textPipei.SetText(WkStrHelper.GetSafeStr(_strId));
        }
    }

    /// <summary>
    /// avatar参与打开
    /// </summary>
    /// <param name="b"></param>
    private void OnAvatarOpen(object b)
    {
        // The payload is either something whose text parses as an int, or an object[] whose first
        // entry is a boxed int; null means type 0.
        int type = 0;
        if (b != null)
        {
           
            if (int.TryParse(b.ToString(),out int abc))
            {
                type = abc;
            }
            else
            {
                type = (int)((object[])b)[0];
            }
        }

        // Only types 10 and 8 act: the type is stored for the next showing, a ready player is made
        // unready, and the top panel and this dialog close.
        if (type == 10 || type == 8)
        {
            RoomMod.Inst.inRoomAvatarType = type;
            if (RoomMod.Inst.MySelfSeatInfo.IsReady)
            {
                Debugger.LogError("---已准备，自动关闭---");
                RoomMod.Inst.SendUnReadyReq();
            }
            DlgWkRoomTopInfo._ins.Close();
            Close();
        }
    }

    public GameObject GetRoomTextGameObject()
    {
        // These getters return null while the dialog is closed, so callers must check before using
        // the transform.
        if (!_ins.m_OnOpen) { return null; }
        // Returns the parent that holds the start button, not the button itself.
        return mOkBtnGo.transform.parent.gameObject;
    }

    public Transform GetSpeakBtnTransform()
    {
        if (!_ins.m_OnOpen) { return null; }
        return speak_btn.transform;
    }
    public Transform GetRoomReadyTransform()
    {
        if (!_ins.m_OnOpen) { return null; }
        return mReadyBtnGo.transform;
    }
}
