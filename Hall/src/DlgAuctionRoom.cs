/*
 * Runs the auction voice room screen: it maps six seat slots (keys 0 to 5) and four waiting slots
 * from the prefab's relatedGameObject array, then keeps them in step with TW_RoomMod and
 * TW_PlayerMod. OnInit wires the fields and must run before OnShow, which registers event-bus and
 * network listeners that OnHide removes again. Network type 33 carries the auction state and
 * description. State 3 starts a local three-second countdown that ends by switching the screen to
 * state 0, the state in which bids go as gifts to the player on seat 1. Network type 34 carries
 * the apply list, whose size labels the seat-manage button.
 */
using Cysharp.Threading.Tasks;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using System;
using System.Collections.Generic;
using Selrevio;
using Selrevio.Const;
using Selrevio.Enum;
using Selrevio.Proto;
using Selrevio.Rtc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DlgAuctionRoom : DlgSimpleRoom
{
    public static DlgAuctionRoom _ins = new DlgAuctionRoom();

    /// <summary>
    /// Seat key 0 to 5 mapped to the PlayerItem that OnInit attaches to each seat object.
    /// </summary>
    private Dictionary<int, PlayerItem> playerDic = new Dictionary<int, PlayerItem>();
    /// <summary>
    /// Waiting slot index 0 to 3 mapped to its slot object.
    /// </summary>
    private Dictionary<int, GameObject> m_WaitMap = new Dictionary<int, GameObject>();
    /// <summary>
    /// Waiting slot index mapped to its PlayerItem; SetApplyListInfo walks this by index.
    /// </summary>
    private Dictionary<int, PlayerItem> waitPlayerDic = new Dictionary<int, PlayerItem>();
    /// <summary>
    /// Apply-list index mapped to uid, rebuilt by SetApplyWheatListInfo; it copies the whole apply
    /// list, so it can hold more than four entries.
    /// </summary>
    private Dictionary<int, int> waitPosMap = new Dictionary<int, int>();
    /// <summary>
    /// Replaced by each type 34 message; OnManagerWheatClick opens the manage dialog only when it
    /// is non-empty.
    /// </summary>
    public List<UserInfoResponsedData> applyListInfo = new List<UserInfoResponsedData>();

    /// <summary>
    /// Last description received in a type 33 message; null hides the description panel and makes
    /// edits and the description link do nothing.
    /// </summary>
    private AuctionDescription curDescription;

    /// <summary>
    /// Starts at -1 (no state received); the switch in UpdateAuctionState treats 0 as open bidding,
    /// 1 and 2 as ended, and 3 as the countdown.
    /// </summary>
    private int m_AuctionState = -1;

    /// <summary>
    /// One-shot timer re-created each second by DoAuctionTimeCount while timeCount is above zero.
    /// </summary>
    public GmTimer m_AuctionTimer;
    private int timeCount;

    private GameObject hostObj;
    private GameObject vipGestObj;
    private GameObject auctionPlayerObj;
    private GameObject bossPlayer1Obj;
    private GameObject bossPlayer2Obj;
    private GameObject bossPlayer3Obj;
    private GameObject waitPlayer0Obj;
    private GameObject waitPlayer1Obj;
    private GameObject waitPlayer2Obj;
    private GameObject waitPlayer3Obj;
    private GameObject auctionObj;
    private GameObject auctionEndObj;
    private UIText auctionTimerText;
    private UIText auctionTipText;
    private UIText auctionDescContentText;
    private UIText auctionDescMoneyText;
    private GameObject auctionDescEditObj;
    private GameObject GiftLabelContainer1;
    private UIText GiftLabel1;
    private GameObject GiftLabelContainer2;
    private UIText GiftLabel2;
    private GameObject GiftLabelContainer3;
    private UIText GiftLabel3;
    private GmTimer _gmTimer;

    /// <summary>
    /// True during the countdown (3) and during open bidding (0).
    /// </summary>
    public bool AuctionProcessing => m_AuctionState == 3 || m_AuctionState == 0;
    
    /// <summary>
    /// Repeating quarter-second timer that drives UpdateTime; OnShow creates it only when null, so
    /// repeated shows do not stack timers.
    /// </summary>
    private GmTimer m_Timer;
    /// <summary>
    /// Makes only the first SetPlayerInfo call after OnInit pass a non-null argument.
    /// </summary>
    bool _isfirst = true;
    /// <summary>
    /// Reads BackToGameType from param when given, loads the prefab and pushes the dialog name so
    /// TopUIName reflects this screen.
    /// </summary>
    public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
    {
        StatusBarController.Inst.ShowGray();
        if (param != null)
            BackToGameType = Convert.ToInt32(param);
        LoadPrefab("DlgAuctionRoom", closeF, trs);

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Empties local seat maps and the shared room module's seat and team collections before the
    /// base clean-up, so a later room starts with no stale seats.
    /// </summary>
    public override void Clear()
    {
        BackToGameType = 0;
        m_WheatMap.Clear();
        wheatPosDic.Clear();
        playerDic.Clear();
        TW_RoomMod.Inst.m_WheatList.Clear();
        TW_RoomMod.Inst.m_TeamUserList.Clear();
        TW_RoomMod.Inst.m_TeamUserDic.Clear();
        m_ChatEnterMsgResponseDataList.Clear();
        base.Clear();
    }

    /// <summary>
    /// Indexes into relatedGameObject are fixed by the prefab layout; a reordered prefab would bind
    /// the wrong objects.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        _isfirst = true;
        m_WheatMap.Clear();
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        micTimeLabel = relatedGameObject[2].GetComponent<UIText>();
        openMicBtn = relatedGameObject[3];
        manageMicBtn = relatedGameObject[4];
        micStateLabel = relatedGameObject[5].GetComponent<UIText>();
        micManageLabel = relatedGameObject[6].GetComponent<UIText>();
        msgInputField = relatedGameObject[7].GetComponent<UIInputField>();
        auctionObj = relatedGameObject[8].transform.GetChild(0).gameObject;
        auctionEndObj = relatedGameObject[8].transform.GetChild(1).gameObject;
        roomNameT = relatedGameObject[10].GetComponent<UIMarqueeText>();
        roomIdT = relatedGameObject[11].GetComponent<UIText>();
        BottomTip = relatedGameObject[19];
        _privateChatBtn = relatedGameObject[44];
        GameObject beautyBtn = relatedGameObject[20];
        // The beauty button is hidden for game id 21 in both modes, and also for 15 and 23 when
        // AppConst.IsArraign is set.
        if (!AppConst.IsArraign)
        {
            if (TW_RoomMod.Inst.RoomInfo.Gameid == 21)
            {
                beautyBtn.SetActive(false);
            }
            else
            {
                beautyBtn.SetActive(true);
            }
        }
        else
        {
            if (TW_RoomMod.Inst.RoomInfo.Gameid == 15 || TW_RoomMod.Inst.RoomInfo.Gameid == 23 || TW_RoomMod.Inst.RoomInfo.Gameid == 21)
            {
                beautyBtn.SetActive(false);
            }
            else
            {
                beautyBtn.SetActive(true);
            }
        }
        m_Cmp["MidTrf"] = relatedGameObject[14].transform;
        m_Cmp["Root"] = relatedGameObject[16].transform;         
        bgImage = relatedGameObject[17].GetComponent<UIImage>();
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(TW_RoomMod.Inst.RoomInfo.ImgCoverApp, bgImage);
        chatArea = relatedGameObject[9].GetComponent<DyncScrollView>();
        svgaContainer = relatedGameObject[22].transform;
        svgaPrefab = relatedGameObject[23];

        hostObj = relatedGameObject[0];
        vipGestObj = relatedGameObject[25];
        auctionPlayerObj = relatedGameObject[26];
        bossPlayer1Obj = relatedGameObject[27];
        bossPlayer2Obj = relatedGameObject[28];
        bossPlayer3Obj = relatedGameObject[29];
        // Seat keys: 0 the VIP guest seat, 1 the auctioned player, 2 the host, 3 to 5 the three
        // boss seats whose charm labels are shown below.
        m_WheatMap[0] = vipGestObj;
        m_WheatMap[1] = auctionPlayerObj;
        m_WheatMap[2] = hostObj;
        m_WheatMap[3] = bossPlayer1Obj;
        m_WheatMap[4] = bossPlayer2Obj;
        m_WheatMap[5] = bossPlayer3Obj;

        wheatPosDic.Clear();
        playerDic.Clear();
        // For each seat, stores its parent transform in wheatPosDic and attaches a PlayerItem
        // initialised in auction mode.
        foreach (KeyValuePair<int, GameObject> wheat in m_WheatMap)
        {
            wheatPosDic.Add(wheat.Key, wheat.Value.transform.parent);
            var item = wheat.Value.AddComponent<PlayerItem>();
            playerDic.Add(wheat.Key, item);
            item.InitAuctionRoom();

            var button = wheat.Value.GetComponent<UIButton>();
            // Each seat button carries control id 100 and its seat key as value, so the click
            // handler receives the key in its object argument.
            button.controlID = 100;
            button.value = wheat.Key;
        }

        waitPlayer0Obj = relatedGameObject[30];
        waitPlayer1Obj = relatedGameObject[31];
        waitPlayer2Obj = relatedGameObject[32];
        waitPlayer3Obj = relatedGameObject[33];
        m_WaitMap.Clear();
        m_WaitMap[0] = waitPlayer0Obj;
        m_WaitMap[1] = waitPlayer1Obj;
        m_WaitMap[2] = waitPlayer2Obj;
        m_WaitMap[3] = waitPlayer3Obj;

        waitPlayerDic.Clear();
        // Waiting slots use control id 101, which the SetEvent call below routes to
        // OnWaitPlayerClick with the slot index.
        foreach (KeyValuePair<int, GameObject> wheat in m_WaitMap)
        {
            var item = wheat.Value.AddComponent<PlayerItem>();
            item.InitRoom();

            var button = wheat.Value.GetComponent<UIButton>();
            button.controlID = 101;
            button.value = wheat.Key;

            waitPlayerDic.Add(wheat.Key, item);
        }
        // Refilled only when the RefrenshWheatApplyList event fires.
        waitPosMap.Clear();

        auctionTimerText = relatedGameObject[34].GetComponent<UIText>();
        auctionTipText = relatedGameObject[35].GetComponent<UIText>();
        auctionDescContentText = relatedGameObject[36].GetComponent<UIText>();
        auctionDescMoneyText = relatedGameObject[37].GetComponent<UIText>();
        auctionDescEditObj = relatedGameObject[38];

        GiftLabelContainer1 = relatedGameObject[39];
        GiftLabelContainer2 = relatedGameObject[40];
        GiftLabelContainer3 = relatedGameObject[41];

        GiftLabel1 = GiftLabelContainer1.GetComponentInChildren<UIText>();
        GiftLabel2 = GiftLabelContainer2.GetComponentInChildren<UIText>();
        GiftLabel3 = GiftLabelContainer3.GetComponentInChildren<UIText>();
        
        teamLabel0 = relatedGameObject[42].GetComponent<UIText>();
        applyMicBtn = relatedGameObject[43];
        _confessionBtn = relatedGameObject[45];

        // The base DoOnInit runs after all fields above are assigned, since it may read them.
        DoOnInit();

        SetEvent((int)UI_EVENT_TYPE.onClick, 101, OnWaitPlayerClick);
        SetEvent((int)UI_EVENT_TYPE.onClick, 110, OnHeartbeatPreviewClick);
        SetEvent((int)UI_EVENT_TYPE.onClick, 111, OnAuctionDesceptionClick);
        SetEvent((int)UI_EVENT_TYPE.onEndEdit, 112, (OnAuctionDescEditClick));
        SetEvent((int)UI_EVENT_TYPE.onClick, 810, OnAuctionClick);

        // Fills the four waiting slots from the current apply list right away.
        SetApplyListInfo();
    }

    /// <summary>
    /// Removes both polling timers and every listener that OnShow adds, then closes the overlay
    /// dialogs this screen opens.
    /// </summary>
    public override void OnHide(int Code)
    {
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = null;
        TimerManager.Instance.RemoveTimer(_gmTimer);
        _gmTimer = null;
        base.OnHide(Code);

        DoOnHide();

        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateTeam", CreateTeam);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_SET_CHARM", SetCharmListener);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_OnOpenBrandWindow", OnOpenBrandWindow);
        AMessageProcess.DelMessageListenerNet(33, Handle33Response);
        AMessageProcess.DelMessageListenerNet(34, SetApplyListInfoNew);
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);

        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        DlgFloatActivity._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();
        DlgShowGiftBarrage._ins.Close();
        DlgShowGiftDress.Ins.Close();
        DlgShowGiveDressAvatar._ins.Close();
        DlgTeamList._ins.Close();

    }

    /// <summary>
    /// Resets the apply countdown, registers listeners, then refreshes seats, buttons and auction
    /// layout; _gmTimer polls the private chat list once a second while shown.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();      
        DoOnShow();
        TextureLoader.Inst.CleanLoadList();
        TW_RoomMod.Inst.GetWKRoomInfo();


        m_ApplayTime = 0;
        micTimeLabel.SetText("上麦");
        UIHallUtils.HideMask();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateTeam", CreateTeam);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_SET_CHARM", SetCharmListener);
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.FrameByUpdate, true, 0.25f, UpdateTime);
        }
        AMessageProcess.AddMessageListenerNet(33, Handle33Response);
        AMessageProcess.AddMessageListenerNet(34, SetApplyListInfoNew);
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        TW_RoomMod.Inst.GetOrderList();
        ShowRoomInfo();
        // Passes 1 on the first show after OnInit and null after that, which SetPlayerInfo turns
        // into the flag given to each seat item.
        SetPlayerInfo(_isfirst ? 1 : null);
        _isfirst = false;
        SetMangerBtnState();
        // Called with the default -1, which always passes the early return and puts the layout in
        // its default, pre-auction form until a type 33 state arrives.
        UpdateAuctionState();
        DlgFloatActivity._ins.Open(null, Tp<Transform>.Get(m_Cmp["Root"]), new object[] { "https://static.voiceroom.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png", "" });
        GoToComplaint = false;
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.FrameByUpdate, true, 1f, () =>
        {
            TW_RoomMod.Inst.GetPrivateChatMessageList();
        });
        RefreshMuteIcon();
    }
    
    /// <summary>
    /// Updates the charm label of boss seats 3, 4 or 5; other positions are ignored.
    /// </summary>
    void SetCharmListener(object b)
    {
        CharmResponse da = b as  CharmResponse;
        switch (da.position)
        {
            case 3:
                GiftLabel1.text = da.charm + "";
                break;
            case 4:
                GiftLabel2.text = da.charm + "";
                break;
            case 5:
                GiftLabel3.text = da.charm + "";
                break;
        }
    }

    /// <summary>
    /// Gathers speaking uids that hold no seat first, then mutes each one for which JudgeSameTeam
    /// is false; the response payload itself is not read.
    /// </summary>
    private void OnRecvAgoraVolume(NetResponse resp)
    {
        List<int> deviceUidlist = new List<int>();
        foreach (var speaker in AgoraManager.inst.m_SpeakersDic)
        {
            if (!TW_RoomMod.Inst.IsUidHadWheatPos(speaker.Key))
            {
                deviceUidlist.Add(speaker.Key);
            }
        }

        var length = deviceUidlist.Count;
        for (int i = 0; i < length; i++)
        {
            if (!TW_RoomMod.Inst.JudgeSameTeam(deviceUidlist[i]))
            {
                AgoraManager.inst.MuteRemoteAudioByUid(deviceUidlist[i], true);
            }
        }
    }

    /// <summary>
    /// Looks for the uid among the map's values, since its keys are slot indexes.
    /// </summary>
    public bool IsPlayerInWaitPos(int uid)
    {
        return waitPosMap.ContainsValue(uid);
    }


    #region 麦位操作

    /// <summary>
    /// Re-renders every seat and the controls that depend on the local user's seat; the argument is
    /// reduced to the flag a != null.
    /// </summary>
    private void SetPlayerInfo(object a = null)
    {
        var hadAuction = TW_RoomMod.Inst.HadAuctionPlayer();
        auctionTipText.text = hadAuction ? "" : "敬请期待";
        auctionDescEditObj.SetActive(TW_RoomMod.Inst.IsAuctionPlayer());
        // With no auctioned player the description is dropped and its panel hidden.
        if (!hadAuction)
        {
            curDescription = null;
            UpdateAuctionDescContentText();
        }
        foreach (var item in m_WheatMap)
        {
            item.Value.GetComponent<PlayerItem>().SetAuctionWheatItem(item.Key, a != null);
        }

        var playerInWheat = TW_PlayerMod.Inst.JudgeSelfOnAucRankWheat();
        var isAuctionPlayer = TW_RoomMod.Inst.IsAuctionPlayer();
        // The apply button shows only for a user who is neither on a ranked seat nor the auctioned
        // player.
        applyMicBtn.SetActive(!playerInWheat && !isAuctionPlayer);

        if (TW_PlayerMod.Inst.JudgeAucSelfOnWheat())
        {
            // Taking a seat cancels any running apply countdown.
            if (m_ApplayTime > 0)
            {
                m_ApplayTime = 0;
                TimerManager.Instance.RemoveTimer(m_ApplayTimer);
            }
            micTimeLabel.SetText("下麦");
        }
        else
        {
            // While m_ApplayTime is still counting, the label is left as the countdown set it.
            if (m_ApplayTime <= 0)
            {
                micTimeLabel.SetText("上麦");
            }
        }

        SetMangerBtnState();

        // A boss seat's charm label is shown only while that seat is in m_WheatList, e.g. seats 3
        // and 5 filled shows labels one and three only.
        GiftLabelContainer1.SetActive(TW_RoomMod.Inst.m_WheatList.ContainsKey(3));
        if (TW_RoomMod.Inst.m_WheatList.ContainsKey(3))
            GiftLabel1.text = TW_RoomMod.Inst.m_WheatList[3].charm + "";
        GiftLabelContainer2.SetActive(TW_RoomMod.Inst.m_WheatList.ContainsKey(4));
        if (TW_RoomMod.Inst.m_WheatList.ContainsKey(4))
            GiftLabel2.text = TW_RoomMod.Inst.m_WheatList[4].charm + "";
        GiftLabelContainer3.SetActive(TW_RoomMod.Inst.m_WheatList.ContainsKey(5));
        if (TW_RoomMod.Inst.m_WheatList.ContainsKey(5))
            GiftLabel3.text = TW_RoomMod.Inst.m_WheatList[5].charm + "";

    }

    /// <summary>
    /// Rebuilds index-to-uid pairs, e.g. an apply list of uids 7 then 9 gives {0:7, 1:9}, then
    /// redraws the slots.
    /// </summary>
    private void SetApplyWheatListInfo(object a = null)
    {
        waitPosMap.Clear();
        for (var i = 0; i < TW_RoomMod.Inst.m_ApplyList.Count; i++)
        {
            waitPosMap.Add(i, TW_RoomMod.Inst.m_ApplyList[i].uid);
        }
        SetApplyListInfo();
    }

    private void CreateTeam(object a = null)
    {
        OnCreateTeamClik(803, 0);
    }

    /// <summary>
    /// Fills slot i with apply entry i and empties the rest; with 2 applicants slots 2 and 3 are
    /// cleared, with 6 only the first four show.
    /// </summary>
    private void SetApplyListInfo()
    {
        for (var i = 0; i < waitPlayerDic.Count; i++)
        {
            if (i < TW_RoomMod.Inst.m_ApplyList.Count)
            {
                waitPlayerDic[i].SetAuctionWaitItem(TW_RoomMod.Inst.m_ApplyList[i]);
            }
            else
            {
                waitPlayerDic[i].SetAuctionWaitItem(null);
            }
        }
    }

    #endregion


    #region 竞拍

    /// <summary>
    /// An error code shows the server message and stops; otherwise the channel type picks state or
    /// description handling.
    /// </summary>
    private void Handle33Response(NetResponse obj)
    {
        if (obj.error != 0)
        {
            UIHallUtils.ShowToast(obj.error_msg);
            return;
        }
        MsgTypeSetChannel type = (MsgTypeSetChannel)obj.type;
        switch (type)
        {
            case MsgTypeSetChannel.AUCTION_STATE:
                var stateData = JsonConvert.DeserializeObject<AuctionState>(obj.data.ToString());
                UpdateAuctionState(stateData.state);
                break;
            case MsgTypeSetChannel.AUCTION_DESCRIPTION:
                curDescription = JsonConvert.DeserializeObject<AuctionDescription>(obj.data.ToString());
                UpdateAuctionDescContentText();
                // Forces the layout rebuild now so the parent panel resizes to the new text in the
                // same frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(auctionDescContentText.transform.parent.rectTransform());
                break;
        }
    }

    private void UpdateAuctionDescContentText()
    {
        if (curDescription == null)
        {
            auctionDescContentText.transform.parent.gameObject.SetActive(false); ;
            auctionDescContentText.text = "";
            auctionDescMoneyText.text = "";
        }
        else
        {
            auctionDescContentText.transform.parent.gameObject.SetActive(true); ;
            auctionDescContentText.text = "拍卖内容：" + curDescription.content;
            auctionDescMoneyText.text = string.Format("拍卖底价：{0}", curDescription.money);
        }
    }

    /// <summary>
    /// A repeated non-negative state is ignored, so a second state 3 push does not restart the
    /// countdown; -1 always goes through.
    /// </summary>
    private void UpdateAuctionState(int state = -1)
    {
        Debugger.Log("拍卖状态更新 => " + state);
        if (m_AuctionState == state && state >= 0)
        {
            return;
        }

        m_AuctionState = state;

        auctionTimerText.gameObject.SetActive(m_AuctionState == 3);
        auctionTipText.gameObject.SetActive(m_AuctionState != 3);

        // During the countdown the auctioned player's panel is moved to 10000,10000, off screen,
        // and restored to zero otherwise.
        auctionPlayerObj.transform.parent.GetComponent<RectTransform>().anchoredPosition = m_AuctionState == 3 ? new Vector2(10000, 10000) : Vector2.zero;

        switch (m_AuctionState)
        {
            case 0:
                // In open bidding the host gets the end-auction control, everyone else the bid
                // control.
                if (TW_RoomMod.Inst.IsHost())
                {
                    auctionObj.SetActive(false);
                    auctionEndObj.SetActive(true);
                }
                else
                {
                    auctionObj.SetActive(true);
                    auctionEndObj.SetActive(false);
                }
                break;
            case 1:
            case 2:
                UIHallUtils.ShowToast("本轮竞拍已结束");
                auctionObj.SetActive(true);
                auctionEndObj.SetActive(false);
                break;
            case 3:
                // Counts down from 3; DoAuctionTimeCount shows 2, then 1, then clears and switches
                // to state 0.
                timeCount = 3;
                auctionTimerText.text = string.Format(" {0} ", timeCount);
                DoAuctionTimeCount();

                auctionObj.SetActive(false);
                auctionEndObj.SetActive(false);
                break;
            default:
                auctionObj.SetActive(true);
                auctionEndObj.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Each call schedules one non-repeating one-second timer; a tick either reschedules itself or,
    /// at zero, clears the field and calls UpdateAuctionState(0).
    /// </summary>
    private void DoAuctionTimeCount()
    {
        m_AuctionTimer = TimerManager.Instance.CreateTimer(TimerType.FrameByUpdate, false, 1, () =>
        {
            timeCount--;
            if (timeCount <= 0)
            {
                m_AuctionTimer = null;
                auctionTimerText.text = "";
                UpdateAuctionState(0);
            }
            else
            {
                auctionTimerText.text = string.Format(" {0} ", timeCount);
                DoAuctionTimeCount();
            }
        });
    }

    /// <summary>
    /// Missing payloads are ignored; otherwise the list is replaced and the label shows its size,
    /// e.g. 4 applicants shows 4, none shows the default text.
    /// </summary>
    private void SetApplyListInfoNew(NetResponse obj)
    {
        if (obj == null || obj.data == null)
            return;
        applyListInfo = JsonConvert.DeserializeObject<List<UserInfoResponsedData>>(obj.data.ToString());

        var count = applyListInfo.Count;
        micManageLabel.SetText(count == 0 ? "排麦" : count.ToString());
    }

    #endregion

    /// <summary>
    /// Only the host sees the seat-manage button.
    /// </summary>
    private void SetMangerBtnState()
    {
        var isHost = TW_RoomMod.Inst.IsHost();
        manageMicBtn.SafeActive(isHost);
        SetOpenMicState();
    }

    /// <summary>
    /// Off an auction seat the mic button hides, IsOpenMic is forced false and the local audio
    /// stream is muted.
    /// </summary>
    private void SetOpenMicState()
    {
        var onWheat = TW_PlayerMod.Inst.JudgeSelfOnAucWheat();
        openMicBtn.SafeActive(onWheat);
        micStateLabel.SetText(IsOpenMic ? "闭麦" : "开麦");
        if (!onWheat)
        {
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream(true, true);
        }
    }

    /// <summary>
    /// The object argument is the seat key set in OnInit. A seat held by the local user offers a
    /// leave menu only for seats 0 and 2; a seat held by someone else opens their profile; an empty
    /// seat reacts only when the user holds no auction seat.
    /// </summary>
    protected override void OnPlayerClick(int a, object b)
    {
        var pos = Convert.ToInt32(b);
        if (TW_RoomMod.Inst.m_WheatList.ContainsKey(pos))
        {
            if (TW_RoomMod.Inst.m_WheatList[pos].uid == Store.userData.uid)
            {
                if (PosCanEdit(pos))
                {
                    UIHallUtils.ShowBottomMessageBox("", (id) =>
                    {
                        if (id == 0)
                        {
                            TW_RoomMod.Inst.DownWheat();
                        }
                    }, new List<string>
                    {
                        "下麦"
                    }, new List<bool>
                    {
                        true
                    });
                }
            }
            else
            {
                DlgPlayerInfo._ins.Open(null, null, TW_RoomMod.Inst.m_WheatList[pos].uid);
            }
        }
        else
        {
            if (!TW_PlayerMod.Inst.JudgeAucSelfOnWheat())
            {
                if (!PosCanEdit(pos))
                    return;
                // Seat 2 is the host seat: with host rights the user confirms and is placed there
                // directly, otherwise a toast shows; seat 0 goes through ApplyWheat.
                if (pos == 2)
                {
                    if (TW_PlayerMod.Inst.JudgeHasHosterLimit())
                    {
                        UIHallUtils.ShowDynamicMessageBox("提示", "暂无主持\n您是否要上主持麦位", () =>
                        {
                            TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, 2);
                        }, "确定", null, "取消");
                    }
                    else
                        UIHallUtils.ShowToast("暂无主持人");
                }
                else
                    ApplyWheat();
            }
        }
    }

    /// <summary>
    /// Only the VIP guest seat (0) and the host seat (2) can be joined or left by the user; the
    /// other seats return false.
    /// </summary>
    private bool PosCanEdit(int pos)
    {
        if (pos == 0 || pos == 2)
            return true;
        return false;
    }

    /// <summary>
    /// Another user's slot opens their profile, the user's own slot offers a leave menu that calls
    /// RemoveWaitSeat, and an empty slot does nothing.
    /// </summary>
    private void OnWaitPlayerClick(int a, object b)
    {
        var pos = Convert.ToInt32(b);
        if (waitPosMap.ContainsKey(pos))
        {
            if (waitPosMap[pos] != Store.userData.uid)
            {
                DlgPlayerInfo._ins.Open(null, null, waitPosMap[pos]);
            }
            else
            {
                UIHallUtils.ShowBottomMessageBox("", (id) =>
                {
                    if (id == 0)
                    {
                        TW_RoomMod.Inst.RemoveWaitSeat(Store.userData.uid);
                    }
                }, new List<string>
                    {
                        "下等待位"
                    }, new List<bool>
                    {
                        true
                    });
            }
        }
        else
        {
            if (TW_RoomMod.Inst.IsHost())
                return;
        }
    }

    /// <summary>
    /// Opens the preview page, choosing the test or live address by AppConst.IS_DEV.
    /// </summary>
    private void OnHeartbeatPreviewClick(int arg1, object arg2)
    {
        if (AppConst.IS_DEV)
            RALBETOR.OpenWebView("https://y-test.voiceroom.example/events/auction#/pages/forecast?active_type=2&active_id=61696");
        else
            RALBETOR.OpenWebView("https://y.voiceroom.example/events/auction#/pages/forecast?active_type=2&active_id=61696");
    }

    /// <summary>
    /// Opens the description's link only when a description with a non-empty url exists.
    /// </summary>
    private void OnAuctionDesceptionClick(int arg1, object arg2)
    {
        if (curDescription == null || string.IsNullOrEmpty(curDescription.url))
        {
            return;
        }
        RALBETOR.OpenWebView(curDescription.url);
    }

    /// <summary>
    /// Fired on end of editing with the typed text as the argument; the description id is needed
    /// for the request, so nothing is sent without one, and a failed reply shows its text.
    /// </summary>
    private void OnAuctionDescEditClick(int a, object b)
    {
        if (curDescription == null)
        {
            return;
        }
        var msg = (string)b;
        TW_RoomMod.Inst.AuctionDectEdit(msg, curDescription.id, (res, text) =>
        {
            if (!res)
            {
                UIHallUtils.ShowToast(text);
            }
        });
    }

    /// <summary>
    /// Relies on the latest type 34 list rather than the room module's apply list.
    /// </summary>
    protected override void OnManagerWheatClick(int a, object b)
    {
        if (applyListInfo.Count > 0)
            DlgManagetWheat._ins.Open(null, null);
        else
            UIHallUtils.ShowToast("暂时没人申请上麦哦");
    }

    /// <summary>
    /// In open bidding the gift dialog opens with 3 and the seat 1 player as recipient; it reads
    /// seat 1 from m_WheatList directly, so that seat must be filled while the state is 0.
    /// </summary>
    protected override void OnGiftClick(int a, object b)
    {
        if (m_AuctionState == 0)
        {
            DlgGift._ins.Open(null, null, new object[] { 3, new UserInfoResponsedData
            {
                uid = TW_RoomMod.Inst.m_WheatList[1].uid,
                nickname = TW_RoomMod.Inst.m_WheatList[1].nickname
            } });
        }
        else
        {
            DlgGift._ins.Open(null, null);
        }
    }

    /// <summary>
    /// A negative value asks the server to end the auction. Outside state 0 only the host can
    /// start, and only with an auctioned player seated. In state 0 the tap opens the gift dialog
    /// aimed at seat 1, except for the seat 1 player.
    /// </summary>
    private void OnAuctionClick(int a, object b)
    {
        var pos = Convert.ToInt32(b);
        if (pos < 0)
        {
            TW_RoomMod.Inst.AuctionEnd((res, text) =>
            {
                if (!res)
                {
                    UIHallUtils.ShowToast(text);
                }
            });
        }
        else if (m_AuctionState != 0)
        {
            if (TW_RoomMod.Inst.IsHost())
            {
                if (TW_RoomMod.Inst.HadAuctionPlayer())
                    TW_RoomMod.Inst.AuctionStart((res, text) =>
                    {
                        if (!res)
                        {
                            UIHallUtils.ShowToast(text);
                        }
                    });
                else
                    UIHallUtils.ShowToast("无可拍卖玩家");
            }
            else
                UIHallUtils.ShowToast("竞拍未开始");
        }
        else
        {
            if (TW_RoomMod.Inst.GetWheatPos(Store.userData.uid) == 1)
            {
                UIHallUtils.ShowToast("自己无法给自己竞拍");
            }
            else
            {
                DlgGift._ins.Open(null, null, new object[] { 3, new UserInfoResponsedData
                {
                    uid = TW_RoomMod.Inst.m_WheatList[1].uid,
                    nickname = TW_RoomMod.Inst.m_WheatList[1].nickname
                } });
            }
        }
    }

    /// <summary>
    /// Refused when seats are full or no host is present, and ignored while an earlier request's
    /// 30-second window is still running; otherwise it starts a repeating one-second OnApplayTimer
    /// and sends the request.
    /// </summary>
    protected override void ApplyWheat()
    {
        if (TW_RoomMod.Inst.JudgeFullHoster())
        {
            UIHallUtils.ShowToast("麦位已满");
            return;
        }
        if (!TW_RoomMod.Inst.JudgeHasHoster())
        {
            UIHallUtils.ShowToast("暂无主持人");
            return;
        }
        if (m_ApplayTime > 0)
            return;
        m_ApplayTime = 30;
        m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.FrameByUpdate, true, 1, OnApplayTimer);
        TW_RoomMod.Inst.ApplyWheatInAuctionRoom();
    }

}
