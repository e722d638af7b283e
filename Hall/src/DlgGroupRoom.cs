/*
 * Runs a two-seat group voice room dialog on top of DlgSimpleRoom, reached through one shared
 * static instance. OnInit binds prefab children by their index in relatedGameObject to seats 2 and
 * 3 and to the controls. OnShow registers listeners, starts an update timer and a one-second
 * polling timer, and refreshes seats and buttons; OnHide removes these and closes the companion
 * gift and activity dialogs. Seat and team state lives in the TW_RoomMod singleton, which Clear
 * empties along with the local maps. Voice volume messages are used to mute speakers who hold no
 * seat and are not on the same team.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using LitJson;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using Selrevio.Rtc;
using UnityEngine;
using Const = Selrevio.Const;

public class DlgGroupRoom : DlgSimpleRoom
{
    #region Static Objects

    /// <summary>
    /// Shared instance that other code uses to open and close this dialog.
    /// </summary>
    public static DlgGroupRoom _ins = new DlgGroupRoom();

    #endregion


    #region Public

    private List<UIItem> m_teamUsersUIItemList = new List<UIItem>();

    public RoomCurrentHidePage RoomHidePage;

    private GmTimer m_Timer;

    private GameObject _topRightZone;

    private GmTimer _gmTimer;

    private GmTimer TeamTimer;

    /// <summary>
    /// Looks up whoever sits at wheat position 3 and returns -1 when that position has no entry,
    /// for example when m_WheatList is empty after Clear.
    /// </summary>
    public int GetTeamPlayerUid()
    {
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(3))
        {
            return IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[3].uid;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// A non-null param is converted to an int and stored in BackToGameType. The dialog name pushed
    /// onto UINameStack here is popped again in OnCloseButtonClick.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        StatusBarController.Inst.ShowGray();
        if (param != null)
        {
            BackToGameType = Convert.ToInt32(param);
        }

        LoadPrefab("DlgGroupRoom", closeF, trs, string.Empty);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Also empties the wheat and team collections held by TW_RoomMod, so any code that reads them
    /// after this sees an empty room.
    /// </summary>
    public override void Clear()
    {
        BackToGameType = 0;
        m_WheatMap.Clear();
        wheatPosDic.Clear();
        IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.Clear();
        IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamUserList.Clear();
        IxsaRa.Singleton<TW_RoomMod>.Inst.m_TeamUserDic.Clear();
        m_teamUsersUIItemList?.Clear();
        m_ChatEnterMsgResponseDataList.Clear();
        base.Clear();
    }

    private bool _isfirst = true;

    public override void OnInit(GameObject Go)
    {
        _isfirst = true;
        m_WheatMap.Clear();
        // Every index below is tied to the order of the prefab's relatedGameObject array, so
        // reordering that array breaks these bindings.
        GameObject[] objs = m_Dlg.relatedGameObject;
        // Only positions 2 and 3 are mapped. SetPlayerInfo refreshes only the seats in m_WheatMap.
        m_WheatMap[2] = objs[0];
        wheatPosDic[2] = objs[0].transform;
        m_WheatMap[2].AddComponent<PlayerItem>().InitRoom();
        m_WheatMap[3] = objs[1];
        wheatPosDic[3] = objs[1].transform;
        m_WheatMap[3].AddComponent<PlayerItem>().InitRoom();
        micTimeLabel = objs[2].GetComponent<UIText>();
        openMicBtn = objs[3];
        manageMicBtn = objs[4];
        micStateLabel = objs[5].GetComponent<UIText>();
        micManageLabel = objs[6].GetComponent<UIText>();
        msgInputField = objs[7].GetComponent<UIInputField>();
        teamBtn0 = objs[8].transform.Find("T_Btn_0").gameObject;
        teamBtn1 = objs[8].transform.Find("T_Btn_1").gameObject;
        roomNameT = objs[10].GetComponent<UIMarqueeText>();
        roomIdT = objs[11].GetComponent<UIText>();
        rankItem = objs[12];
        BottomTip = objs[19];
        GameObject shortVideoObj = objs[20];
        // Outside arraign mode the short video object is hidden only for game id 21. In arraign
        // mode it is hidden for game ids 15, 23 and 21.
        if (!AppConst.IsArraign)
        {
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid != 21)
            {
                shortVideoObj.SetActive(true);
            }
            else
            {
                shortVideoObj.SetActive(false);
            }
        }
        else
        {
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == 15
                || IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == 23
                || IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Gameid == 21)
            {
                shortVideoObj.SetActive(false);
            }
            else
            {
                shortVideoObj.SetActive(true);
            }
        }

        bgImage = objs[17].GetComponent<UIImage>();
        chatArea = objs[9].GetComponent<DyncScrollView>();
        svgaContainer = objs[22].transform;
        svgaPrefab = objs[23];
        _topRightZone = objs[24];
        teamLabel0 = objs[25].GetComponent<UIText>();
        teamCaptainTaskBtn = objs[26];
        _privateChatBtn = objs[27];
        _chooseSongBtn = objs[28];
        _bgmBtn = objs[34];

        // DoOnInit runs once every field is bound, and before the team buttons and SetPlayerInfo,
        // which read m_WheatMap and teamBtn0.
        DoOnInit();

        teamBtn0.SetActive(false);
        teamBtn1.SetActive(true);

        SetPlayerInfo();
    }

    public override void OnHide(int Code)
    {
        TimerManager.Instance.RemoveTimer(m_Timer);
        // Setting the field to null lets the null check in OnShow create a fresh timer on the next
        // show.
        m_Timer = null;

        base.OnHide(Code);

        DoOnHide();

        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", this.SetPlayerInfo);

        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        DlgFloatActivity._ins.Close();

        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();
        DlgShowGiftBarrage._ins.Close();
        DlgShowGiftDress.Ins.Close();

        DlgShowGiveDressAvatar._ins.Close();

        if (TeamTimer != null)
        {
            TimerManager.Instance.RemoveTimer(TeamTimer);
        }

        DlgTeamList._ins.Close();

        // Hides the all-wheat icon that SetMangerBtnState may have shown.
        _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);

        // Removed on each hide because OnShow creates a new _gmTimer on every show without
        // checking for an old one.
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
    }

    public override void OnShow()
    {
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();
        DoOnShow();
        // The background starts from the prefab's colour and is set to white only after the cover
        // image has loaded.
        HttpLoad.inst.LoadGif(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.ImgCoverApp,
            bgImage, () =>
            {
                bgImage.color = Color.white;
            });
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetWKRoomInfo();
        m_ApplayTime = 0;
        micTimeLabel.SetText("上麦");
        UIHallUtils.HideMask();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", this.SetPlayerInfo);
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.ByFrame, true, 0.25f, UpdateTime);
        }

        IxsaRa.Singleton<TW_RoomMod>.Inst.GetReconnectState();
        // The volume listener is removed in OnHide; add and remove must stay paired or volume
        // callbacks run more than once.
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetOrderList();
        ShowRoomInfo();
        // The first show after OnInit passes a non-null argument, so each seat's SetItem gets
        // true. Later shows pass null and get false.
        SetPlayerInfo(_isfirst ? (object)1 : null);
        _isfirst = false;
        SetMangerBtnState();
        GoToComplaint = false;
        // While the dialog is shown, re-requests the private chat message list once every second.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.ByFrame, true, 1f,
            () =>
            {
                //加载超管消息列表
                IxsaRa.Singleton<TW_RoomMod>.Inst.GetPrivateChatMessageList(false);
            });

        // For a hall captain, the task window opens through OnTaskClick only when the cooldown
        // check calls back with true.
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
    }

    public override void OnDestroy() {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
    }

    #endregion


    #region Private

    /// <summary>
    /// Collects the speaker uids that hold no wheat position, then mutes each of them that is not
    /// on the player's team. For example, an off-seat speaker from another team is muted, while an
    /// off-seat teammate is left as is. Nothing here unmutes anyone.
    /// </summary>
    void OnRecvAgoraVolume(NetResponse resp)
    {
        var removeIndexList = new List<int>();

        foreach (var item in AgoraManager.inst.m_SpeakersDic)
        {
            if (!IxsaRa.Singleton<TW_RoomMod>.Inst.IsUidHadWheatPos(item.Key))
            {
                removeIndexList.Add(item.Key);
            }
        }

        for (int i = 0; i < removeIndexList.Count; i++)
        {
            if (!IxsaRa.Singleton<TW_RoomMod>.Inst.JudgeSameTeam(removeIndexList[i]))
            {
                AgoraManager.inst.MuteRemoteAudioByUid(removeIndexList[i], true);
            }
        }
    }

    /// <summary>
    /// Whether b is null becomes the bool passed to each seat's SetItem. The BGM button is hidden
    /// on every refresh, and team button 0 is shown only to the host.
    /// </summary>
    void SetPlayerInfo(object b = null)
    {
        _bgmBtn.SetActive(false);

        foreach (var item in m_WheatMap)
        {
            item.Value.GetComponent<PlayerItem>().SetItem(item.Key, b != null, 0);
        }

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost())
        {
            teamBtn0.SetActive(true);
        }
        else
        {
            teamBtn0.SetActive(false);
        }

        SetMangerBtnState();
    }

    /// <summary>
    /// The all-wheat icon shows only when the room has a non-empty AllWheatIcon and JudgeSelfHoster
    /// returns true. Otherwise it is hidden.
    /// </summary>
    void SetMangerBtnState()
    {
        bool isYonghuguan = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfHoster();
        SetOpenMicState();


        if (!string.IsNullOrEmpty(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.AllWheatIcon) && isYonghuguan)
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(true);
            HttpLoad.inst.LoadGif(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.AllWheatIcon,
                _topRightZone.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>());
        }
        else
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        }
    }

    /// <summary>
    /// The open-mic button is visible only while the player is on a seat. Being off a seat forces
    /// IsOpenMic to false and mutes the local audio stream.
    /// </summary>
    void SetOpenMicState()
    {
        bool isOnWheat = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();
        Utils.SafeActive(openMicBtn, isOnWheat);
        micStateLabel.SetText(IsOpenMic ? "闭麦" : "开麦");
        if (!isOnWheat)
        {
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream(true);
        }
    }

    protected override void OnPlayerClick(int a, object b)
    {
        // b carries the clicked wheat position. A seat held by another user opens that user's
        // profile. An empty seat or the player's own seat falls through to the leave menu.
        int wheatPos = Convert.ToInt32(b);
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(wheatPos) && IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[wheatPos].uid != Const.Store.userData.uid)
        {
            DlgPlayerInfo._ins.Open(null, null, IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[wheatPos].uid);
        }
        else
        {
            // Nothing is shown unless the player is on a seat; otherwise only a warning is logged.
            if (!IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
            {
                Debugger.LogWarning("错误的状态，小黑屋不存在不在麦位的状态");
                return;
            }

            var caption = "";
            Action<int> actionID = (id) =>
            {
                // The menu has a single button, so index 0 is the leave choice and it calls
                // DownWheat.
                if (id == 0)
                {
                    IxsaRa.Singleton<TW_RoomMod>.Inst.DownWheat();
                }
            };
            List<string> buttons = new List<string> { "离开" };
            List<bool> result = new List<bool>() { true };
            UIHallUtils.ShowBottomMessageBox(caption, actionID, buttons, result);
        }
    }

    /// <summary>
    /// Pops the name stack only when this dialog is on top, then makes TopUIName the new top if one
    /// is left.
    /// </summary>
    protected override void OnCloseButtonClick(int a, object b)
    {
        OnDismissSamllRoomBtnClick(0, null);
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    /// <summary>
    /// Destroying the team is handled as leaving the seat through DownWheat.
    /// </summary>
    protected override void OnDestroyTeamClick(int a, object b)
    {
        OnLeaveRoom(a, b);
    }

    void OnLeaveRoom(int a, object b)
    {
        IxsaRa.Singleton<TW_RoomMod>.Inst.DownWheat();
    }

    #endregion
}
