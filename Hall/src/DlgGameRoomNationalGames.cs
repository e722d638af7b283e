/*
 * Drives a voice-room screen that runs a server-led series of team mini-games: a question round, a
 * tug-of-war scored from microphone volume, and a picture hunt where players tap hidden elements.
 * OnShow subscribes to room events and OnHide removes them. Every stage push goes through
 * OnStageUpdate, which caches it in curGameStage, fills in missing teams, and switches the stage
 * labels, the visible game panel and the chat height. It then refreshes the buttons and the game
 * panels. Data pushes are cached in curGameData and routed by game id; OnStageUpdate replays the
 * cached data so scores stay current across stage changes. Voice sub-channels are joined and left
 * as rounds start and reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using GameCode.Scripts.Manager;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using Sirenix.Utilities;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using Selrevio;
using Selrevio.Rtc;

/// <summary>
/// Seat and chat behaviour comes from DlgSimpleRoom. This class adds the national-games area on
/// top, and other dialogs reach it through the shared instance below.
/// </summary>
public class DlgGameRoomNationalGames : DlgSimpleRoom
{
    /// <summary>
    /// Single shared instance, created eagerly; Open, Clear and the show/hide callbacks all run on
    /// this one object.
    /// </summary>
    public static DlgGameRoomNationalGames _ins = new DlgGameRoomNationalGames();

    /// <summary>
    /// Thumbnails built by InitHuntGame, one per entry of curGameHuntInfo.ItemList and in the same
    /// order; UpdateHuntGameFind indexes both lists with the same i.
    /// </summary>
    private List<UIItem> answerImgItem = new List<UIItem>();

    /// <summary>
    /// True once the hunt board for the current round has been built. It is reset when a non-hunt
    /// stage arrives and in Clear, so the next hunt round rebuilds the board. OnStageUpdate
    /// requests element data only while it is false.
    /// </summary>
    private bool gameHuntInited;
    
    /// <summary>
    /// Hunt panel. Child 0 holds the main picture and its HuntGamePanel, 1 is the thumbnail parent,
    /// 2 the thumbnail template, 3 and 6 the score groups, 4/5 the blue score and increment, and
    /// 7/8 the red ones.
    /// </summary>
    private UIItem huntGameItem;

    private HuntGamePanel _huntGamePanel;

    private bool _isFirstShowTeamList;
    private Vector2 _MidTrfOffSetMax;
    /// <summary>
    /// Quarter-second repeating timer that calls UpdateTime. OnShow creates it only when null, and
    /// OnHide removes it and nulls it.
    /// </summary>
    private GmTimer m_Timer;
    private GameObject _topRightZone;
    /// <summary>
    /// One-second polling timer for the private chat list, created on every OnShow and removed in
    /// OnHide.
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
    private GameObject _gameAnswerWindow;
    private UIItem _tugOfWarWindowItem;
    /// <summary>
    /// The three game panels in order: answer, hunt, tug-of-war. OnStageUpdate shows the one whose
    /// position equals the current game's position in game_list.
    /// </summary>
    private List<GameObject> gameContainerList;
    /// <summary>
    /// Last stage push. It stays null until the first push arrives, and OnStageUpdate replaces null
    /// teams and user lists so later code can loop over UserList without checks.
    /// </summary>
    private Msg33_93_NationalGame curGameStage;
    /// <summary>
    /// Last game-data push, kept across stage changes so OnStageUpdate can replay it.
    /// </summary>
    private Msg33_98 curGameData;
    private Msg33_102 curGameHuntInfo;
    private Msg33_103 curGameHuntData;
    /// <summary>
    /// Three label pairs (lit and unlit), one per game slot, plus the two arrows between slots.
    /// OnStageUpdate lights every slot before the current one.
    /// </summary>
    private List<GameObject> gameStageLabelOn;
    private List<GameObject> gameStageLabelOff;
    private List<GameObject> gameStageArrowOn;
    private List<GameObject> gameStageArrowOff;
    private UIText descT;
    private GameObject gameCloseBtn;
    private UIButton gameStartBtn;
    private UIText gameStartT;
    private bool needUpdateGameData;
    private UIText _gameTip;
    /// <summary>
    /// Seconds text shown beside _gameTip, shared by the hunt countdown and by the answer
    /// countdown.
    /// </summary>
    private UIText _gameTipCountDown;
    private GameObject _participateBtn;
    private GameObject _cancelParticipateBtn;
    private GameObject _comeOnBlueSquare;
    private GameObject _comeOnBlueSquareTwo;
    private GameObject _comeOnRedSquare;
    private GameObject _comeOnRedSquareTwo;
    /// <summary>
    /// Handle of the countdown coroutine last started on UIManager.instance. The answer round stops
    /// the previous one before starting a new one.
    /// </summary>
    private Coroutine _countDownCoroutine;

    /// <summary>
    /// Refreshes the hunt header and scores from the stage push. Any non-hunt game id resets both
    /// hunt flags and returns, so a later hunt round starts clean. In waiting state 0, huntTime is
    /// preloaded from the server countdown so the countdown shows the full value when play starts.
    /// In playing state 1, the countdown coroutine starts only if none is running.
    /// </summary>
    private void UpdateHuntGameStage()
    {
        if (curGameStage.GameId != 4)
        {
            gameHuntInited = false;
            gameHuntCountDown = false;
            return;
        }

        switch (curGameStage.GameState)
        {
            case 0:
                _gameTip.text = curGameStage.WaitingTitle;
                _gameTipCountDown.text = "";
                // Example: a countdown of 60 sets huntTime to 60, and HuntCountDown later shows
                // "60s" first.
                huntTime = curGameStage.NationalGameInfo.countdown;
                if (gameHuntCountDown == true)
                {
                    gameHuntCountDown = false;
                }

                break;
            case 1:
                _gameTip.text = $"已找到{curGameStage.NationalGameInfo.player_find_num}" +
                                $"/{curGameStage.NationalGameInfo.total_num}种元素";
                if (gameHuntCountDown == false && curGameStage.GameState == 1)
                {
                    //游戏倒计时更新
                    if (huntTime == 0)
                    {
                        huntTime = curGameStage.NationalGameInfo.countdown;
                    }

                    _countDownCoroutine = UIManager.instance.StartCoroutine(HuntCountDown());
                }

                break;
        }

        // The "(+N)" increment appears only when the cached data gives the team a positive score.
        // The layout rebuild resizes the score group immediately so the two texts do not overlap
        // for a frame.
        huntGameItem.relatedGameObject[4].GetComponent<UIText>().text = $"{curGameStage.Team1.Score}";
        huntGameItem.relatedGameObject[5].GetComponent<UIText>().text =
            curGameData != null && curGameData.Team1Score > 0 ? $"(+{curGameData.Team1Score})" : "";
        LayoutRebuilder.ForceRebuildLayoutImmediate(huntGameItem.relatedGameObject[3].GetComponent<RectTransform>());
        huntGameItem.relatedGameObject[7].GetComponent<UIText>().text = $"{curGameStage.Team2.Score}";
        huntGameItem.relatedGameObject[8].GetComponent<UIText>().text =
            curGameData != null && curGameData.Team2Score > 0 ? $"(+{curGameData.Team2Score})" : "";
        LayoutRebuilder.ForceRebuildLayoutImmediate(huntGameItem.relatedGameObject[6].GetComponent<RectTransform>());
    }

    /// <summary>
    /// Called for hunt data pushes. It writes the server countdown into the shared huntTime field,
    /// which the running HuntCountDown reads on every tick, so the displayed seconds resync without
    /// restarting the coroutine. The found count adds player and audience finds, for example 3 + 2
    /// of 10 gives "已找到5/10种元素".
    /// </summary>
    private void UpdateHuntGameData()
    {
        if (curGameData.GameInfo != null&& curGameStage !=null)
        {
            huntTime = curGameData.GameInfo.Countdown;
            _gameTip.text = $"已找到{curGameData.GameInfo.PlayerFindNum + curGameData.GameInfo.AudienceFindNum}/{curGameData.GameInfo.TotalNum}种元素";

            //游戏倒计时更新
            if (gameHuntCountDown == false && curGameStage.GameState == 1)
            {
                _countDownCoroutine = UIManager.instance.StartCoroutine(HuntCountDown());
            }
        }
        else
        {
            // Without GameInfo there is nothing to count down from, so the seconds text is
            // blanked.
            _gameTipCountDown.text = "";
        }
    }

    private bool gameHuntCountDown;

    private int huntTime;


    /// <summary>
    /// Counts huntTime down once per second through the shared field. Trace from 3: it shows "3s",
    /// then "2s" and waits, "1s" and waits, "0s" and waits. After that last wait it clears the
    /// running flag and hides the text, so each value stays up for about one second.
    /// </summary>
    private IEnumerator HuntCountDown()
    {
        gameHuntCountDown = true;
        _gameTipCountDown.gameObject.SetActive(true);
        _gameTipCountDown.SetText(huntTime.ToString() + "s");
        while (huntTime > 0)
        {
            huntTime--;
            _gameTipCountDown.SetText(huntTime.ToString() + "s");
            yield return new WaitForSeconds(1f);
            if (huntTime == 0)
            {
                gameHuntCountDown = false;
                _gameTipCountDown.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds the hunt board once per round. It loads the main picture, destroys thumbnails left
    /// from an earlier round, creates one thumbnail per element with its found marker, sizes the
    /// click panel to the picture dimensions from the server, and binds the click handler.
    /// </summary>
    private void InitHuntGame()
    {
        if (!gameHuntInited)
        {
            gameHuntInited = true;
            HttpLoad.inst.LoadImage(curGameHuntInfo.Pic, huntGameItem.relatedGameObject[0].GetComponent<UIImage>());
            if (answerImgItem != null && answerImgItem.Count > 0)
            {
                for (int i = 0; i < answerImgItem.Count; i++)
                {
                    Destroy(answerImgItem[i].gameObject);
                }

                answerImgItem.Clear();
            }

            // Each clone comes from the inactive template, so it must be activated; the marker
            // (child 1) shows when FindTeam is non-zero, meaning some team has already found that
            // element.
            for (int i = 0; i < curGameHuntInfo.ItemList.Count; i++)
            {
                GameObject imgItemGo = Instantiate(huntGameItem.relatedGameObject[2],
                    huntGameItem.relatedGameObject[1].transform);
                imgItemGo.SetActive(true);
                UIItem imgItem = imgItemGo.GetComponent<UIItem>();
                answerImgItem.Add(imgItem);
                HttpLoad.inst.LoadImage(curGameHuntInfo.ItemList[i].ImgUrl,
                    imgItem.relatedGameObject[0].GetComponent<UIImage>());
                imgItem.relatedGameObject[1].SetActive(curGameHuntInfo.ItemList[i].FindTeam != 0);
            }

            _huntGamePanel = huntGameItem.relatedGameObject[0].GetComponent<HuntGamePanel>();
            _huntGamePanel.SetMaxSize(curGameHuntInfo.Width, curGameHuntInfo.Height);
            // The handler list is cleared before adding, so building the board again does not
            // stack duplicate click handlers.
            _huntGamePanel.onImageClick = null;
            _huntGamePanel.onImageClick += OnImageClick;
        }
    }

    /// <summary>
    /// Sends the tapped picture coordinates to the server. The bool that comes back through the
    /// callback is passed to ShowClickEffect at the same point.
    /// </summary>
    private void OnImageClick(int x, int y)
    {
        CommitElementPosition(x, y, (b =>
        {
            _huntGamePanel.ShowClickEffect(x, y, b);
        }));
    }

    /// <summary>
    /// Marks the thumbnail whose element Id matches the pushed find. It works because answerImgItem
    /// was filled in ItemList order.
    /// </summary>
    private void UpdateHuntGameFind()
    {
        for (int i = 0; i < curGameHuntInfo.ItemList.Count; i++)
        {
            if (curGameHuntInfo.ItemList[i].Id == curGameHuntData.Id)
            {
                answerImgItem[i].relatedGameObject[1].SetActive(curGameHuntData.FindTeam != 0);
            }
        }
    }

    /// <summary>
    /// Loads the prefab, then pushes this dialog's name so it becomes the top entry of the shared
    /// UI name stack.
    /// </summary>
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgGameRoomNationalGames", closeF, trs);
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    // 界面被关闭释放代码
    public override void Clear()
    {
        _inviteCdTime = 0;
        // 恢复状态
        BackToGameType = GameType.none;

        m_WheatMap.Clear();
        wheatPosDic.Clear();
        TW_RoomMod.Inst.m_WheatList.Clear();
        TW_RoomMod.Inst.m_TeamUserList.Clear();
        TW_RoomMod.Inst.m_TeamUserDic.Clear();
        m_ChatEnterMsgResponseDataList.Clear();
        if (_uidToSubChannel.TryGetValue(Store.userData.uid, out var chanl))
        {
            AgoraManager.inst.MuteLocalAudioStream(true, true);
            LeaveMultiChannel(chanl);
        }

        base.Clear();
        gameHuntCountDown = false;
        gameHuntInited = false;
    }

    private bool _isfirst = true;
    // 界面初始化代码
    public override void OnInit(GameObject Go)
    {
        _isfirst = true;
        // 查找主UIMod
        m_WheatMap.Clear();
        var objs = m_Dlg.relatedGameObject;
        m_WheatMap[2] = objs[0];
        wheatPosDic[2] = objs[0].transform;
        m_WheatMap[2].AddComponent<PlayerItem>().InitGameRoomNational();

        var wheatLs = objs[1].GetComponent<UIItem>().relatedGameObject;
        for (var i = 0; i < wheatLs.Length; i++)
        {
            wheatLs[i].AddComponent<PlayerItem>().InitGameRoomNational();
            // Keys start at 3 after the host's 2. Example: with eight child seats the keys are 3
            // to 10, and SetPlayerInfo walks every key from 2 upward.
            int mapIdx = i + 2 + 1;
            m_WheatMap.Add(mapIdx, wheatLs[i]);
            wheatPosDic[mapIdx] = wheatLs[i].transform;
        }

        micTimeLabel = objs[2].GetComponent<UIText>();
        openMicBtn = objs[3];
        manageMicBtn = objs[4];
        micStateLabel = objs[5].GetComponent<UIText>();
        micManageLabel = objs[6].GetComponent<UIText>();
        msgInputField = objs[7].GetComponent<UIInputField>();
        // 队伍按钮对象
        teamBtn0 = objs[8].transform.Find("T_Btn_0").gameObject;
        teamBtn1 = objs[8].transform.Find("T_Btn_1").gameObject;
        teamBtn2 = objs[8].transform.Find("T_Btn_2").gameObject;
        roomNameT = objs[10].GetComponent<UIMarqueeText>();
        roomIdT = objs[11].GetComponent<UIText>();
        rankItem = objs[12];
        BottomTip = objs[19];
        // 添加的游戏UI所以游戏窗口底部容器节点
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
        // Game header node. Children 0–5 are the slot labels, 6–9 the arrows, 10 the description,
        // 11 close, 12 start, and 13 the tip text.
        var gameNode = objs[35].GetComponent<UIItem>();
        gameStageLabelOn = new List<GameObject>
        {
            gameNode.relatedGameObject[0],
            gameNode.relatedGameObject[1],
            gameNode.relatedGameObject[2],
        };
        gameStageLabelOff = new List<GameObject>
        {
            gameNode.relatedGameObject[3],
            gameNode.relatedGameObject[4],
            gameNode.relatedGameObject[5],
        };
        gameStageArrowOn = new List<GameObject>
        {
            gameNode.relatedGameObject[6],
            gameNode.relatedGameObject[7],
        };
        gameStageArrowOff = new List<GameObject>
        {
            gameNode.relatedGameObject[8],
            gameNode.relatedGameObject[9],
        };
        descT = gameNode.relatedGameObject[10].GetComponent<UIText>();
        gameCloseBtn = gameNode.relatedGameObject[11];
        gameStartBtn = gameNode.relatedGameObject[12].GetComponent<UIButton>();
        gameStartT = gameStartBtn.GetComponentInChildren<UIText>();
        // Hidden until SetPlayerInfo shows it, which happens only for the host.
        gameStartBtn.gameObject.SetActive(false);
        _gameTip = gameNode.relatedGameObject[13].GetComponent<UIText>();
        _gameTipCountDown = _gameTip.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
        // Only the first three games get label names, because there are three label slots; further
        // entries in game_list get no label.
        for (int i = 0; i < TW_RoomMod.Inst.RoomInfo.GameCustom.game_list.Count; i++)
        {
            if (i < gameStageLabelOn.Count)
            {
                gameStageLabelOn[i].GetComponentInChildren<UIText>().text =
                    TW_RoomMod.Inst.RoomInfo.GameCustom.game_list[i].game_name;
                gameStageLabelOff[i].GetComponentInChildren<UIText>().text =
                    TW_RoomMod.Inst.RoomInfo.GameCustom.game_list[i].game_name;
            }
        }

        _midArea = objs[36];
        gameContainerList = new List<GameObject>
        {
            objs[36].GetComponent<UIItem>().relatedGameObject[0],
            objs[36].GetComponent<UIItem>().relatedGameObject[1],
            objs[36].GetComponent<UIItem>().relatedGameObject[2],
        };
        // The answer window, hunt panel and tug-of-war window are cached separately, because their
        // children are reached by index many times.
        _gameAnswerWindow = gameContainerList[0];
        huntGameItem = gameContainerList[1].GetComponent<UIItem>();
        _tugOfWarWindowItem = gameContainerList[2].GetComponent<UIItem>();
        // Children of the answer window's confrontation zone. Element 8 is the power indicator
        // moved by RefreshRedBlueConfrontationZone2, and its starting position is kept so the
        // offset is always measured from the same point.
        var u = _gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIItem>().relatedGameObject;
        _powerOriginalPos = (Vector2)u[8].transform.localPosition;
        _rightAnswerUIOriginalPos = (Vector2)u[9].transform.localPosition;
        // Chat list inside the middle area; OnStageUpdate resizes it to the space the visible game
        // panel leaves.
        chatAreaRect = objs[36].GetComponent<UIItem>().relatedGameObject[4].GetComponent<RectTransform>();
        _confessionBtn = objs[45];
        DoOnInit();
        // Button events in group 10, keyed by id: host start, join, cancel join, support a team
        // (the payload is the team number), and claim award.
        SetEvent(10, 10000, OnHostBtnClick);
        SetEvent(10, 10001, OnJoinBtnClick);
        SetEvent(10, 10002, OnCancelJoinBtnClick);
        SetEvent(10, 10010, OnSupportTeamBtnClick);
        SetEvent(10, 10030, OnGetAwardBtnClick);
    }

    /// <summary>
    /// Undoes OnShow. It removes both timers, every room and voice listener, and the stage handler
    /// under both of its event names, then closes the overlay dialogs opened for this room.
    /// </summary>
    override public void OnHide(int Code)
    {
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = null;
        base.OnHide(Code);
        DoOnHide();
        // Event names must match the ones registered in OnShow exactly, or the handler stays
        // subscribed after the dialog is hidden.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomGameStageUpdate", OnStageUpdate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomGameNationalData", OnGameDataUpdate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomGameNationalHuntInfo", OnGameHuntInfoUpdate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomGameNationalHuntData", OnGameHuntDataUpdate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomLogin", OnRoomLogin);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnGetPunishmentPower", OnGetPunishmentPower);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnGetTruthGameRedPackage", OnGetTruthGameRedPackage);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnRoomGameNationalStageUpdate", OnStageUpdate);
        AMessageProcess.DelMessageListenerNet(-1001, OnMySelfVolumeRecv);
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
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
    }

    private int _inviteCdTime;
    private bool _isShowCompareDigitalAnim;

    //界面显示代码
    public override void OnShow()
    {
        // Clears pending texture loads before base.OnShow, so loads queued by an earlier screen do
        // not land on this one.
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();
        DoOnShow();
        teamCaptainTaskBtn.SetActive(TW_RoomMod.Inst.IsHallCaptain);
        // The background is tinted white only in the callback, which runs once the cover has
        // loaded.
        HttpLoad.inst.LoadGif(TW_RoomMod.Inst.RoomInfo.ImgCoverApp, bgImage, () =>
        {
            bgImage.color = Color.white;
        }, false);
        TW_RoomMod.Inst.GetWKRoomInfo();
        // Resetting the apply countdown lets SetPlayerInfo put "上麦" back on the mic label.
        m_ApplayTime = 0;
        micTimeLabel.SetText("上麦");
        UIHallUtils.HideMask();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        // Stage updates are received under two event names, and both call OnStageUpdate;
        // RefreshGameAreaState dispatches the second one itself.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomGameNationalStageUpdate", OnStageUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomGameNationalData", OnGameDataUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomGameNationalHuntInfo", OnGameHuntInfoUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomGameNationalHuntData", OnGameHuntDataUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PullUpNativeKeyBoard", PullUpNativeKeyBoard);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomLogin", OnRoomLogin);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnGetPunishmentPower", OnGetPunishmentPower);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnGetTruthGameRedPackage", OnGetTruthGameRedPackage);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_OnRoomGameStageUpdate", OnStageUpdate);
        AMessageProcess.AddMessageListenerNet(-1001, OnMySelfVolumeRecv);
        // Guarded so a repeated OnShow without OnHide does not create a second quarter-second
        // timer.
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.InstanceSecUpdateInfinite, true, 0.25f, UpdateTime);
        }
        TW_RoomMod.Inst.GetReconnectState();
        // The team tab reads "歌房" in song rooms and "队列" otherwise. When AppConst.IsArraign is
        // false, room game ids 15 and 23 show "房间" instead.
        if (teamBtn0.activeSelf && teamLabel0 != null)
        {
            teamLabel0.SetText(TW_RoomMod.Inst.IsSongRoom() ? "歌房" : "队列");
            if (AppConst.IsArraign == false)
            {
                if (TW_RoomMod.Inst.RoomInfo.Gameid == 15 || TW_RoomMod.Inst.RoomInfo.Gameid == 23)
                {
                    teamLabel0.SetText("房间");
                }
            }
        }
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        TW_RoomMod.Inst.GetOrderList();
        ShowRoomInfo();
        // Only the first show passes a non-null argument, and SetPlayerInfo turns it into the bool
        // flag given to each seat item.
        SetPlayerInfo(_isfirst ? (object)1 : null);
        _isfirst = false;
        SetMangerBtnState();
        //打开活动
        DlgFloatActivity._ins.Open(null, Tp<Transform>.Get(m_Cmp["Root"]),
            new object[]
            {
                "https://cdn.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png",
                ""
            });
        GoToComplaint = false;
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.InstanceSecUpdateInfinite, true, 1f,
            () => { TW_RoomMod.Inst.GetPrivateChatMessageList(); });
        // Hall captains get the task window opened automatically when the cooldown check reports
        // true.
        if (TW_RoomMod.Inst.IsHallCaptain)
        {
            TW_RoomMod.Inst.CheckCaptainTasKWindowsCD((b =>
            {
                if (b)
                {
                    OnTaskClick(0, null);
                }
            }));
        }

        RefreshMuteIcon();
    }

    //界面领域释放代码
    override public void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    /// <summary>
    /// Voice sub-channel names joined by AddSubChannel. Only the user's own uid is written, and
    /// lookups with it find the channel to leave.
    /// </summary>
    private Dictionary<int, string> _uidToSubChannel = new Dictionary<int, string>();

    /// <summary>
    /// Runs on each volume report. First it collects every speaking uid that has no seat, then
    /// mutes those not on the user's own team, so off-seat speakers are heard only by teammates.
    /// </summary>
    private void OnRecvAgoraVolume(NetResponse resp)
    {
        List<int> delKeys = new List<int>();
        foreach (KeyValuePair<int, AudioVolumeData> item in AgoraManager.inst.m_SpeakersDic)
        {
            if (!TW_RoomMod.Inst.IsUidHadWheatPos(item.Key))
            {
                delKeys.Add(item.Key);
            }
        }

        for (int i = 0; i < delKeys.Count; i++)
        {
            if (!TW_RoomMod.Inst.JudgeSameTeam(delKeys[i]))
            {
                AgoraManager.inst.MuteRemoteAudioByUid(delKeys[i], true);
            }
        }
    }

    /// <summary>
    /// Refreshes the seats, the mic button label, the management buttons and the game area. The bgm
    /// button shows only when the own uid equals one of three fixed values.
    /// </summary>
    private void SetPlayerInfo(object b = null)
    {
        var aoMni = Store.userData.uid == 20684160 || Store.userData.uid == 20931452 || Store.userData.uid == 24954634;
        _bgmBtn.SetActive(aoMni);
        // 更新坑位上麦玩家槽
        foreach (var item in m_WheatMap)
        {
            // Every key from OnInit is at least 2, so every seat, host seat included, is
            // refreshed.
            if (item.Key >= 2)
            {
                item.Value.GetComponent<PlayerItem>().SetGameRoomNationnalItem(item.Key, b != null);
            }
        }

        //更新按钮文字
        if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
        {
            if (m_ApplayTime > 0)
            {
                m_ApplayTime = 0;
                TimerManager.Instance.RemoveTimer(m_ApplayTimer);
            }

            micTimeLabel.SetText("下麦");
        }
        else
        {
            if (m_ApplayTime <= 0)
            {
                micTimeLabel.SetText("上麦");
            }
        }

        SetMangerBtnState();
        // Replays the cached stage so host-only and seat-dependent parts follow the new seat
        // state.
        RefreshGameAreaState();
        gameStartBtn.gameObject.SetActive(TW_RoomMod.Inst.IsHost());
    }

    /// <summary>
    /// Re-dispatches the cached stage on the second stage event name, which runs OnStageUpdate
    /// again. It does nothing before the first push.
    /// </summary>
    private void RefreshGameAreaState()
    {
        Debugger.Log("SetPlayerInfo:" + TW_RoomMod.Inst.IsHost());
        if (curGameStage != null)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", curGameStage);
        }
    }

    private void SetApplyWheatListInfo(object b = null)
    {
        //更新按钮文字
        SetApplyListInfo();
    }

    /// <summary>
    /// Shows "排麦" when nobody has applied; otherwise it shows the count, for example "3".
    /// </summary>
    private void SetApplyListInfo()
    {
        int total = TW_RoomMod.Inst.m_ApplyList.Count;
        if (total == 0)
        {
            micManageLabel.SetText("排麦");
        }
        else
        {
            micManageLabel.SetText(total.ToString());
        }
    }

    /// <summary>
    /// The manage button and the top-right icon are shown only to the host. The icon also needs a
    /// non-empty AllWheatIcon; otherwise it is hidden.
    /// </summary>
    private void SetMangerBtnState()
    {
        bool flag = TW_PlayerMod.Inst.JudgeSelfHoster();
        Utils.SafeActive(manageMicBtn, flag);
        SetOpenMicState();

        if (!string.IsNullOrEmpty(TW_RoomMod.Inst.RoomInfo.AllWheatIcon) & flag)
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(true);
            HttpLoad.inst.LoadGif(TW_RoomMod.Inst.RoomInfo.AllWheatIcon,
                _topRightZone.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>());
        }
        else
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        }
    }

    /// <summary>
    /// The mic toggle is visible to users who are seated or in a team. Anyone who is neither is
    /// forced to a closed mic and muted, so audio cannot keep flowing after leaving.
    /// </summary>
    private void SetOpenMicState()
    {
        bool f1 = TW_PlayerMod.Inst.JudgeSelfOnWheat();
        bool f2 = TW_PlayerMod.Inst.JudgeSelfIsInTeam();
        // 均为空：自己不在麦位也不在房间 隐藏开麦按钮
        Utils.SafeActive(openMicBtn, f1 | f2);
        micStateLabel.SetText(IsOpenMic ? "闭麦" : "开麦");

        if (!f1 && !f2)
        {
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream(true, true);
        }
    }

    /// <summary>
    /// The payload is the seat key. Tapping someone else's seat opens their profile. An unseated
    /// user either applies for a seat or, when no host is present, gets a confirmation to take seat
    /// 2 directly. A seated user gets a single red "下麦" option, whichever seat was tapped.
    /// </summary>
    protected override void OnPlayerClick(int _, object b)
    {
        int pos = Convert.ToInt32(b);

        if (TW_RoomMod.Inst.m_WheatList.ContainsKey(pos) && TW_RoomMod.Inst.m_WheatList[pos].uid != Store.userData.uid)
        {
            DlgPlayerInfo._ins.Open(null, null, TW_RoomMod.Inst.m_WheatList[pos].uid);
            return;
        }

        if (TW_PlayerMod.Inst.JudgeSelfOnWheat() == false)
        {
            //开房提示有停播的情况
            if (TW_PlayerMod.Inst.JudgeHasHosterLimit() && pos == 2)
            {
                UIHallUtils.ShowDynamicMessageBox("提示", "暂无主持\n您是否要上主持麦位", () =>
                {
                    // 申请上麦
                    TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, 2);
                }, "确定", null, "取消");
            }
            else
            {
                // 申请上麦
                ApplyWheat();
            }
        }
        else
        {
            var headerTil = "";
            Action<int> clickf = (id) =>
            {
                if (id == 0)
                {
                    TW_RoomMod.Inst.DownWheat();
                }
            };
            var btnTexts = new List<string>
            {
                "下麦",
            };
            var whetherRed = new List<bool>()
            {
                true
            };
            UIHallUtils.ShowBottomMessageBox(headerTil, clickf, btnTexts, whetherRed);
        }
    }

    /// <summary>
    /// Game id used when a push carries GameId 0, which routes it to the answer game.
    /// </summary>
    private int defaultGameId = 1;

    /// <summary>
    /// Starts at -1 so the first stage push always lays out the labels, panel and chat area.
    /// </summary>
    private int lastStage = -1;

    /// <summary>
    /// Handles every stage push. selectStage is 0 while Stage is 0; otherwise it is the 1-based
    /// position of GameId in game_list, and it stays 0 when the id is not found. The layout is
    /// redone only when selectStage changes. Example: game_list ids [1,4,3], GameId 4 and Stage 1
    /// give selectStage 2, so labels 0 and 1 and both arrows light up, and panel 1 shows with
    /// game_list[1]'s description.
    /// </summary>
    private void OnStageUpdate(object list)
    {
        curGameStage = (Msg33_93_NationalGame)list;
        if (curGameStage.Team1 == null)
        {
            curGameStage.Team1 = new NationalGameTeam();
        }

        if (curGameStage.Team1.UserList == null)
        {
            curGameStage.Team1.UserList = new List<UserList>();
        }

        if (curGameStage.Team2 == null)
        {
            curGameStage.Team2 = new NationalGameTeam();
        }

        if (curGameStage.Team2.UserList == null)
        {
            curGameStage.Team2.UserList = new List<UserList>();
        }

        int selectStage = 0;
        if (curGameStage.Stage != 0)
        {
            for (int i = 0; i < TW_RoomMod.Inst.RoomInfo.GameCustom.game_list.Count; i++)
            {
                if (TW_RoomMod.Inst.RoomInfo.GameCustom.game_list[i].game_id == curGameStage.GameId)
                {
                    selectStage = i + 1;
                    break;
                }
            }
        }

        if (lastStage != selectStage)
        {
            lastStage = selectStage;
            for (var index = 0; index < gameStageLabelOn.Count; index++)
            {
                var go = gameStageLabelOn[index];
                go.SetActive(index < selectStage);
            }

            for (var index = 0; index < gameStageLabelOff.Count; index++)
            {
                var go = gameStageLabelOff[index];
                go.SetActive(index >= selectStage);
            }

            for (var index = 0; index < gameStageArrowOn.Count; index++)
            {
                var go = gameStageArrowOn[index];
                go.SetActive(index < selectStage);
            }

            for (var index = 0; index < gameStageArrowOff.Count; index++)
            {
                var go = gameStageArrowOff[index];
                go.SetActive(index >= selectStage);
            }


            // Stage 0 and the first game both use index 0, so the first game's description and
            // panel show while the series waits to begin.
            var realGame = selectStage == 0 ? 0 : selectStage - 1;
            //静态图阶段提示
            descT.text = TW_RoomMod.Inst.RoomInfo.GameCustom.game_list[realGame].game_desc;
            for (int i = 0; i < gameContainerList.Count; i++)
            {
                gameContainerList[i].SetActive(i == realGame);
            }

            // The chat area takes the parent height minus the game panel height minus 122.
            // Example: a parent of 1200 with a panel of 500 leaves 578.
            chatAreaRect.sizeDelta = new Vector2(chatAreaRect.parent.rectTransform().rect.width,
                chatAreaRect.parent.rectTransform().rect.height - gameContainerList[realGame].transform.rectTransform().rect.height - 122);
            LayoutRebuilder.ForceRebuildLayoutImmediate(chatAreaRect.parent.rectTransform());
            chatArea.ForceUpdateData();
            chatArea.GetComponent<DlgRoomChatMsgPanel>().ScrollToBottom();
        }

        GameTipAndGameOverBtnChangeByStage();
        switch (curGameStage.GameState)
        {
            case 0:
                // A reward popup is built from the first GameAward and the current round powers.
                // When the rank flag is also 1, the final ranking is attached, with the total
                // power of the winning team (WinTeam 1 is blue, anything else red). The popup does
                // not open twice.
                if (curGameStage.PopupAward == 1)
                {
                    NationalGameTotalGameRewardData _nationalGameTotalGameRewardData = null;
                    if (curGameStage.PopupRank == 1)
                    {
                        _nationalGameTotalGameRewardData = new NationalGameTotalGameRewardData()
                        {
                            FinalRankData = curGameStage.FinalRankData[0],
                            TotalSquarePower = curGameStage.FinalRankData[0].WinTeam == 1
                                ? _blueSquareTotal
                                : _redSquareTotal,
                            BaseId = curGameStage.BaseId,
                        };
                    }

                    var rewardData = new NationalGameRewardData()
                    {
                        GameAward = curGameStage.GameAward[0],
                        BlueSquarePower = _bluePowerValue,
                        RedSquarePower = _redPowerValue,
                        popRank = curGameStage.PopupRank,
                        NationalGameTotalGameRewardData = _nationalGameTotalGameRewardData,
                    };
                    if (!DlgNationalGameGameReward._ins.m_OnOpen)
                    {
                        DlgNationalGameGameReward._ins.Open(null, null, rewardData);
                    }
                }

                switch (curGameStage.GameId)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                }

                break;

            case 1:
                switch (curGameStage.GameId)
                {
                    case 1:
                    case 2:
                    case 3:
                        break;
                    case 4:
                        // While the hunt plays and no board exists yet, element data is requested
                        // from the room module.
                        if (!gameHuntInited)
                        {
                            GetElementData();
                        }

                        break;
                }

                break;
        }

        //右侧布局
        CompetitionBtnChangeState();
        UpdateHuntGameStage();

        OnStageUpdateGameAnswerAndTugOfWar();

        //手动触发一次游戏数据更新
        needUpdateGameData = curGameData != null;
        if (needUpdateGameData)
        {
            OnGameDataUpdate(curGameData);
        }
    }

    /// <summary>
    /// Chooses the right-side button. All six buttons are hidden first, so exactly the ones chosen
    /// below end up visible. In the join phase (Stage 0), seated users see a disabled join button,
    /// team members see cancel, and others can join. In play (Stage 1), members cheer their own
    /// side, while seated users and non-members get both cheer buttons. Stage 2 shows none.
    /// </summary>
    private void CompetitionBtnChangeState()
    {
        InitCompetitionBtn();
        bool isPartake = false;
        //隐藏按钮的代码写在前面 方便触发一次生成
        _participateBtn.SetActive(false);
        _cancelParticipateBtn.SetActive(false);
        _comeOnBlueSquare.SetActive(false);
        _comeOnRedSquare.SetActive(false);
        _comeOnBlueSquareTwo.SetActive(false);
        _comeOnRedSquareTwo.SetActive(false);
        switch (curGameStage.Stage)
        {
            case 0: //等待游戏开放
                if (TW_RoomMod.Inst.IsUidHadWheatPos(Store.userData.uid))
                {
                    _participateBtn.SetActive(true);
                    _participateBtn.GetComponent<UIButton>().interactable = false;
                    return;
                }

                foreach (var item in curGameStage.Team1.UserList)
                {
                    if (item.uid == Store.userData.uid)
                    {
                        isPartake = true;
                        break;
                    }
                }

                foreach (var item in curGameStage.Team2.UserList)
                {
                    if (item.uid == Store.userData.uid)
                    {
                        isPartake = true;
                        break;
                    }
                }

                if (isPartake)
                {
                    _cancelParticipateBtn.SetActive(true);
                }
                else
                {
                    _participateBtn.SetActive(true);
                    _participateBtn.GetComponent<UIButton>().interactable = true;
                }

                break;
            case 1: //中间阶段
                _participateBtn.SetActive(false);
                _cancelParticipateBtn.SetActive(false);
                var isBlue = false;
                var isRed = false;
                if (TW_RoomMod.Inst.IsUidHadWheatPos(Store.userData.uid))
                {
                    _comeOnBlueSquareTwo.SetActive(true);
                    _comeOnRedSquareTwo.SetActive(true);
                    return;
                }

                foreach (var item in curGameStage.Team1.UserList)
                {
                    if (item.uid == Store.userData.uid)
                    {
                        isBlue = true;
                        break;
                    }
                }

                foreach (var item in curGameStage.Team2.UserList)
                {
                    if (item.uid == Store.userData.uid)
                    {
                        isRed = true;
                        break;
                    }
                }

                if (isBlue)
                {
                    _comeOnBlueSquare.SetActive(true);
                }
                else if (isRed)
                {
                    _comeOnRedSquare.SetActive(true);
                }
                else
                {
                    _comeOnBlueSquareTwo.SetActive(true);
                    _comeOnRedSquareTwo.SetActive(true);
                }

                break;
            case 2: //结果

                break;
        }
    }

    /// <summary>
    /// Drives the answer and tug-of-war panels. In waiting state 0, the answer game resets its
    /// counters, leaves any voice sub-channel and shows the waiting window, while tug-of-war joins
    /// the team sub-channel. In playing state 1, the answer game starts its countdown and shows the
    /// question, while tug-of-war unmutes members once per round and shows the volume totals.
    /// </summary>
    private void OnStageUpdateGameAnswerAndTugOfWar()
    {
        if (curGameStage.Stage == 0)
        {
            _gameTip.SetText("游戏即将开始");
        }

        switch (curGameStage.GameState)
        {
            case 0:
                int realGame = curGameStage.GameId == 0 ? defaultGameId : curGameStage.GameId;
                switch (realGame)
                {
                    case 1: //答题
                        _totalRightAnswer = 0;
                        // Cleared here so the next tug-of-war round unmutes its members again.
                        _isOpenMic = false;
                        if (_uidToSubChannel.TryGetValue(Store.userData.uid, out var c))
                        {
                            AgoraManager.inst.MuteLocalAudioStream(true, true);
                            LeaveMultiChannel(c);
                        }

                        ClearRedBlueConfrontationZone(_gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[1]);
                        BeforeAnswerStage();
                        RefreshRedBlueConfrontationZone(_gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[1]);
                        break;
                    case 2:
                        break;
                    case 3: //拔河
                        _isInCountDown = false;
                        _gameTip.SetText("每秒最高100力量值 共60秒");
                        _gameTipCountDown.gameObject.SetActive(false);
                        BeforeTugOfWarStage();
                        RefreshRedBlueConfrontationZone(_tugOfWarWindowItem.relatedGameObject[1]);
                        RefreshRedBlueConfrontationZone2(_tugOfWarWindowItem.relatedGameObject[1]);
                        break;
                }

                break;
            case 1: //中间阶段 答题,拔河
                switch (curGameStage.GameId)
                {
                    case 1: //答题
                        RefreshRedBlueConfrontationZone(_gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[1]);
                        _gameTip.SetText($"共{curGameStage.NationalGameInfo.total_number}题 共答对:{_totalRightAnswer} 种答案");
                        // A countdown already running from an earlier push of the same question is
                        // not restarted; only a countdown started after the flag has cleared
                        // replaces the old coroutine.
                        if (!_isInCountDown)
                        {
                            if (curGameStage.NationalGameInfo.countdown != 0)
                            {
                                _gameTipCountDown.gameObject.SetActive(true);
                                _gameTipCountDown.SetText($"{curGameStage.NationalGameInfo.countdown}s");

                                if (_countDownCoroutine != null)
                                {
                                    UIManager.instance.StopCoroutine(_countDownCoroutine);
                                    _countDownCoroutine = null;
                                }

                                _countDownCoroutine = UIManager.instance.StartCoroutine(
                                    CountDown2(_gameTipCountDown, curGameStage.NationalGameInfo.countdown));
                            }
                        }

                        AnswerStage();
                        OnAnswerGameDataUpdate();
                        RefreshRedBlueConfrontationZone2(
                            _gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[1]);
                        break;
                    case 3: //拔河
                        if (_isOpenMic == false)
                        {
                            _isOpenMic = true;
                            OnTugOfWarOpen();
                        }

                        RefreshRedBlueConfrontationZone(_tugOfWarWindowItem.relatedGameObject[1]);
                        TugOfWarStage();
                        RefreshRedBlueConfrontationZone2(_tugOfWarWindowItem.relatedGameObject[1]);
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Shows the answer waiting window. Seated users and members of either team see both team head
    /// counts. Everyone else sees element 1 in their place, with the counts hidden.
    /// </summary>
    private void BeforeAnswerStage() //等待游戏开始窗口
    {
        var win = _gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[0];
        _gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[2].SetActive(false);
        var result = false;
        win.SetActive(true);
        var c = win.GetComponent<UIItem>().relatedGameObject;
        c[0].GetComponent<UIText>().SetText(curGameStage.WaitingTitle);
        c[2].GetComponent<UIText>().SetText($"蓝队: {0}人");
        c[3].GetComponent<UIText>().SetText($"红队: {0}人");
        if (TW_RoomMod.Inst.IsUidHadWheatPos(Store.userData.uid))
        {
            result = true;
        }

        foreach (var item in curGameStage.Team1.UserList)
        {
            if (item.uid == Store.userData.uid)
            {
                result = true;
                break;
            }
        }

        foreach (var item in curGameStage.Team2.UserList)
        {
            if (item.uid == Store.userData.uid)
            {
                result = true;
                break;
            }
        }

        if (result)
        {
            c[1].SetActive(false);
            c[2].SetActive(true);
            c[3].SetActive(true);
            c[2].GetComponent<UIText>().SetText($"蓝队:{curGameStage.Team1.PeopleNum}人");
            c[3].GetComponent<UIText>().SetText($"红队:{curGameStage.Team2.PeopleNum}人");
        }
        else
        {
            c[1].SetActive(true);
            c[2].SetActive(false);
            c[3].SetActive(false);
        }
    }

    /// <summary>
    /// Shows the tug-of-war waiting window and joins the own team's voice sub-channel with the
    /// token and channel from the user's own UserList entry, so members can be heard by their team
    /// during play.
    /// </summary>
    private void BeforeTugOfWarStage()
    {
        var win = _tugOfWarWindowItem.relatedGameObject[0];
        _tugOfWarWindowItem.relatedGameObject[2].SetActive(false);
        win.SetActive(true);
        var c = win.GetComponent<UIItem>().relatedGameObject;
        c[0].GetComponent<UIText>().SetText(curGameStage.WaitingTitle);
        c[2].GetComponent<UIText>().SetText($"蓝队:{curGameStage.Team1.PeopleNum}人");
        c[3].GetComponent<UIText>().SetText($"红队:{curGameStage.Team2.PeopleNum}人");

        foreach (var item in curGameStage.Team1.UserList)
        {
            if (item.uid == Store.userData.uid)
            {
                AddSubChannel(item.sub_channel_token, item.sub_channel);
                break;
            }
        }

        foreach (var item in curGameStage.Team2.UserList)
        {
            if (item.uid == Store.userData.uid)
            {
                AddSubChannel(item.sub_channel_token, item.sub_channel);
            }
        }
    }

    private void LeaveMultiChannel(string channel)
    {
        // uid可选输入参数 不使用传0
        AgoraManager.inst.LeaveMultiChannel(channel);
    }

    /// <summary>
    /// Shows the question as "number、question". The per-question right count starts at 0 until
    /// OnAnswerGameDataUpdate writes the real value.
    /// </summary>
    private void AnswerStage()
    {
        _gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        var win = _gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[2];
        win.SetActive(true);
        var c = win.GetComponent<UIItem>().relatedGameObject;
        c[0].GetComponent<UIText>()
            .SetText($"{curGameStage.NationalGameInfo.number}、{curGameStage.NationalGameInfo.question}");
        c[1].GetComponent<UIText>().SetText($"本题答对：{0}/{curGameStage.NationalGameInfo.answer_num}种答案");
    }

    /// <summary>
    /// Shows the tug-of-war play window. The countdown runs on the window's own text, and the
    /// shared in-countdown flag stops a second one from starting while it runs. The totals come
    /// straight from the stage push.
    /// </summary>
    private void TugOfWarStage()
    {
        _gameTip.SetText($"  ");
        _tugOfWarWindowItem.relatedGameObject[0].SetActive(false);
        var win = _tugOfWarWindowItem.relatedGameObject[2];
        win.SetActive(true);
        var c = win.GetComponent<UIItem>().relatedGameObject;
        var t = c[0].GetComponent<UIText>();
        if (!_isInCountDown)
        {
            if (curGameStage.NationalGameInfo.countdown != 0)
            {
                t.SetText($"{curGameStage.NationalGameInfo.countdown}s");
                _countDownCoroutine = UIManager.instance.StartCoroutine(CountDown2(t,
                    curGameStage.NationalGameInfo.countdown));
            }
        }

        c[2].GetComponent<UIText>().SetText($"蓝队音量值: {curGameStage.Team1.Game3VolumeNum}");
        c[3].GetComponent<UIText>().SetText($"红队音量值: {curGameStage.Team2.Game3VolumeNum}");
        c[4].GetComponent<UIText>().SetText($"蓝队加油: {curGameStage.Team1.Game3SupportNum}");
        c[5].GetComponent<UIText>().SetText($"红队加油: {curGameStage.Team2.Game3SupportNum}");
    }

    /// <summary>
    /// Rebuilds both teams' avatar rows. With five members or fewer, each side is padded to three
    /// slots with imageless placeholders: blue puts placeholders before avatars, red after. Above
    /// five members, only the first five avatars are shown. Example: one blue member gives two
    /// placeholders and then one avatar.
    /// </summary>
    private void RefreshRedBlueConfrontationZone(GameObject redBlueConfrontation)
    {
        var u = redBlueConfrontation.GetComponent<UIItem>().relatedGameObject;
        u[1].GetComponent<UIText>().SetText("力量值: " + curGameStage.Team1.Score);
        u[3].GetComponent<UIText>().SetText("力量值: " + curGameStage.Team2.Score);

        //蓝方队伍刷新
        Utils.ClearChild(u[4].transform);
        if (curGameStage.Team1.UserList.Count <= 5)
        {
            // With four or five members, 3 minus the count is negative, so no placeholders are
            // added.
            for (int index = 0; index < 3 - curGameStage.Team1.UserList.Count; index++)
            {
                var addHead = GameObject.Instantiate(u[6], u[4].transform, false);
                addHead.GetComponent<UIImage>().enabled = false;
                addHead.SetActive(true);
            }

            for (int index = 0; index < curGameStage.Team1.UserList.Count; index++)
            {
                var addHead = GameObject.Instantiate(u[6], u[4].transform, false);
                addHead.GetComponent<UIImage>().enabled = true;
                addHead.SetActive(true);
                HttpLoad.inst.LoadGif(curGameStage.Team1.UserList[index].avatar,
                    addHead.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>());
            }
        }
        else
        {
            for (int index = 0; index < 5; index++)
            {
                var addHead = GameObject.Instantiate(u[6], u[4].transform, false);
                addHead.GetComponent<UIImage>().enabled = true;
                addHead.SetActive(true);
                HttpLoad.inst.LoadGif(curGameStage.Team1.UserList[index].avatar,
                    addHead.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>());
            }
        }


        //红方队伍刷新
        Utils.ClearChild(u[5].transform);
        if (curGameStage.Team2.UserList.Count <= 5)
        {
            for (int index = 0; index < curGameStage.Team2.UserList.Count; index++)
            {
                var addHead = GameObject.Instantiate(u[7], u[5].transform, false);
                addHead.GetComponent<UIImage>().enabled = true;
                // Red heads get a descending sorting order, so earlier heads draw over later ones.
                // Example: one member gets order 10, and the two placeholders get 9 and 8.
                addHead.GetComponent<Canvas>().sortingOrder = 10 - index;
                addHead.SetActive(true);
                HttpLoad.inst.LoadGif(curGameStage.Team2.UserList[index].avatar,
                    addHead.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>());
            }

            for (int index = 0; index < 3 - curGameStage.Team2.UserList.Count; index++)
            {
                var addHead = GameObject.Instantiate(u[7], u[5].transform, false);
                addHead.GetComponent<Canvas>().sortingOrder = 10 - index - curGameStage.Team2.UserList.Count;
                addHead.GetComponent<UIImage>().enabled = false;
                addHead.SetActive(true);
            }
        }
        else
        {
            for (int index = 0; index < 5; index++)
            {
                var addHead = GameObject.Instantiate(u[7], u[5].transform, false);
                addHead.GetComponent<UIImage>().enabled = true;
                addHead.GetComponent<Canvas>().sortingOrder = 10 - index;
                addHead.SetActive(true);
                HttpLoad.inst.LoadGif(curGameStage.Team2.UserList[index].avatar,
                    addHead.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>());
            }
        }
    }

    private bool _isOpenMic;

    /// <summary>
    /// Last cached team scores seen by RefreshRedBlueConfrontationZone2, used to work out how much
    /// each team gained since then.
    /// </summary>
    private int _saveLastTeam1Value;
    private int _saveLastTeam2Value;

    /// <summary>
    /// Current round power per team, copied into the reward popup.
    /// </summary>
    private int _bluePowerValue;
    private int _redPowerValue;

    /// <summary>
    /// Last total power per team, used as the winner's total in the final ranking popup.
    /// </summary>
    private int _blueSquareTotal;
    private int _redSquareTotal;

    /// <summary>
    /// Updates a confrontation zone from the stage and the cached data. It sets total and round
    /// power, spawns a floating "+N" for any gain since the last call, and slides the power
    /// indicator toward the leading side. The round values and totals are also saved for the reward
    /// popup.
    /// </summary>
    private void RefreshRedBlueConfrontationZone2(GameObject redBlueConfrontation)
    {
        if (curGameStage == null)
        {
            return;
        }

        var u = redBlueConfrontation.GetComponent<UIItem>().relatedGameObject;
        var teamBlueScoreT = u[1].GetComponent<UIText>();
        var temaBulueScoreAddLog = u[15].GetComponent<UIText>();
        var curData = curGameData;
        // The "(+N)" text is written only for a positive gain; otherwise it keeps its previous
        // text.
        if (curData != null && curData.Team1Score > 0)
        {
            teamBlueScoreT.SetText("力量值：" + curGameStage.Team1.Score.ToString());
            temaBulueScoreAddLog.SetText($"(+{curData.Team1Score})");
        }
        else
        {
            teamBlueScoreT.SetText("力量值：" + curGameStage.Team1.Score.ToString());
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(u[17].transform.rectTransform());
        var teamRedScoreT = u[3].GetComponent<UIText>();
        var temRedScoreAddLog = u[16].GetComponent<UIText>();
        if (curData != null && curData.Team2Score > 0)
        {
            teamRedScoreT.SetText("力量值：" + curGameStage.Team2.Score.ToString());
            temRedScoreAddLog.SetText($"(+{curData.Team2Score})");
        }
        else
        {
            teamRedScoreT.SetText("力量值：" + curGameStage.Team2.Score.ToString());
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(u[18].transform.rectTransform());

        var textG1Blue = u[0].GetComponent<UIText>();
        var textG1Red = u[2].GetComponent<UIText>();
        switch (curGameStage.GameId)
        {
            case 1:
                textG1Blue.SetText("本局：" + curGameStage.Team1.Game1Score.ToString());
                textG1Red.SetText("本局：" + curGameStage.Team2.Game1Score.ToString());
                _bluePowerValue = curGameStage.Team1.Game1Score;
                _redPowerValue = curGameStage.Team2.Game1Score;
                break;
            case 3:
                textG1Blue.SetText("本局：" + curGameStage.Team1.Game3Score.ToString());
                textG1Red.SetText("本局：" + curGameStage.Team2.Game3Score.ToString());
                _bluePowerValue = curGameStage.Team1.Game3Score;
                _redPowerValue = curGameStage.Team2.Game3Score;
                break;
        }

        int calValue1 = 0;
        int calValue2 = 0;

        // Gains are measured against the previous call. Example: last 30, now 50 gives a "+20"
        // float, and calling again with the same data gives 0 and no float. A drop, such as a new
        // round starting at 0, only resets the baseline.
        if (curData != null)
        {
            calValue1 = curData.Team1Score - _saveLastTeam1Value;
            calValue2 = curData.Team2Score - _saveLastTeam2Value;
            _saveLastTeam1Value = curData.Team1Score;
            _saveLastTeam2Value = curData.Team2Score;
        }

        if (curData != null && calValue1 > 0)
        {
            var go = Instantiate(u[11], temaBulueScoreAddLog.transform, false);
            var ut = go.GetComponent<UIText>();
            ut.SetText($"+{calValue1}");
            go.transform.localPosition = new Vector2(0, 20);
            go.SetActive(true);
            var sa = DOTween.Sequence();
            var rt = go.transform.rectTransform();
            // The float rises 40 units and fades out over one second, grows to 1.5× over the first
            // 0.3 seconds, and is destroyed when the sequence ends.
            sa.Append(rt.DOLocalMoveY(go.transform.localPosition.y + 40, 1))
                .Join(rt.DOScale(1.5f, 0.3f))
                .Join(ut.DOFade(0, 1)).AppendCallback(() =>
                {
                    Destroy(go);
                });
        }

        if (curData != null && calValue2 > 0)
        {
            var go = Instantiate(u[12], temRedScoreAddLog.transform, false);
            var ut = go.GetComponent<UIText>();
            ut.SetText($"+{calValue2}");
            go.transform.localPosition = new Vector2(0, 20);
            go.SetActive(true);
            var sa = DOTween.Sequence();
            var rt = go.transform.rectTransform();
            sa.Append(rt.DOLocalMoveY(go.transform.localPosition.y + 40, 1))
                .Join(rt.DOScale(1.5f, 0.3f))
                .Join(ut.DOFade(0, 1)).AppendCallback(() =>
                {
                    Destroy(go);
                });
        }

        // The indicator moves by up to 50 units from its starting position, scaled by the lead
        // over the leader's score. Example: 80 to 20 gives 60/80 = 0.75, so it moves 37.5 left. 20
        // to 80 gives −0.75, so it moves 37.5 right. Equal scores leave it centred.
        int ct = curGameStage.Team1.Score - curGameStage.Team2.Score;
        u[8].transform.localPosition =
            new Vector2(_powerOriginalPos.x - (float)((ct > 0 ? ((float)ct / (float)curGameStage.Team1.Score) :
                (ct < 0 ? ((float)ct / (float)curGameStage.Team2.Score) : 0d))) * 50, _powerOriginalPos.y);

        _blueSquareTotal = curGameStage.Team1.Score;
        _redSquareTotal = curGameStage.Team2.Score;
    }

    /// <summary>
    /// Resets a zone to its pre-round look: both round scores read 0, the indicator is back at its
    /// starting position, and the countdown is hidden.
    /// </summary>
    private void ClearRedBlueConfrontationZone(GameObject redBlueConfrontation)
    {
        var u = redBlueConfrontation.GetComponent<UIItem>().relatedGameObject;
        var teamBlueScoreT = u[0].GetComponent<UIText>();
        var teamRedScoreT = u[2].GetComponent<UIText>();
        teamBlueScoreT.SetText("本局：0");
        teamRedScoreT.SetText("本局：0");
        u[8].transform.localPosition = new Vector2(_powerOriginalPos.x, _powerOriginalPos.y);
        _gameTipCountDown.gameObject.SetActive(false);
    }

    private Vector2 _powerOriginalPos;

    private int _totalRightAnswer;

    private Vector2 _rightAnswerUIOriginalPos;

    /// <summary>
    /// Binds the six right-side buttons from the middle area the first time they are needed; later
    /// calls keep the existing references.
    /// </summary>
    private void InitCompetitionBtn()
    {
        var c = _midArea.GetComponent<UIItem>().relatedGameObject[3];
        if (_participateBtn == null)
        {
            _participateBtn = c.GetComponent<UIItem>().relatedGameObject[0];
        }

        if (_cancelParticipateBtn == null)
        {
            _cancelParticipateBtn = c.GetComponent<UIItem>().relatedGameObject[1];
        }

        if (_comeOnBlueSquare == null)
        {
            _comeOnBlueSquare = c.GetComponent<UIItem>().relatedGameObject[2];
        }

        if (_comeOnBlueSquareTwo == null)
        {
            _comeOnBlueSquareTwo = c.GetComponent<UIItem>().relatedGameObject[3];
        }

        if (_comeOnRedSquare == null)
        {
            _comeOnRedSquare = c.GetComponent<UIItem>().relatedGameObject[4];
        }

        if (_comeOnRedSquareTwo == null)
        {
            _comeOnRedSquareTwo = c.GetComponent<UIItem>().relatedGameObject[5];
        }
    }

    private RectTransform chatAreaRect;

    /// <summary>
    /// Stores every data push. Before any stage has arrived it is only cached, and OnStageUpdate
    /// replays it later. Otherwise it is routed by game id, with 0 treated as the answer game, to
    /// the answer, tug-of-war or hunt refresh.
    /// </summary>
    private void OnGameDataUpdate(object list)
    {
        curGameData = (Msg33_98)list;
        needUpdateGameData = true;
        if (curGameStage != null)
        {
            needUpdateGameData = false;
            int realGame = curGameStage.GameId == 0 ? defaultGameId : curGameStage.GameId;
            switch (realGame)
            {
                case 1:
                    OnAnswerGameDataUpdate();
                    RefreshRedBlueConfrontationZone2(_gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[1]);
                    break;
                case 3:
                    RefreshRedBlueConfrontationZone2(_tugOfWarWindowItem.relatedGameObject[1]);
                    break;
                case 4:
                    UpdateHuntGameData();
                    break;
            }
        }
    }

    private bool _answerNumChange;

    /// <summary>
    /// Applies answer-game data: the overall right count, the per-question count and an optional
    /// toast. It returns early until both the data and the stage exist.
    /// </summary>
    private void OnAnswerGameDataUpdate()
    {
        if (curGameData == null || curGameData.GameData == null)
        {
            return;
        }

        if (curGameStage == null)
        {
            return;
        }

        Debugger.Log("OnGameDataUpdate change:" + curGameData.Team1Score);
        _totalRightAnswer = curGameData.GameData.TotalRightNum;
        _gameTip.SetText(
            $"共{curGameStage.NationalGameInfo.total_number}题 共答对:{curGameData.GameData.TotalRightNum} 种答案");
        _gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIItem>()
            .relatedGameObject[1].GetComponent<UIText>()
            .SetText($"本题答对：{curGameData.GameData.RightNum}/{curGameStage.NationalGameInfo.answer_num} 种答案");
        var dj = _gameAnswerWindow.GetComponent<UIItem>().relatedGameObject[1];
        var uf = dj.GetComponent<UIItem>().relatedGameObject[9];
        if (!string.IsNullOrEmpty(curGameData.GameData.ToastContent))
        {
            // The toast fades in while rising 50 units over one second, holds for a second, then
            // rises another 50 while fading out, about three seconds in all, and is then
            // destroyed.
            var go = Instantiate(uf, dj.transform, false);
            go.SetActive(true);
            go.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()
                .SetText(curGameData.GameData.ToastContent);
            LayoutRebuilder.ForceRebuildLayoutImmediate(go.transform.rectTransform());
            var rt = go.transform.rectTransform();
            var rh = go.GetComponent<CanvasGroup>();
            rh.alpha = 0;
            var y = go.transform.localPosition.y;
            var sa = DOTween.Sequence();
            sa.Append(rt.DOLocalMoveY(y + 50, 1)).Join(rh.DOFade(1, 1))
                .Append(rt.DOLocalMoveY(y + 50, 1)).Append(rt.DOLocalMoveY(y + 100, 1)).Join(rh.DOFade(0, 1))
                .AppendCallback(() =>
                {
                    Destroy(go);
                });
            sa.Play();
            // Clearing the text stops the same toast from showing again when OnStageUpdate replays
            // the cached data.
            curGameData.GameData.ToastContent = "";
        }
    }

    /// <summary>
    /// Caches the hunt layout and builds the board; a board already built for this round is left as
    /// is.
    /// </summary>
    private void OnGameHuntInfoUpdate(object list)
    {
        curGameHuntInfo = (Msg33_102)list;
        InitHuntGame();
    }

    private void OnGameHuntDataUpdate(object list)
    {
        curGameHuntData = (Msg33_103)list;
        UpdateHuntGameFind();
    }

    //开始按钮初始化文本语义化逻辑
    private void GameTipAndGameOverBtnChangeByStage()
    {
        gameStartBtn.interactable = curGameStage.ButtonState == 1;
        gameStartT.text = curGameStage.ButtonTitle;
    }

    /// <summary>
    /// Countdown shared by the answer and tug-of-war games. It sets the shared flag that keeps both
    /// callers from starting a second countdown while one runs.
    /// </summary>
    private IEnumerator CountDown2(UIText uiText, int countdownTime)
    {
        _isInCountDown = true;
        while (countdownTime > 0)
        {
            // Pre-decrement, so the first value shown is one below the start. Example: 10 shows
            // "9s" at once and "0s" after nine waits. The in-countdown flag clears once "1s" or
            // less is shown, so a stage push in the last two seconds may start a new countdown.
            uiText.SetText(--countdownTime + "s");
            if (countdownTime <= 1)
            {
                _isInCountDown = false;
            }

            yield return new WaitForSeconds(1f);
        }
    }


    /// <summary>
    /// True while CountDown2 runs and shows more than one second; tug-of-war waiting resets it to
    /// false.
    /// </summary>
    private bool _isInCountDown;
    private int _answerNum;

    public RoomCurrentHidePage RoomHidePage;

    private GameObject _midArea;

    /// <summary>
    /// Unmutes the local microphone for members of either tug-of-war team, so their volume can be
    /// reported. OnStageUpdateGameAnswerAndTugOfWar calls it once per round.
    /// </summary>
    private void OnTugOfWarOpen(object b = null)
    {
        if (curGameStage.GameId == 3)
        {
            foreach (var item in curGameStage.Team1.UserList)
            {
                if (item.uid == Store.userData.uid)
                {
                    AgoraManager.inst.MuteLocalAudioStream(false, true);
                    break;
                }
            }

            foreach (var item in curGameStage.Team2.UserList)
            {
                if (item.uid == Store.userData.uid)
                {
                    AgoraManager.inst.MuteLocalAudioStream(false, true);
                    break;
                }
            }
        }
    }

    private void OnHostBtnClick(int _, object __)
    {
        TW_RoomMod.Inst.NationalButton();
    }

    private void OnJoinBtnClick(int _, object __)
    {
        TW_RoomMod.Inst.NationalJoin();
    }

    private void OnCancelJoinBtnClick(int _, object __)
    {
        TW_RoomMod.Inst.NationalCancelJoin();
    }

    /// <summary>
    /// The payload is the team to support; a null payload is ignored.
    /// </summary>
    private void OnSupportTeamBtnClick(int _, object b)
    {
        if (b == null)
        {
            return;
        }

        int data = Convert.ToInt32(b);
        TW_RoomMod.Inst.NationalSupportTeam(data);
    }

    private void OnGetAwardBtnClick(int _, object __)
    {
        TW_RoomMod.Inst.NationalGetAward();
    }

    private void ReportVolume()
    {
    }

    /// <summary>
    /// Sends tapped picture coordinates to the room module, which reports the outcome through the
    /// callback.
    /// </summary>
    private void CommitElementPosition(int x, int y, Action<bool> callback)
    {
        TW_RoomMod.Inst.NationalCommitElementPosition(x, y, callback);
    }

    private void GetElementData()
    {
        TW_RoomMod.Inst.NationalGetElementData();
    }

    /// <summary>
    /// Joins a team voice channel under the own uid, sets the volume report interval to 1000, and
    /// records the channel so Clear and the answer reset can leave it.
    /// </summary>
    private void AddSubChannel(string token, string channelName)
    {
        Debugger.Log("测试音量=====AddSubChannel channelName:" + channelName);
        AgoraManager.inst.JoinMultiChannel(token, channelName, Store.userData.uid);
        AgoraManager.inst.SetVolumeInterval(1000);
        _uidToSubChannel[Store.userData.uid] = channelName;
    }

    /// <summary>
    /// Handles own-volume messages. It parses the JSON payload and reports the level with the
    /// stage's BaseId and team 1 or 2, depending on which UserList contains the user. Any failure
    /// while parsing or reading the stage is logged as a warning and the report is dropped.
    /// </summary>
    private void OnMySelfVolumeRecv(NetResponse obj)
    {
        VolumeData res = null;
        Debugger.Log("测试音量=====OnMySelfVolumeRecv");
        try
        {
            res = JsonConvert.DeserializeObject<VolumeData>(obj.data.ToString());
            if (res != null)
            {
                int value = res.vol;
                foreach (var item in curGameStage.Team1.UserList)
                {
                    if (item.uid == Store.userData.uid)
                    {
                        TW_RoomMod.Inst.NationalReportVolume(curGameStage.BaseId, 1, value);
                        break;
                    }
                }

                foreach (var item in curGameStage.Team2.UserList)
                {
                    if (item.uid == Store.userData.uid)
                    {
                        TW_RoomMod.Inst.NationalReportVolume(curGameStage.BaseId, 2, value);
                        break;
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debugger.LogWarning(e);
        }
    }


    private void OnRoomLogin(object _ = null)
    {
        // 根据游戏各个阶段分别推送信息
        TW_RoomMod.Inst.SendInitChatroomStage();
    }

    /// <summary>
    /// The payload is a NetResponse whose data holds the gift summary that is shown in the
    /// punishment window.
    /// </summary>
    private void OnGetPunishmentPower(object _ = null)
    {
        var res = JsonConvert.DeserializeObject<TotalRoomGiftData>((_ as NetResponse).data.ToString());
        DlgGetPunishmentWindow._ins.Open(null, null, res);
    }

    /// <summary>
    /// Payloads of any other type are ignored. For a red-package result, it swaps the chosen-game
    /// stage for the seizing stage, shows the diamonds received, and disables the icon button so it
    /// cannot be claimed twice.
    /// </summary>
    private void OnGetTruthGameRedPackage(object _ = null)
    {
        var payload = _ as GetTruthGameRedPackageResponse;
        if (payload == null)
        {
            return;
        }

        _haveChooseGameStage.SetActive(false);
        _seizingRePackageBeginStage.SetActive(true);
        var v = _seizingRePackageBeginStage.GetComponent<UIItem>().relatedGameObject;
        v[0].SetActive(false);
        v[1].GetComponent<UIText>().SetText("领取了" + payload.diamond);
        v[2].GetComponent<UIButton>().interactable = false;
        HttpLoad.inst.LoadGif(payload.game_icon, v[2].GetComponent<UIImage>());
    }

    /// <summary>
    /// GoToComplaint stays true while the three-option menu is open. DoBottomBoxSelected clears it
    /// and sets it again only when the report option is chosen.
    /// </summary>
    protected override void OnGoComplaintPage(int _, object __)
    {
        GoToComplaint = true;
        var headerTil = "取消";
        System.Action<int> clickf = (id) => { DoBottomBoxSelected(id); };
        var btnTexts = new List<string> { "玩法", "举报房间", "退出房间" };
        var whetherRed = new List<bool>() { false, false, false };
        UIHallUtils.ShowBottomMessageBox(headerTil, clickf, btnTexts, whetherRed);
    }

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
