/*
 * Runs the screen for a truth-or-dare game room on top of DlgSimpleRoom. OnInit maps the prefab's
 * related objects into mic seats, stage panels and button handlers: m_WheatMap and wheatPosDic are
 * keyed by seat, with 0 and 1 in the punishment panel, 2 for the host and 3 upward for the seat
 * group. OnShow subscribes to room events and starts two repeating timers, and OnHide removes them
 * again. Game progress arrives as Msg33_82 through "UI_OnRoomGameStageUpdate". OnStageUpdate keeps
 * it in curGameData and picks one stage panel from stage, sub_stage and game_id. Countdown
 * coroutines share _isInCountDown so a repeated stage message does not start a second countdown,
 * and button handlers forward clicks to TW_RoomMod calls.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameCode.Scripts.Manager;
using TMPro;
using Const = Selrevio.Const;

public class DlgGameRoomTruthOrDare : DlgSimpleRoom
{
	/// <summary>
	/// One shared instance created when the type loads, so field state lasts across opens and
	/// hides; Clear resets only the seat and chat collections.
	/// </summary>
	public static DlgGameRoomTruthOrDare _ins = new DlgGameRoomTruthOrDare();

    /// <summary>
    /// True until the first OnShow after OnInit; that show passes a non-null argument to
    /// SetPlayerInfo, so PlayerItem.SetGameRoomItem receives true only on the first refresh.
    /// </summary>
    bool _isfirst = true;
    
    private bool _isFirstShowTeamList = false;
    private Vector2 _MidTrfOffSetMax;

    public RoomCurrentHidePage RoomHidePage;

    int _inviteCdTime = 0;

    /// <summary>
    /// Repeating 0.25 s unscaled timer that calls UpdateTime; OnShow creates it only when null, and
    /// OnHide removes it and sets it back to null so the next show builds a new one.
    /// </summary>
    private GmTimer m_Timer;

    private GameObject _topRightZone;

    /// <summary>
    /// Repeating 1 s unscaled timer that requests the private chat message list; OnShow creates a
    /// new one on every show and OnHide removes it.
    /// </summary>
    private GmTimer _gmTimer;

    /// <summary>
    /// One animation clone per compare-size player who has a seat; they are hidden when the result
    /// shows and destroyed in ShowPunishmentPeopleStage.
    /// </summary>
    private List<GameObject> _compareDigitalSvgaList = new List<GameObject>();
    /// <summary>
    /// Dice images for the compare-size game, keyed by uid so CountDown3 can find each player's
    /// dice when it reveals the result; destroyed in SeizingThePowerOfPunishmentStage. A repeated
    /// uid overwrites the entry, and the earlier clone then stays only under _gameWindow.
    /// </summary>
    private Dictionary<int, GameObject> _compareDigitalImageList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Three avatar clones for the seize-power ranking, destroyed and rebuilt each time that stage
    /// is shown.
    /// </summary>
    private List<GameObject> _seizingPowerPlayerItemList = new List<GameObject>();
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        // Loads the prefab, pushes the dialog name onto UINameStack and records it as the top UI
        // name.
        LoadPrefab("DlgGameRoomTruthOrDare", closeF, trs, "");
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        // Resets the seat maps and TW_RoomMod's seat and team collections before base.Clear, so
        // the next room starts with no seats left over from this one.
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
    /// The stage panels below are read from relatedGameObject at fixed indexes 36 to 45 in OnInit;
    /// each panel's own relatedGameObject array is then read by index in the stage methods.
    /// </summary>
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
    
    public override void OnInit(GameObject Go)
    {
        // Clearing m_WheatMap first matters because seats are added with Add, which throws on a
        // key that is already present; wheatPosDic uses the indexer and just overwrites.
        _isfirst = true;
        m_WheatMap.Clear();
        // Every index into this array is tied to the prefab's order; moving an entry in the prefab
        // silently rebinds the fields below to the wrong objects.
        GameObject[] wheatmapGo = m_Dlg.relatedGameObject;
        m_WheatMap[2] = wheatmapGo[0];
        wheatPosDic[2] = wheatmapGo[0].transform;
        m_WheatMap[2].AddComponent<PlayerItem>().InitGameRoom();

        GameObject[] obj_group = wheatmapGo[1].GetComponent<UIItem>().relatedGameObject;
        for (int i = 0; i < obj_group.Length; i++)
        {
            obj_group[i].AddComponent<PlayerItem>().InitGameRoom();
            // Group element i becomes seat i + 3; with eight elements the group fills seats 3 to
            // 10.
            int idx = i + 3;
            m_WheatMap.Add(idx, obj_group[i]);
            wheatPosDic[idx] = obj_group[i].transform;
        }

        _punishmentStage = wheatmapGo[36];
        GameObject[] tmpGameObjects = _punishmentStage.GetComponent<UIItem>().relatedGameObject;
        
        // Only the first two entries of the punishment panel are seats (0 and 1); its entries 3
        // and 4 are buttons that PunishmentStage toggles.
        for (int i = 0; i < 2; i++)
        {
            tmpGameObjects[i].AddComponent<PlayerItem>().InitGameRoom();
            m_WheatMap.Add(i, tmpGameObjects[i]);
            wheatPosDic[i] = tmpGameObjects[i].transform;
        }
        micTimeLabel = wheatmapGo[2].GetComponent<UIText>();
        openMicBtn = wheatmapGo[3];
        manageMicBtn = wheatmapGo[4];
        micStateLabel = wheatmapGo[5].GetComponent<UIText>();
        micManageLabel = wheatmapGo[6].GetComponent<UIText>();
        msgInputField = wheatmapGo[7].GetComponent<UIInputField>();
        // Team buttons are found by child name; a missing child makes .gameObject throw
        // NullReferenceException.
        teamBtn0 = wheatmapGo[8].transform.Find("T_Btn_0").gameObject;
        teamBtn1 = wheatmapGo[8].transform.Find("T_Btn_1").gameObject;
        teamBtn2 = wheatmapGo[8].transform.Find("T_Btn_2").gameObject;

        roomNameT = wheatmapGo[10].GetComponent<UIMarqueeText>();
        roomIdT = wheatmapGo[11].GetComponent<UIText>();
        rankItem = wheatmapGo[12];
        BottomTip = wheatmapGo[19];
        m_Cmp["Root"] = wheatmapGo[16].transform;
        bgImage = wheatmapGo[17].GetComponent<UIImage>();
        chatArea = wheatmapGo[9].GetComponent<DyncScrollView>();
        svgaContainer = wheatmapGo[22].transform;
        svgaPrefab = wheatmapGo[23];
        _topRightZone = wheatmapGo[24];
        teamLabel0 = wheatmapGo[25].GetComponent<UIText>();
        teamCaptainTaskBtn = wheatmapGo[26];
        // Hidden until OnShow knows whether the user is a hall captain.
        teamCaptainTaskBtn.SetActive(false);
        _privateChatBtn = wheatmapGo[27];
        _chooseSongBtn = wheatmapGo[28];
        _bgmBtn = wheatmapGo[34];
        
        // The top-left strip holds three lit stage labels (0 to 2), three unlit ones (3 to 5), two
        // lit arrows (6, 7), two unlit arrows (8, 9), the description text (10) and the close-game
        // button (11); OnStageUpdate and GameTipAndGameOverBtnChangeByStage drive them.
        GameObject[] leftTopGameObjects = wheatmapGo[35].GetComponent<UIItem>().relatedGameObject;
        gameStageLabelOn = new List<GameObject>
        {
            leftTopGameObjects[0],
            leftTopGameObjects[1],
            leftTopGameObjects[2]
        };
        gameStageLabelOff = new List<GameObject>()
        {
            leftTopGameObjects[3],
            leftTopGameObjects[4],
            leftTopGameObjects[5]
        };
        gameStageArrowOn = new List<GameObject>()
        {
            leftTopGameObjects[6],
            leftTopGameObjects[7]
        };
        gameStageArrowOff = new List<GameObject>()
        {
            leftTopGameObjects[8],
            leftTopGameObjects[9]
        };
        
        descT = leftTopGameObjects[10].GetComponent<UIText>();
        gameCloseBtn = leftTopGameObjects[11];
        
        _chooseGameStage = wheatmapGo[37];
        _haveChooseGameStage = wheatmapGo[38];
        _idiomGameBeginStage = wheatmapGo[39];
        _showPunishmentPeopleStage = wheatmapGo[40];
        _seizingThePowerOfPunishmentStage = wheatmapGo[41];
        _digitalBombBeginStage = wheatmapGo[42];
        _seizingRePackageBeginStage = wheatmapGo[43];
        _compareDigitalBeginStage = wheatmapGo[44];
        _gameWindow = wheatmapGo[45];
        _confessionBtn = wheatmapGo[46];
        
        DoOnInit();

        // 注册事件 开始比赛
        SetEvent((int)EMBtnType.RoomOperate, 10001, OnPrepareBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10002, OnCancelPrepareBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10011, OnSelectGameBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10012, OnStartGameBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10013, OnGameEndBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10021, OnGiveRedPacketBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10022, OnCountDownBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10023, OnSetPunishStatusBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10025, OnShowNumberBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10028, OnChoosePunishmentBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10029, OnSetFailUserBtnClick);
        SetEvent((int)EMBtnType.RoomOperate, 10030, OnSeizePunishmentBtnClick);
    }

    private GameObject gameCloseBtn;
    
    public override void OnHide(int Code)
    {
        // m_Timer is set to null after removal so that the null check in OnShow creates a fresh
        // timer next time.
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = null;
        base.OnHide(Code);
        DoOnHide();
        // Each DelEvent here matches an AddEvent in OnShow; dropping one would leave a handler
        // firing on a hidden dialog or subscribed twice after the next show.
        LE_Single<LE_Event_Mgr>.Get().DelEvent(GameDefString.RefrenshPlayerInfo, SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(GameDefString.RefrenshWheatApplyList, SetApplyWheatListInfo);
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
        // Hides the top-right gif slot; SetMangerBtnState shows it again for admins when a gif is
        // set.
        _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
    }

    public override void OnShow()
    {
        // Drops pending texture loads left from the previous screen before the base show starts
        // new ones.
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();
        DoOnShow();
        teamCaptainTaskBtn.SetActive(Singleton<TW_RoomMod>.Inst.IsHallCaptain);
        // The background colour becomes white only in the load callback, so it keeps the prefab's
        // tint until the cover image has loaded.
        HttpLoad.inst.LoadGif(Singleton<TW_RoomMod>.Inst.RoomInfo.ImgCoverApp, bgImage, () =>
        {
            bgImage.color = Color.white;
        }, false);
        Singleton<TW_RoomMod>.Inst.GetWKRoomInfo(false);
        
        // A zero application time means no pending seat request, so the mic label is reset to the
        // join text.
        m_ApplayTime = 0;
        micTimeLabel.SetText("上麦");
        UIHallUtils.HideMask();
        LE_Single<LE_Event_Mgr>.Get().AddEvent(GameDefString.RefrenshPlayerInfo, SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(GameDefString.RefrenshWheatApplyList, SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomGameStageUpdate", OnStageUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomLogin", OnRoomLogin);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnGetPunishmentPower", OnGetPunishmentPower);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnGetTruthGameRedPackage", OnGetTruthGameRedPackage);
        // Guards against a second 0.25 s timer when the dialog is shown again without OnHide
        // having cleared it.
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.UnScaledTimer, true, 0.25f, UpdateTime);
        }
        Singleton<TW_RoomMod>.Inst.GetReconnectState();
        // The team tab reads song room or queue by room type; Match and BlindDating rooms relabel
        // it as room unless AppConst.IsArraign is set.
        if (teamBtn0.activeSelf && teamLabel0 != null)
        {
            teamLabel0.SetText(Singleton<TW_RoomMod>.Inst.IsSongRoom()?"歌房": "队列");
            if (!AppConst.IsArraign)
            {
                if (Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == (int)GameType.Match || Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == (int)GameType.BlindDating)
                {
                    teamLabel0.SetText("房间");
                }
            }
        }
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        Singleton<TW_RoomMod>.Inst.GetOrderList();
        ShowRoomInfo();
        
        // The first show passes 1 and later shows pass null, which SetPlayerInfo turns into true
        // or false for each seat item.
        SetPlayerInfo(_isfirst ? 1 : null);
        _isfirst = false;
        SetRankInfo();

        SetMangerBtnState();
        DlgFloatActivity._ins.Open(null, Tp<Transform>.Get(m_Cmp["Root"]), new object[]
        {
            "https://activity-static.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png",
            ""
        });
        
        GoToComplaint = false;
        
        // Created on every show without a null check; OnHide is what removes it.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.UnScaledTimer, true, 1, () =>
        {
            Singleton<TW_RoomMod>.Inst.GetPrivateChatMessageList(false);
        });
        
        // For hall captains the task window opens by itself when CheckCaptainTasKWindowsCD reports
        // true through its callback.
        if (Singleton<TW_RoomMod>.Inst.IsHallCaptain)
        {
            Singleton<TW_RoomMod>.Inst.CheckCaptainTasKWindowsCD(ret =>
            {
                if (ret)
                {
                    OnTaskClick(0,null);
                }
            });
        }
        RefreshMuteIcon();
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
        // Dispatches "OnMemClear" after the base teardown so any listeners can release memory.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
    }

    /// <summary>
    /// On each volume message, collects speaker uids that hold no seat, then mutes the remote audio
    /// of those not on the user's team according to JudgeSameTeam. Seated speakers and teammates
    /// stay audible, and nothing here unmutes anyone.
    /// </summary>
    private void OnRecvAgoraVolume(NetResponse resp)
    {
        List<int> muteList = new List<int>();
        foreach (var item in AgoraManager.inst.m_SpeakersDic)
        {
            if (!Singleton<TW_RoomMod>.Inst.IsUidHadWheatPos(item.Key))
            {
                muteList.Add(item.Key);
            }
        }

        for (int i = 0; i < muteList.Count; i++)
        {
            if (!Singleton<TW_RoomMod>.Inst.JudgeSameTeam(muteList[i]))
            {
                AgoraManager.inst.MuteRemoteAudioByUid(muteList[i], true);
            }
        }
    }
    
    private void SetPlayerInfo(object b = null)
    {
        // The BGM button is shown only to three fixed uids.
        bool isActiveBgmBtn = Const.Store.userData.uid == 20684160 || // 游戏组
                              Const.Store.userData.uid == 20931452 ||
                              Const.Store.userData.uid == 24954634;
        _bgmBtn.SetActive(isActiveBgmBtn);

        foreach (KeyValuePair<int, GameObject> item in m_WheatMap)
        {
            // Only the host seat and the group (keys 2 and up) are refreshed here; seats 0 and 1
            // are refreshed in PunishmentStage.
            if (item.Key >= 2)
            {
                item.Value.GetComponent<PlayerItem>().SetGameRoomItem(item.Key, b != null);
            }
        }

        // Once the user is seated, any pending application countdown is cancelled and the label
        // switches to leave-mic. While a request is still pending (m_ApplayTime above 0), the
        // label is left as the timer set it.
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
        {
            micTimeLabel.SetText("上麦");
        }

        SetMangerBtnState();
        RefreshGameAreaState();
    }

    // 游戏区域
    private void RefreshGameAreaState()
    {
        Debugger.Log("SetPlayerInfo:" + Singleton<TW_RoomMod>.Inst.IsHost());
        if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(2, out WheatResponse wheatData))
        {
            if (curGameData != null && Singleton<TW_RoomMod>.Inst.IsHost())
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", curGameData);
            }
        }
        int wheatPos = Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Const.Store.userData.uid);
        if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPos, out WheatResponse wheatDataTmp))
        {
            if (curGameData != null)
            {
                curGameData.isPrepare = wheatDataTmp.is_prepare;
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
    /// Shows the number of pending seat applications, or the queue text when there are none.
    /// </summary>
    private void SetApplyListInfo()
    {
        int num = Singleton<TW_RoomMod>.Inst.m_ApplyList.Count;
        micManageLabel.SetText(num == 0 ? "排麦" : num.ToString());
    }

    private void SetMangerBtnState()
    {
        // Only hosts (JudgeSelfHoster) see the mic-management button.
        bool isAdmin = Singleton<TW_PlayerMod>.Inst.JudgeSelfHoster();
        Utils.SafeActive(manageMicBtn, isAdmin);

        SetOpenMicState();

        // 频道右上的gif
        if (!string.IsNullOrEmpty(Singleton<TW_RoomMod>.Inst.RoomInfo.AllWheatIcon) & isAdmin)
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(true);
            HttpLoad.inst.LoadGif(Singleton<TW_RoomMod>.Inst.RoomInfo.AllWheatIcon,
                _topRightZone.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>(), null, false);
        }
        else
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        }
    }

    /// <summary>
    /// The open-mic button is visible to users who are seated or in a team. A user who is neither
    /// has IsOpenMic forced to false and the local stream muted, so leaving a seat also stops
    /// sending audio.
    /// </summary>
    private void SetOpenMicState()
    {
        var isOnWheat = Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();
        var isInTeam = Singleton<TW_PlayerMod>.Inst.JudgeSelfIsInTeam();
        Utils.SafeActive(openMicBtn, isOnWheat || isInTeam);

        micStateLabel.SetText(IsOpenMic ? "闭麦" : "开麦");
        if (!isOnWheat && !isInTeam)
        {
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream(true, true);
        }
    }

    /// <summary>
    /// 房间内点击
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    protected override void OnPlayerClick(int a, object b)
    {
        // b is the seat index. A seat held by someone else opens that player's profile. An empty
        // seat or the user's own seat leads to joining or leaving: an unseated user either takes
        // the host seat 2 after confirming, when JudgeHasHosterLimit allows it, or otherwise
        // applies for a seat. A seated user gets a one-option menu whose id 0 calls DownWheat,
        // even when clicking an empty seat.
        int index = Convert.ToInt32(b);
        if(Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(index) && Singleton<TW_RoomMod>.Inst.m_WheatList[index].uid != Const.Store.userData.uid)
        {
            DlgPlayerInfo._ins.Open(null, null, Singleton<TW_RoomMod>.Inst.m_WheatList[index].uid);
        }
        else
        {
            if (!Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
            {
                if (Singleton<TW_PlayerMod>.Inst.JudgeHasHosterLimit() && index == 2)
                {
                    UIHallUtils.ShowDynamicMessageBox("提示", "暂无主持\n您是否要上主持麦位", () => { Singleton<TW_RoomMod>.Inst.AgreeWheat(Const.Store.userData.uid, 2); }, "确定", null, "取消");
                }
                else
                {
                    ApplyWheat();
                }
            }
            else
            {
                string title = "";
                Action<int> callback = (id =>
                {
                    if (id == 0)
                    {
                        Singleton<TW_RoomMod>.Inst.DownWheat();
                    }
                });
                List<string> list = new List<string>() { "下麦" };
                List<bool> buttonRedDisabledList = new List<bool>() { true };
                UIHallUtils.ShowBottomMessageBox(title, callback, list, buttonRedDisabledList);
            }
        }
    }

    private GameObject teamCaptainTaskBtn;

    /// <summary>
    /// Handles every stage message. It casts the argument to Msg33_82, so any other type throws
    /// InvalidCastException. The local isPrepare from the previous curGameData is kept, because the
    /// server message does not carry it; re-dispatching the same object leaves it unchanged.
    /// </summary>
    private void OnStageUpdate(object list)
    {
        int tmpPrepare = 0;
        if (curGameData != null)
        {
            tmpPrepare = curGameData.isPrepare;
        }
        curGameData = (Msg33_82)list;
        curGameData.isPrepare = tmpPrepare;
        // Stage n lights the first n labels and arrows; at stage 2 labels 0 and 1 and both arrows
        // are lit and label 2 is unlit, and at stage 0 all are unlit.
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
        
        // Stage 0 is game choice (sub_stage 1 choosing, 2 chosen). Stage 1 is play: sub_stage 1
        // starts the game by game_id, 2 shows the result for red packet and digital bomb only, and
        // 3 shows the punished player. Stage 2 is seizing punishment power and stage 3 is the
        // punishment itself; other combinations leave the panels as they are.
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
                            case (int)GameOverGameType.FindTheUndercover: // 抢红包
                                SeizingRedPackageGameBeginStage();
                                break;
                            case (int)GameOverGameType.Riddle: // 猜谜语
                                IdiomGameBeginState();
                                break;
                            case (int)GameOverGameType.DigitalBomb: // 数字炸弹
                                DigitalBombGameBeginStage();
                                break;
                            case (int)GameOverGameType.CompareSize: // 比大小
                                CompareDigitalGameBeginStage();
                                break;
                        }
                        break;
                    case 2:
                        switch (curGameData.game_id)
                        {
                            case (int)GameOverGameType.FindTheUndercover:
                                SeizingRedPackageGameResultAnnouncement();
                                break;
                            case (int)GameOverGameType.DigitalBomb:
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
        }
    }

    private void GameTipAndGameOverBtnChangeByStage()
    {
        descT.text = curGameData.desc;
        // && binds tighter than ||, so the close button is considered from stage 0 sub_stage 2
        // onward and at any later stage, and shown only to the host while seat 2 is occupied.
        if (curGameData.stage == 0 && curGameData.sub_stage >= 2 || curGameData.stage > 0)
        {
            gameCloseBtn.SetActive(Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(2, out _) &&
                                   Singleton<TW_RoomMod>.Inst.IsHost());
        }
        else
        {
            gameCloseBtn.SetActive(false);
        }
        // With the close button visible the description is left-aligned to leave room for it;
        // otherwise it is centred.
        descT.alignment = gameCloseBtn.activeSelf ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
    }

    private void ChooseGameStage()
    {
        // Resets the countdown flag and hides every other stage panel before the choice panel is
        // rebuilt.
        ClearAllGameStageDataAndState();
        _chooseGameStage.SetActive(true);
        GameObject[] gameObjects = _chooseGameStage.GetComponent<UIItem>().relatedGameObject;
        Transform tran = gameObjects[0].transform;
        GameObject gameItem = gameObjects[1];
        // The item template (entry 1) stays hidden; clones made from it under entry 0 are cleared
        // and rebuilt from game_list on every call, and each carries its game_id as the button
        // value.
        Utils.ClearChild(tran);
        
        for (int i = 0; i < curGameData.game_list.Count; i++)
        {
            TruthGameInfo item = curGameData.game_list[i];
            GameObject itemGo = UnityEngine.Object.Instantiate(gameItem, tran, false);
            itemGo.SetActive(true);
            HttpLoad.inst.LoadGif(item.icon, itemGo.GetComponent<UIImage>(),null,false);
            var gameId = item.game_id;
            itemGo.GetComponent<UIButton>().value = gameId;
        }

        // The host sees the host-only control (entry 2). Seated players see prepare (3) while
        // isPrepare is 0 and cancel-prepare (4) otherwise; unseated users see neither.
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            gameObjects[2].SetActive(true);
            gameObjects[3].SetActive(false);
            gameObjects[4].SetActive(false);
        }
        else
        {
            int wheatPos = Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Const.Store.userData.uid);
            gameObjects[2].SetActive(false);
            if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPos, out WheatResponse wheatData) && curGameData != null)
            {
                if (curGameData.isPrepare == 0)
                {
                    gameObjects[3].SetActive(true);
                    gameObjects[4].SetActive(false);
                }
                else
                {
                    gameObjects[3].SetActive(false);
                    gameObjects[4].SetActive(true);
                }
            }
            else
            {
                gameObjects[3].SetActive(false);
                gameObjects[4].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears _isInCountDown so the next stage can start its own countdown, and hides every stage
    /// panel except the choice panel and the game window; the clone lists are not touched here.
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
    /// Shows the chosen game's icon, name and description. The host gets the start button (entry 5)
    /// with value 0, which OnStartGameBtnClick sends to TruthStartGame; its label follows game_id
    /// 1, 2 or 3 and 4, and any other id keeps the previous label. Non-hosts get the same prepare
    /// and cancel logic as ChooseGameStage.
    /// </summary>
    private void HasChosenGameStage()
    {
        _chooseGameStage.SetActive(false);
        _haveChooseGameStage.SetActive(true);
        GameObject[] gameObjects = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;
        HttpLoad.inst.LoadGif(curGameData.game_icon, gameObjects[0].GetComponent<UIImage>(),null,false);
        gameObjects[1].GetComponent<UIText>().SetText(curGameData.game_name);
        gameObjects[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            gameObjects[3].SetActive(false);
            gameObjects[4].SetActive(false);
            gameObjects[5].SetActive(true);
            gameObjects[5].GetComponent<UIButton>().value = 0;
            if (curGameData.game_id == 1)
            {
                gameObjects[5].transform.Find("UIText").GetComponent<UIText>().SetText("发红包");
            }
            if (curGameData.game_id == 2)
            {
                gameObjects[5].transform.Find("UIText").GetComponent<UIText>().SetText("开数字");
            }
            if (curGameData.game_id == 3 || curGameData.game_id == 4)
            {
                gameObjects[5].transform.Find("UIText").GetComponent<UIText>().SetText("开始");
            }
        }
        else
        {
            gameObjects[5].SetActive(false);
            int wheatPos = Singleton<TW_RoomMod>.Inst.GetWheatPositionByUid(Const.Store.userData.uid);
            if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(wheatPos, out WheatResponse wheatData) && curGameData != null)
            {
                if (curGameData.isPrepare == 0)
                {
                    gameObjects[3].SetActive(true);
                    gameObjects[4].SetActive(false);
                }
                else
                {
                    gameObjects[3].SetActive(false);
                    gameObjects[4].SetActive(true);
                }
            }
            else
            {
                gameObjects[3].SetActive(false);
                gameObjects[4].SetActive(false);
            }
        }
    }
    
    private void IdiomGameBeginState()
    {
        _haveChooseGameStage.SetActive(false);
        _idiomGameBeginStage.SetActive(true);
        GameObject[] gameObjects = _idiomGameBeginStage.GetComponent<UIItem>().relatedGameObject;
        gameObjects[0].GetComponent<UIText>().SetText(curGameData.game_value);
        // start_wheat is the seat number that begins the chain; the riddle text itself comes from
        // game_value.
        gameObjects[1].GetComponent<UIText>().SetText(string.Format("从{0}号麦开始，依次接龙", curGameData.start_wheat));
        gameObjects[2].SetActive(Singleton<TW_RoomMod>.Inst.IsHost());
    }
    
    /// <summary>
    /// Only the host sees the bomb panel with game_value. Other users stay on the chosen-game panel
    /// with prepare buttons hidden until DigitalBombGameResultAnnouncement shows them the value.
    /// </summary>
    private void DigitalBombGameBeginStage()
    {
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            _haveChooseGameStage.SetActive(false);
            _digitalBombBeginStage.SetActive(true);
            GameObject[] gameObjects = _digitalBombBeginStage.GetComponent<UIItem>().relatedGameObject;
            gameObjects[0].GetComponent<UIText>().SetText(curGameData.game_value);
            gameObjects[1].GetComponent<UIText>().SetText(curGameData.game_name);
            gameObjects[2].GetComponent<UIText>().SetText(curGameData.game_desc);
            gameObjects[3].SetActive(true);
            gameObjects[4].SetActive(false);
        }
        else
        {
            _haveChooseGameStage.SetActive(true);
            GameObject[] gameObjects = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;
            gameObjects[3].SetActive(false);
            gameObjects[4].SetActive(false);
        }
    }
    /// <summary>
    /// Shared by all three countdown coroutines and checked before starting one, so re-dispatched
    /// stage messages (as from RefreshGameAreaState) do not start a second countdown. It is cleared
    /// when a countdown reaches zero, by ClearAllGameStageDataAndState and by
    /// ShowPunishmentPeopleStage.
    /// </summary>
    bool _isInCountDown = false;
    private void SeizingRedPackageGameBeginStage()
    {
        _haveChooseGameStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(true);
        GameObject[] gameObjects = _seizingRePackageBeginStage.GetComponent<UIItem>().relatedGameObject;
        // The countdown text is seeded with the full value and ticked by CountDown; the grab
        // button (entry 2) can be pressed only by non-hosts.
        if (!_isInCountDown)
        {
            gameObjects[0].SetActive(true);
            gameObjects[2].GetComponent<UIButton>().interactable = !Singleton<TW_RoomMod>.Inst.IsHost();
            gameObjects[0].GetComponent<UITextMeshPro>().text = curGameData.countdown.ToString();
            UIManager.instance.StartCoroutine(CountDown(gameObjects[0].GetComponent<UITextMeshPro>(), curGameData.countdown));
        }
        gameObjects[1].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            gameObjects[2].GetComponent<UIButton>().interactable = false;
        }
    }
    
    /// <summary>
    /// Resets the panel to its waiting state, starts CountDown3 once, then plays the dice flight
    /// once per round; _isShowCompareDigitalAnim stays set until ShowPunishmentPeopleStage clears
    /// it.
    /// </summary>
    private void CompareDigitalGameBeginStage()
    {
        _haveChooseGameStage.SetActive(false);
        _compareDigitalBeginStage.SetActive(true);
        GameObject[] gameObjects = _compareDigitalBeginStage.GetComponent<UIItem>().relatedGameObject;
        gameObjects[0].SetActive(false);
        gameObjects[3].SetActive(true);
        gameObjects[1].GetComponent<UIText>().SetText(curGameData.game_name);
        gameObjects[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        
        if (!_isInCountDown)
        {
            Debugger.Log("compareDigitalBeginStage:" + _isInCountDown);
            UIManager.instance.StartCoroutine(CountDown3(gameObjects));
        }
        if (_isShowCompareDigitalAnim)
        {
            return;
        }

        _isShowCompareDigitalAnim = true;
        for (int i = 0; i < curGameData.number_list.Count; i++)
        {
            int uid = curGameData.number_list[i].uid;
            // GetWheatPos gives a negative value for a uid without a seat, and such players get no
            // dice.
            int wheatPos = Singleton<TW_RoomMod>.Inst.GetWheatPos(Convert.ToInt32(uid));
            
            if (wheatPos >= 0)
            {
                GameObject obj = UnityEngine.Object.Instantiate(gameObjects[0], _gameWindow.transform, false);
                obj.SetActive(true);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.GetComponent<UIImage>().SetSprite("icon_touzi");

                _compareDigitalImageList[uid] = obj;
                GameObject objSvga = UnityEngine.Object.Instantiate(gameObjects[5], gameObjects[4].transform, false);
                objSvga.SetActive(false);
                _compareDigitalSvgaList.Add(objSvga);
                // The dice target is offset from the seat in world units; a seat at (1.0, 2.0)
                // gives (1.35, 1.8).
                Vector2 pos = new Vector2(wheatPosDic[wheatPos].position.x + 0.35f, wheatPosDic[wheatPos].position.y - 0.2f);
                
                // Over 1 s the dice fades to opaque, shrinks to 0.25 and moves to the seat. After
                // a further 0.5 s it is hidden and its animation clone is shown at the same spot.
                DOTween.Sequence()
                    .Append(obj.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1).SetEase(Ease.OutQuad))
                    .Join(obj.transform.DOScale(0.25f, 1).SetEase(Ease.OutQuad))
                    .Join(obj.transform.DOMove(pos, 1).SetEase(Ease.OutQuad))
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

    private void DigitalBombGameResultAnnouncement()
    {
        _haveChooseGameStage.SetActive(false);
        _digitalBombBeginStage.SetActive(true);
        GameObject[] gameObjects = _digitalBombBeginStage.GetComponent<UIItem>().relatedGameObject;
        // At the result, the host's button switches from entry 3 to entry 4, and non-hosts are
        // shown the bomb value, name and description for the first time.
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            gameObjects[3].SetActive(false);
            gameObjects[4].SetActive(true);
        }
        else
        {
            gameObjects[0].GetComponent<UIText>().SetText(curGameData.game_value);
            gameObjects[1].GetComponent<UIText>().SetText(curGameData.game_name);
            gameObjects[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        }
    }
    
    /// <summary>
    /// Returns to the chosen-game panel; the host's button is relabelled for restart with value 1,
    /// which OnStartGameBtnClick turns into TruthGameEnd.
    /// </summary>
    private void SeizingRedPackageGameResultAnnouncement()
    {
        _seizingRePackageBeginStage.SetActive(false);
        _haveChooseGameStage.SetActive(true);
        GameObject[] gameObjects = _haveChooseGameStage.GetComponent<UIItem>().relatedGameObject;
        HttpLoad.inst.LoadGif(curGameData.game_icon, gameObjects[0].GetComponent<UIImage>(),null,false);
        gameObjects[1].GetComponent<UIText>().SetText(curGameData.game_name);
        gameObjects[2].GetComponent<UIText>().SetText(curGameData.game_desc);
        if (Singleton<TW_RoomMod>.Inst.IsHost())
        {
            gameObjects[3].SetActive(false);
            gameObjects[4].SetActive(false);
            gameObjects[5].SetActive(true);
            gameObjects[5].transform.Find("UIText").GetComponent<UIText>().SetText("重新开始");
            gameObjects[5].GetComponent<UIButton>().value = 1;
        }
        else
        {
            gameObjects[5].SetActive(false);
            gameObjects[3].SetActive(false);
            gameObjects[4].SetActive(false);
        }
    }

    /// <summary>
    /// Clears compare-size leftovers and game panels, then shows the losing player. The line reads
    /// seat number, the nickname in white rich text, then desc. The countdown starts only when the
    /// panel was not already visible, because _isInCountDown has just been reset and cannot guard
    /// here.
    /// </summary>
    private void ShowPunishmentPeopleStage()
    {
        foreach (GameObject obj in _compareDigitalSvgaList)
        {
            UnityEngine.Object.Destroy(obj);
        }
        _compareDigitalSvgaList.Clear();
        _isShowCompareDigitalAnim = false;
        _isInCountDown = false;
        HideChoosePunishmentBtn();
        _idiomGameBeginStage.SetActive(false);
        _digitalBombBeginStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(false);
        _compareDigitalBeginStage.SetActive(false);
        bool wasShown = _showPunishmentPeopleStage.activeSelf;
        _showPunishmentPeopleStage.SetActive(true);
        GameObject[] gameObjects = _showPunishmentPeopleStage.GetComponent<UIItem>().relatedGameObject;
        GameObject[] gameObjects2 = gameObjects[0].GetComponent<UIItem>().relatedGameObject;
        HttpLoad.inst.LoadGif(curGameData.TruthFailUser.avatar, gameObjects2[0].GetComponent<UIImage>(),null,false);
        gameObjects2[1].GetComponent<SvgaComponent>().PlaySvga(curGameData.TruthFailUser.heads);
        String str = curGameData.TruthFailUser.wheat_number + "号麦 " + "<color=#FFFFFFFF>" + curGameData.TruthFailUser.nickname + "</color> " + curGameData.TruthFailUser.desc;
        gameObjects[1].GetComponent<UIText>().SetText(str);
        var tmpTextMeshPro = gameObjects[2].GetComponent<UITextMeshPro>();
        if (!wasShown)
        {
            tmpTextMeshPro.text = curGameData.countdown.ToString();
            UIManager.instance.StartCoroutine(CountDown(tmpTextMeshPro, curGameData.countdown));
        }
    }
    
    /// <summary>
    /// Destroys the dice images, shows the losing player, then rebuilds three rank slots: each
    /// slot's avatar template is hidden and a fresh clone is made beside it, and the name and count
    /// badge are cleared.
    /// </summary>
    private void SeizingThePowerOfPunishmentStage()
    {
        foreach (var obj in _compareDigitalImageList)
        {
            UnityEngine.Object.Destroy(obj.Value);
        }
        _compareDigitalImageList.Clear();
        _showPunishmentPeopleStage.SetActive(false);
        _seizingThePowerOfPunishmentStage.SetActive(true);
        GameObject[] gameObjects = _seizingThePowerOfPunishmentStage.GetComponent<UIItem>().relatedGameObject;
        GameObject[] gameObjects2 = gameObjects[0].GetComponent<UIItem>().relatedGameObject;
        HttpLoad.inst.LoadGif(curGameData.TruthFailUser.avatar, gameObjects2[0].GetComponent<UIImage>(),null,false);
        gameObjects2[1].GetComponent<SvgaComponent>().PlaySvga(curGameData.TruthFailUser.heads);
        gameObjects2[3].GetComponent<UIText>().SetText(curGameData.TruthFailUser.nickname);

        foreach (var obj in _seizingPowerPlayerItemList)
        {
            UnityEngine.Object.Destroy(obj);
        }
        _seizingPowerPlayerItemList.Clear();

        for (int i = 0; i < 3; i++)
        {
            GameObject[] gameObjects1 = gameObjects[i + 1].GetComponent<UIItem>().relatedGameObject;
            gameObjects1[0].SetActive(false);
            GameObject playerItemGo = UnityEngine.Object.Instantiate(gameObjects1[0], gameObjects1[0].transform.parent, false);
            playerItemGo.SetActive(true);
            _seizingPowerPlayerItemList.Add(playerItemGo);
            
            gameObjects1[1].GetComponent<UIText>().SetText("");
            gameObjects1[3].SetActive(false);
        }

        // Fills slots in rank order. More than three rank_list entries would index past the three
        // clones and throw.
        for (int i = 0; i < curGameData.rank_list.Count; i++)
        {
            GameObject[] gameObjects1 = gameObjects[i + 1].GetComponent<UIItem>().relatedGameObject;
            GameObject playerItemGo = _seizingPowerPlayerItemList[i];
            HttpLoad.inst.LoadGif(curGameData.rank_list[i].avatar, playerItemGo.GetComponent<UIImage>(),null,false);

            gameObjects1[1].GetComponent<UIText>().SetText(curGameData.rank_list[i].nickname);
            // The count badge shows only for a positive count, and its layout is rebuilt at once
            // so the badge fits the new number.
            gameObjects1[3].SetActive(curGameData.rank_list[i].num > 0);
            gameObjects1[4].GetComponent<UIText>().SetText(curGameData.rank_list[i].num.ToString());
            LayoutRebuilder.ForceRebuildLayoutImmediate(gameObjects1[3].transform.rectTransform());
        }

        // Seated non-hosts other than the losing player get the seize button (entry 4); everyone
        // else sees entry 5.
        if (!Singleton<TW_RoomMod>.Inst.IsHost() && curGameData.TruthFailUser.uid != Const.Store.userData.uid && Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            gameObjects[4].SetActive(true);
            gameObjects[5].SetActive(false);
        }
        else
        {
            gameObjects[4].SetActive(false);
            gameObjects[5].SetActive(true);
        }
        
        var uiText = gameObjects[6].GetComponent<UIText>();
        uiText.SetText(curGameData.countdown.ToString());
        if (!_isInCountDown)
        {
            UIManager.instance.StartCoroutine(CountDown2(uiText, curGameData.countdown));
        }
    }

    /// <summary>
    /// Refreshes seats 0 and 1 in the punishment panel; only the user sitting on seat 0 sees
    /// entries 3 and 4.
    /// </summary>
    private void PunishmentStage()
    {
        _seizingThePowerOfPunishmentStage.SetActive(false);
        _punishmentStage.SetActive(true);
        foreach (var item in m_WheatMap.Where(item =>
        {
            var itemIndex = item.Key;
            return itemIndex < 2 && !(itemIndex < 0);
        }))
        {
            item.Value.GetComponent<PlayerItem>().SetGameRoomItem(item.Key, false);
        }

        if (Singleton<TW_RoomMod>.Inst.m_WheatList.TryGetValue(0, out var wheatData) && wheatData.uid == Const.Store.userData.uid)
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
    /// Set when the compare-size dice have been flown to the seats this round; cleared in
    /// ShowPunishmentPeopleStage.
    /// </summary>
    private bool _isShowCompareDigitalAnim = false;

    
    /// <summary>
    /// Ticks once per scaled second and shows the remaining value; the caller has already written
    /// the starting value. With 3 the text goes 2, 1, 0 at 1, 2 and 3 s, and the flag is cleared at
    /// 0. A start value of 0 or less skips the loop and leaves the flag set until a stage reset
    /// clears it.
    /// </summary>
    private IEnumerator CountDown(UITextMeshPro uiTextMeshPro, int countdownTime)
    {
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
    /// Same timing as CountDown, but writes to a UIText with an "s" suffix, e.g. "2s".
    /// </summary>
    private IEnumerator CountDown2(UIText uiText, int countdownTime)
    {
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
    /// Latest stage message, null until the first "UI_OnRoomGameStageUpdate"; its isPrepare holds
    /// the user's local ready state across messages.
    /// </summary>
    private Msg33_82 curGameData;

    private List<GameObject> gameStageLabelOn;

    private List<GameObject> gameStageLabelOff;

    private List<GameObject> gameStageArrowOn;

    private List<GameObject> gameStageArrowOff;
    
    private UIText descT;
    
    /// <summary>
    /// Decrements before comparing and reveals once the remaining time is at or below
    /// wait_countdown. With countdown 10 and wait 3 it waits 6 s, then reveals at 3. The reveal
    /// swaps the waiting view for the game icon, hides the animation clones and loads each player's
    /// dice face from number_list. It exits with yield break without clearing _isInCountDown, and a
    /// countdown of 0 or less reveals nothing.
    /// </summary>
    private IEnumerator CountDown3(GameObject[] gameObjects)
    {
        _isInCountDown = true;
        int countdownTime = curGameData.countdown;
        int waitTime =  curGameData.wait_countdown;
        while (countdownTime > 0)
        {
            countdownTime--;
            if (countdownTime <= waitTime)
            {
                gameObjects[3].SetActive(false);
                gameObjects[0].SetActive(true);
                HttpLoad.inst.LoadGif(curGameData.game_icon, gameObjects[0].GetComponent<UIImage>(), null, false);

                foreach (GameObject obj in _compareDigitalSvgaList)
                {
                    obj.SetActive(false);
                }
                // 展示结果
                foreach (var item in curGameData.number_list)
                {
                    if (_compareDigitalImageList.TryGetValue(item.uid, out GameObject diceObj))
                    {
                        diceObj.SetActive(true);
                        HttpLoad.inst.LoadGif(item.pic, diceObj.GetComponent<UIImage>(), null, false);
                    }
                }
                
                yield break;
            }

            yield return new WaitForSeconds(1);
        }
    }
    
    #region 事件
    public void OnPrepareBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthPrepare();
    }
    
    public void OnCancelPrepareBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthCancelPrepare();
    }
    
    /// <summary>
    /// Ignored without a value or when the user is not host; the value is the game id set on the
    /// choice item.
    /// </summary>
    public void OnSelectGameBtnClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }
        if (!Singleton<TW_RoomMod>.Inst.IsHost())
        {
            return;
        }
        int gameId = Convert.ToInt32(b);
        Singleton<TW_RoomMod>.Inst.TruthSelectGame(gameId);
    }
    
    /// <summary>
    /// Value 1 comes from the restart button and ends the game; any other value starts it.
    /// </summary>
    public void OnStartGameBtnClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }

        if (Convert.ToInt32(b) == 1) // 重新开始
        {
            Singleton<TW_RoomMod>.Inst.TruthGameEnd();
            return;
        }
        Singleton<TW_RoomMod>.Inst.TruthStartGame();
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
    
    /// <summary>
    /// b is a seat index; an empty seat makes the m_WheatList indexer throw KeyNotFoundException.
    /// </summary>
    public void OnSetFailUserBtnClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }
        int wheatPos = Convert.ToInt32(b);
        int uid = Singleton<TW_RoomMod>.Inst.m_WheatList[wheatPos].uid;
        Singleton<TW_RoomMod>.Inst.TruthSetFailUser(uid);
    }
    
    public void OnSetPunishStatusBtnClick(int a, object b)
    {
        // Convert.ToInt32 turns a null value into 0.
        int status = Convert.ToInt32(b);
        Singleton<TW_RoomMod>.Inst.TruthSetPunishStatus(status);
    }

    public void OnShowNumberBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.TruthShowNumber();
    }
    
    /// <summary>
    /// Shows a punishment pick button on every occupied seat except the host seat; each occupied
    /// seat key must exist in m_WheatMap or the lookup throws.
    /// </summary>
    private void OnChoosePunishmentBtnClick(int a, object b)
    {
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Key != 2)
            {
                m_WheatMap[item.Key].GetComponent<PlayerItem>().ShowPunishmentBtn(item.Key);
            }
        }
    }
    
    private void HideChoosePunishmentBtn()
    {
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Key != 2)
            {
                m_WheatMap[item.Key].GetComponent<PlayerItem>().HidePunishmentBtn();
            }
        }
    }
    
    public void OnSeizePunishmentBtnClick(int a, object b)
    {
        Singleton<TW_RoomMod>.Inst.GiveGiftToPunishment();
    }
    
    
    /// <summary>
    /// After room login, requests the current truth-game state so the stage panels can be rebuilt.
    /// </summary>
    private void OnRoomLogin(object b = null)
    {
        Debugger.Log("OnRoomLogin");
        Singleton<TW_RoomMod>.Inst.SendInitGameTruthMsg();

    }
    
    /// <summary>
    /// Expects a NetResponse whose data serialises to TotalRoomGiftData JSON and shows it in the
    /// punishment window; another argument type makes the cast yield null and the access throw.
    /// </summary>
    private void OnGetPunishmentPower(object b = null)
    {
        Debugger.Log("OnRoomLogin");
        TotalRoomGiftData roomGiftInfo = JsonConvert.DeserializeObject<TotalRoomGiftData>(((b as NetResponse).data).ToString());
        DlgGetPunishmentWindow._ins.Open(null, null, roomGiftInfo);
    }

    /// <summary>
    /// Ignores anything but a red-packet response; otherwise it stops the countdown display, shows
    /// the diamonds claimed, disables the grab button and puts the game icon on it.
    /// </summary>
    private void OnGetTruthGameRedPackage(object b = null)
    {
        if (b is not GetTruthGameRedPackageResponse resp)
        {
            return;
        }

        _haveChooseGameStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(true);
        GameObject[] gameObjects = _seizingRePackageBeginStage.GetComponent<UIItem>().relatedGameObject;
        gameObjects[0].SetActive(false);
        gameObjects[1].GetComponent<UIText>().SetText("领取了" + resp.diamond);
        gameObjects[2].GetComponent<UIButton>().interactable = false;
        HttpLoad.inst.LoadGif(resp.game_icon, gameObjects[2].GetComponent<UIImage>(),null,false);
    }
    

    #endregion
    
        /// <summary>
        /// 房间更多操作菜单
        /// </summary>
        /// <param name="index"></param>
        /// <param name="obj"></param>
        protected override void OnGoComplaintPage(int index, object obj)
        {
            // GoToComplaint is set while the menu is open; DoBottomBoxSelected clears it and sets
            // it again only for the report option.
            GoToComplaint = true;
            string title = "取消";
            Action<int> callback = (selectedIndex =>
            {
                DoBottomBoxSelected(selectedIndex);
            });
            List<string> list = new List<string>() { "玩法", "举报房间", "退出房间" };
            List<bool> buttonRedDisabledList = new List<bool>() { false, false, false };
            UIHallUtils.ShowBottomMessageBox(title, callback, list, buttonRedDisabledList);
        }

        /// <summary>
        /// Index 0 shows the rules, 1 reports the room and 2 leaves it, matching the order of the
        /// menu list.
        /// </summary>
        private void DoBottomBoxSelected(int index)
        {
            GoToComplaint = false;
            switch (index)
            {
                case 0:
                    ShowGameRule();
                    break;
                case 1:
                    GoToComplaint = true;
                    OnComplaintBtnClick();
                    break;
                case 2:
                    OnExitRoomBtnClick();
                    break;
            }
        }
}
