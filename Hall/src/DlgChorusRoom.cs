/*
 * Drives the chorus room screen: it loads the "DlgChorusRoom" prefab, binds seat slots and chorus
 * views from the prefab's related-object array in OnInit, and routes button events to
 * TW_ChorusMod, TW_RoomMod and other dialogs. OnShow subscribes to room and chorus events on
 * LE_Event_Mgr, starts a repeating volume timer and loads chorus data. OnHide removes those same
 * subscriptions and the timer, so the two lists must be kept in step. Event handlers redraw the
 * host, guest and chorus-list slots and rebuild wheatPosDic, the map from seat position to slot
 * transform that gift animations receive. Role and progress changes come in through public methods
 * that forward to the view controllers.
 */
using DG.Tweening;
using Game;
using GameCode.Scripts.Manager;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using Sirenix.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;

public class DlgChorusRoom : DlgSimpleRoom
{
    /// <summary>
    /// Single shared instance, created eagerly when the class is first touched; the dialog's Open
    /// and public methods are reached through this field.
    /// </summary>
    public static DlgChorusRoom _ins = new DlgChorusRoom();
    
    private PlayerItem _HostPlayerItem;
    private PlayerItem _GuestPlayerItem;
    /// <summary>
    /// Filled in OnInit from the static item's related objects, in array order; index 0 is the slot
    /// _UpdateUserList treats specially (host or the local user).
    /// </summary>
    private List<PlayerItem> _DistPlayerItemList = new List<PlayerItem>();
    
    /// <summary>
    /// PlayerPrefs key: a value of 0, which Unity's GetInt also returns for a missing key, keeps
    /// the new-user hint eligible; OnTeamListClick stores 1.
    /// </summary>
    private const string NewUserClickedTeamBtn = "NewUserClickedTeamBtn";
    private Transform teamListBtnAttention;
    
    private ChorusBtnGroupViewCtr _ChorusBtnGroupViewCtr;
    private ChorusNumViewCtr _ChorusNumViewCtr;
    private LyricViewCtr _LyricViewCtr;
    private ChorusOriginViewCtr _OriginViewCtr;
    private ChorusConsoleView _ConsoleView;
    private ChorusTipsSong _ChorusTipsSong;
    private ChorusScoreView _ChorusScoreView;
    private ChorusSongNameInfoView _ChorusSongNameInfoView;
    /// <summary>
    /// Copied from RoomInfo in OnShow, so it stays 0 until the dialog has been shown once; used
    /// when leaving the guest seat or the chorus.
    /// </summary>
    private int _Cid = 0; //房间cid
    /// <summary>
    /// Created in OnShow and removed in OnHide; while alive it calls RefreshAgoraVolume repeatedly.
    /// </summary>
    private GmTimer _VolumeGgoraTimer = null; //刷新声浪的计时器

    private GameObject _TipObj;

    #region 宠物

    private GameObject _topRightZone;
    private PlayVap _petVideo;
    private GameObject _petSvgaPrefab;
    /// <summary>
    /// Index into the URL list used by both SVGA play methods; shared between calls, so the looping
    /// method resumes from wherever it was left.
    /// </summary>
    int _playSvgaIndex = 0;
    private Transform _pet;
    private GameObject _currentSvgaGo;
    private Transform _petStar;
    private GameObject _starPrefab;
    #endregion

    /// <summary>
    /// The optional param is converted with Convert.ToInt32 into BackToGameType; the dialog name is
    /// pushed on UINameStack so TopUIName points here until LeaveRoom pops it.
    /// </summary>
    public override void Open(System.Action closeF = null, Transform trs = null, object param = null)
    {
        StatusBarController.Inst.ShowGray();
        if (param != null)
        {
            BackToGameType = Convert.ToInt32(param);
        }
        LoadPrefab("DlgChorusRoom", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    #region 清理
    /// <summary>
    /// Resets the return target to None and empties the slot list, seat map, shared wheat and team
    /// collections and chat-enter data before the base cleanup runs.
    /// </summary>
    public override void Clear()
    {
        BackToGameType = (int) GameEnums.GameWhereType.None;

        _DistPlayerItemList.Clear();
        wheatPosDic.Clear();
        TW_RoomMod.Inst.m_WheatList.Clear();
        TW_RoomMod.Inst.m_TeamUserList.Clear();
        TW_RoomMod.Inst.m_TeamUserDic.Clear();
        m_ChatEnterMsgResponseDataList.Clear();

        base.Clear();
    }
    #endregion

    #region 初始化
    /// <summary>
    /// Every numeric index below must match the order of relatedGameObject in the prefab; for
    /// example index 0 is the host slot and 46 the guest slot, and a reordered prefab would bind
    /// the wrong objects.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        GameObject[] relatedGameObject2 = m_Dlg.relatedGameObject;
        micTimeLabel = relatedGameObject2[2].GetComponent<UIText>();
        openMicBtn = relatedGameObject2[3];
        manageMicBtn = relatedGameObject2[4];
        micStateLabel = relatedGameObject2[5].GetComponent<UIText>();
        micManageLabel = relatedGameObject2[6].GetComponent<UIText>();
        msgInputField = relatedGameObject2[7].GetComponent<UIInputField>();
        teamBtn0 = relatedGameObject2[8].transform.Find("T_Btn_0").gameObject;
        chatArea = null;
        chatWindow = relatedGameObject2[9].GetComponent<ChatWindow>();
        roomNameT = relatedGameObject2[10].GetComponent<UIMarqueeText>();
        roomIdT = relatedGameObject2[11].GetComponent<UIText>();

        // Can come back null if the child is absent; OnShow checks for null before using it.
        teamListBtnAttention = teamBtn0.transform.Find("UIAttentionAnim");

        m_Cmp["Root"] = relatedGameObject2[16].transform;
        bgImage = relatedGameObject2[17].GetComponent<UIImage>();
        BottomTip = relatedGameObject2[19];

        _topRightZone = relatedGameObject2[24];

        teamLabel0 = relatedGameObject2[25].GetComponent<UIText>();

        teamCaptainTaskBtn = relatedGameObject2[26];
        // Hidden here and set again in each OnShow from IsHallCaptain.
        teamCaptainTaskBtn.SetActive(false);

        _HostPlayerItem = relatedGameObject2[0].GetComponent<PlayerItem>();
        _HostPlayerItem.IniChorustRoom();

        _GuestPlayerItem = relatedGameObject2[46].GetComponent<PlayerItem>();
        _GuestPlayerItem.IniChorustRoom();

        // Every object in this item's list must carry a PlayerItem; each gets chorus setup and is
        // appended to _DistPlayerItemList in order.
        UIItem otherAllWheatStaticItem = relatedGameObject2[1].GetComponent<UIItem>();
        foreach (GameObject wheatGo in otherAllWheatStaticItem.relatedGameObject)
        {
            PlayerItem roomPlayerItem = wheatGo.GetComponent<PlayerItem>();
            roomPlayerItem.IniChorustRoom();
            _DistPlayerItemList.Add(roomPlayerItem);
        }

        _ChorusNumViewCtr = new ChorusNumViewCtr(relatedGameObject2[44]);
        _ChorusBtnGroupViewCtr = new ChorusBtnGroupViewCtr(relatedGameObject2[45]);
        _OriginViewCtr = new ChorusOriginViewCtr(relatedGameObject2[42]);
        _ChorusScoreView = new ChorusScoreView(relatedGameObject2[43]);
        _ChorusTipsSong = new ChorusTipsSong(relatedGameObject2[50]);
        _ChorusSongNameInfoView = new ChorusSongNameInfoView(relatedGameObject2[51]);
        
        bottomMenu = relatedGameObject2[52].GetComponent<ChatRoomBottomMenu>();
        _TipObj = relatedGameObject2[47];

        (relatedGameObject2[41].transform.parent.transform.Find("BtnApplause")).gameObject.SetActive(false);
        // The lyric controller owns the tip object, song tips, time view (built from index 41),
        // score and song-name views, so progress updates only need to reach _LyricViewCtr.
        _LyricViewCtr = new LyricViewCtr(relatedGameObject2[48].GetComponent<UIItem>(), _TipObj, _ChorusTipsSong, new ChorusSongTimeViewCtr(relatedGameObject2[41]),_ChorusScoreView, _ChorusSongNameInfoView);
        _ConsoleView = new ChorusConsoleView(relatedGameObject2[49]);

        _petVideo = relatedGameObject2[29].GetComponent<PlayVap>();
        _petSvgaPrefab = relatedGameObject2[30];
        _pet = relatedGameObject2[31].transform;
        _petStar = relatedGameObject2[32].transform;
        _starPrefab = relatedGameObject2[33];
        
        // Seats 2 and 3 always map to the host and guest slots; every rebuild in _UpdateUserList
        // restores these two entries first.
        wheatPosDic[2] = _HostPlayerItem.transform;
        wheatPosDic[3] = _GuestPlayerItem.transform;

        DoOnInit();

        // Each SetEvent binds a button code to its handler; the Chinese comments name the buttons.
        SetEvent(10, 4001, _OnHostLiveRecBtnClick);//麦上主持下麦
        SetEvent(10, 4002, _OnGuestLiveRecBtnClick);//麦上嘉宾下麦
        SetEvent(10, 7000, _OnClickSelectSongEvt);//选歌
        SetEvent(10, 7001, _OnClickApplauseEvt);//鼓掌
        SetEvent(10, 7002, _OnClickOriginEvt);//原声切换
        SetEvent(10, 7003, _OnClickConsoleEvt);//调音台
        SetEvent(10, 7004, _OnClickChorusNumEvt);//大合唱人数
        SetEvent(10, 7005, _OnClickJoinChorusEvt);//加入合唱
        SetEvent(10, 7006, _OnClickLeaveChorusEvt);//退出合唱
    }

    //麦上主持
    private void _OnHostLiveRecBtnClick(int arg1, object arg2)
    {
        TW_RoomMod.Inst.DownWheat();
    }

    //麦上嘉宾
    private void _OnGuestLiveRecBtnClick(int arg1, object arg2)
    {
        // Leaving the guest seat is sent as a room-wheat removal for the guest's uid, with the
        // room cid, the Guest operate type and this dialog's TypeID.
        int uid = TW_ChorusMod.Inst.GetGuestUid();
        int cid = _Cid;
        int operate = (int)ChorusOperateType.Guest;
        int rtype = TypeID;
        TW_RoomMod.Inst.DownRoomWheat(uid, cid, operate, rtype);
    }
    //选歌
    private void _OnClickSelectSongEvt(int arg1, object arg2)
    {
        DlgChorusMusicLibrary._ins.Open();
    }
    //鼓掌
    private void _OnClickApplauseEvt(int arg1, object arg2)
    {
        // Only the host reports a clap; for everyone else the button does nothing.
        bool isHost = TW_ChorusMod.Inst.IsHost();
        if (isHost)
        {
            TW_ChorusMod.Inst.C2SReportHandClap();
        }
    }
    //原声切换
    private void _OnClickOriginEvt(int arg1, object arg2)
    {
        _OriginViewCtr.SwitchOriginState();
    }

    //调音台
    private void _OnClickConsoleEvt(int arg1, object arg2)
    {
        DlgChorusConsole._ins.Open();
    }

    //大合唱人数
    private void _OnClickChorusNumEvt(int arg1, object arg2)
    {
        DlgChorusPlayerView._ins.Open();
    }

    //加入合唱
    private void _OnClickJoinChorusEvt(int arg1, object arg2)
    {
        TW_ChorusMod.Inst.TryJoinChorus();
    }

    //退出合唱
    private void _OnClickLeaveChorusEvt(int arg1, object arg2)
    {
        // The exit result is not used; the room redraws from the events that follow.
        TW_ChorusMod.Inst.ExitChorus(_Cid, "", (bool ret) => {
        });
    }

    #endregion

    #region 控件事件
    public override void OnApplyClick(int a, object b)
    {
        // Routes the apply button through the seat-click logic with position 3, the key under
        // which the guest slot is stored in wheatPosDic.
        OnPlayerClick(a, 3);
    }

    /// <summary>
    /// Overridden with an empty body so the base mute handling never runs in this room.
    /// </summary>
    protected override void OnMuteRemoteClick(int arg1, object arg2)
    { 
        //合唱房暂时不使用闭麦
    }

    #endregion

    #region 回调

    /// <summary>
    /// Teardown mirrors OnShow: base first, then each LE_Event_Mgr listener added in OnShow is
    /// removed, the overlay dialogs are closed and both timers are removed.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        DoOnHide();

        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateTeam", CreateTeam);

        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_UpdateMusicProgress", UpdatePlayProgress);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_REFRESH_USER_LIST", _UpdateUserList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_REFRESH_VOLUME", _UpdateVolume);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_REFRESH_ORDER_SCORE", UpdateScore);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_PERFECT", _OnPerfect);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshChatRoomPetInfo", RefreshPet);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetShowRoomStar", ShowRoomPetStar);
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);

        DlgFloatActivity._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();
        DlgShowGiftBarrage._ins.Close();
        DlgShowGiftDress.Ins.Close();
        DlgShowGiveDressAvatar._ins.Close();
        DlgTeamList._ins.Close();

        // Hides the all-wheat icon; SetMangerBtnState shows it again on the next OnShow when it
        // applies.
        _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);

        if (null != _VolumeGgoraTimer)
        {
            TimerManager.Instance.RemoveTimer(_VolumeGgoraTimer);
        }
    }

    /// <summary>
    /// Listeners are added before base.OnShow so no refresh event raised during the show is missed;
    /// the handlers are removed again in OnHide.
    /// </summary>
    public override void OnShow()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateTeam", CreateTeam);

        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_UpdateMusicProgress", UpdatePlayProgress);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_REFRESH_USER_LIST", _UpdateUserList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_REFRESH_VOLUME", _UpdateVolume);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_REFRESH_ORDER_SCORE", UpdateScore);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_PERFECT", _OnPerfect);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshChatRoomPetInfo", RefreshPet);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetShowRoomStar", ShowRoomPetStar);

        TextureLoader.Inst.CleanLoadList();
        base.OnShow();
        DoOnShow();
        // Draws the lyric view once with a null payload before any progress event has arrived.
        _LyricViewCtr.UpdatePlayProgress(null);
        _Cid = TW_RoomMod.Inst.RoomInfo.Cid;

        teamCaptainTaskBtn.SetActive(TW_RoomMod.Inst.IsHallCaptain);

        HttpLoad.inst.LoadGif(TW_RoomMod.Inst.RoomInfo.ImgCoverApp, bgImage, () => { bgImage.color = Color.white; });

        // Clears any pending apply-for-seat countdown state, so SetPlayerInfo treats the user as
        // not waiting.
        m_ApplayTime = 0;
        micTimeLabel.SetText("上麦");

        UIHallUtils.HideMask();
        TW_RoomMod.Inst.GetReconnectState();

        // The team-button hint shows only when the child exists, the account is flagged as newly
        // registered and the key is still 0, e.g. a new user who has never tapped the team list.
        if (teamListBtnAttention != null && Selrevio.Const.Store.userData.is_new_reg != 0 && PlayerPrefs.GetInt(NewUserClickedTeamBtn) == 0)
        {
            teamListBtnAttention.gameObject.SetActive(true);
        }
        TW_RoomMod.Inst.GetOrderList();
        ShowRoomInfo();

        teamLabel0.SetText("开黑");
        SetMangerBtnState();

        // Opens the floating activity dialog under the Root transform stored in m_Cmp during
        // OnInit, passing an image address and an empty string.
        DlgFloatActivity._ins.Open(null, Tp<Transform>.Get(m_Cmp["Root"]), new object[] { "https://static.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png", "" });

        GoToComplaint = false;

        if (TW_RoomMod.Inst.IsHallCaptain)
        {
            // For hall captains the task window opens automatically only when the cooldown check
            // calls back with true.
            TW_RoomMod.Inst.CheckCaptainTasKWindowsCD((b) =>
            {
                if (b)
                {
                    OnTaskClick(0, null);
                }
            });
        }
        // Repeating frame timer with a 0.2 interval that refreshes the host and guest volume
        // indicators; kept in _VolumeGgoraTimer so OnHide can remove it.
        _VolumeGgoraTimer = TimerManager.Instance.CreateTimer(TimerType.FrameTimer, true, 0.2f, () =>
        {
            RefreshAgoraVolume();
        });

        ShowChatRoomPet(TW_RoomMod.Inst.RoomInfo.RoomPet);
        TW_PetMod.Inst.PetChatRoomStar();
        
        // InitData runs before the origin toggle reads LocalRecordData, where Origin == 1 means
        // original vocals on and any other value means off.
        TW_ChorusMod.Inst.InitData();
        
        _OriginViewCtr.SetOriginState(TW_ChorusMod.Inst.LocalRecordData.Origin == 1);
    
        bottomMenu.Show(ChatRoomMenuType.InputField);
    }

	/// <summary>
	/// 销毁清理
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
        // After the base destroy, OnMemClear is broadcast to listeners.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
    }
    #endregion

    #region 房间宠物
    /// <summary>
    /// When the pet has a non-empty animation flow, any SVGA object currently playing is destroyed
    /// and the field cleared; a null or empty flow leaves it untouched.
    /// </summary>
    void ShowChatRoomPet(RoomPet petInfo)
	{
		List<string> animateFlow = petInfo.animateFlow;
		if (animateFlow != null && animateFlow.Count > 0)
        {
			if (_currentSvgaGo != null)
			{
				GameObject.Destroy(_currentSvgaGo);
				_currentSvgaGo = null;
			}

		}
    }

    /// <summary>
    /// Plays the URL at the current index once, with 0 where the looping version passes 1 and with
    /// no completion callback, so the index does not advance; nothing plays if the SVGA object is
    /// already destroyed.
    /// </summary>
    void LoopPlaySvgaAnimOnce(List<string> animUrls,GameObject svga)
    {
		Debugger.Log("LoopPlaySvgaAnimArray:" + _playSvgaIndex);
		if (svga.SafeIsUnityNull() == false)
		{
			var fadeImage = svga.GetComponent<SvgaComponent>();
			fadeImage.PlaySvga(animUrls[_playSvgaIndex], null, 0, null);
		}
	}
	/// <summary>
	/// Plays the URL at _playSvgaIndex and, on completion, advances and calls itself again,
	/// wrapping to 0 after the last entry. With 3 URLs the order is 0, 1, 2, then (2+1)%3 == 0
	/// resets to 0. The loop stops once the object is destroyed or the index is out of range; an
	/// empty list plays nothing.
	/// </summary>
	protected void LoopPlaySvgaAnimArray(List<string> animUrls, GameObject svga)
	{
		Debugger.Log("LoopPlaySvgaAnimArray:" + _playSvgaIndex);
		if (svga.SafeIsUnityNull() == false)
		{
			var fadeImage = svga.GetComponent<SvgaComponent>();
			if (_playSvgaIndex < animUrls.Count)
			{
				fadeImage.PlaySvga(animUrls[_playSvgaIndex], null, 1, () =>
				{
					if ((_playSvgaIndex + 1) % animUrls.Count == 0)
					{
						_playSvgaIndex = 0;
						LoopPlaySvgaAnimArray(animUrls, svga);
					}
					else
					{
						_playSvgaIndex++;
						LoopPlaySvgaAnimArray(animUrls, svga);
					}
				});
			}
		}
	}


	/// <summary>
	/// A null payload is ignored; any payload that is not a RoomPet becomes null through the as
	/// cast.
	/// </summary>
	void RefreshPet(object b = null)
    {
        if (b == null)
        {
            return;
        }
        RoomPet petinfo = b as RoomPet;
        ShowChatRoomPet(petinfo);
    }

    /// <summary>
    /// Rebuilds the star row: old stars are cleared, max_star empty stars are created, then the
    /// first star entries are filled. For max_star 5 and star 3, five stars appear with the first
    /// three filled; if star exceeds max_star all stay empty.
    /// </summary>
    void ShowRoomPetStar(object b = null)
    {
        RoomStarData data = b as RoomStarData;
		if (data == null)
		{
			return;
		}
        Utils.ClearChild(_petStar);
		for (int i = 0; i < data.max_star; i++)
		{
            GameObject.Instantiate(_starPrefab, _petStar,false).SetActive(true);
        }
        if (data.star > data.max_star)
        {
            return;
        }
        for (int i = 0; i < data.star; i++)
        {
            _petStar.GetChild(i).GetComponent<UIImage>().SetSprite("pet_chat_room_fill");
        }
    }
    #endregion

    #region 刷新显示

     /// <summary>
     /// Runs on RefrenshPlayerInfo. Once the user is on a seat, any apply countdown is cancelled
     /// and the label reads "下麦"; off a seat, the label resets to "上麦" only when no countdown is
     /// running (m_ApplayTime &lt;= 0). The chorus seat state and headcount are refreshed
     /// afterwards.
     /// </summary>
     protected virtual void SetPlayerInfo(object b = null)
    {
        _UpdateHostGuestHeadInfo();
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

        TW_ChorusMod.Inst.OnUpdateWheatInfoState();
        _ChorusNumViewCtr.Refresh();
    }

    /// <summary>
    /// Both fixed slots are redrawn by their own operate type with false as the second argument,
    /// and their leave buttons are hidden.
    /// </summary>
    private void _UpdateHostGuestHeadInfo()
    {
        _HostPlayerItem.SetChorusItem((int)ChorusOperateType.Host, false);
        _HostPlayerItem.SetLiveRecButton(false);
 
        _GuestPlayerItem.SetChorusItem((int)ChorusOperateType.Guest, false);
        _GuestPlayerItem.SetLiveRecButton(false);
    }

    /// <summary>
    /// Redraws the chorus-list slots by role. Host, guest and audience without backup singers see
    /// slot 0 as the host seat and the rest empty. With backup singers, slot i shows
    /// ChorusUserList[i], or nothing past the list end. Other roles see themselves in slot 0 and
    /// the remaining users from slot 1 on.
    /// </summary>
    private void _UpdateUserList(object list)
    {
        Debugger.Log("_UpdateUserList~~~~~~~~~~更新合唱列表");
        if (TW_ChorusMod.Inst.IsHost() ||
            TW_ChorusMod.Inst.IsGuest() ||
            TW_ChorusMod.Inst.IsAudience())
        {
            if (!TW_ChorusMod.Inst.HasBackupSinger())
            {
                _DistPlayerItemList[0].SetChorusItem((int)ChorusOperateType.Host, true); 
                for (int i = 1; i < _DistPlayerItemList.Count; i++)
                {
                    _DistPlayerItemList[i].SetChorusItem(-1, false); //原来是0，改为-1改掉默认是自己的麦的的问题    
                }
                //重新计算wheatPosDic
                wheatPosDic.Clear();
                wheatPosDic[2] = _HostPlayerItem.transform;
                wheatPosDic[3] = _GuestPlayerItem.transform;
            }
            else
            {
                //重新计算wheatPosDic
                wheatPosDic.Clear();
                wheatPosDic[2] = _HostPlayerItem.transform;
                wheatPosDic[3] = _GuestPlayerItem.transform;
                // Each filled slot is also registered in wheatPosDic under the user's position, so
                // gift animations can find that seat.
                for (int i = 0; i < _DistPlayerItemList.Count; i++)
                {
                    PlayerItem playerItem = _DistPlayerItemList[i];
                    ChorusUserInfo userInfo = i < TW_ChorusMod.Inst.ChorusUserList.Count? TW_ChorusMod.Inst.ChorusUserList[i] : null;
                    playerItem.SetChorusUserListItem(userInfo);
                    if (userInfo != null)
                    {
                        wheatPosDic[userInfo.position] = playerItem.transform;
                    }
                }
            }
        }
        else
        {
            //重新计算wheatPosDic
            wheatPosDic.Clear();
            wheatPosDic[2] = _HostPlayerItem.transform;
            wheatPosDic[3] = _GuestPlayerItem.transform;

            // Works on a copy, so removing the local user does not change the module's list.
            List<ChorusUserInfo> userList = TW_ChorusMod.Inst.ChorusUserList.ToList();
            //移除自己的麦
            for (int i = 0; i < userList.Count; i++)
            {
                ChorusUserInfo info = userList[i];
                if (info.uid == Store.userData.uid)
                {
                    // Removing inside the loop is safe only because of the break that follows;
                    // only the first entry with the local uid is moved. Example: list [A, self, B]
                    // with four slots gives slot 0 self, slot 1 A, slot 2 B, slot 3 empty.
                    userList.RemoveAt(i);
                    _DistPlayerItemList[0].SetChorusUserListItem(info);
                    break;
                }
            }

            for (int i = 1; i < _DistPlayerItemList.Count; i++)
            {
                PlayerItem playerItem = _DistPlayerItemList[i];
                ChorusUserInfo info = (i - 1) < userList.Count ? userList[i - 1] : null;
                playerItem.SetChorusUserListItem(info);
                if (info != null)
                {wheatPosDic[info.position] = playerItem.transform;}
            }
        }
        _ChorusNumViewCtr.Refresh();
    }

    /// <summary>
    /// The payload is ignored; each chorus-list slot checks its own volume.
    /// </summary>
    public void _UpdateVolume(object list)
    {
        foreach (var item in _DistPlayerItemList)
        {
            item.CheckChorusListAgoraVolume();
        }
    }

    private void UpdateScore(object list)
    {
        // The payload must be a boxed int; anything else makes the cast throw
        // InvalidCastException.
        _ChorusScoreView.SetScore((int)list);
    }

    private void _OnPerfect(object list)
    {
        // For each uid in the perfect list, the search stops at the first slot whose PlayPerfect
        // returns true, so at most one slot animates per uid.
        var perfectList = list as Chorus108PerfectData;
        foreach (int uid in perfectList.uid_list)
        {
            foreach (var item in _DistPlayerItemList)
            {
                if (item.PlayPerfect(uid))
                {
                    break;
                }
            }
        }
    }

    //麦位申请列表刷新通知
    private void SetApplyWheatListInfo(object b = null)
    {
        SetApplyListInfo();
    }

    //开黑
    private void CreateTeam(object b = null)
    {
        // Reacts to the CreateTeam event by running the create-team click handler with fixed
        // arguments.
        OnCreateTeamClik(803, 0);
    }

    private void UpdatePlayProgress(object list)
    {
        _LyricViewCtr.UpdatePlayProgress(list);
    }
    private void SetApplyListInfo()
    {
        int listCount = TW_RoomMod.Inst.m_ApplyList.Count;
        // An empty apply list shows "排麦"; otherwise the count, e.g. 3 pending applications show
        // "3".
        micManageLabel.SetText(listCount == 0 ? "排麦" : listCount.ToString());
    }
    #endregion

    /// <summary>
    /// When the room Typeid is 58 the user is placed directly on seat 3 with SetWheat; any other
    /// type uses the base application flow.
    /// </summary>
    protected override void ApplyWheat(){
        //合唱房暂时不使用上麦按钮
        if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
        {
            TW_RoomMod.Inst.SetWheat(Store.userData.uid, 3);
        }
        else
        {
            base.ApplyWheat();
        }
    }

    #region 事件
    protected override void OnTeamListClick(int a, object b)
    {
        // Storing 1 keeps OnShow from showing the new-user hint again.
        PlayerPrefs.SetInt(NewUserClickedTeamBtn, 1);
        teamListBtnAttention.gameObject.SetActive(false);
        DlgTeamList._ins.Open();
    }

    /// <summary>
    /// The click argument is a seat position. A seat held by another user opens that user's
    /// profile. Otherwise, a user off every seat either gets a confirm box for the empty host seat
    /// or asks for the seat. A seated user either moves to the clicked seat (Typeid 58 only) or
    /// gets a one-option menu to leave.
    /// </summary>
    protected override void OnPlayerClick(int a, object b)
    {
        int rowInt = Convert.ToInt32(b);
        var uid = TW_ChorusMod.Inst.GetUidByPos(rowInt);
        // 如果一个人头像位置已有人了，则弹出对应的个人信息，否则就走上麦相关操作
        if (uid > 0 && uid != Store.userData.uid)
        {
            DlgPlayerInfo._ins.Open(null, null, uid);
        }
        else
        {
            if(!TW_PlayerMod.Inst.JudgeSelfOnWheat())
            {
                // Only when JudgeHasHosterLimit is true and the host seat was clicked does the
                // confirm box appear; confirming calls AgreeWheat for the local uid on the host
                // seat.
                if (TW_PlayerMod.Inst.JudgeHasHosterLimit() && rowInt == (int)ChorusOperateType.Host)
                {
                    UIHallUtils.ShowDynamicMessageBox("提示", "暂无主持\n您是否要上主持麦位", () =>
                    {
                        TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, (int)ChorusOperateType.Host);
                    }, "确定", null, "取消");
                }
                else
                {
                    if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
                    {
                        SetWheat(rowInt, Store.userData.uid);
                    }
                    else
                    {
                        ApplyWheat();
                    }
                }
            }
            else
            {
                if (TW_RoomMod.Inst.RoomInfo.Typeid == 58 &&
                    rowInt != TW_PlayerMod.Inst.GetSelfPosition())
                {
                    SetWheat(rowInt, Store.userData.uid);
                }
                else
                {
                    string askContent = "";
                    Action<int> completeAct = (int id) =>
                    {
                        // The menu has a single entry, so index 0 is the only choice that leaves
                        // the seat.
                        if (id == 0)
                        {
                            TW_RoomMod.Inst.DownWheat();
                        }
                    };
                    List<string> textList = new List<string>();
                    textList.Add("下麦");
                    List<bool> isFormTopList = new List<bool>() { true };
                    UIHallUtils.ShowBottomMessageBox(askContent, completeAct, textList, isFormTopList);
                }
            }
        }
    }

    protected override void OnGoComplaintPage(int a, object b)
    {
        // The flag is set before the complaint dialog opens; its completion action leaves the seat
        // first if the user holds one, then leaves the room.
        GoToComplaint = true;

        Action Act = () =>
        {
            if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
            {
                TW_RoomMod.Inst.DownWheat();
            }
            LeaveRoom();
        };

        DlgMessageComplaint._ins.Open(null, null, Act);
    }

    /// <summary>
    /// The rank dialog is chosen by IsBigChorus; either way UI_OnHideLoveTreeWebView is dispatched
    /// afterwards.
    /// </summary>
    protected override void OnRankClick(int a, object b)
    {
        // 大合唱优先打开大合唱排行榜
        if (TW_RoomMod.Inst.IsBigChorus())
        {
            // 打开大合唱排行榜
            DlgChorusBigRank._ins.Open();
        }
        else
        {
            // 打开小合唱榜
            DlgChorusMiniRank._ins.Open();
        }

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnHideLoveTreeWebView");
    }
	#endregion


	#region 离开房间
	/// <summary>
	/// Closes the dialog, resets and stops music playback, disconnects the network and clears the
	/// wheat list. The dialog name is popped only if it is on top of UINameStack, and TopUIName
	/// moves to the new top when one remains. TW_ChorusMod.Leave runs last.
	/// </summary>
	public void LeaveRoom(int cid = -1)
    {
        Close();
        TW_MusicPlayerMod.Inst.ResetPlayData();
        NetManager.Inst.DisConnect();
        TW_RoomMod.Inst.m_WheatList.Clear();
        TW_MusicPlayerMod.Inst.StopSong();

        if (UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
        TW_ChorusMod.Inst.Leave();
    }
    #endregion


    //定时刷新的声浪
    public void RefreshAgoraVolume()
    {
        // The null-conditional calls skip the slots if they have not been bound by OnInit.
        _HostPlayerItem?.CheckAgoraVolume();
        _GuestPlayerItem?.CheckAgoraVolume();
    }

    #region 赠送动画
    protected override void DoChatGiftToOtherAnim(object b)
    {
        var showInfo = b as ShowGiftResponse;
        // Passes wheatPosDic along with the gift data so the animation can reach seat transforms.
        DlgShowGift._ins.Open(null, null, new object[] { showInfo, wheatPosDic });
    }

    protected override void OnTotalRoomGift(object b)
    {
        NetResponse resp = b as NetResponse;
        // resp.data is turned into a string and parsed by Newtonsoft.Json into TotalRoomGiftData
        // before the full-screen gift dialog opens.
        var totalData = JsonConvert.DeserializeObject<TotalRoomGiftData>(resp.data.ToString());
        DlgShowFullGift._ins.Open(null, null, new object[] { totalData, wheatPosDic });
    }
    #endregion

    #region 上下麦

    /// <summary>
    /// Toggles TW_ChorusMod's publish flag, then redraws. The redraw reads TW_ChorusMod's flag.
    /// </summary>
    protected override void OnTurnMicClick(int a, object b)
    {
        bool isPublishMic = TW_ChorusMod.Inst.IsPublishMic;
        TW_ChorusMod.Inst.SetPublishMic(!isPublishMic);
        OnReportWheatCallBack();
    }

    //上下麦按钮的回调
    public void OnReportWheatCallBack()
    {
        // Exactly one of the two children is shown, matching IsPublishMic, and the Agora
        // microphone track is published or stopped with the same flag, so the button and the audio
        // stay in step.
        ChatRoomMenuItem item = bottomMenu.Show(ChatRoomMenuType.OpenOrCloseMic);
        var _openWheat = item.GetChild("OpenWheat");
        var _downWheat = item.GetChild("DownWheat");
        if (TW_ChorusMod.Inst.IsPublishMic)
        {
            Utils.SafeActive(_downWheat, true);
            Utils.SafeActive(_openWheat, false);
        }
        else
        {
            Utils.SafeActive(_downWheat, false);
            Utils.SafeActive(_openWheat, true);
        }
        AgoraManager.inst.PublishMicrophoneTrack(TW_ChorusMod.Inst.IsPublishMic);
    }

    #endregion

	#region 管理控件状态
    /// <summary>
	/// 设置管理控件状态,主要是：麦位管理按钮与右上角全麦图标的显隐
	/// </summary>
	private void SetMangerBtnState()
	{
		//二期去掉队雷队友，开黑
		bool active = TW_PlayerMod.Inst.JudgeSelfHoster();//房主
		// Only the room owner gets the mic-manager menu entry; for everyone else it is closed.
		if (active)
        {
            bottomMenu.Show(ChatRoomMenuType.MicManager);
        }
        else
        {
            bottomMenu.Close(ChatRoomMenuType.MicManager);
        }

        // The top-right all-wheat icon appears only when RoomInfo has a non-empty icon address and
        // the user is the owner; the image is loaded with LoadGif, otherwise the icon is hidden.
        if (!string.IsNullOrEmpty(TW_RoomMod.Inst.RoomInfo.AllWheatIcon) && active)
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(true);
            HttpLoad.inst.LoadGif(TW_RoomMod.Inst.RoomInfo.AllWheatIcon, _topRightZone.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>(), null);
        }
        else
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        }
    }
    #endregion

    #region 角色改变
    /// <summary>
    /// The three role-dependent views refresh themselves first; the open-mic button then shows only
    /// for the Audience and Guest states and is hidden for every other state.
    /// </summary>
    public void RoleStateChange()
    {
        _ChorusBtnGroupViewCtr.RoleStateChange();
        _OriginViewCtr.RoleStateChange();
        _ConsoleView.RoleStateChange();
        
        var roleState = TW_ChorusMod.Inst.RoleState;
        if (roleState == ChorusRoleState.Audience || roleState == ChorusRoleState.Guest)
        {
            //观众 嘉宾麦位上 主持麦位不做限制
            openMicBtn.SetActive(true);
        }
        else // 游客
        {
            openMicBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Progress values go straight to the button group view.
    /// </summary>
    public void SetLeaderProgress(float progress)
    {
        _ChorusBtnGroupViewCtr.SetLeaderProgress(progress);
    }
    
    public void SetChorusProgress(float progress)
    {
        _ChorusBtnGroupViewCtr.SetChorusProgress(progress);
    }

    public void SetTipsActive(bool active)
    {
        _TipObj.SetActive(active);
    }

    // 隐藏歌曲提示
    public void HideSetTipsSong(bool active)
    {
        _ChorusTipsSong.Hide();
    }

    public void UpdateTips(string songName, int time)
    {
        // Song name and time go straight to the tips view.
        _ChorusTipsSong.UpdateTips(songName, time);
    }

    public void SetBGMState(int origin)
    {
        // An origin value of 1 turns original vocals on; any other value turns them off.
        _OriginViewCtr.SetOriginState(origin == 1);
    }
    
    #endregion

    
}
