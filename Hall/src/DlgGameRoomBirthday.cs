/*
 * Runs the birthday-party room screen: it binds prefab children by index to mic seats and
 * game-stage panels, registers button handlers, and reacts to room events. Game state arrives as a
 * Msg33_82 through the "UI_OnRoomGameStageUpdate" event. OnStageUpdate caches it in curGameData,
 * carries over the local prepare flag, and routes on stage, sub_stage and game_id to the panel
 * methods, which show or hide stage objects. Seat refreshes send the cached message through that
 * event again, so the panels re-check host and seated status. The countdown coroutines share
 * _isInCountDown, so a repeated update does not start a second countdown. OnShow adds listeners
 * and timers, and OnHide removes them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Selrevio;
using Selrevio.Const;
using GameCode.Scripts.Manager;
using System;
using System.Linq;
using Selrevio.Proto;
using Selrevio.Rtc;
using DG.Tweening;
using TMPro;
using Newtonsoft.Json;
using IxsaRa;
using Random = UnityEngine.Random;

/// <summary>
/// 生日派对ui
/// </summary>
public class DlgGameRoomBirthday : DlgSimpleRoom
{
    /// <summary>
    /// Instance created when the class loads; other dialogs reach this screen through it, for
    /// example to open or close it.
    /// </summary>
    public static DlgGameRoomBirthday _ins = new DlgGameRoomBirthday();

    /// <summary>
    /// Stays true until the first OnShow after OnInit. That first show passes a non-null flag to
    /// SetPlayerInfo, and later shows pass null.
    /// </summary>
    private bool _isfirst = true;

    private bool _isFirstShowTeamList = false;

    private Vector2 _MidTrfOffSetMax;

    public RoomCurrentHidePage RoomHidePage;
    //主持邀请的cd时间
    private int _inviteCdTime = 0;
    /// <summary>
    /// Repeating 0.25 s frame timer that drives UpdateTime. OnShow creates it only when null, and
    /// OnHide removes it and sets it back to null.
    /// </summary>
    private GmTimer m_Timer;
    private GameObject _topRightZone;
    /// <summary>
    /// Repeating 1 s timer that polls the private chat message list. OnShow creates a fresh one on
    /// every show, and OnHide removes it.
    /// </summary>
    private GmTimer _gmTimer;
    /// <summary>
    /// Punishment panel. Its first two child objects double as seats 0 and 1 in m_WheatMap and
    /// wheatPosDic.
    /// </summary>
    private GameObject _punishmentStage;

    /// <summary>
    /// Stage panels. At most one game panel is meant to be visible at a time; each stage method
    /// hides the previous panel and activates its own. _gameWindow is only the parent for the
    /// flying dice images.
    /// </summary>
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
    /// Set true by a CountDown coroutine and false when it reaches zero or when
    /// ClearAllGameStageDataAndState or ShowPunishmentPeopleStage runs. Stage methods check it so a
    /// repeated update for the same stage does not start a second countdown.
    /// </summary>
    private bool _isInCountDown;
    /// <summary>
    /// Makes the dice fly-in animation run once per compare-number round. ShowPunishmentPeopleStage
    /// resets it.
    /// </summary>
    private bool _isShowCompareDigitalAnim;
    /// <summary>
    /// Last stage message received. Its isPrepare field is kept locally across updates, because
    /// OnStageUpdate overwrites the incoming value with the previous one.
    /// </summary>
    private Msg33_82 curGameData;
    /// <summary>
    /// Progress indicators: three stage labels and two arrows, each with an on and an off copy. For
    /// stage n, the first n entries of each list are lit.
    /// </summary>
    private List<GameObject> gameStageLabelOn;
    private List<GameObject> gameStageLabelOff;
    private List<GameObject> gameStageArrowOn;
    private List<GameObject> gameStageArrowOff;
    private UIText descT;
    private GameObject gameCloseBtn;

    /// <summary>
    /// Result animation objects cloned per numbered player in CompareDigitalGameBeginStage. They
    /// are destroyed when the punished-player stage opens.
    /// </summary>
    private List<GameObject> _compareDigitalSvgaList = new List<GameObject>();
    /// <summary>
    /// Dice images keyed by uid. CountDown3 swaps their picture for the drawn number, and
    /// SeizingThePowerOfPunishmentStage destroys them.
    /// </summary>
    private Dictionary<int, GameObject> _compareDigitalImageList = new Dictionary<int, GameObject>();

    /// <summary>
    /// Avatar clones for the three rank slots of the seize-punishment panel. They are destroyed and
    /// rebuilt on every update of that stage.
    /// </summary>
    private List<GameObject> _seizingPowerPlayerItemList = new List<GameObject>();


    /// <summary>
    /// Loads the prefab, pushes this dialog's name on the UI name stack, and makes it the top UI
    /// name.
    /// </summary>
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgGameRoomBirthday", closeF, trs, "");
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    /// <summary>
    /// Empties the local seat maps and the room module's seat and team collections before the base
    /// clear, so re-entering a room starts with no stale seats.
    /// </summary>
    public override void Clear()
    {
        _inviteCdTime = 0;
        BackToGameType = 0;
        m_WheatMap.Clear();
        wheatPosDic.Clear();
        Singleton<TW_RoomMod>.Inst.m_WheatList.Clear();
        Singleton<TW_RoomMod>.Inst.m_TeamUserList.Clear();
        Singleton<TW_RoomMod>.Inst.m_TeamUserDic.Clear();
        m_ChatEnterMsgResponseDataList.Clear();
        base.Clear();
    }

    /// <summary>
    /// Seat keys follow a fixed layout. Key 2 is the host seat from relatedGameObject[0]; the
    /// children of relatedGameObject[1] get keys 3, 4, 5 and so on; the punishment panel's first
    /// two children get keys 0 and 1. The numeric indices into relatedGameObject must match the
    /// prefab's order.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        _isfirst = true;
        m_WheatMap.Clear();
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        this.m_WheatMap[2] = relatedGameObject[0];
        this.wheatPosDic[2] = relatedGameObject[0].transform;//主麦位
        this.m_WheatMap[2].AddComponent<PlayerItem>().InitGameRoom();

        GameObject[] array = relatedGameObject[1].GetComponent<UIItem>().relatedGameObject;
        for (int i = 0; i < array.Length; i++)
        {
            array[i].AddComponent<PlayerItem>().InitGameRoom();
            // i + 2 + 1 puts the first ordinary seat at key 3. With eight children, for example,
            // the keys run from 3 to 10, right after the host seat.
            int num = i + 2 + 1;
            this.m_WheatMap.Add(num, array[i]);
            this.wheatPosDic[num] = array[i].transform;
        }
        _punishmentStage = relatedGameObject[36];
        GameObject[] array2 = _punishmentStage.GetComponent<UIItem>().relatedGameObject;
        // Exactly two punishment seats, keys 0 and 1. PunishmentStage picks them out with Key < 2,
        // and SetPlayerInfo skips them with Key >= 2.
        for (int i = 0; i < 2; i++)
        {
            array2[i].AddComponent<PlayerItem>().InitGameRoom();
            this.m_WheatMap.Add(i, array2[i]);
            this.wheatPosDic[i] = array2[i].transform;
        }


        micTimeLabel = relatedGameObject[2].GetComponent<UIText>();
        openMicBtn = relatedGameObject[3];
        manageMicBtn = relatedGameObject[4];
        micStateLabel = relatedGameObject[5].GetComponent<UIText>();
        micManageLabel = relatedGameObject[6].GetComponent<UIText>();
        msgInputField = relatedGameObject[7].GetComponent<UIInputField>();

        teamBtn0 = relatedGameObject[8].transform.Find("T_Btn_0").gameObject;
        teamBtn1 = relatedGameObject[8].transform.Find("T_Btn_1").gameObject;
        teamBtn2 = relatedGameObject[8].transform.Find("T_Btn_2").gameObject;
        roomNameT = relatedGameObject[10].GetComponent<UIMarqueeText>();
        roomIdT = relatedGameObject[11].GetComponent<UIText>();
        rankItem = relatedGameObject[12];
        BottomTip = relatedGameObject[19];
        this.m_Cmp["Root"] = relatedGameObject[16].transform;
        bgImage = relatedGameObject[17].GetComponent<UIImage>();
        chatArea = relatedGameObject[9].GetComponent<DyncScrollView>();
        svgaContainer = relatedGameObject[22].transform;
        svgaPrefab = relatedGameObject[23];
        _topRightZone = relatedGameObject[24];
        teamLabel0 = relatedGameObject[25].GetComponent<UIText>();
        teamCaptainTaskBtn = relatedGameObject[26];
        teamCaptainTaskBtn.SetActive(false);

        _privateChatBtn = relatedGameObject[27];

        _chooseSongBtn = relatedGameObject[28];
        _bgmBtn= relatedGameObject[34];
        _bgmBtn.SetActive(false);
        // The song-order button appears only when the room's OrderSong value is 1.
        _chooseSongBtn.SetActive(TW_RoomMod.Inst.RoomInfo.OrderSong == 1);

        teamBtn1.gameObject.SetActive(false);

        UIItem uIItem = relatedGameObject[35].GetComponent<UIItem>();
        // These lists are indexed by stage in OnStageUpdate. There are three labels for stages 1
        // to 3 and two arrows between them.
        gameStageLabelOn = new List<GameObject>() { uIItem.relatedGameObject[0], uIItem.relatedGameObject[1], uIItem.relatedGameObject[2] };
        gameStageLabelOff = new List<GameObject>() { uIItem.relatedGameObject[3], uIItem.relatedGameObject[4], uIItem.relatedGameObject[5] };
        gameStageArrowOn = new List<GameObject>() { uIItem.relatedGameObject[6], uIItem.relatedGameObject[7] };
        gameStageArrowOff = new List<GameObject>() { uIItem.relatedGameObject[8], uIItem.relatedGameObject[9] };
        descT = uIItem.relatedGameObject[10].GetComponent<UIText>();
        gameCloseBtn = uIItem.relatedGameObject[11];

        _chooseGameStage = relatedGameObject[37];
        _haveChooseGameStage = relatedGameObject[38];
        _idiomGameBeginStage = relatedGameObject[39];
        _showPunishmentPeopleStage = relatedGameObject[40];
        _seizingThePowerOfPunishmentStage = relatedGameObject[41];
        _digitalBombBeginStage = relatedGameObject[42];
        _seizingRePackageBeginStage = relatedGameObject[43];
        _compareDigitalBeginStage = relatedGameObject[44];
        _gameWindow = relatedGameObject[45];

        _confessionBtn = relatedGameObject[46];

        // DoOnInit runs only after every reference above is bound.
        DoOnInit();

        //生日派对游戏相关功能
        SetEvent(10, 10001, OnPrepareBtnClick);
        SetEvent(10, 10002, OnCancelPrepareBtnClick);
        SetEvent(10, 10011, OnSelectGameBtnClick);
        SetEvent(10, 10012, OnStartGameBtnClick);
        SetEvent(10, 10013, OnGameEndBtnClick);
        SetEvent(10, 10021, OnGiveRedPacketBtnClick);
        SetEvent(10, 10022, OnCountDownBtnClick);
        SetEvent(10, 10023, OnSetPunishStatusBtnClick);
        SetEvent(10, 10025, OnShowNumberBtnClick);
        SetEvent(10, 10028, OnChoosePunishmentBtnClick);
        SetEvent(10, 10029, OnSetFailUserBtnClick);
        SetEvent(10, 10030, OnSeizePunishmentBtnClick);
    }

    /// <summary>
    /// Removes the 0.25 s timer and sets it to null before the base hide, so the next OnShow
    /// creates a new one.
    /// </summary>
    public override void OnHide(int Code)
    {
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = null;

        base.OnHide(Code);

        DoOnHide();

        // Unregisters the event and network listeners added in OnShow and closes the overlay
        // dialogs, so nothing updates this screen while it is hidden.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomGameStageUpdate", OnStageUpdate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomLogin", OnRoomLogin);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnGetPunishmentPower", OnGetPunishmentPower);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnGetTruthGameRedPackage", OnGetTruthGameRedPackage);
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        DlgFloatActivity._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();
        DlgShowGiftBarrage._ins.Close();
        DlgShowGiftDress.Ins.Close();
        DlgShowGiveDressAvatar._ins.Close();
        DlgTeamList._ins.Close();
        _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        // The polling timer is removed but the field is not cleared. The next OnShow simply
        // replaces it.
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
    }

    /// <summary>
    /// Order matters: listeners are registered before SetPlayerInfo, because SetPlayerInfo
    /// re-dispatches the stage event to OnStageUpdate.
    /// </summary>
    public override void OnShow()
    {
        // Clears pending texture loads before the base show starts new ones.
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();

        DoOnShow();

        teamCaptainTaskBtn.SetActive(TW_RoomMod.Inst.IsHallCaptain);

        // The background is loaded asynchronously, and its color is set to white only in the load
        // callback.
        HttpLoad.inst.LoadGif(TW_RoomMod.Inst.RoomInfo.ImgCoverApp, bgImage, delegate
        {
            bgImage.color = Color.white;
        });

        TW_RoomMod.Inst.GetWKRoomInfo();

        m_ApplayTime = 0;
        micTimeLabel.SetText("上麦");
        UIHallUtils.HideMask();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomGameStageUpdate", OnStageUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PullUpNativeKeyBoard", PullUpNativeKeyBoard);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomLogin", OnRoomLogin);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnGetPunishmentPower", OnGetPunishmentPower);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnGetTruthGameRedPackage", OnGetTruthGameRedPackage);
        // The null check stops a second 0.25 s timer from being created if OnShow runs again
        // without OnHide.
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.FrameTimer, loop: true, 0.25f, UpdateTime);
        }

        Singleton<TW_RoomMod>.Inst.GetReconnectState();
        // The first team tab reads "歌房" in song rooms and "队列" otherwise. When not in IsArraign
        // mode and Gameid is 15 or 23, it reads "房间" instead.
        if (teamBtn0.activeSelf && teamLabel0 != null)
        {
            teamLabel0.SetText(Singleton<TW_RoomMod>.Inst.IsSongRoom() ? "歌房" : "队列");
            if (!AppConst.IsArraign)
            {
                if (Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == 15 || Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == 23)
                {
                    teamLabel0.SetText("房间");
                }
            }
        }
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        TW_RoomMod.Inst.GetOrderList();
        this.ShowRoomInfo();
        // The first show passes a boxed 1, so SetGameRoomItem receives true. Later shows pass
        // null, so it receives false.
        this.SetPlayerInfo(_isfirst ? (object)1 : null);
        _isfirst = false;

        this.SetRankInfo();
        //角色管理相关
        this.SetMangerBtnState();
        // Opens the floating activity overlay under the Root transform with a fixed image address
        // and an empty second parameter.
        DlgFloatActivity._ins.Open(null, Tp<Transform>.Get(this.m_Cmp["Root"]), new object[]
        {
            "https://cdn.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png", ""
        });

        GoToComplaint = false;
        // A new 1 s polling timer is created on each show. OnHide removes it.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.FrameTimer, true, 1.0f, () => TW_RoomMod.Inst.GetPrivateChatMessageList());
        if (TW_RoomMod.Inst.IsHallCaptain)
        {
            // For a hall captain, the task window opens automatically when the cooldown check
            // reports true.
            TW_RoomMod.Inst.CheckCaptainTasKWindowsCD((b) =>
            {
                if (b)
                    OnTaskClick(0, null);
            });
        }
        RefreshMuteIcon();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    /// <summary>
    /// Works in two passes. First it collects the uids of current speakers that hold no seat, then
    /// it mutes those not on the local user's team. Example: speakers A (seated), B (unseated, same
    /// team) and C (unseated, other team) leave only C muted. This handler never unmutes anyone.
    /// </summary>
    private void OnRecvAgoraVolume(NetResponse resp)
    {
        //主持人说当前麦位有多少人（本地麦位没有的）就关闭多少人的声音
        var myspeaker = AgoraManager.inst.m_SpeakersDic;
        List<int> tempUids = new List<int>();
        foreach (var kv in myspeaker)
        {
            if (!Singleton<TW_RoomMod>.Inst.IsUidHadWheatPos(kv.Key))
            {
                tempUids.Add(kv.Key);
            }
        }
        for (int i = 0; i < tempUids.Count; i++)
        {
            if (!Singleton<TW_RoomMod>.Inst.JudgeSameTeam(tempUids[i]))
            {
                AgoraManager.inst.MuteRemoteAudioByUid(tempUids[i], true);
            }
        }
    }

    /// <summary>
    /// Refreshes the host seat and the ordinary seats (key 2 and above), leaving seats 0 and 1 to
    /// PunishmentStage. It then updates the mic label and the manage buttons, and re-runs
    /// game-panel routing.
    /// </summary>
    private void SetPlayerInfo(object b = null)
    {
        // The BGM button is visible only when the local uid equals one of these three fixed
        // values.
        bool _isBgmBtn = Selrevio.Const.Store.userData.uid == 20684160 || Selrevio.Const.Store.userData.uid == 20931452 || Selrevio.Const.Store.userData.uid == 24954634;
        _bgmBtn.SetActive(_isBgmBtn);
        foreach (var kv in m_WheatMap)
        {
            if (kv.Key >= 2)
            {
                kv.Value.GetComponent<PlayerItem>().SetGameRoomItem(kv.Key, b != null);
            }
        }

        // Once seated, any pending seat-application timer is cancelled and the label switches to
        // "下麦". When not seated, "上麦" is restored only if no application countdown is running
        // (m_ApplayTime <= 0); otherwise the label is left as it is.
        if (Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            if (m_ApplayTime > 0)
            {
                m_ApplayTime = 0;
                TimerManager.Instance.RemoveTimer(m_ApplayTimer);
            }
            micTimeLabel.SetText("下麦");
        }
        else if (m_ApplayTime <= 0)
            micTimeLabel.SetText("上麦");
        SetMangerBtnState();

        //生日派对游戏相关功能(确定房主一定有主持麦)
        RefreshGameAreaState();
    }

    /// <summary>
    /// Sends the cached stage message back through "UI_OnRoomGameStageUpdate" so OnStageUpdate
    /// re-evaluates host and seat status. It does nothing until a first stage message has arrived,
    /// and it can dispatch up to three times in one call.
    /// </summary>
    private void RefreshGameAreaState()
    {
        Debugger.Log("SetPlayerInfo:" + Singleton<TW_RoomMod>.Inst.IsHost());

        if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(2, out WheatResponse wheatInfo))
        {
            if (curGameData != null && Singleton<TW_RoomMod>.Inst.IsHost())
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", curGameData);
            }
        }

        int wheatPosition = Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Store.userData.uid);
        // When the local user holds a seat, the seat's is_prepare is copied into curGameData
        // before dispatch. OnStageUpdate reads isPrepare from this same object before replacing
        // it, so the value survives. Example: is_prepare 1 makes ChooseGameStage show the
        // cancel-prepare button.
        if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPosition, out WheatResponse wheatResponse))
        {
            if (curGameData != null)
            {
                curGameData.isPrepare = wheatResponse.is_prepare;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", curGameData);
            }
        }
        if (curGameData != null)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", curGameData);
        }
    }

    private void SetApplyWheatListInfo(object b = null)
    {
        SetApplyListInfo();
    }

    /// <summary>
    /// Shows "排麦" when the apply list is empty and the count otherwise, for example "3".
    /// </summary>
    private void SetApplyListInfo()
    {
        int count = Singleton<TW_RoomMod>.Inst.m_ApplyList.Count;
        micManageLabel.SetText(count == 0 ? "排麦" : count.ToString());
    }

    /// <summary>
    /// Only the host sees the mic-manage button. The non-short-circuit &amp; still yields true only
    /// when the icon URL is non-empty and the user is the host, and only then is the icon loaded
    /// and shown.
    /// </summary>
    private void SetMangerBtnState()
    {
        bool flag = Singleton<TW_PlayerMod>.Inst.JudgeSelfHoster();
        manageMicBtn.SafeActive(flag);

        SetOpenMicState();
        #region 全民k歌闯关层数
        if (!string.IsNullOrEmpty(Singleton<TW_RoomMod>.Inst.RoomInfo.AllWheatIcon) & flag)
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(true);
            HttpLoad.inst.LoadGif(Singleton<TW_RoomMod>.Inst.RoomInfo.AllWheatIcon, _topRightZone.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>(), null);
        }
        else
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        }
        #endregion
    }

    /// <summary>
    /// The mic toggle shows for seated or team members. Anyone who is neither is forced to closed
    /// mic with the local audio stream muted, so leaving a seat also stops sending audio.
    /// </summary>
    private void SetOpenMicState()
    {
        bool flag = Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();
        bool flag2 = Singleton<TW_PlayerMod>.Inst.JudgeSelfIsInTeam();
        openMicBtn.SafeActive(flag || flag2);
        micStateLabel.SetText(IsOpenMic ? "闭麦" : "开麦");
        if (!flag && !flag2)
        {
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream(true);
        }
    }

    /// <summary>
    /// b is the clicked seat key. Another user's occupied seat opens their profile. If the local
    /// user is not seated, they are offered the host seat (seat 2, when the host-limit check
    /// passes) or a normal seat application. If they are seated, any click offers a single "下麦"
    /// option, and choosing index 0 leaves the seat.
    /// </summary>
    protected override void OnPlayerClick(int a, object b)
    {
        int num = Convert.ToInt32(b);
        if (Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(num) && Singleton<TW_RoomMod>.Inst.m_WheatList[num].uid != Store.userData.uid)
        {
            DlgPlayerInfo._ins.Open(null, null, Singleton<TW_RoomMod>.Inst.m_WheatList[num].uid);
        }
        else if (!Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            if (Singleton<TW_PlayerMod>.Inst.JudgeHasHosterLimit() && num == 2)
            {
                UIHallUtils.ShowDynamicMessageBox("提示", "暂无主持\n您是否要上主持麦位", delegate
                {
                    Singleton<TW_RoomMod>.Inst.AgreeWheat(Store.userData.uid, 2);
                }, "确定", null, "取消");
            }
            else
            {
                ApplyWheat();
            }
        }
        else
        {
            string title = "";
            Action<int> onCloseData = delegate (int id)
            {
                if (id == 0)
                {
                    Singleton<TW_RoomMod>.Inst.DownWheat();
                }
            };
            List<string> list = new List<string>();
            list.Add("下麦");
            List<bool> list2 = new List<bool>();
            list2.Add(true);
            UIHallUtils.ShowBottomMessageBox(title, onCloseData, list, list2);
        }
    }

    //生日派对游戏相关功能

    private void OnStageUpdate(object list) 
    {
        int isPrepare = 0;
        if (curGameData != null)
            isPrepare = curGameData.isPrepare;
        curGameData = (Msg33_82)list;
        curGameData.isPrepare = isPrepare;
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
        // Routing: stage 0 sub 1 is game selection and sub 2 is game chosen. Stage 1 sub 1 is game
        // start (games 1 to 4), sub 2 is results (games 1 and 3 only) and sub 3 shows the punished
        // player. Stage 2 is seizing the punishment right and stage 3 is the punishment itself.
        // Any other value updates only the tip text and the progress indicators.
        switch (curGameData.stage)
        {   
            case 0:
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
                        switch (curGameData.game_id)
                        {
                            case 4:
                                IdiomGameBeginState();
                                break;
                            case 3:
                                DigitalBombGameBeginStage();
                                break;
                            case 1:
                                SeizingRedPackageGameBeginStage();
                                break;
                            case 2:
                                CompareDigitalGameBeginStage();
                                break;
                        }
                        break;
                    case 2:
                        switch (curGameData.game_id)
                        {
                            case 1:
                                SeizingRedPackageGameResultAnnouncement();
                                break;
                            case 3:
                                DigitalBombGameResultAnnouncement();
                                break;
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
            default:
                break;
        }
    }

    //主角显示不同界面
    private void GameTipAndGameOverBtnChangeByStage()
    {
        descT.text = curGameData.desc;
        if (curGameData.stage > 0 || (curGameData.stage == 0 && curGameData.sub_stage >= 2))
        {
            gameCloseBtn.SetActive(Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(2, out WheatResponse wheatInfo) && Singleton<TW_RoomMod>.Inst.IsHost());
        }
        else
        {
            gameCloseBtn.SetActive(false);
        }
        descT.alignment = gameCloseBtn.activeSelf ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
    }

    /// <summary>
    /// Hides the other panels, then rebuilds one button per game_list entry from the hidden
    /// template. Each button carries its game_id as its value for OnSelectGameBtnClick.
    /// </summary>
    private void ChooseGameStage() 
    {
        ClearAllGameStageDataAndState();
        _chooseGameStage.SetActive(true);
        GameObject[] relatedGameObject = _chooseGameStage.GetComponent<UIItem>().relatedGameObject;
        Transform buttonPar = relatedGameObject[0].transform;
        GameObject buttonTemplate = relatedGameObject[1];
        Utils.ClearChild(buttonPar);
        for (int i = 0; i < curGameData.game_list.Count; i++)
        {
            TruthGameInfo truthGameInfo = curGameData.game_list[i];
            GameObject buttonSelect = GameObject.Instantiate(buttonTemplate, buttonPar, false);
            buttonSelect.SetActive(true);
            HttpLoad.inst.LoadGif(truthGameInfo.icon, buttonSelect.GetComponent<UIImage>());
            buttonSelect.GetComponent<UIButton>().value = truthGameInfo.game_id;
        }

        // The host sees the host control [2]. A seated non-host sees prepare [3] when isPrepare is
        // 0, otherwise cancel [4]. An unseated user sees neither.
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            relatedGameObject[2].SetActive(true);
            relatedGameObject[3].SetActive(false);
            relatedGameObject[4].SetActive(false);
        }
        else
        {
            int wheatPosition = Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Store.userData.uid);
            relatedGameObject[2].SetActive(false);
            if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPosition, out WheatResponse wheatResponse) && curGameData != null)
            {
                if (curGameData.isPrepare == 0)
                {
                    relatedGameObject[3].SetActive(true);
                    relatedGameObject[4].SetActive(false);
                }
                else
                {
                    relatedGameObject[3].SetActive(false);
                    relatedGameObject[4].SetActive(true);
                }
            }
            else
            {
                relatedGameObject[3].SetActive(false);
                relatedGameObject[4].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets the countdown flag and hides every stage panel except the selection panel, which the
    /// caller turns on itself.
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
    /// The host gets one action button with value 0, so OnStartGameBtnClick starts the game. Its
    /// caption follows game_id: 1 gives "发红包", 2 gives "开数字", 3 or 4 gives "开始". Other users get
    /// the same prepare or cancel toggle as in selection.
    /// </summary>
    private void HasChosenGameStage()
    {
        _chooseGameStage.SetActive(false);
        _haveChooseGameStage.SetActive(true);
        GameObject[] relatedGameObject = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;

        HttpLoad.inst.LoadGif(curGameData.game_icon, relatedGameObject[0].GetComponent<UIImage>());
        relatedGameObject[1].GetComponent<UIText>().SetText(curGameData.game_name);
        relatedGameObject[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            relatedGameObject[3].SetActive(false);
            relatedGameObject[4].SetActive(false);
            relatedGameObject[5].SetActive(true);
            relatedGameObject[5].GetComponent<UIButton>().value = 0;
            if (curGameData.game_id == 1)
            {
                relatedGameObject[5].transform.Find("UIText").GetComponent<UIText>().SetText("发红包");
            }
            if (curGameData.game_id == 2)
            {
                relatedGameObject[5].transform.Find("UIText").GetComponent<UIText>().SetText("开数字");
            }
            if (curGameData.game_id == 3 || curGameData.game_id == 4)
            {
                relatedGameObject[5].transform.Find("UIText").GetComponent<UIText>().SetText("开始");
            }
        }
        else 
        {
            relatedGameObject[5].SetActive(false);
            int wheatPosition = Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Store.userData.uid);
            if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPosition, out WheatResponse wheatResponse) && curGameData != null)
            {
                if (curGameData.isPrepare == 0)
                {
                    relatedGameObject[3].SetActive(true);
                    relatedGameObject[4].SetActive(false);
                }
                else
                {
                    relatedGameObject[3].SetActive(false);
                    relatedGameObject[4].SetActive(true);
                }
            }
            else
            {
                relatedGameObject[3].SetActive(false);
                relatedGameObject[4].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the idiom (game_value) and the seat number the chain starts from. Control [2] appears
    /// only for the host.
    /// </summary>
    private void IdiomGameBeginState()
    {
        _haveChooseGameStage.SetActive(false);
        _idiomGameBeginStage.SetActive(true);
        GameObject[] relatedGameObject = _idiomGameBeginStage.GetComponent<UIItem>().relatedGameObject;
        relatedGameObject[0].GetComponent<UIText>().SetText(curGameData.game_value);
        relatedGameObject[1].GetComponent<UIText>().SetText($"从{curGameData.start_wheat}号麦开始，依次接龙");

        relatedGameObject[2].SetActive(Singleton<TW_RoomMod>.Inst.IsHost());
    }

    /// <summary>
    /// Only the host sees the bomb panel with game_value at this point. Others stay on the
    /// chosen-game panel with their prepare buttons hidden, and they see the value only in the
    /// result announcement.
    /// </summary>
    private void DigitalBombGameBeginStage()
    {
        if (Singleton<TW_RoomMod>.Inst.IsHost()) 
        {
            _haveChooseGameStage.SetActive(false);
            _digitalBombBeginStage.SetActive(true);
            GameObject[] relatedGameObject = _digitalBombBeginStage.GetComponent<UIItem>().relatedGameObject;
            relatedGameObject[0].GetComponent<UIText>().SetText(curGameData.game_value);
            relatedGameObject[1].GetComponent<UIText>().SetText(curGameData.game_name);
            relatedGameObject[2].GetComponent<UIText>().SetText(curGameData.game_desc);

            relatedGameObject[3].SetActive(true);
            relatedGameObject[4].SetActive(false);
        }
        else
        {
            _haveChooseGameStage.SetActive(true);
            GameObject[] relatedGameObject = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;
            relatedGameObject[3].SetActive(false);
            relatedGameObject[4].SetActive(false);
        }
    }

    /// <summary>
    /// A countdown starts and the button becomes interactable only if no countdown is running, so
    /// repeated updates keep the ticking coroutine. The host's button is always disabled
    /// afterwards.
    /// </summary>
    private void SeizingRedPackageGameBeginStage()
    {
        _haveChooseGameStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(true);
        GameObject[] relatedGameObject = _seizingRePackageBeginStage.GetComponent<UIItem>().relatedGameObject;
        if (!_isInCountDown)
        {
            relatedGameObject[0].SetActive(true);
            relatedGameObject[2].GetComponent<UIButton>().interactable = true;
            relatedGameObject[0].GetComponent<UITextMeshPro>().text = curGameData.countdown.ToString();
            UIManager.instance.StartCoroutine(CountDown(relatedGameObject[0].GetComponent<UITextMeshPro>(), curGameData.countdown));
        }
        relatedGameObject[1].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (Singleton<TW_RoomMod>.Inst.IsHost()) 
        {
            relatedGameObject[2].GetComponent<UIButton>().interactable = false;
        }
    }

    /// <summary>
    /// CountDown3 starts only if no countdown is running. The fly-in runs once per round, for each
    /// number_list uid that has a seat position of 0 or more.
    /// </summary>
    private void CompareDigitalGameBeginStage()
    {
        //对比数字开始
        _haveChooseGameStage.SetActive(false);
        _compareDigitalBeginStage.SetActive(true);
        GameObject[] relatedGameObject = _compareDigitalBeginStage.GetComponent<UIItem>().relatedGameObject;
        relatedGameObject[0].SetActive(false);
        relatedGameObject[3].SetActive(true);
        relatedGameObject[1].GetComponent<UIText>().SetText(curGameData.game_name);
        relatedGameObject[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (!_isInCountDown)
        {
            Debugger.Log("compareDigitalBeginStage:" + _isInCountDown);
            UIManager.instance.StartCoroutine(CountDown3(relatedGameObject));
        }
        if (_isShowCompareDigitalAnim)
            return;
        _isShowCompareDigitalAnim = true;
        for (int i = 0; i < curGameData.number_list.Count; i++)
        {
            int uid = curGameData.number_list[i].uid;
            int posIdx = Singleton<TW_RoomMod>.Inst.GetWheatPos(Convert.ToInt32(uid));
            if (posIdx >= 0)
            {
                // Each dice image is cloned at the window center, fades to opaque, shrinks to 0.25
                // and moves to the seat over 1 s with OutQuad easing. After a 0.5 s pause, the
                // dice hides and the result animation appears where it landed.
                GameObject obj = GameObject.Instantiate(relatedGameObject[0], _gameWindow.transform, false);
                obj.SetActive(true);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.GetComponent<UIImage>().SetSprite("icon_touzi");
                _compareDigitalImageList[uid] = obj;

                GameObject objSvga = GameObject.Instantiate(relatedGameObject[5], relatedGameObject[4].transform, false);
                objSvga.SetActive(false);
                _compareDigitalSvgaList.Add(objSvga);

                // The target is offset from the seat's world position. Example: a seat at (1.0,
                // 2.0) gives (1.35, 1.8).
                Vector2 targetPos = new Vector2(wheatPosDic[posIdx].position.x + 0.35f, wheatPosDic[posIdx].position.y - 0.2f); //滑动动画
                Sequence sequence = DOTween.Sequence();
                var ease = Ease.OutQuad;
                sequence.Append(obj.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1f).SetEase(ease))
                        .Join(obj.transform.DOScale(0.25f, 1f).SetEase(ease))
                        .Join(obj.transform.DOMove(targetPos, 1f).SetEase(ease))
                        .AppendInterval(0.5f)
                        .AppendCallback(() =>
                        {
                            obj.SetActive(false);
                            objSvga.transform.position = obj.transform.position;
                            objSvga.SetActive(true);
                        })
                        .Play();
            }
        }
    }

    /// <summary>
    /// The host swaps control [3] for [4]. Non-hosts, who did not see the bomb panel at the start,
    /// get the value, name and description filled in here.
    /// </summary>
    private void DigitalBombGameResultAnnouncement()
    {
        _haveChooseGameStage.SetActive(false);
        _digitalBombBeginStage.SetActive(true);
        GameObject[] relatedGameObject = _digitalBombBeginStage.GetComponent<UIItem>().relatedGameObject;
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            relatedGameObject[3].SetActive(false);
            relatedGameObject[4].SetActive(true);
        }
        else
        {
            relatedGameObject[0].GetComponent<UIText>().SetText(curGameData.game_value);
            relatedGameObject[1].GetComponent<UIText>().SetText(curGameData.game_name);
            relatedGameObject[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        }
    }

    /// <summary>
    /// Returns to the chosen-game panel. The host's button becomes "重新开始" with value 1, which makes
    /// OnStartGameBtnClick end the current game. Other users see no buttons.
    /// </summary>
    private void SeizingRedPackageGameResultAnnouncement()
    {
        _seizingRePackageBeginStage.SetActive(false);
        _haveChooseGameStage.SetActive(true);
        GameObject[] relatedGameObject = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;

        HttpLoad.inst.LoadGif(curGameData.game_icon, relatedGameObject[0].GetComponent<UIImage>());
        relatedGameObject[1].GetComponent<UIText>().SetText(curGameData.game_name);
        relatedGameObject[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            relatedGameObject[3].SetActive(false);
            relatedGameObject[4].SetActive(false);
            relatedGameObject[5].SetActive(true);
            relatedGameObject[5].transform.Find("UIText").GetComponent<UIText>().SetText("重新开始");
            relatedGameObject[5].GetComponent<UIButton>().value = 1;
        }
        else
        {
            relatedGameObject[5].SetActive(false);
            relatedGameObject[3].SetActive(false);
            relatedGameObject[4].SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the compare-number result animations and resets the animation flag so the next
    /// round animates again. The dice images stay until the seize stage.
    /// </summary>
    private void ShowPunishmentPeopleStage()
    {
        foreach(var go in _compareDigitalSvgaList)
        {
            UnityEngine.Object.Destroy(go);
        }
        _compareDigitalSvgaList.Clear();
        _isShowCompareDigitalAnim = false;

        // Read before the panel is activated, so the countdown starts only on the first update of
        // this stage and not on repeats.
        bool isEntering = !_showPunishmentPeopleStage.activeSelf;
        _isInCountDown = false;
        HideChoosePunishmentBtn();
        _idiomGameBeginStage.SetActive(false);
        _digitalBombBeginStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(false);
        _compareDigitalBeginStage.SetActive(false);
        _showPunishmentPeopleStage.SetActive(true);
        GameObject[] relatedGameObject = _showPunishmentPeopleStage.GetComponent<UIItem>().relatedGameObject;
        GameObject[] relatedGameObject1 = relatedGameObject[0].GetComponent<UIItem>().relatedGameObject;
        HttpLoad.inst.LoadGif(curGameData.TruthFailUser.avatar, relatedGameObject1[0].GetComponent<UIImage>());
        relatedGameObject1[1].GetComponent<SvgaComponent>().PlaySvga(curGameData.TruthFailUser.heads);

        // Builds rich text such as "5号麦 <color=#FFFFFFFF>name</color> desc". Only the nickname is
        // colored.
        string desc = curGameData.TruthFailUser.wheat_number.ToString() + "号麦 <color=#FFFFFFFF>" + curGameData.TruthFailUser.nickname + "</color> " + curGameData.TruthFailUser.desc;
        relatedGameObject[1].GetComponent<UIText>().SetText(desc);
        var uiTextMeshPro = relatedGameObject[2].GetComponent<UITextMeshPro>();
        if (isEntering)
        {
            uiTextMeshPro.text = curGameData.countdown.ToString();
            UIManager.instance.StartCoroutine(CountDown(uiTextMeshPro, curGameData.countdown));
        }
    }

    /// <summary>
    /// Destroys the dice images, shows the punished user, then rebuilds the three rank slots. Each
    /// slot's template is hidden and cloned, its name is cleared and its badge hidden. rank_list
    /// entries then fill the slots in order.
    /// </summary>
    private void SeizingThePowerOfPunishmentStage()
    {
        foreach (var kv in _compareDigitalImageList)
        {
            UnityEngine.Object.Destroy(kv.Value);
        }
        _compareDigitalImageList.Clear();
        _showPunishmentPeopleStage.SetActive(false);
        _seizingThePowerOfPunishmentStage.SetActive(true);
        GameObject[] relatedGameObject = _seizingThePowerOfPunishmentStage.GetComponent<UIItem>().relatedGameObject;
        GameObject[] relatedGameObject1 = relatedGameObject[0].GetComponent<UIItem>().relatedGameObject;
        HttpLoad.inst.LoadGif(curGameData.TruthFailUser.avatar, relatedGameObject1[0].GetComponent<UIImage>());
        relatedGameObject1[1].GetComponent<SvgaComponent>().PlaySvga(curGameData.TruthFailUser.heads);
        relatedGameObject1[3].GetComponent<UIText>().SetText(curGameData.TruthFailUser.nickname);
        foreach(var go in _seizingPowerPlayerItemList)
        {
            UnityEngine.Object.Destroy(go);
        }
        _seizingPowerPlayerItemList.Clear();
        for (int i = 0; i < 3; i++)
        {
            GameObject[] relatedGameObject2 = relatedGameObject[i + 1].GetComponent<UIItem>().relatedGameObject;
            relatedGameObject2[0].SetActive(false);
            GameObject playerItem = GameObject.Instantiate(relatedGameObject2[0], relatedGameObject2[0].transform.parent, false);
            playerItem.SetActive(true);
            _seizingPowerPlayerItemList.Add(playerItem);
            relatedGameObject2[1].GetComponent<UIText>().SetText("");
            relatedGameObject2[3].SetActive(false);
        }

        for (int i = 0; i < curGameData.rank_list.Count; i++) 
        {
            GameObject[] relatedGameObject3 = relatedGameObject[i + 1].GetComponent<UIItem>().relatedGameObject;
            GameObject playerItem = _seizingPowerPlayerItemList[i];
            HttpLoad.inst.LoadGif(curGameData.rank_list[i].avatar, playerItem.GetComponent<UIImage>());
            relatedGameObject3[1].GetComponent<UIText>().SetText(curGameData.rank_list[i].nickname);
            // The count badge [3] appears only when num is above 0. Its layout is rebuilt at once
            // so the new number's width is applied in this frame.
            relatedGameObject3[3].SetActive(curGameData.rank_list[i].num > 0);
            relatedGameObject3[4].GetComponent<UIText>().SetText(curGameData.rank_list[i].num.ToString());
            LayoutRebuilder.ForceRebuildLayoutImmediate(relatedGameObject3[3].transform.rectTransform());
        }

        // Bid controls [4] appear only for a seated non-host who is not the punished user.
        // Everyone else sees [5].
        if (!Singleton<TW_RoomMod>.Inst.IsHost() && curGameData.TruthFailUser.uid != Store.userData.uid && Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            relatedGameObject[4].SetActive(true);
            relatedGameObject[5].SetActive(false);
        }
        else
        {
            relatedGameObject[4].SetActive(false);
            relatedGameObject[5].SetActive(true);
        }
        UIText uiText = relatedGameObject[6].GetComponent<UIText>();
        // The remaining time is written on every update. A CountDown2 coroutine starts only when
        // none is running.
        uiText.SetText(curGameData.countdown.ToString());
        if (!_isInCountDown)
        {
            UIManager.instance.StartCoroutine(CountDown2(uiText, curGameData.countdown));
        }
    }

    /// <summary>
    /// Shows the punishment panel and refreshes seats 0 and 1. Controls [3] and [4] are visible
    /// only when the local user occupies seat 0.
    /// </summary>
    private void PunishmentStage()
    {
        _seizingThePowerOfPunishmentStage.SetActive(false);
        _punishmentStage.SetActive(true);
        foreach (var kv in m_WheatMap.Where(item => item.Key < 2 && item.Key >= 0))
        {
            kv.Value.GetComponent<PlayerItem>().SetGameRoomItem(kv.Key);
        }

        if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(0, out WheatResponse wheatInfo))
        {
            if (wheatInfo.uid == Store.userData.uid)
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
        else
        {
            _punishmentStage.GetComponent<UIItem>().relatedGameObject[3].SetActive(false);
            _punishmentStage.GetComponent<UIItem>().relatedGameObject[4].SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second, decrements, shows the value, and clears the flag when it reaches 0.
    /// Example: 5 shows 4, 3, 2, 1, 0 over five seconds.
    /// </summary>
    private IEnumerator CountDown(UITextMeshPro uiTextMeshPro, int countdownTime)
    {
        _isInCountDown = true;
        while (countdownTime > 0)
        {
            yield return new WaitForSeconds(1f);
            countdownTime--;
            uiTextMeshPro.text = countdownTime.ToString();
            if(countdownTime == 0)
                _isInCountDown = false;
        }
    }

    /// <summary>
    /// Same as CountDown but writes to a UIText with an "s" suffix, for example "3s".
    /// </summary>
    private IEnumerator CountDown2(UIText uiText, int countdownTime)
    {
        _isInCountDown = true;
        while (countdownTime > 0)
        {
            yield return new WaitForSeconds(1f);
            countdownTime--;
            uiText.SetText(countdownTime.ToString() + "s");
            if (countdownTime == 0)
                _isInCountDown = false;
        }
    }

    /// <summary>
    /// Decrements before each one-second wait and reveals once the remaining time is at most
    /// wait_countdown. Example: countdown 10 and wait 3 check 9 down to 3 and reveal after six
    /// waits; countdown 4 and wait 3 reveal at once.
    /// </summary>
    private IEnumerator CountDown3(GameObject[] gameObjects)
    {
        _isInCountDown = true;
        int countdownTime = curGameData.countdown;
        int waitTime = curGameData.wait_countdown;
        while (countdownTime > 0)
        {
            countdownTime--;
            if (countdownTime <= waitTime)
            {
                // The reveal hides [3], shows the game icon in [0], hides the result animations,
                // and swaps each uid's dice image for that player's number picture.
                gameObjects[3].SetActive(false);
                gameObjects[0].SetActive(true);
                HttpLoad.inst.LoadGif(curGameData.game_icon, gameObjects[0].GetComponent<UIImage>());
                foreach (var go in _compareDigitalSvgaList)
                {
                    go.SetActive(false);
                }
                foreach (var numlist in curGameData.number_list)
                {
                    if (_compareDigitalImageList.TryGetValue(numlist.uid, out GameObject numImage))
                    {
                        numImage.SetActive(true); //最后同步出的数字
                        HttpLoad.inst.LoadGif(numlist.pic, numImage.GetComponent<UIImage>());
                    }
                }
                _isInCountDown = false;
                yield break; //停止迭代器的执行
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void OnPrepareBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthPrepare();
    }

    public void OnCancelPrepareBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthCancelPrepare();
    }

    public void OnSelectGameBtnClick(int a, object b)
    {
        // Ignored when the button carries no value or the local user is not the host.
        if (b == null) { return; }
        if (!Singleton<TW_RoomMod>.Inst.IsHost()) { return; }
        int game_id = Convert.ToInt32(b);
        Singleton<TW_RoomMod>.Inst.TruthSelectGame(game_id);
    }

    public void OnStartGameBtnClick(int a, object b)
    {
        if (b == null) { return; }
        // Value 1 comes from the "重新开始" button and ends the game. Any other value, such as the 0
        // set on the start button, starts it.
        if (Convert.ToInt32(b) == 1)
        {
            Singleton<TW_RoomMod>.Inst.TruthGameEnd();
        }
        else
        {
            Singleton<TW_RoomMod>.Inst.TruthStartGame();
        }
    }

    public void OnGameEndBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthGameEnd();
    }

    public void OnGiveRedPacketBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthGiveRedPacket();
    }

    public void OnCountDownBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthCountdown();
    }

    public void OnSetFailUserBtnClick(int a, object b)
    {
        if (b == null) { return; }
        // b is a seat number, and the request is sent for that seat's occupant uid.
        int wheat_number = Convert.ToInt32(b);
        int uid = Singleton<TW_RoomMod>.Inst.m_WheatList[wheat_number].uid;
        Singleton<TW_RoomMod>.Inst.TruthSetFailUser(uid);
    }

    public void OnSetPunishStatusBtnClick(int a, object b)
    {
        // A null b converts to 0.
        int status = Convert.ToInt32(b);
        Singleton<TW_RoomMod>.Inst.TruthSetPunishStatus(status);
    }

    public void OnShowNumberBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthShowNumber();
    }

    /// <summary>
    /// Shows a punish button on every occupied seat except the host seat. Each occupied key must
    /// exist in m_WheatMap.
    /// </summary>
    private void OnChoosePunishmentBtnClick(int a, object b)
    {
        foreach (var kv in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (kv.Key != 2)
            {
                m_WheatMap[kv.Key].GetComponent<PlayerItem>().ShowPunishmentBtn(kv.Key);
            }
        }
    }

    /// <summary>
    /// Reverses OnChoosePunishmentBtnClick. It runs when the punished player is shown.
    /// </summary>
    private void HideChoosePunishmentBtn()
    {
        foreach (var kv in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (kv.Key != 2)
            {
                m_WheatMap[kv.Key].GetComponent<PlayerItem>().HidePunishmentBtn();
            }
        }
    }

    public void OnSeizePunishmentBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.GiveGiftToPunishment();
    }

    /// <summary>
    /// After a room login, asks the room module to send the game's init message.
    /// </summary>
    private void OnRoomLogin(object b = null)
    {
        Debugger.Log("OnRoomLogin");
        Singleton<TW_RoomMod>.Inst.SendInitGameTruthMsg();
    }

    private void OnGetPunishmentPower(object b = null)
    {
        Debugger.Log("OnRoomLogin");
        // Parses the response's data JSON into TotalRoomGiftData and opens the punishment window
        // with it.
        TotalRoomGiftData totalGiftData = JsonConvert.DeserializeObject<TotalRoomGiftData>((b as NetResponse).data.ToString());
        DlgGetPunishmentWindow._ins.Open(null, null, totalGiftData);
    }

    private void OnGetTruthGameRedPackage(object b = null)
    {
        // Payloads of any other type are ignored. On success, the countdown is hidden, "领取了" plus
        // the diamond amount is shown, and the button is disabled and shows the game icon.
        GetTruthGameRedPackageResponse config = b as GetTruthGameRedPackageResponse;
        if (config == null) { return; }
        _haveChooseGameStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(true);
        GameObject[] relatedGameObject = _seizingRePackageBeginStage.GetComponent<UIItem>().relatedGameObject;
        relatedGameObject[0].SetActive(false);
        relatedGameObject[1].GetComponent<UIText>().SetText("领取了" + config.diamond);
        relatedGameObject[2].GetComponent<UIButton>().interactable = false;
        HttpLoad.inst.LoadGif(config.game_icon , relatedGameObject[2].GetComponent<UIImage>());
    }

    /// <summary>
    /// GoToComplaint stays true while the bottom box is open. DoBottomBoxSelected resets it.
    /// </summary>
    protected override void OnGoComplaintPage(int a, object b)
    {
        GoToComplaint = true;
        string title = "取消";

        Action<int> onCloseData = delegate (int index)
        {
            DoBottomBoxSelected(index);
        };
        List<string> list = new List<string>();
        list.Add("举报房间");
        list.Add("退出房间");

        List<bool> list2 = new List<bool>();
        list2.Add(false);
        list2.Add(false);
        list2.Add(false);
        UIHallUtils.ShowBottomMessageBox(title, onCloseData, list, list2);
    }

    /// <summary>
    /// Clears the complaint flag, then sets it again only for index 0 (report room). Index 1 exits
    /// the room, and any other index just leaves the flag cleared.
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
}
