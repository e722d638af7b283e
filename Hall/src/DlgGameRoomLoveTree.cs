/*
 * Runs a voice-room dialog that hosts a staged party game next to an embedded web page. OnInit
 * binds seat objects and stage panels, by index, from the prefab's relatedGameObject arrays into
 * m_WheatMap and wheatPosDic. OnShow subscribes to event-manager and network events, and OnHide
 * removes them again. A "UI_OnRoomGameStageUpdate" event carries a Msg33_82 into OnStageUpdate,
 * which keeps it in curGameData and routes on stage, sub_stage and game_id to a single panel
 * method. Button handlers forward player actions to TW_RoomMod. The countdown coroutines share the
 * _isInCountDown flag, and the web view is only created inside a cookie callback, so code that
 * touches it checks for null first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Seat keys used across this class: 0 and 1 are the two seats on the punishment panel, 2 is the
/// host seat, and 3 upward are the remaining seats. SetPlayerInfo skips keys below 2, and
/// PunishmentStage refreshes only keys 0 and 1.
/// </summary>
public class DlgGameRoomLoveTree : DlgSimpleRoom
{
    private bool _isFirstShowTeamList = false;
    private Vector2 _MidTrfOffSetMax;
    public RoomCurrentHidePage RoomHidePage;
    private int _inviteCdTime = 0;
    /// <summary>
    /// Repeating quarter-second frame timer that drives UpdateTime. OnShow creates it only while it
    /// is null, and OnHide removes it and nulls it, so showing the dialog again yields exactly one
    /// timer.
    /// </summary>
    private GmTimer m_Timer;
    private GameObject _topRightZone;
    /// <summary>
    /// Repeating frame timer that polls the private-chat list. OnShow creates it on every show, and
    /// OnHide removes it.
    /// </summary>
    private GmTimer _gmTimer;
    private GameObject _punishmentStage;
    private GameObject _chooseGameStage;
    private GameObject _haveChooseGameStage;
    private GameObject _idiomGameBeginStage;
    private GameObject _showPunishmentPeopleStage;
    private GameObject _seizingThePowerOfPunishmentStage;
    private GameObject _digitalBombBeginStage;
    private GameObject _seizingRePackageBeginStage;
    private GameObject _compareDigitalBeginStage;
    private GameObject _gameWindow;
    /// <summary>
    /// Set when the dice fly-in animation for the compare-number game has been built. It stops
    /// repeated stage updates from cloning the dice a second time, and ShowPunishmentPeopleStage
    /// clears it for the next round.
    /// </summary>
    private bool _isShowCompareDigitalAnim;
    private GameObject _loveTreeWebviewGo;
    /// <summary>
    /// Added to _loveTreeWebviewGo only inside the cookie callback in InitWebView, so it stays null
    /// until that callback runs; every show and hide call checks for null first.
    /// </summary>
    private UniWebView _loveTreeUniWebView;
    private GameObject _loveTreeWebviewReference;
    private GameObject _popWindowWebviewGo;
    private GameObject _popWindowWebviewReference;
    /// <summary>
    /// Becomes true only inside the cookie callback. When no cookie value is stored the callback
    /// never runs, so each later OnShow calls InitWebView again.
    /// </summary>
    private bool _isInitWebView;
    /// <summary>
    /// The most recent stage message. Its isPrepare field is carried over from one message to the
    /// next by OnStageUpdate and refreshed from the own seat by RefreshGameAreaState.
    /// </summary>
    private Selrevio.Proto.Msg33_82 curGameData;
    /// <summary>
    /// Progress indicators: three stage labels in on and off variants, and two arrows between them,
    /// toggled by comparing their index with curGameData.stage.
    /// </summary>
    private List<GameObject> gameStageLabelOn;
    private List<GameObject> gameStageLabelOff;
    private List<GameObject> gameStageArrowOn;
    private List<GameObject> gameStageArrowOff;
    private UIText descT;
    private GameObject gameCloseBtn;
    /// <summary>
    /// True until the first OnShow, which passes a non-null argument to SetPlayerInfo exactly once.
    /// </summary>
    private bool _isfirst = true;
    /// <summary>
    /// Animation clones made for each seated player in the compare-number game. They are destroyed
    /// in ShowPunishmentPeopleStage.
    /// </summary>
    private List<GameObject> _compareDigitalSvgaList = new List<GameObject>();
    /// <summary>
    /// Dice image clones keyed by uid. A second entry for the same uid replaces the reference, and
    /// SeizingThePowerOfPunishmentStage destroys them all.
    /// </summary>
    private Dictionary<int, GameObject> _compareDigitalImageList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Player-item clones built for the three rank slots of the seize-punishment panel. They are
    /// destroyed and rebuilt on every entry into that stage.
    /// </summary>
    private List<GameObject> _seizingPowerPlayerItemList = new List<GameObject>();
    static public DlgGameRoomLoveTree _ins = new DlgGameRoomLoveTree();

    /// <summary>
    /// Loads the prefab and pushes this dialog's name onto UINameStack, so TopUIName becomes this
    /// dialog's own name.
    /// </summary>
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgGameRoomLoveTree", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Resets the invite cooldown, the local seat maps and the seat, team and chat lists shared
    /// through TW_RoomMod before the base class clears its own state.
    /// </summary>
    public override void Clear()
    {
        _inviteCdTime = 0;
        BackToGameType = 0;
        m_WheatMap.Clear();
        wheatPosDic.Clear();
        IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.Clear();
        IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamUserList.Clear();
        IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamUserDic.Clear();
        m_ChatEnterMsgResponseDataList.Clear();
        base.Clear();
    }

    /// <summary>
    /// Binds every UI reference by its index in relatedGameObject, so the prefab's order of related
    /// objects must match the indices used here. m_WheatMap is cleared first because Add would
    /// throw on a key left over from an earlier init.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        _isfirst = true;
        m_WheatMap.Clear();
        GameObject[] objs = m_Dlg.relatedGameObject;

        // The first related object is the host seat, stored under key 2.
        m_WheatMap.Add(2, objs[0]);
        wheatPosDic[2] = objs[0].transform;

        m_WheatMap[2].AddComponent<PlayerItem>().InitGameRoom();
        GameObject[] objsA = objs[1].GetComponent<UIItem>().relatedGameObject;
        for (int i = 0; i < objsA.Length; i++)
        {
            objsA[i].AddComponent<PlayerItem>().InitGameRoom();
            // The team row's seats start at key 3: i = 0 gives key 3, and i = 5 gives key 8.
            var typeNum = i + 2 +1;
            m_WheatMap.Add(typeNum, objsA[i]);
            wheatPosDic[typeNum] = objsA[i].transform;
        }


        // The punishment panel supplies seats 0 and 1. The fixed count of 2 needs at least two
        // related objects on that panel.
        _punishmentStage = objs[36];
        GameObject[] pObjsA = _punishmentStage.GetComponent<UIItem>().relatedGameObject;
        for (int i = 0; i < 2; i++)
        {
            pObjsA[i].AddComponent<PlayerItem>().InitGameRoom();
            m_WheatMap.Add(i, pObjsA[i]);
            wheatPosDic[i] = pObjsA[i].transform;
        }

        // The objects from index 2 onward are mic controls, the team tabs, room labels and chat,
        // all looked up by fixed index.
        micTimeLabel = objs[2].GetComponent<UIText>();
        openMicBtn = objs[3];
        manageMicBtn = objs[4];
        micStateLabel = objs[5].GetComponent<UIText>();
        micManageLabel = objs[6].GetComponent<UIText>();
        msgInputField = objs[7].GetComponent<UIInputField>();
        teamBtn0 = objs[8].transform.Find("T_Btn_0").gameObject;
        teamBtn1 = objs[8].transform.Find("T_Btn_1").gameObject;
        teamBtn2 = objs[8].transform.Find("T_Btn_2").gameObject;

        roomNameT = objs[10].GetComponent<UIMarqueeText>();
        roomIdT = objs[11].GetComponent<UIText>();
        rankItem = objs[12];
        BottomTip = objs[19];
        m_Cmp["Root"] = objs[16].transform;
        bgImage = objs[17].GetComponent<UIImage>();
        chatArea = objs[9].GetComponent<DyncScrollView>();
        svgaContainer = objs[22].transform;
        svgaPrefab = objs[23];
        _topRightZone = objs[24];
        teamLabel0 = objs[25].GetComponent<UIText>();
        teamCaptainTaskBtn = objs[26];
        teamCaptainTaskBtn.SetActive(false);
        _privateChatBtn = objs[27];
        _chooseSongBtn = objs[28];
        _bgmBtn = objs[34];

        var gameStageLevelObjs = objs[35].GetComponent<UIItem>();
        // Layout of the progress item: indices 0-2 are the lit labels, 3-5 the dim labels, 6-7 the
        // lit arrows, 8-9 the dim arrows, 10 the tip text and 11 the close button.
        gameStageLabelOn = new List<GameObject> { gameStageLevelObjs.relatedGameObject[0], gameStageLevelObjs.relatedGameObject[1], gameStageLevelObjs.relatedGameObject[2] };
        gameStageLabelOff = new List<GameObject> { gameStageLevelObjs.relatedGameObject[3], gameStageLevelObjs.relatedGameObject[4], gameStageLevelObjs.relatedGameObject[5] };
        gameStageArrowOn = new List<GameObject> { gameStageLevelObjs.relatedGameObject[6], gameStageLevelObjs.relatedGameObject[7] };
        gameStageArrowOff = new List<GameObject> { gameStageLevelObjs.relatedGameObject[8], gameStageLevelObjs.relatedGameObject[9] };
        descT = gameStageLevelObjs.relatedGameObject[10].GetComponent<UIText>();
        gameCloseBtn = gameStageLevelObjs.relatedGameObject[11];


        // Indices 37 to 45 are the panels for each game stage. Each stage method shows one of them
        // and hides the others it knows of.
        _chooseGameStage = objs[37];
        _haveChooseGameStage = objs[38];
        _idiomGameBeginStage = objs[39];
        _showPunishmentPeopleStage = objs[40];
        _seizingThePowerOfPunishmentStage = objs[41];
        _digitalBombBeginStage = objs[42];
        _seizingRePackageBeginStage = objs[43];
        _compareDigitalBeginStage = objs[44];
        _gameWindow = objs[45];
        _loveTreeWebviewGo = objs[46];
        _loveTreeWebviewReference = objs[47];
        _popWindowWebviewGo = objs[48];
        _popWindowWebviewReference = objs[49];
        _confessionBtn = objs[50];

        DoOnInit();

        // Each button type is routed to one handler. Handlers that read b rely on the value set on
        // the button, for example game_id in ChooseGameStage or 0 and 1 in HasChosenGameStage and
        // SeizingRedPackageGameResultAnnouncement.
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.Prepare, OnPrepareBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.CancelPrepare, OnCancelPrepareBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.SelectGameBtn, OnSelectGameBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.StartGameBtn, OnStartGameBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.GameEnd, OnGameEndBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.GiveRedPacket, OnGiveRedPacketBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.CountDown, OnCountDownBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.SetPunishmentStatusBtn, OnSetPunishStatusBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.ShowNumber, OnShowNumberBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.ChoosePunishment, OnChoosePunishmentBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.SetFailUserBtn, OnSetFailUserBtnClick);
        SetEvent(ENUM_EVENT_TYPE.EVENT_TYPE_BUTTON, (int)EBtnType.SeizePunishment, OnSeizePunishmentBtnClick);
    }

    /// <summary>
    /// Undoes OnShow: removes the timers, unsubscribes the events and closes the overlay dialogs
    /// that belong to the room.
    /// </summary>
    public override void OnHide(int Code)
    {
        // Nulling the timer lets the next OnShow create a fresh one.
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = null;
        base.OnHide(Code);
        DoOnHide();
        // These removals match the AddEvent calls in OnShow one for one. A new subscription there
        // needs a matching DelEvent here, or the handler stays registered while the dialog is
        // hidden.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomGameStageUpdate", OnStageUpdate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomLogin", OnRoomLogin);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnGetPunishmentPower", OnGetPunishmentPower);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnGetTruthGameRedPackage", OnGetTruthGameRedPackage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnHideLoveTreeWebView", OnHideLoveTreeWebView);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnShowLoveTreeWebView", OnShowLoveTreeWebView);
        AMessageProcess.DelMessageListenerNet((int)NetMessageSubTag.TalkingVolume, OnRecvAgoraVolume);

        TimerManager.Instance.RemoveTimer(m_ApplayTimer);

        DlgFloatActivity._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();
        DlgShowGiftBarrage._ins.Close();
        DlgShowGiftDress.Ins.Close();
        DlgShowGiveDressAvatar._ins.Close();
        DlgTeamList._ins.Close();

        // Hides the all-seat icon that SetMangerBtnState may have shown.
        _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
        // Restores the message offset that OnShow moved to -350.
        DlgMessage._ins.SetYOffset(0);
    }

    /// <summary>
    /// Refreshes room data, subscribes to events, redraws the seats and buttons, and starts the
    /// timers and the web view.
    /// </summary>
    public override void OnShow()
    {
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();

        DoOnShow();
        teamCaptainTaskBtn.SetActive(IxsaRa.Singleton<TW_RoomMod>.Inst.IsHallCaptain);
        // The background tint is set to white only after the cover image has loaded.
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.ImgCoverApp, bgImage, () =>
        {
            bgImage.color = Color.white;
        });
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetWKRoomInfo();
        // Clearing the pending mic-apply time makes SetPlayerInfo write the go-on-mic label for a
        // user who is not seated.
        m_ApplayTime = 0;
        micTimeLabel.SetText("上麦");
        UIHallUtils.HideMask();

        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomGameStageUpdate", OnStageUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomLogin", OnRoomLogin);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnGetPunishmentPower", OnGetPunishmentPower);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnGetTruthGameRedPackage", OnGetTruthGameRedPackage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnHideLoveTreeWebView", OnHideLoveTreeWebView);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnShowLoveTreeWebView", OnShowLoveTreeWebView);

        // The null check keeps repeated shows from stacking a second quarter-second timer.
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.Frame, true, 0.25f, UpdateTime);
        }

        IxsaRa.Singleton<TW_RoomMod>.Inst.GetReconnectState();
        // The first team tab reads song room or queue depending on the room type. Unless
        // AppConst.IsArraign is set, it reads room for the two listed game ids.
        if (teamBtn0.activeSelf && teamLabel0 != null)
        {
            teamLabel0.SetText(IxsaRa.Singleton<TW_RoomMod>.Inst.IsSongRoom() ? "歌房" : "队列");
            if (!AppConst.IsArraign)
            {
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == (int)PartyGameType.Markdonghua ||
                    IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == (int)PartyGameType.VoiceTest)
                {
                    teamLabel0.SetText("房间");
                }
            }
        }

        AMessageProcess.AddMessageListenerNet((int)NetMessageSubTag.TalkingVolume, OnRecvAgoraVolume);
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetOrderList();
        ShowRoomInfo();
        // Only the first show passes a non-null value, which SetPlayerInfo turns into true for the
        // second argument of SetGameRoomItem.
        SetPlayerInfo(_isfirst ? (object)1 : null);
        _isfirst = false;
        SetRankInfo();
        SetMangerBtnState();
        DlgFloatActivity._ins.Open(null, Tp<Transform>.Get(m_Cmp["Root"]), new object[]
        {
            "https://activity-static.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png",""
        });
        GoToComplaint = false;
        // Repeating frame timer with an interval of 1 that refreshes the private-chat list until
        // OnHide removes it.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.Frame, true, 1,
            () => { IxsaRa.Singleton<TW_RoomMod>.Inst.GetPrivateChatMessageList(false); });
        // For a hall captain, the cooldown check runs first, and the task window opens only when
        // the callback reports true.
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHallCaptain)
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.CheckCaptainTasKWindowsCD(b =>
                                                                        {
                                                                            if (b)
                                                                            {
                                                                                OnTaskClick(0, null);
                                                                            }
                                                                        });
        }

        // Tried on each show until the cookie callback has created the web view.
        if (!_isInitWebView)
        {
            InitWebView();
        }
        // Shifts floating messages by -350 while this room is shown. OnHide sets the offset back
        // to 0.
        DlgMessage._ins.SetYOffset(-350f);
        RefreshMuteIcon();
    }

    /// <summary>
    /// Besides base cleanup, broadcasts "OnMemClear" and destroys the web-view component, if it was
    /// ever created.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
        if (_loveTreeUniWebView != null)
        {
            GameObject.Destroy(_loveTreeUniWebView);
            _loveTreeUniWebView = null;
        }
    }

    /// <summary>
    /// Goes through every speaker Agora reports. Speakers who hold a seat are never muted here,
    /// while unseated speakers outside the local user's team have their remote audio muted.
    /// </summary>
    private void OnRecvAgoraVolume(NetResponse resp)
    {
        List<int> temp_speakers = new List<int>();

        foreach (var speaker in AgoraManager.inst.m_SpeakersDic)
        {
            if (!IxsaRa.Singleton<TW_RoomMod>.Inst.IsUidHadWheatPos(speaker.Key))
            {
                temp_speakers.Add(speaker.Key);
            }
        }

        for (int i = 0; i < temp_speakers.Count; i++)
        {
            if (!IxsaRa.Singleton<TW_RoomMod>.Inst.JudgeSameTeam(temp_speakers[i]))
            {
                AgoraManager.inst.MuteRemoteAudioByUid(temp_speakers[i], true);
            }
        }
    }

    /// <summary>
    /// Redraws seats 2 and up, the mic label and the manage buttons, then re-evaluates the game
    /// area. It is called on show and on the "RefrenshPlayerInfo" event.
    /// </summary>
    private void SetPlayerInfo(object b = null)
    {
        // The BGM button is shown only when the local uid equals one of these three literal
        // values.
        var hasBgmRight = Selrevio.Const.Store.userData.uid == 20684160 || Selrevio.Const.Store.userData.uid == 20931452 || Selrevio.Const.Store.userData.uid == 24954634;
        _bgmBtn.SetActive(hasBgmRight);

        foreach (var item in m_WheatMap)
        {
            // Keys 0 and 1 are the punishment seats, which only PunishmentStage redraws.
            if (item.Key < 2)
            {
                continue;
            }
            item.Value.GetComponent<PlayerItem>().SetGameRoomItem(item.Key, b != null);
        }

        if (IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            // Once the user is seated, any pending mic application is cancelled: the apply time is
            // zeroed and its timer removed.
            if (m_ApplayTime > 0)
            {
                m_ApplayTime = 0;
                TimerManager.Instance.RemoveTimer(m_ApplayTimer);
            }

            micTimeLabel.SetText("下麦");
        }
        else
        {
            // While an application is still pending (m_ApplayTime > 0), the label is left as is
            // instead of going back to go-on-mic.
            if (m_ApplayTime <= 0)
            {
                micTimeLabel.SetText("上麦");
            }
        }

        SetMangerBtnState();
        RefreshGameAreaState();
    }

    /// <summary>
    /// 1.用户不能自动开麦，因此需要主动检查是不是第二主持更换时，如果游戏是停止状态，且第二主持上麦了，需要将游戏状态改变. 
    /// 2.此外需要更新自己准备状态
    /// </summary>
    private void RefreshGameAreaState()
    {
        // Can send up to three dispatches in one call. The first goes out when seat 2 is occupied
        // and the user is host, the second after copying the own seat's is_prepare, and the third
        // whenever curGameData is set. Each one re-renders the current stage through
        // OnStageUpdate.
        Debugger.Log("SetPlayerInfo:"+IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost());
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(2, out WheatResponse wsp0) && curGameData != null &&
            IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", curGameData);
        }
        // For a user without a seat, the lookup below fails, so isPrepare keeps its previous
        // value.
        int wheatPos = IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Selrevio.Const.Store.userData.uid);

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPos, out WheatResponse wsp) && curGameData != null)
        {
            // This write persists: OnStageUpdate reads isPrepare from curGameData before
            // reassigning, and here the same object is passed in. With is_prepare = 1, both the
            // read value and the written value are 1.
            curGameData.isPrepare = wsp.is_prepare;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", curGameData);
        }
        if (curGameData!=null)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", curGameData);
        }
    }

    /// <summary>
    /// Event-manager entry point that discards its argument and redraws the apply count.
    /// </summary>
    private void SetApplyWheatListInfo(object b = null)
    {
        SetApplyListInfo();
    }

    private void SetApplyListInfo()
    {
        int count = IxsaRa.Singleton<TW_RoomMod>.Inst.m_ApplyList.Count;
        // Shows the mic-queue label when nobody is waiting; otherwise shows the count, for example
        // "3".
        this.micManageLabel.SetText((count == 0) ? "排麦" : count.ToString());
    }

    /// <summary>
    /// Only the hoster sees the manage-mic button and, when the room has an AllWheatIcon, the
    /// top-right icon loaded from it. Anyone else has the icon hidden.
    /// </summary>
    private void SetMangerBtnState()
    {
        bool isHoster = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfHoster();
        Utils.SafeActive(manageMicBtn, isHoster);
        SetOpenMicState();

        if (!string.IsNullOrEmpty(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.AllWheatIcon) & isHoster)
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(true);
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.AllWheatIcon, _topRightZone.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>());
        }
        else
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        }
    }

    /// <summary>
    /// The open-mic button appears when the user is seated or in a team. With neither, the local
    /// stream is muted and IsOpenMic is forced false.
    /// </summary>
    private void SetOpenMicState()
    {
        bool isOnMic = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();
        bool isInTeam = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfIsInTeam();
        Utils.SafeActive(openMicBtn, isOnMic || isInTeam);
        // The label is written from IsOpenMic before the reset below, and the button is hidden in
        // that case.
        micStateLabel.SetText(IsOpenMic ? "闭麦" : "开麦");
        if (!isOnMic && !isInTeam)
        {
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream(true, true);
        }
    }

    /// <summary>
    /// b is the seat key of the clicked item. A seat held by someone else opens that player's info.
    /// Otherwise, an unseated user applies for a seat or is offered the host seat, and a seated
    /// user gets a go-off-mic menu.
    /// </summary>
    protected override void OnPlayerClick(int a, object b)
    {
        int type = Convert.ToInt32(b);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(type))
        {
            var uid = IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[type].uid;
            if (uid != Selrevio.Const.Store.userData.uid)
            {
                DlgPlayerInfo._ins.Open(null, null, uid);
                return;
            }
        }

        if (!IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            // When the host seat is requested under the hoster limit, the web view is hidden while
            // the message box is up and shown again on either button; confirming seats the user at
            // key 2.
            if (IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeHasHosterLimit() && type == 2)
            {
                OnHideLoveTreeWebView(null);
                UIHallUtils.ShowDynamicMessageBox("提示", "暂无主持\n您是否要上主持麦位",
                    () =>
                    {
                        OnShowLoveTreeWebView(null);
                        IxsaRa.Singleton<TW_RoomMod>.Inst.AgreeWheat(Selrevio.Const.Store.userData.uid, 2);
                    }, "确定",
                    () => { OnShowLoveTreeWebView(null); }, "取消");
            }
            else
            {
                ApplyWheat();
            }
        }
        else
        {
            // The bottom box has one option, and only index 0 leaves the seat.
            string title = "";
            Action<int> selectedCB = delegate (int id)
            {
                if (id == 0)
                {
                    IxsaRa.Singleton<TW_RoomMod>.Inst.DownWheat();
                }
            };
            List<string> btnTxt = new List<string>();
            btnTxt.Add("下麦");
            List<bool> isClose = new List<bool>();
            isClose.Add(true);

            UIHallUtils.ShowBottomMessageBox(title, selectedCB, btnTxt, isClose);
        }
    }

    /// <summary>
    /// Stores the new stage message, redraws the progress row and the tip, and opens the panel for
    /// the stage. Stage and sub-stage pairs not listed below change only the progress row and the
    /// tip.
    /// </summary>
    private void OnStageUpdate(object list)
    {
        // isPrepare from the previous message overwrites the value in the new one, so only
        // RefreshGameAreaState changes the local prepare state. With no previous message, it
        // starts at 0.
        int isPrepare = 0;
        if (curGameData != null)
        {
            isPrepare = curGameData.isPrepare;
        }
        
        curGameData = (Selrevio.Proto.Msg33_82)list;
        curGameData.isPrepare = isPrepare;
        
        // With stage = 2, labels 0 and 1 and both arrows are lit and label 2 is dim. Stage 0
        // leaves everything dim, and stage 3 or above lights everything.
        for (int i = 0; i < gameStageLabelOn.Count; i++)
        {
            gameStageLabelOn[i].SetActive(i < curGameData.stage);
        }

        for (int i = 0; i < gameStageLabelOff.Count; i++)
        {
            gameStageLabelOff[i].SetActive(i >= curGameData.stage);
        }

        for (int i = 0; i < gameStageArrowOn.Count; i++)
        {
            gameStageArrowOn[i].SetActive(i < curGameData.stage);
        }

        for (int i = 0; i < gameStageArrowOff.Count; i++)
        {
            gameStageArrowOff[i].SetActive(i >= curGameData.stage);
        }
        GameTipAndGameOverBtnChangeByStage();
        switch (curGameData.stage)
        {
            case 0:
                //选游戏或将选完游戏
                switch (curGameData.sub_stage)
                {
                    case 1:
                        ChooseGameStage();
                        break;
                    case 2:
                        HasChosenGameStage();
                        break;
                }

                break;
            case 1:
                switch (curGameData.sub_stage)
                {
                    case 1:
                        // Game ids: 1 is the red-packet game, 2 comparing numbers, 3 the number
                        // bomb and 4 the idiom chain. Sub-stage 2 has result screens only for
                        // games 1 and 3.
                        switch (curGameData.game_id)
                        {
                            case 2: CompareDigitalGameBeginStage(); break;
                            case 3: DigitalBombGameBeginStage(); break;
                            case 4: IdiomGameBeginState(); break;
                            case 1:  SeizingRedPackageGameBeginStage(); break;
                        }
                        
                        break;
                    case 2:
                        switch (curGameData.game_id)
                        {

                            case 1: SeizingRedPackageGameResultAnnouncement(); break;
                            case 3: DigitalBombGameResultAnnouncement(); break;
                        }
                        break;
                    case 3:
                        ShowPunishmentPeopleStage();
                        break;
                }

                break;
            case 2:
                SeizingThePowerOfPunishmentStage();
                break;
            case 3:
                PunishmentStage();
                break;
        }
    }

    /// <summary>
    /// From stage 0, sub-stage 2 onward, the close button appears only for a host while seat 2 is
    /// occupied. The tip text is left-aligned when the button shows and centered otherwise.
    /// </summary>
    private void GameTipAndGameOverBtnChangeByStage()
    {
        descT.text = curGameData.desc;
        if (curGameData.stage > 0
            || (curGameData.stage == 0 && curGameData.sub_stage >= 2))
        {
            gameCloseBtn.SetActive(IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(2, out WheatResponse wsp) &&
                                   IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost());
        }
        else
        {
            gameCloseBtn.SetActive(false);
        }

        descT.alignment = gameCloseBtn.activeSelf ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
    }

    /// <summary>
    /// 选择游戏
    /// </summary>
    private void ChooseGameStage()
    {
        // Hides the other panels, then rebuilds one button per game in game_list from the template
        // each time it is called, so repeated updates do not pile up buttons.
        ClearAllGameStageDataAndState();
        _chooseGameStage.SetActive(true);
        GameObject[] objs = _chooseGameStage.GetComponent<UIItem>().relatedGameObject;
        Transform chooseGameListRoot = objs[0].transform;
        GameObject chooseGameTemplateBtn = objs[1];
        Utils.ClearChild(chooseGameListRoot);
        for (int i = 0; i < curGameData.game_list.Count; i++)
        {
            Selrevio.Proto.TruthGameInfo truthGameInfo = curGameData.game_list[i];
            GameObject tempGameObj = GameObject.Instantiate(chooseGameTemplateBtn, chooseGameListRoot, false);
            tempGameObj.SetActive(true);
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(truthGameInfo.icon, tempGameObj.GetComponent<UIImage>());
            // The button value is the game id that OnSelectGameBtnClick sends to the server.
            tempGameObj.GetComponent<UIButton>().value = truthGameInfo.game_id;
        }

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            objs[2].SetActive(true); //已选游戏状态
            objs[3].SetActive(false);
            objs[4].SetActive(false);
        }
        else
        {
            // A non-host holding a seat sees objs[3] when isPrepare is 0 and objs[4] otherwise. A
            // user without a seat sees neither.
            int wheatPos = IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Selrevio.Const.Store.userData.uid);
            objs[2].SetActive(false);
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPos, out WheatResponse wsp) && curGameData != null)
            {
                if (curGameData.isPrepare == 0)
                {
                    objs[3].SetActive(true);
                    objs[4].SetActive(false);
                }
                else
                {
                    objs[3].SetActive(false);
                    objs[4].SetActive(true);
                }
            }
            else
            {
                objs[3].SetActive(false);
                objs[4].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the stage panels, except the choose panel and the game window, and clears the
    /// countdown flag so the next stage may start its own countdown. Coroutines already running are
    /// not stopped.
    /// </summary>
    private void ClearAllGameStageDataAndState()
    {
        _isInCountDown = false;
        _haveChooseGameStage.SetActive(false);
        _idiomGameBeginStage.SetActive(false);
        _showPunishmentPeopleStage.SetActive(false);
        _seizingThePowerOfPunishmentStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(false);
        _digitalBombBeginStage.SetActive(false);
        _digitalBombBeginStage.SetActive(false);
        _punishmentStage.SetActive(false);
        _compareDigitalBeginStage.SetActive(false);
    }

    /// <summary>
    /// 已经选择游戏，但游戏尚未开始（游戏开始之前，选项选择之后） 等待主持人点击开始按钮
    /// </summary>
    private void HasChosenGameStage()
    {
        // The host gets objs[5] with value 0, which OnStartGameBtnClick turns into a start
        // request, and its label is chosen by game type. Non-hosts get the same prepare controls
        // as in ChooseGameStage.
        _chooseGameStage.SetActive(false);
        _haveChooseGameStage.SetActive(true);
        GameObject[] objs = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(curGameData.game_icon, objs[0].GetComponent<UIImage>());
        objs[1].GetComponent<UIText>().SetText(curGameData.game_name);
        objs[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            objs[3].SetActive(false);
            objs[4].SetActive(false);
            objs[5].SetActive(true);

            objs[5].GetComponent<UIButton>().value = 0; //开始游戏
            if (curGameData.game_id == (int)LOVE_TREE_GAME_TYPE.RedPackGame)
            {
                objs[5].transform.Find("UIText").GetComponent<UIText>().SetText("发红包");
            }

            if (curGameData.game_id == (int)LOVE_TREE_GAME_TYPE.NumberGame)
            {
                objs[5].transform.Find("UIText").GetComponent<UIText>().SetText("开数字");
            }

            if (curGameData.game_id == (int)LOVE_TREE_GAME_TYPE.NumberBomb ||
                curGameData.game_id == (int)LOVE_TREE_GAME_TYPE.IdiomGame)
            {
                objs[5].transform.Find("UIText").GetComponent<UIText>().SetText("开始");
            }
        }
        else
        {
            objs[5].SetActive(false);
            int wheatPos = IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Selrevio.Const.Store.userData.uid);
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPos, out WheatResponse wsp) && curGameData != null)
            {
                if (curGameData.isPrepare == 0)
                {
                    objs[3].SetActive(true);
                    objs[4].SetActive(false);
                }
                else
                {
                    objs[3].SetActive(false);
                    objs[4].SetActive(true);
                }
            }
            else
            {
                objs[3].SetActive(false);
                objs[4].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 成语接龙开始
    /// </summary>
    private void IdiomGameBeginState()
    {
        // Shows the starting word and the seat number to start from; objs[2] is visible to the
        // host only.
        _haveChooseGameStage.SetActive(false);
        _idiomGameBeginStage.SetActive(true);
        GameObject[] objs = _idiomGameBeginStage.GetComponent<UIItem>().relatedGameObject;
        objs[0].GetComponent<UIText>().SetText(curGameData.game_value);
        objs[1].GetComponent<UIText>().SetText($"从{curGameData.start_wheat}号麦开始，依次接龙");
        objs[2].SetActive(IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost());
    }

    /// <summary>
    /// 数字炸弹开始
    /// </summary>
    private void DigitalBombGameBeginStage()
    {
        // Only the host sees the bomb panel with game_value at this sub-stage. Other players stay
        // on the chosen-game panel with both prepare controls hidden, and they see the value only
        // in DigitalBombGameResultAnnouncement.
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            _haveChooseGameStage.SetActive(false);
            _digitalBombBeginStage.SetActive(true);
            GameObject[] objs = _digitalBombBeginStage.GetComponent<UIItem>().relatedGameObject;
            objs[0].GetComponent<UIText>().SetText(curGameData.game_value);
            objs[1].GetComponent<UIText>().SetText(curGameData.game_name);
            objs[2].GetComponent<UIText>().SetText(curGameData.game_desc);
            objs[3].SetActive(true);
            objs[4].SetActive(false);
        }
        else
        {
            _haveChooseGameStage.SetActive(true);
            GameObject[] objs = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;
            objs[3].SetActive(false);
            objs[4].SetActive(false);
        }
    }

    /// <summary>
    /// Shared by CountDown, CountDown2 and CountDown3. It is set true on start, and CountDown and
    /// CountDown2 clear it when they reach zero. Stage methods check it so that repeated updates of
    /// the same stage start no second coroutine.
    /// </summary>
    private bool _isInCountDown = false;

    /// <summary>
    /// Starts the countdown only when none is running. The host's objs[2] is made non-interactable,
    /// and OnGetTruthGameRedPackage later fills it with the claimed result.
    /// </summary>
    private void SeizingRedPackageGameBeginStage()
    {
        _haveChooseGameStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(true);
        GameObject[] objs = _seizingRePackageBeginStage.GetComponent<UIItem>().relatedGameObject;
        if (!_isInCountDown)
        {
            objs[0].GetComponent<UITextMeshPro>().text = curGameData.countdown.ToString();
            UIManager.instance.StartCoroutine(CountDown(objs[0].GetComponent<UITextMeshPro>(), curGameData.countdown));
        }

        objs[1].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            objs[2].GetComponent<UIButton>().interactable = false;
        }
    }

    /// <summary>
    /// Shows the countdown view and starts CountDown3. On the first update of a round, it also
    /// flies a dice image from the game window to the seat of each player in number_list.
    /// </summary>
    private void CompareDigitalGameBeginStage()
    {
        _haveChooseGameStage.SetActive(false);
        _compareDigitalBeginStage.SetActive(true);
        //倒计时阶段
        GameObject[] objs = _compareDigitalBeginStage.GetComponent<UIItem>().relatedGameObject;
        objs[0].SetActive(false); //希望之光图片
        objs[3].SetActive(true); //倒计时
        objs[1].GetComponent<UIText>().SetText(curGameData.game_name);
        objs[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (!_isInCountDown)
        {
            Debugger.Log("compareDigitalBeginStage:"+_isInCountDown);
            UIManager.instance.StartCoroutine(CountDown3(objs));
        }

        if (_isShowCompareDigitalAnim)
        {
            return;
        }

        _isShowCompareDigitalAnim = true;
        for (int i = 0; i < curGameData.number_list.Count; i++)
        {
            int uid = curGameData.number_list[i].uid;
            // Players that GetWheatPos cannot place (a negative result) get no dice. Any seat it
            // returns must exist in wheatPosDic.
            int wheatPos = IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatPos(Convert.ToInt32(uid));
            if (wheatPos < 0)
            {
                continue;
            }
            GameObject temp = GameObject.Instantiate(objs[0], _gameWindow.transform, false);
            temp.SetActive(true);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.GetComponent<UIImage>().SetSprite("icon_touzi");
            _compareDigitalImageList[uid] = temp;
            GameObject svgaImg = GameObject.Instantiate(objs[5], objs[4].transform, false);
            svgaImg.SetActive(false);
            _compareDigitalSvgaList.Add(svgaImg);

            // Target position: the seat's world position offset 0.35 right and 0.2 down. For a
            // seat at (1.0, 2.0), the dice lands at (1.35, 1.8).
            Vector2 pos2 = new Vector2(wheatPosDic[wheatPos].position.x + 0.35f, wheatPosDic[wheatPos].position.y - 0.2f);
            Sequence seq = DOTween.Sequence();
            Ease _motionType = Ease.OutQuad;
            // Over 1 second, the dice fades to opaque, shrinks to 0.25 and moves to the seat.
            // After 0.5 seconds more, it is hidden and the animation clone appears in its place.
            // CountDown3 later shows the dice again with the player's number image.
            seq.Append(temp.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1).SetEase(_motionType))
                .Join(temp.transform.DOScale(0.25f, 1).SetEase(_motionType))
                .Join(temp.transform.DOMove(pos2, 1).SetEase(_motionType))
                .AppendInterval(0.5f).AppendCallback(() =>
                {
                    temp.SetActive(false);
                    svgaImg.transform.position = temp.transform.position;
                    svgaImg.SetActive(true);
                }).Play();
        }
    }

    /// <summary>
    /// For the host, swaps objs[3] for objs[4] on the bomb panel. Non-hosts, who were kept on the
    /// chosen-game panel, now get the bomb panel filled with game_value, name and description.
    /// </summary>
    private void DigitalBombGameResultAnnouncement()
    {
        _haveChooseGameStage.SetActive(false);
        _digitalBombBeginStage.SetActive(true);
        GameObject[] objs = _digitalBombBeginStage.GetComponent<UIItem>().relatedGameObject;
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            objs[3].SetActive(false);
            objs[4].SetActive(true);
        }
        else
        {
            objs[0].GetComponent<UIText>().SetText(curGameData.game_value);
            objs[1].GetComponent<UIText>().SetText(curGameData.game_name);
            objs[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        }
    }

    /// <summary>
    /// Returns to the chosen-game panel. For the host, objs[5] gets the restart label and value 1,
    /// which OnStartGameBtnClick sends as a game-end request instead of a start.
    /// </summary>
    private void SeizingRedPackageGameResultAnnouncement()
    {
        _seizingRePackageBeginStage.SetActive(false);
        _haveChooseGameStage.SetActive(true);
        GameObject[] objs = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(curGameData.game_icon, objs[0].GetComponent<UIImage>());
        objs[1].GetComponent<UIText>().SetText(curGameData.game_name);
        objs[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            objs[3].SetActive(false);
            objs[4].SetActive(false);
            objs[5].SetActive(true);
            objs[5].transform.Find("UIText").GetComponent<UIText>().SetText("重新开始");
            objs[5].GetComponent<UIButton>().value = 1; //重新开始
        }
        else
        {
            objs[5].SetActive(false);
            objs[3].SetActive(false);
            objs[4].SetActive(false);
        }
    }

    /// <summary>
    /// 展示被惩罚人
    /// </summary>
    private void ShowPunishmentPeopleStage()
    {
        // Ends the game round: destroys the animation clones, clears both round flags, hides the
        // punishment buttons and the game panels, then shows the loser.
        foreach (var image in _compareDigitalSvgaList)
        {
            GameObject.Destroy(image);
        }

        _compareDigitalSvgaList.Clear();
        _isShowCompareDigitalAnim = false;
        _isInCountDown = false;
        HideChoosePunishmentBtn();
        _idiomGameBeginStage.SetActive(false);
        _digitalBombBeginStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(false);
        _compareDigitalBeginStage.SetActive(false);
        _showPunishmentPeopleStage.SetActive(true);
        GameObject[] objs = _showPunishmentPeopleStage.GetComponent<UIItem>().relatedGameObject;
        GameObject[] objs1 = objs[0].GetComponent<UIItem>().relatedGameObject;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(curGameData.TruthFailUser.avatar, objs1[0].GetComponent<UIImage>());
        objs1[1].GetComponent<SvgaComponent>().PlaySvga(curGameData.TruthFailUser.heads);
        // Example text for seat 5: "5号麦 " followed by the nickname in white rich-text color and
        // then the desc.
        string wheatPos = curGameData.TruthFailUser.wheat_number + "号麦 <color=#FFFFFFFF>" + curGameData.TruthFailUser.nickname + "</color> " +
                          curGameData.TruthFailUser.desc;
        objs[1].GetComponent<UIText>().SetText(wheatPos);
        UITextMeshPro countDownText = objs[2].GetComponent<UITextMeshPro>();
        countDownText.text = curGameData.countdown.ToString();
        // Unlike the other stages, this countdown starts without checking _isInCountDown, since
        // the flag was cleared just above.
        UIManager.instance.StartCoroutine(CountDown(countDownText, curGameData.countdown));
    }

    /// <summary>
    /// 抢惩罚权
    /// </summary>
    private void SeizingThePowerOfPunishmentStage()
    {
        // Destroys the dice images left from the compare round and shows the losing player
        // together with up to three ranked bidders.
        foreach (var image in _compareDigitalImageList)
        {
            GameObject.Destroy(image.Value);
        }

        _compareDigitalImageList.Clear();
        _showPunishmentPeopleStage.SetActive(false);
        _seizingThePowerOfPunishmentStage.SetActive(true);


        GameObject[] objs = _seizingThePowerOfPunishmentStage.GetComponent<UIItem>().relatedGameObject;
        //被惩罚人
        GameObject[] objs1 = objs[0].GetComponent<UIItem>().relatedGameObject;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(curGameData.TruthFailUser.avatar, objs1[0].GetComponent<UIImage>());
        objs1[1].GetComponent<SvgaComponent>().PlaySvga(curGameData.TruthFailUser.heads);
        objs1[3].GetComponent<UIText>().SetText(curGameData.TruthFailUser.nickname);
        foreach (var VARIABLE in _seizingPowerPlayerItemList)
        {
            GameObject.Destroy(VARIABLE);
        }

        _seizingPowerPlayerItemList.Clear();

        // For each of the three slots, the template objs2[0] is hidden and an active clone is made
        // beside it. The name is blanked and the badge objs2[3] hidden, so unused slots look
        // empty.
        for (int i = 0; i < 3; i++)
        {
            GameObject[] objs2 = objs[i + 1].GetComponent<UIItem>().relatedGameObject;
            objs2[0].SetActive(false);
            GameObject itemTemplate = GameObject.Instantiate(objs2[0], objs2[0].transform.parent, false);
            itemTemplate.SetActive(true);
            _seizingPowerPlayerItemList.Add(itemTemplate);
            objs2[1].GetComponent<UIText>().SetText("");
            objs2[3].SetActive(false);
        }

        // rank_list is read by slot, so it must hold at most three entries to match the three
        // clones and objs[1..3].
        for (int i = 0; i < curGameData.rank_list.Count; i++)
        {
            GameObject[] objs3 = objs[i + 1].GetComponent<UIItem>().relatedGameObject;
            GameObject vsgaImg = _seizingPowerPlayerItemList[i];
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(curGameData.rank_list[i].avatar, vsgaImg.GetComponent<UIImage>());
            objs3[1].GetComponent<UIText>().SetText(curGameData.rank_list[i].nickname);
            // The badge shows only for a positive num. The layout is rebuilt at once so the badge
            // fits the new number text.
            objs3[3].SetActive(curGameData.rank_list[i].num > 0);
            objs3[4].GetComponent<UIText>().SetText(curGameData.rank_list[i].num.ToString());

            LayoutRebuilder.ForceRebuildLayoutImmediate(objs3[3].transform.rectTransform());
        }

        // objs[4] is offered to a seated non-host who is not the loser; everyone else gets
        // objs[5].
        if (!IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost() &&
            curGameData.TruthFailUser.uid != Selrevio.Const.Store.userData.uid &&
            IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            objs[4].SetActive(true);
            objs[5].SetActive(false);
        }
        else
        {
            objs[4].SetActive(false);
            objs[5].SetActive(true);
        }

        var uiTime = objs[6].GetComponent<UIText>();
        uiTime.SetText(curGameData.countdown.ToString());
        if (!_isInCountDown)
        {
            UIManager.instance.StartCoroutine(CountDown2(uiTime, curGameData.countdown));
        }
    }

    /// <summary>
    /// 惩罚阶段
    /// </summary>
    private void PunishmentStage()
    {
        // Redraws the two punishment seats, keys 0 and 1, from m_WheatList. The user seated at key
        // 0 also gets controls objs[3] and objs[4].
        _seizingThePowerOfPunishmentStage.SetActive(false);

        _punishmentStage.SetActive(true);
        //其他玩家都变为空座位，没有麦序
        var result = from item in m_WheatMap
                     where item.Key < 2
                     where item.Key >= 0
                     select item;
        foreach (var item in result)
        {
            item.Value.GetComponent<PlayerItem>().SetGameRoomItem(item.Key);
        }

        //您是第一主持人，可选惩罚政治
        if (
            IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(0, out WheatResponse wsp) &&
            wsp.uid == Selrevio.Const.Store.userData.uid
        )
        {
            _punishmentStage.GetComponent<UIItem>().relatedGameObject[3].SetActive(true);
            _punishmentStage.GetComponent<UIItem>().relatedGameObject[4].SetActive(true);
        }
        else
        {
            _punishmentStage.GetComponent<UIItem>().relatedGameObject[3].SetActive(false);
            _punishmentStage.GetComponent<UIItem>().relatedGameObject[4].SetActive(false);
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="uiTextMeshPro"></param>
    /// <param name="countdownTime"></param>
    /// <returns></returns>
    private IEnumerator CountDown(UITextMeshPro uiTextMeshPro, int countdownTime)
    {
        // Counts down once per second and writes the remaining value. For countdownTime = 5, the
        // text reads 4, 3, 2, 1, 0 over five seconds, and the flag is cleared at 0. If the start
        // value is 0 or less, the loop never runs, and the flag stays set until something resets
        // it.
        _isInCountDown = true;
        while (countdownTime > 0)
        {
            yield return new WaitForSeconds(1);
            countdownTime--;
            uiTextMeshPro.text = countdownTime.ToString();
            if (countdownTime == 0)
            {
                _isInCountDown = false;
            }
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="uiText"></param>
    /// <param name="countdownTime"></param>
    /// <returns></returns>
    private IEnumerator CountDown2(UIText uiText, int countdownTime)
    {
        // Same as CountDown, but writes to a UIText with an "s" suffix, for example "9s".
        _isInCountDown = true;
        while (countdownTime > 0)
        {
            yield return new WaitForSeconds(1);
            countdownTime--;
            uiText.SetText(countdownTime + "s");
            if (countdownTime == 0)
            {
                _isInCountDown = false;
            }
        }
    }

    /// <summary>
    /// 对比数字 倒计时
    /// </summary>
    /// <param name="gameObjects"></param>
    /// <returns></returns>
    private IEnumerator CountDown3(GameObject[] gameObjects)
    {
        // The counts are read once from curGameData when the coroutine starts. The counter drops
        // before each check, and the reveal comes once it reaches wait_countdown. With countdown
        // 10 and wait 3, the values 9 to 4 each wait a second, so the reveal comes after six
        // seconds. This coroutine never writes a visible number, and it ends through yield break
        // without clearing _isInCountDown.
        _isInCountDown = true;
        int countdownTime = curGameData.countdown;
        int waitTime = curGameData.wait_countdown;
        while (countdownTime > 0)
        {
            countdownTime--;
            if (countdownTime <= waitTime)
            {
                // The reveal: hides the countdown and the animation clones, shows the game icon,
                // and loads each seated player's number image (pic) into that player's dice.
                // Entries without a dice are skipped.
                gameObjects[3].SetActive(false); //倒计时结束
                gameObjects[0].SetActive(true); //希望之光图片
                GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(curGameData.game_icon, gameObjects[0].GetComponent<UIImage>());
                foreach (var image in _compareDigitalSvgaList)
                {
                    image.SetActive(false);
                }

                foreach (var image in curGameData.number_list)
                {
                    if (!_compareDigitalImageList.ContainsKey(image.uid))
                    {
                        continue;
                    }
                    _compareDigitalImageList[image.uid].SetActive(true);
                    GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(image.pic, _compareDigitalImageList[image.uid].GetComponent<UIImage>());
                }

                yield break;
            }

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// 准备游戏
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnPrepareBtnClick(int a, object b)
    {
        // Sends the prepare request; the panels change only when a later stage update arrives.
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthPrepare();
    }

    /// <summary>
    /// 取消一下
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnCancelPrepareBtnClick(int a, object b)
    {
        // Sends the cancel-prepare request for the local player.
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthCancelPrepare();
    }

    /// <summary>
    /// 选择游戏
    /// </summary>
    /// <param name="b"></param>
    public void OnSelectGameBtnClick(int a, object b)
    {
        // Ignores clicks without a value and clicks from non-hosts. b is the game_id stored on the
        // button in ChooseGameStage.
        if (b == null)
        {
            return;
        }

        if (!IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            return;
        }

        //选择游戏
        int gameId = Convert.ToInt32(b);
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthSelectGame(gameId);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnStartGameBtnClick(int a, object b)
    {
        // Button value 1 comes from the restart button after the red-packet result and ends the
        // game; any other value, 0 from HasChosenGameStage, starts it.
        if (b == null)
        {
            return;
        }

        if (Convert.ToInt32(b) == 1)
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.TruthGameEnd();
            return;
        }

        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthStartGame();
    }

    /// <summary>
    /// 结束游戏
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnGameEndBtnClick(int a, object b)
    {
        // Sends the game-end request; this is the close button, which only the host sees.
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthGameEnd();
    }

    /// <summary>
    /// 发红包
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnGiveRedPacketBtnClick(int a, object b)
    {
        // Sends the give-red-packet request without any button value.
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthGiveRedPacket();
    }

    /// <summary>
    /// 倒计时开始
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnCountDownBtnClick(int a, object b)
    {
        // Sends the countdown request without any button value.
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthCountdown();
    }

    /// <summary>
    /// 设置抢惩罚人
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnSetFailUserBtnClick(int a, object b)
    {
        // b is a seat key. The seat must be present in m_WheatList, since it is read by indexer
        // and not with TryGetValue.
        if (b == null)
        {
            return;
        }

        int wheat_pos = Convert.ToInt32(b);
        int uid = IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[wheat_pos].uid;
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthSetFailUser(uid);
    }

    /// <summary>
    /// 设置是否可以抢惩罚权  1.isHost：设置接受惩罚的人，设置是否不接受惩罚   2. !isHost:选择接受惩罚,拒绝惩罚
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b">int3.</param>
    public void OnSetPunishStatusBtnClick(int a, object b)
    {
        // Convert.ToInt32 turns a null b into 0, so a button without a value sends status 0.
        int selectType = Convert.ToInt32(b);
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthSetPunishStatus(selectType);
    }

    /// <summary>
    /// 展示数字
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnShowNumberBtnClick(int a, object b)
    {
        // Sends the show-number request without any button value.
        IxsaRa.Singleton<TW_RoomMod>.Inst.TruthShowNumber();
    }

    /// <summary>
    /// 选择惩罚  放出所有麦位的惩罚选择
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnChoosePunishmentBtnClick(int a, object b)
    {
        // Shows the punishment button on every occupied seat except the host seat 2. Each key of
        // m_WheatList must also be a key of m_WheatMap.
        foreach (var item in IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Key == 2)
            {
                continue;
            }

            m_WheatMap[item.Key].GetComponent<PlayerItem>().ShowPunishmentBtn(item.Key);
        }
    }

    /// <summary>
    /// 隐藏选择惩罚
    /// </summary>
    private void HideChoosePunishmentBtn()
    {
        // Mirrors OnChoosePunishmentBtnClick and hides the same buttons; ShowPunishmentPeopleStage
        // calls it when the loser is announced.
        foreach (var item in IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Key == 2)
            {
                continue;
            }

            m_WheatMap[item.Key].GetComponent<PlayerItem>().HidePunishmentBtn();
        }
    }

    /// <summary>
    /// 加入游戏
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b">FirstPunish</param>
    public void OnSeizePunishmentBtnClick(int a, object b)
    {
        // b is ignored; the request goes out without arguments.
        IxsaRa.Singleton<TW_RoomMod>.Inst.GiveGiftToPunishment();
    }

    /// <summary>
    /// 服务器给自己推送进房，重新进房拉取相关数据
    /// </summary>
    /// <param name="b"></param>
    private void OnRoomLogin(object b = null)
    {
        // Only resends the game initialization message; it draws nothing itself.
        Debugger.Log("OnRoomLogin");
        IxsaRa.Singleton<TW_RoomMod>.Inst.SendInitGameTruthMsg();
    }

    /// <summary>
    /// 抢到惩罚权
    /// </summary>
    /// <param name="b"></param>
    private void OnGetPunishmentPower(object b = null)
    {
        // b must be a NetResponse whose data string deserializes into TotalRoomGiftData, which
        // opens the punishment window.
        Debugger.Log("OnRoomLogin");
        Selrevio.Proto.TotalRoomGiftData data = JsonConvert.DeserializeObject<Selrevio.Proto.TotalRoomGiftData>((b as NetResponse).data.ToString());
        DlgGetPunishmentWindow._ins.Open(null, null, data);
    }

    /// <summary>
    /// 获得真心话游戏红包
    /// </summary>
    /// <param name="b"></param>
    private void OnGetTruthGameRedPackage(object b = null)
    {
        // Arguments of any other type are ignored. On success, the countdown objs[0] is hidden,
        // the claimed diamond count is written after the "领取了" prefix, and the packet button turns
        // into a non-clickable image.
        Selrevio.Proto.GetTruthGameRedPackageResponse data = b as Selrevio.Proto.GetTruthGameRedPackageResponse;
        if (data == null)
        {
            return;
        }

        _haveChooseGameStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(true);
        GameObject[] objs = _seizingRePackageBeginStage.GetComponent<UIItem>().relatedGameObject;
        objs[0].SetActive(false);
        objs[1].GetComponent<UIText>().SetText("领取了" + data.diamond);
        objs[2].GetComponent<UIButton>().interactable = false;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.game_icon, objs[2].GetComponent<UIImage>());
    }


    /// <summary>
    /// Marks the complaint flow before showing a box with report and exit options;
    /// DoBottomBoxSelected decides whether the flag stays set.
    /// </summary>
    protected override void OnGoComplaintPage(int a, object b)
    {
        GoToComplaint = true;
        string title = "取消";
        Action<int> selectedCB = DoBottomBoxSelected;
        List<string> btnTxt = new List<string>() { "举报房间", "退出房间" };
        List<bool> isClose = new List<bool>() { false, false, false };

        UIHallUtils.ShowBottomMessageBox(title, selectedCB, btnTxt, isClose);
    }

    /// <summary>
    /// The flag is cleared first and set again only for index 0 (report). Index 1 exits the room,
    /// and any other index leaves it false.
    /// </summary>
    private void DoBottomBoxSelected(int index)
    {
        GoToComplaint = false;
        switch (index)
        {
            case 0:
                GoToComplaint = true;
                OnComplaintBtnClick();
                break;
            case 1:
                OnExitRoomBtnClick();
                break;
        }
    }

    /// <summary>
    /// Sets the login cookie on the API domain, then creates, sizes, loads and shows the game web
    /// view inside the cookie callback. With no stored cookie value, nothing after the first two
    /// lines happens.
    /// </summary>
    private async void InitWebView()
    {
        UniWebView.SetJavaScriptEnabled(true);
        // The parameter is appended with "&", so h5_url has to already carry a query string.
        var url = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.GameCustom.h5_url+ "&platform=unity";
        string cookieUrl = Selrevio.Const.LE_API_Hall.papiDomain;

        if (!string.IsNullOrEmpty(Selrevio.Const.Store.CookieValue))
        {
            UniWebView.SetCookie(cookieUrl, Selrevio.Const.Store.CookieValue, () =>
            {
                Debugger.Log("InitWebView set cookie");
                UniWebView.GetCookie(cookieUrl, "Selrevio_Passport", (cookieValue) =>
                {
                    Debugger.Log("InitWebView get cookie:" + !string.IsNullOrEmpty(cookieValue));
                });
                Debugger.Log("======InitWebView url:" + url);
                _loveTreeUniWebView = _loveTreeWebviewGo.AddComponent<UniWebView>();
                // A 750 by 845 frame placed relative to the reference rect, with a clear
                // background; clicks on transparent areas pass through to the Unity UI below.
                _loveTreeUniWebView.Frame = new Rect(0, 0, 750, 845);
                _loveTreeUniWebView.ReferenceRectTransform = _loveTreeWebviewReference.transform.rectTransform();
                _loveTreeUniWebView.Load(url);
                _loveTreeUniWebView.BackgroundColor = Color.clear;
                _loveTreeUniWebView.OnPageFinished += delegate (UniWebView view, int code, string a)
                {
                };
                _isInitWebView = true;
                _loveTreeUniWebView.SetTransparencyClickingThroughEnabled(true);
                _loveTreeUniWebView.Show();
                // Close requests from the page are refused, so the web view stays until OnDestroy
                // removes it.
                _loveTreeUniWebView.OnShouldClose += delegate (UniWebView view)
                {
                    return false;
                };
                _loveTreeUniWebView.OnMessageReceived += delegate (UniWebView view, UniWebViewMessage message)
                {
                    Debugger.Log("======InitWebView raw message:" + message.RawMessage);
                    // Both page messages open the pop-up with their h5_url argument; messages
                    // without it, and any other path, do nothing.
                    switch (message.Path)
                    {
                        case "love-tree-game-over":
                            if (message.Args.TryGetValue("h5_url", out string args1))
                            {
                                OpenH5GamePopWindow(args1);
                            }
                            break;
                        case "love-tree-game-tip":
                            if (message.Args.TryGetValue("h5_url", out string args2))
                            {
                                OpenH5GamePopWindow(args2);
                            }
                            break;
                    }
                };
            });
        }
    }

    /// <summary>
    /// Adds a new web-view component on each call. The URL is decoded first, the background is
    /// half-transparent black, and the view is destroyed when a close is requested or the page
    /// sends "love-tree-game-popwindow-close".
    /// </summary>
    private void OpenH5GamePopWindow(string h5Url)
    {
        var gameOverBtnTrigWebview = _popWindowWebviewGo.AddComponent<UniWebView>();
        gameOverBtnTrigWebview.Frame = new Rect(0, -30, 750, 1966);
        gameOverBtnTrigWebview.ReferenceRectTransform = _popWindowWebviewReference.transform.rectTransform();
        var url = System.Net.WebUtility.UrlDecode(h5Url);
        Debugger.Log("======OpenH5GamePopWindow url:" + url);
        gameOverBtnTrigWebview.Load(url);
        gameOverBtnTrigWebview.BackgroundColor = new Color(0f, 0f, 0f, 0.5f);
        gameOverBtnTrigWebview.OnShouldClose += delegate(UniWebView view)
                                                {
                                                    GameObject.Destroy(gameOverBtnTrigWebview);
                                                    return true;
                                                };
        gameOverBtnTrigWebview.OnMessageReceived += delegate (UniWebView view, UniWebViewMessage message)
        {
            Debugger.Log("======OpenH5GamePopWindow:" + message.RawMessage);
            if (message.Path == "love-tree-game-popwindow-close")
            {
                GameObject.Destroy(gameOverBtnTrigWebview);
            }
        };
        gameOverBtnTrigWebview.Show();
    }

    /// <summary>
    /// Event handler; hides the game web view if it exists, and is also called directly around the
    /// host-seat prompt.
    /// </summary>
    private void OnHideLoveTreeWebView(object b)
    {
        if (_loveTreeUniWebView != null)
        {
            _loveTreeUniWebView.Hide();
        }
    }

    /// <summary>
    /// Counterpart of OnHideLoveTreeWebView; does nothing until InitWebView has created the view.
    /// </summary>
    private void OnShowLoveTreeWebView(object b)
    {
        if (_loveTreeUniWebView != null)
        {
            _loveTreeUniWebView.Show();
        }
    }

    /// <summary>
    /// Hides the game web view before the base confession flow runs; the view is not shown again
    /// here.
    /// </summary>
    protected override void OnConfessionClick(int arg1, object arg2)
    {
        if (_loveTreeUniWebView != null)
        {
            _loveTreeUniWebView.Hide();
        }

        base.OnConfessionClick(arg1, arg2);
    }
}
