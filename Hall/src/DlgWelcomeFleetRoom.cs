/*
 * Runs the fleet (team) room screen on top of DlgSimpleRoom's shared room behaviour. OnInit binds
 * widgets and builds either a two-seat or an eight-seat layout from RoomInfo.Fleetnum, mapping
 * each seat to a position key starting at 2. OnShow sets the local mic state and subscribes to
 * room events. It also starts two timers, one polling private chat and one polling speaker volume;
 * OnHide removes the listeners and timers. Events and clicks that change the seats refresh the
 * seat items and buttons. Every exit path ends in LeaveRoom, which closes the dialog, disconnects
 * and requests the parent room's info.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Game;
using LitJson;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;

public class DlgWelcomeFleetRoom : DlgSimpleRoom
{
    public static DlgWelcomeFleetRoom _ins = new DlgWelcomeFleetRoom();
    

    /// <summary>
    /// This is the seat item at position 2, kept apart from _Pos2PlayerItemDic so volume polling
    /// can reach it separately.
    /// </summary>
    private PlayerItem singerPlayerItem;

    private int recordShowPlayerUid;
    /// <summary>
    /// This flag ensures the lyric request goes out once per showing; OnShow resets it.
    /// </summary>
    private bool hadGetSongLrc = false;

    private GameObject _topRightZone;
    private GameObject _teamBtnClose;
    private GameObject _teamBtnQuit;

    private GameObject _musicLibraryBtn;
    private GameObject _checkerBtn;
    private GameObject _originalSwitchBtn;
    private UIText _switchOriginalText;
    
    private UIItem lyricItem;
    private GameObject tipObj;
    private GmTimer _gmTimer;
    private GameObject stateNoGo;
    private GameObject oneMoreGameBtn;
    private UIText teamLabel1;

    private GmTimer _VolumeGgoraTimer;
    private RectTransform mid;
    
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgWelcomeFleetRoom", closeF, trs, "");
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        // The seat maps are cleared before base.Clear so that a reopened dialog rebuilds them from
        // scratch in InitPlayer.
        m_WheatMap.Clear();
        wheatPosDic.Clear();
        _Pos2PlayerItemDic.Clear();
        IsOpenMic = false;
        AgoraManager.inst.NeedCalculateRemoteBPM = false;
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;

        // The relatedGameObject indices are positional. Slot 8 holds the team buttons, whose first
        // two children are the quit and close buttons.
        vipBtn = objs[8].transform.Find("T_Btn_Vip").gameObject;
        micTimeLabel = objs[2].GetComponent<UIText>();
        micManageLabel = objs[6].GetComponent<UIText>();
        msgInputField = objs[7].GetComponent<UIInputField>();
        _teamBtnQuit = objs[8].transform.GetChild(0).gameObject;
        _teamBtnClose = objs[8].transform.GetChild(1).gameObject;
        teamBtn1 = objs[8].transform.Find("T_Btn_1").gameObject;
        teamLabel1 = teamBtn1.GetComponentInChildren<UIText>();
        teamBtn2 = objs[8].transform.Find("T_Btn_2").gameObject;
        teamBtn3 = objs[8].transform.Find("T_Btn_3").gameObject;
        chatArea = null;
        chatWindow = objs[9].GetComponent<ChatWindow>();
        roomNameT = objs[10].GetComponent<UIMarqueeText>();
        rankItem = objs[12];
        m_Cmp["MidTrf"] = objs[14].transform;
        // `mid` must be assigned before RefreshLayout below, which moves its top edge.
        mid = objs[14].transform as RectTransform;
        bgImage = objs[17].GetComponent<UIImage>();
        BottomTip = objs[19];
        _topRightZone = objs[22];
        _chooseSongBtn = objs[28];
        _privateChatBtn = objs[31];
        stateNoGo = objs[32];
        oneMoreGameBtn = objs[33];
        bottomMenu = objs[35].GetComponent<ChatRoomBottomMenu>();
        
        stateNoGo.SetActive(false);
        vipBtn.SetActive(false);
        oneMoreGameBtn.SetActive(false);
        InitPlayer();
        // InitPlayer and RefreshLayout both read RoomInfo.Fleetnum, so the room info must already
        // be loaded when the dialog initialises.
        RefreshLayout();
        DoOnInit();
        _teamBtnClose.SetActive(false);
        _teamBtnQuit.SetActive(false);
        bottomMenu.Close(ChatRoomMenuType.DownOrUpMic);
    }

    private void InitPlayer()
    {
        wheatPosDic.Clear();
        m_WheatMap.Clear();
        _Pos2PlayerItemDic.Clear();
        // Any fleet size other than 2 uses the eight-seat grid.
        int len = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Fleetnum == 2 ? 2 : 8;
        Transform trans;
        UnityEngine.UI.GridLayoutGroup _gridLayout = null;
        // The two-seat layout lives under slot 34 and the grid under slot 1; only the chosen
        // container is activated.
        if (len == 2)
        {
            trans = m_Dlg.relatedGameObject[34].transform.Find("Player");
            Utils.SafeActive(m_Dlg.relatedGameObject[1], false);
            Utils.SafeActive(m_Dlg.relatedGameObject[34], true);
        }else{

            _gridLayout = m_Dlg.relatedGameObject[1].GetComponent<UnityEngine.UI.GridLayoutGroup>();
            trans = m_Dlg.relatedGameObject[1].transform.Find("Player");
            Utils.SafeActive(m_Dlg.relatedGameObject[1], true);
            Utils.SafeActive(m_Dlg.relatedGameObject[34], false);
        }


        {
            PlayerItem wheatItem;
            for (int i = 0; i < trans.childCount; i++)
            {
                wheatItem = trans.GetChild(i).GetOrAddComponent<PlayerItem>();
                // Child 0 is always the singer or host seat and is bound to position key 2.
                if (i == 0)
                {
                    m_WheatMap[2] = wheatItem.gameObject;
                    wheatPosDic[2] = wheatItem.transform;
                    m_Cmp["Host"] = wheatItem.transform;
                    singerPlayerItem = wheatItem;
                    wheatItem.InitFleetRoom();
                }
                else
                {
                    // The other children map to position i + 2, so child 1 is position 3 and child
                    // 7 is position 9. Add would throw on a repeated key, which the Clear calls
                    // above prevent.
                    int index = i + 2;
                    m_WheatMap.Add(index, wheatItem.gameObject);
                    wheatPosDic[index] = wheatItem.transform;
                    _Pos2PlayerItemDic.Add(index, wheatItem);
                    wheatItem.InitFleetRoom();
                    // Children at index len or above are hidden. In the eight-seat layout, any
                    // children past index 7 stay inactive.
                    wheatItem.gameObject.SetActive(i < len);
                }
            }
        }

        if (len != 2 && _gridLayout != null)
        {
            // The rebuild runs after the activation changes so the grid positions are correct
            // within the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_gridLayout.rectTransform());
        }
    }

    private void RefreshLayout()
    {
        int num = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Fleetnum == 2 ? 2 : 8;
        if (num == 2)
        {
            // The two-seat layout pulls the middle area's top edge to -468 and hides the rank
            // item; the grid layout uses -568 and shows it.
            mid.offsetMax = new Vector2(0, -468);
            Utils.SafeActive(rankItem, false);
        }
        else
        {
            mid.offsetMax = new Vector2(0, -568);
            Utils.SafeActive(rankItem, true);
        }
    }
    

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        DoOnHide();
        // These removals mirror the AddEvent calls in OnShow; a listener left registered would
        // fire into a hidden dialog.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", OnPlayerInfoChanged);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("LeaveTeamRoom", LeaveTeamRoom);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM", OnDestoryOrLeaveTeam);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OnWelcomeFleetRoomGo", OnGo);
        
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);

        // Overlay dialogs opened for this room are closed with it.
        DlgFloatActivity._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();
        DlgShowGiftBarrage._ins.Close();
        DlgShowGiftDress.Ins.Close();
        DlgShowGiveDressAvatar._ins.Close();

        Common.Avatar3DManager.instance.Clear();

        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }

        if (_VolumeGgoraTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_VolumeGgoraTimer);
        }

        // 关闭高帧率
        FrameListener.inst.SetRegularFrame(false);
    }

    public override void OnShow()
    {
        base.OnShow();
        DoOnShow();

        // 开启高帧率
        FrameListener.inst.SetRegularFrame(true);

        // Both values are reset on each showing, so the lyric request is sent again after
        // reopening.
        recordShowPlayerUid = 0;
        hadGetSongLrc = false;
        
        Common.Avatar3DManager.instance.ChangeScene((int)Common.Anim3DSceneType.Normal);

        bgImage.gameObject.SetActive(false);
        UIRoot.instance.ShowBg(false);
        RALBETOR.CloseSvga();

        UIHallUtils.HideMask();

        // 如果是自己创建的游戏房，进入时自动打开麦克风，让其他人可以听见声音
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsSelfCreateSongOrGameRoom() && !IxsaRa.Singleton<TW_RoomMod>.Inst.IsSelfCreateSongRoom())
        {
            // The mic opens automatically only when the user created the room and it is not a song
            // room. In every other case the local stream stays muted.
            IsOpenMic = true;
            AgoraManager.inst.MuteLocalAudioStream(false);
        }
        else
        {
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream();
        }

        ShowRoomInfo();
        SetRankInfo();
        SetMangerBtnState();

        DlgFloatActivity._ins.Open(null, null, new object[]
        {
            "https://activity-static.example/static/png/float_activity.png",
            ""
        });
        IxsaRa.Singleton<TW_RoomMod>.Inst.CheckClockIn();

        GoToComplaint = false;

        LE_Event_Mgr.Get().AddEvent("RefrenshPlayerInfo", OnPlayerInfoChanged);
        LE_Event_Mgr.Get().AddEvent("LeaveTeamRoom", LeaveTeamRoom);
        LE_Event_Mgr.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Event_Mgr.Get().AddEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM", OnDestoryOrLeaveTeam);
        LE_Event_Mgr.Get().AddEvent("OnWelcomeFleetRoomGo", OnGo);

        // The two loop timers run every 1 s for private chat and every 0.2 s for speaker volume
        // until OnHide removes them.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.LoopTime, true, 1.0f, () =>
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.GetPrivateChatMessageList(false);
        });
        _VolumeGgoraTimer = TimerManager.Instance.CreateTimer(TimerType.LoopTime, true, 0.2f, () =>
        {
            RefreshAgoraVolume();
        });

        bottomMenu.Show(ChatRoomMenuType.InputField);
    }

    protected virtual void OnGo(object obj)
    {
        // FleetType 0 marks the team as started. RefreshStatusBtn then relabels the first team
        // button and re-evaluates the VIP and captain buttons.
        IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType = 0;
        RefreshStatusBtn();
    }
    
    protected override void OnTeamListClick(int a, object b) 
    {
        // The room is left only after the user confirms in the message box; cancel does nothing.
        UIHallUtils.ShowDynamicMessageBox("提示", "确认离开吗？",
            () => { DownWheatAndLeaveTeamRoom(); }
            , "确认", null, "取消");
    }

    protected override void OnDestroyTeamClick(int a, object b) 
    {
        OnCloseButtonClick(0, null);
    }
    
    public override void OnApplyClick(int a, object b) 
    {
        OnCloseButtonClick(0, null);
    }

    private void RefreshStatusBtn()
    {
        //解散
        teamLabel1.text = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType == 1 ? "返回" : "解散";
        
        Debugger.Log("POS:" + IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos);
        //VIP
        vipBtn.SetActive(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType == 0 && !(IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos == 1));
        // Only the hall captain can see the one-click and accompany buttons, and only while
        // FleetType is 1. Everyone else always has them hidden.
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.IsHallCaptain == 1)
        {
            //一键操作
            stateNoGo.SetActive(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType == 1);
            //一键陪玩
            teamBtn3.SetActive(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType == 1);
        }
        else
        {
            stateNoGo.SetActive(false);
            oneMoreGameBtn.SetActive(false);
            teamBtn3.SetActive(false);
        }
    }

    private void LeaveTeamRoom(object b = null)
    {
        if (!m_OnOpen)
        {
            return;
        }

        // The event payload is the target cid. A null payload converts to 0, and LeaveRoom treats
        // 0 as a real cid because only negative values fall back to Pcid.
        LeaveRoom(Convert.ToInt32(b));
    }
    
    private void OnPlayerInfoChanged(object b = null)
    {
        if (!m_OnOpen)
        {
            return;
        }
        
        // Position 2 is the singer's seat. When it becomes empty the room is treated as dismissed,
        // and this player steps down and leaves.
        if (!IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(2))
        {
            if (!m_OnOpen)
            {
                return;
            }
            // 如果歌手离开了麦，那么房间解散，玩家自动离开麦
            DownWheatAndLeaveTeamRoom();
            return;
        }

        if (!hadGetSongLrc)
        {
            hadGetSongLrc = true;
            NetManager.Inst.Emit("getSongLrc", new SongLyricRequest<int, int, string>(Selrevio.Const.Store.userData.uid, IxsaRa.Singleton<TW_RoomMod>.Inst.Cid, AppConst.platform.ToString()));
        }

        bool isCreater = IxsaRa.Singleton<TW_RoomMod>.Inst.IsSmallRoomCreater();
        // The creator sees the close button and everyone else sees the quit button.
        _teamBtnClose.SetActive(isCreater);
        _teamBtnQuit.SetActive(!isCreater);

        bool mic = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();
        if (mic)
        {
            // Once the player is seated, any pending seat-application countdown is stopped.
            if (m_ApplayTime > 0)
            {
                m_ApplayTime = 0;
                TimerManager.Instance.RemoveTimer(m_ApplayTimer);
            }
        }
        micTimeLabel.SetText(mic ? "下麦" : "上麦");
        if (!mic)
        {
            // Dropping off the mic also mutes the local stream and stops the current song.
            CloseAgoraState();
        }
        SetMangerBtnState();

        int playerCnt = 0;
        foreach (KeyValuePair<int, GameObject> pair in m_WheatMap)
        {
            // The singer seat gets 0 as its last argument and every other seat gets 8.
            if (pair.Key == 2)
            {
                pair.Value.GetComponent<PlayerItem>().SetFleetItem(pair.Key, false, 0);
            }
            else
            {
                pair.Value.GetComponent<PlayerItem>().SetFleetItem(pair.Key, false, 8);
            }

            // Entries are counted in the map's enumeration order. Once the count reaches Fleetnum,
            // the remaining seats are locked; with Fleetnum 5 and eight entries, the sixth to
            // eighth are locked.
            if (playerCnt >= IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Fleetnum)
            {
                pair.Value.GetComponent<PlayerItem>().SetLockInfo();
            }
            playerCnt++;
        }

        RefreshStatusBtn();
    }

    private void SetApplyWheatListInfo(object b = null)
    {
        if (!m_OnOpen)
        {
            return;
        }
        SetApplyListInfo();
    }

    private void SetApplyListInfo()
    {
        int num = IxsaRa.Singleton<TW_RoomMod>.Inst.m_ApplyList.Count;
        // With no pending applications the label shows the queue caption; otherwise it shows the
        // count, such as "3".
        micManageLabel.SetText(num == 0 ? "排麦" : $"{num}");
    }
    
    private void SetMangerBtnState()
    {
        bool isInMic = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();

        // The mic-manager menu is always hidden in this room type; only the mic on/off toggle may
        // show.
        bottomMenu.Close(ChatRoomMenuType.MicManager);

        if (isInMic)
        {
            var item = bottomMenu.Show(ChatRoomMenuType.OpenOrCloseMic);

            var open = item.GetChild("OpenWheat");
            var down = item.GetChild("DownWheat");
                
            // While the mic is open the DownWheat child is shown, and while it is closed the
            // OpenWheat child is shown.
            if(IsOpenMic)
            {
                Utils.SafeActive(down, true);
                Utils.SafeActive(open, false);
            }
            else
            {
                Utils.SafeActive(down, false);
                Utils.SafeActive(open, true);
            }
        }
        else
        {
            bottomMenu.Close(ChatRoomMenuType.OpenOrCloseMic);
        }
    }

    protected override void OnTurnMicClick(int a, object b)
    {
        IsOpenMic = !IsOpenMic;
        // Mute is the inverse of the new IsOpenMic value, so turning the mic on unmutes the
        // stream.
        AgoraManager.inst.MuteLocalAudioStream(!IsOpenMic);
        SetMangerBtnState();
    }

    private void CloseAgoraState()
    {
        IsOpenMic = false;
        AgoraManager.inst.MuteLocalAudioStream();
        IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.StopSong();
    }

    public void OnLiveRecBtnClick(int a, object b)
    {
        int num2 = Convert.ToInt32(b);
        // `b` is the seat position. The first out value is the seated uid, which is -1 for an
        // empty seat, and the second is the current live-record flag.
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetPlayUidAndLiveRecByWheatPos(num2, out var num3, out var num4);
        if (num3 != -1)
        {
            // This flips the live-record flag: 1 becomes 0, and any other value becomes 1.
            IxsaRa.Singleton<TW_RoomMod>.Inst.SendSetLiveMsg(num3, num4 == 1 ? 0 : 1);
        }
    }

    private void NoFloatAndLeaveRoom()
    {
        LeaveRoom();
    }

    protected override void OnPlayerClick(int a, object b)
    {
        int num = Convert.ToInt32(b);
        Action onDownWheatClick = NoFloatAndLeaveRoom;
        // A position of -1 means the host area. It targets the singer when one exists and
        // otherwise the song room owner.
        if (num == -1)
        {
            int singerUid = IxsaRa.Singleton<TW_RoomMod>.Inst.GetSingerUid();
            if (singerUid != -1)
            {
                // Clicking on yourself opens the step-down dialog with the leave option shown.
                // Clicking on anyone else opens their profile.
                if (singerUid == Selrevio.Const.Store.userData.uid)
                {
                    DlgPlayerDownWheat._ins.Open(null, null, new object[]
                    {
                        Selrevio.Const.Store.userData.uid,
                        true,
                        onDownWheatClick
                    });
                }
                else
                {
                    DlgPlayerInfo._ins.Open(null, null, singerUid);
                }

                return;
            }

            IxsaRa.Singleton<TW_RoomMod>.Inst.GetSongRoomOwnerUidAndPos(out var uid, out var _);
            if (uid == Selrevio.Const.Store.userData.uid)
            {
                DlgPlayerDownWheat._ins.Open(null, null, new object[]
                {
                    Selrevio.Const.Store.userData.uid,
                    true,
                    onDownWheatClick
                });
            }
            else
            {
                DlgPlayerInfo._ins.Open(null, null, uid);
            }
        }
        else if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(num))
        {
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[num].uid != Selrevio.Const.Store.userData.uid)
            {
                DlgPlayerInfo._ins.Open(null, null, IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[num].uid);
            }
            else
            {
                bool isShowLeaveRoom = true;
                // A hall captain whose team is in FleetType 1 with new users present gets the
                // step-down dialog without the leave option.
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHallCaptain && IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType == 1
                                                                    && IxsaRa.Singleton<TW_RoomMod>.Inst.HasNewUserInTeam())
                {
                    // 大厅老板，战队是准备开始状态，如果有新人，那么不能直接退出
                    isShowLeaveRoom = false;
                }

                DlgPlayerDownWheat._ins.Open(null, null, new object[]
                {
                    IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[num].uid,
                    isShowLeaveRoom,
                    onDownWheatClick
                });
            }
        }
        else if (!IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            // With the host-seat permission, clicking position 2 requests that seat. Otherwise the
            // seat id in `a` is requested.
            if (IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeHasHosterLimit() && num == 2)
            {
                IxsaRa.Singleton<TW_RoomMod>.Inst.AgreeWheat(Selrevio.Const.Store.userData.uid, 2);
            }
            else
            {
                IxsaRa.Singleton<TW_RoomMod>.Inst.AgreeWheat(Selrevio.Const.Store.userData.uid, a);
            }
        }
        else
        {
            // When the player is already seated, the toast says whether that seat is the host
            // seat.
            UIHallUtils.ShowToast(IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost() ? "您已经在主持位" : "您已在麦位~");
        }
    }
    
    
    protected override void OnCloseButtonClick(int a, object b)
    {
        // The name stack is popped only when this dialog is on top.
        if(UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        
        // A started team (FleetType 0) is left directly. In FleetType 1 a captain goes through
        // GoBackClick's new-user check, and anyone else steps down first.
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType == 0)
        {
            LeaveRoom();
            return;
        }

        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsHallCaptain)
        {
            GoBackClick();
            return;
        }

        DownWheatAndLeaveTeamRoom();
    }

    private void LeaveRoom(int cid = -1)
    {
        // Any negative cid, including the default -1, falls back to the parent room's Pcid.
        if (cid < 0)
        {
            cid = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Pcid;
        }

        // The dialog closes and the connection drops before the seat list is cleared, so no
        // handler reads stale seats. GetRoomInfo then loads the target room.
        Close();
        NetManager.Inst.DisConnect();
        IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.Clear();
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(cid);
    }

    private void DownWheatAndLeaveTeamRoom(bool openFloat = false)
    {
        if (IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.DownWheat();
        }

        LeaveRoom();
    }
    
    private void OnDestoryOrLeaveTeam(object b)
    {
        Debugger.Log("[dev] ### Song Room OnDestoryOrLeaveTeam.");
        if (IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.DownWheat();
        }

        Close();
        NetManager.Inst.DisConnect();
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Pcid);
    }

    /// <summary>
    /// In FleetType 1 this leaves via GoBackClick; otherwise it asks the server to dismiss the
    /// small room.
    /// </summary>
    public override void OnDismissSamllRoomBtnClick(int a, object b)
    {
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType == 1)
        {
            GoBackClick();
            return;
        }

        DismissSmallRoom();
    }

    public void GoBackClick()
    {
        // Leaving is refused with a toast while the team still has new users.
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.HasNewUserInTeam())
        {
            UIHallUtils.ShowToast("服务老板后再离开哦~");
            return;
        }

        LeaveRoom();
    }

    private void DismissSmallRoom()
    {
        // The dismiss URL is built from the room cid, the socket port and 0.
        string request = string.Format(Selrevio.Const.LE_API_Hall.DismissSmallRoom, IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Cid, IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.SocketPort, 0);
        
        Debugger.Log("[dev] DismissSmallRoom request=" + request);
        HttpRequestUtil.AsyncGet(request, string.Empty, (json) =>
        {
            Debugger.Log("[dev] DismissSmallRoom  response=" + json);

            var dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
            // Error 0 means the room was dismissed, and a type 14 room message carrying the
            // player's own info is sent. Error 1 is only logged.
            if (dataObj.error == 0)
            {
                NetManager.Inst.Emit("message", new RoomUserMessage<string, string, int, int, int, UserInfoResponsedData>("1", "", IxsaRa.Singleton<TW_RoomMod>.Inst.Cid, Selrevio.Const.Store.userData.uid, 14, IxsaRa.Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo));
            }
            else if (dataObj.error == 1)
            {
                Debugger.Log(dataObj.error_msg);
            }
            else
            {
                UIHallUtils.ShowMessageBox("提示", dataObj.error_msg,
                      () => {
                          // On any other error the server's message is shown. Confirming resends
                          // the same request with welcome_sure=1 appended, and a second failure is
                          // shown as a toast.
                          request += $"&welcome_sure=1";
                          HttpRequestUtil.AsyncGet(request, string.Empty, (json2) =>
                          {
                              Debugger.Log("[dev] DismissSmallRoom  response=" + json2);
                              var data = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json2);
                              if (data.error != 0)
                              {
                                  UIHallUtils.ShowToast(data.error_msg);
                              }
                          });
                      }
                      , "确认", null, "取消");
            }
        });
    }

    protected override void OnGoTeamClik(int a, object b)
    {
        string urlSmallRoom = string.Format("{0}&cid={1}", Selrevio.Const.LE_API_Hall.RunFleet, IxsaRa.Singleton<TW_RoomMod>.Inst.Cid);
        
        // This GET is synchronous, so the call waits for the response before parsing it.
        string body = HttpRequestUtil.GET(urlSmallRoom);
        Debugger.Log("[dev] run Fleet request=" + urlSmallRoom);
        Debugger.Log("[dev] run Fleet response=" + (body));
        var dataObj = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(body);
        if (dataObj.error == 0)
        {
            // On success the team is marked started (FleetType 0), as in OnGo.
            IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.FleetType = 0;
            RefreshStatusBtn();
        }
        else
        {
            UIHallUtils.ShowToast(dataObj.error_msg);
        }
    }

    public void RefreshAgoraVolume()
    {
        // The singer seat is checked through a null-conditional call because it is assigned only
        // when the player container has at least one child.
        singerPlayerItem?.CheckAgoraVolume();

        foreach (var pair in _Pos2PlayerItemDic)
        {
            pair.Value.CheckAgoraVolume();
        }
    }

}
