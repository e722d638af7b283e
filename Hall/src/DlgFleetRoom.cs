/*
 * Runs a fleet-style voice room dialog: it loads its prefab, binds UI parts by their index in the
 * dialog's related objects, and builds the seat maps, with the singer seat under key 2 and the
 * grid seats under keys 3 and up. OnShow rebuilds the seats, sets the initial mic state,
 * subscribes to room events and starts two repeating timers. OnHide undoes each of these, so the
 * two must stay paired. Seat clicks lead to a player info dialog, a leave-seat dialog, or a seat
 * request. Leaving closes the dialog, disconnects and requests the parent room's info through
 * RoomInfo.Pcid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using LitJson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DlgFleetRoom : DlgSimpleRoom
{
	protected GameObject _singerWheatObj;

	protected PlayerItem singerPlayerItem;

	/// <summary>
	/// Reset to 0 on every OnShow.
	/// </summary>
	private int recordShowPlayerUid;

	/// <summary>
	/// Reset to false on every OnShow.
	/// </summary>
	protected bool hadGetSongLrc;

	private UnityEngine.GameObject _topRightZone;

	protected UnityEngine.GameObject _teamBtnClose;

	protected UnityEngine.GameObject _teamBtnQuit;

	private UnityEngine.GameObject _musicLibraryBtn;

	private UnityEngine.GameObject _checkerBtn;

	private UnityEngine.GameObject _originalSwitchBtn;

	private UIText _switchOriginalText;

	private UIItem lyricItem;

	private UnityEngine.GameObject tipObj;

	/// <summary>
	/// Repeating 1-second timer that polls the private chat message list, created in OnShow and
	/// removed in OnHide.
	/// </summary>
	private GmTimer _gmTimer;

	/// <summary>
	/// Repeating 0.2-second timer that drives RefreshAgoraVolume, created in OnShow and removed in
	/// OnHide.
	/// </summary>
	private GmTimer _VolumeGgoraTimer;

	protected GameObject battleBtn;

	public static DlgFleetRoom _ins = new DlgFleetRoom();
	/// <summary>
	/// Pushes this dialog's name onto UINameStack. OnCloseButtonClick pops it again, but only while
	/// it is still on top.
	/// </summary>
	public override void Open(Action closeF, Transform trs, object param)
	{
		LoadPrefab("DlgFleetRoom", closeF, trs);
		UINameStack.Push(mz_Name);
		TopUIName = UINameStack.Peek();
	}

	/// <summary>
	/// Empties all three seat maps and turns off remote BPM calculation before the base class
	/// clears the rest.
	/// </summary>
	public override void Clear()
	{
		m_WheatMap.Clear();
		wheatPosDic.Clear();
		_Pos2PlayerItemDic.Clear();
		IsOpenMic = false;
		AgoraManager.inst.NeedCalculateRemoteBPM = false;
		base.Clear();
	}

	/// <summary>
	/// Binds the fields by fixed array positions, so reordering the prefab's related objects breaks
	/// these lookups. Both team buttons start hidden, and OnPlayerInfoChanged later shows exactly
	/// one of them.
	/// </summary>
	public override void OnInit(GameObject Go)
	{
		GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
		vipBtn = relatedGameObject[8].transform.Find("T_Btn_Vip").gameObject;
		m_Cmp["Host"] = relatedGameObject[0].transform;
		micTimeLabel = relatedGameObject[2].GetComponent<UIText>();
		openMicBtn = relatedGameObject[3];
		manageMicBtn = relatedGameObject[4];
		micManageLabel = relatedGameObject[6].GetComponent<UIText>();
		msgInputField = relatedGameObject[7].GetComponent<UIInputField>();
		_teamBtnQuit = relatedGameObject[8].transform.GetChild(0).gameObject;
		_teamBtnClose = relatedGameObject[8].transform.GetChild(1).gameObject;
		battleBtn = relatedGameObject[8].transform.Find("T_Btn_Battle").gameObject;
		chatArea = null;
		chatWindow = relatedGameObject[9].GetComponent<ChatWindow>();
		roomNameT = relatedGameObject[10].GetComponent<UIMarqueeText>();
		rankItem = relatedGameObject[12];
		m_Cmp["MidTrf"] = relatedGameObject[14].transform;
		bgImage = relatedGameObject[17].GetComponent<UIImage>();
		BottomTip = relatedGameObject[19];
		_topRightZone = relatedGameObject[22];
		_chooseSongBtn = relatedGameObject[28];
		_privateChatBtn = relatedGameObject[31];
		battleTeamBtn = relatedGameObject[32];
		battleTeamH5Window = relatedGameObject[33].GetComponent<FixedH5Window>();
		bottomMenu = relatedGameObject[34].GetComponent<ChatRoomBottomMenu>();
		bottomMenu.Close(ChatRoomMenuType.DownOrUpMic);
		DoOnInit();
		_teamBtnClose.SetActive(value: false);
		_teamBtnQuit.SetActive(value: false);
	}

	/// <summary>
	/// Builds the seat maps again on every show. The singer seat goes only into m_WheatMap and
	/// wheatPosDic, while grid item i gets key i+3, so i=0 becomes 3 and i=5 becomes 8. With
	/// fleetnum 6, items 0 to 5 stay active and the rest are hidden. A room that passes
	/// IsOnlyWZRYRoom always uses 8. Up to 8 seats get a horizontal spacing of 82, and more seats
	/// get 42.
	/// </summary>
	protected virtual void InitPlayers()
	{
		_Pos2PlayerItemDic.Clear();
		wheatPosDic.Clear();
		m_WheatMap.Clear();
		_singerWheatObj = m_Dlg.relatedGameObject[0];
		singerPlayerItem = _singerWheatObj.GetOrAddComponent<PlayerItem>();
		m_WheatMap[2] = _singerWheatObj;
		wheatPosDic[2] = _singerWheatObj.transform;
		singerPlayerItem.InitFleetRoom();
		GameObject[] relatedGameObject = m_Dlg.relatedGameObject[1].GetComponent<UIItem>().relatedGameObject;
		GridLayoutGroup component = m_Dlg.relatedGameObject[1].GetComponent<UIItem>().GetComponent<GridLayoutGroup>();
		int fleetnum = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Fleetnum;
		if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom())
		{
			fleetnum = 8;
		}
		for (int i = 0; i < relatedGameObject.Length; i++)
		{
			PlayerItem orAddComponent = relatedGameObject[i].GetOrAddComponent<PlayerItem>();
			orAddComponent.InitFleetRoom();
			int num = i + 2 + 1;
			m_WheatMap.Add(num, orAddComponent.gameObject);
			wheatPosDic[num] = relatedGameObject[i].transform;
			_Pos2PlayerItemDic.Add(num, orAddComponent);
			relatedGameObject[i].SetActive(i < fleetnum);
		}
		if (fleetnum <= 8)
		{
			component.spacing = new Vector2(82f, 52f);
		}
		else
		{
			component.spacing = new Vector2(42f, 52f);
		}
		// Forces a layout rebuild right away, so the new spacing and seat visibility apply within
		// the same frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate(component.rectTransform());
	}

	public override void OnHide(int Code)
	{
		// Removes the four event handlers and both timers that OnShow registered. A missed removal
		// would leave handlers or timers running after the dialog is hidden.
		base.OnHide(Code);
		DoOnHide();
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", OnPlayerInfoChanged);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("LeaveTeamRoom", LeaveTeamRoom);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM", OnDestoryOrLeaveTeam);
		TimerManager.Instance.RemoveTimer(m_ApplayTimer);
		DlgFloatActivity._ins.Close();
		DlgShowGift._ins.Close();
		DlgShowFullGift._ins.Close();
		DlgShowGiftBarrage._ins.Close();
		DlgShowGiftDress.Ins.Close();
		DlgShowGiveDressAvatar._ins.Close();
		Avatar3DManager.instance.Clear();
		if (_gmTimer != null)
		{
			TimerManager.Instance.RemoveTimer(_gmTimer);
		}
		if (_VolumeGgoraTimer != null)
		{
			TimerManager.Instance.RemoveTimer(_VolumeGgoraTimer);
		}
		// Turns off the 30-frame regular frame mode that OnShow turned on.
		FrameListener.inst.SetRegularFrame(false, 30);
	}

	public override void OnShow()
	{
		base.OnShow();
		// Must run before DoOnShow and the other refresh calls, because they read the seat maps
		// that InitPlayers fills.
		InitPlayers();
		Debugger.LogError("DlgFleetRoom DOOnShow");
		DoOnShow();
		FrameListener.inst.SetRegularFrame(true, 30);
		recordShowPlayerUid = 0;
		hadGetSongLrc = false;
		Avatar3DManager.instance.ChangeScene(0);
		bgImage.gameObject.SetActive(value: false);
		UIRoot.instance.ShowBg(false);
		RALBETOR.CloseSvga();
		UIHallUtils.HideMask();
		// The mic starts open and unmuted only in a self-created game room, meaning a self-created
		// song-or-game room that is not a song room. Every other room starts muted.
		if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsSelfCreateSongOrGameRoom() && !IxsaRa.Singleton<TW_RoomMod>.Inst.IsSelfCreateSongRoom())
		{
			IsOpenMic = true;
			AgoraManager.inst.MuteLocalAudioStream(false);
		}
		else
		{
			IsOpenMic = false;
			AgoraManager.inst.MuteLocalAudioStream();
		}
		Debugger.Log(string.Format("我的身份：{0}={1} {2}", (IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos == 1) ? "管理者" : "队员", IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos, IxsaRa.Singleton<TW_RoomMod>.Inst.IsHallCaptain));
		// The VIP button is hidden when m_TeamPos is 1 and in rooms that pass IsOnlyWZRYRoom.
		vipBtn?.SetActive(IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos != 1 && !IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom());
		battleBtn.SetActive(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Live == 25 || IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Live == 15);
		ShowRoomInfo();
		SetRankInfo();
		SetMangerBtnState();
		DlgFloatActivity._ins.Open(null, null, new object[] { "https://activity-static.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png", "" });
		IxsaRa.Singleton<TW_RoomMod>.Inst.CheckClockIn();
		GoToComplaint = false;
		SetEvent(10, -999, OnBattleBtnClick);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", OnPlayerInfoChanged);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("LeaveTeamRoom", LeaveTeamRoom);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM", OnDestoryOrLeaveTeam);
		// Both timers are created here on every show, and OnHide is where they get removed.
		_gmTimer = TimerManager.Instance.CreateTimer(TimerType.Repeat, true, 1f, delegate
		{
			IxsaRa.Singleton<TW_RoomMod>.Inst.GetPrivateChatMessageList(false);
		});
		_VolumeGgoraTimer = TimerManager.Instance.CreateTimer(TimerType.Repeat, true, 0.2f, delegate
		{
			RefreshAgoraVolume();
		});
		if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom() && IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfHoster())
		{
			IxsaRa.Singleton<TW_RoomMod>.Inst.GetOrderList();
		}
		bottomMenu.Show(ChatRoomMenuType.InputField);
	}
	/// <summary>
	/// 打开战队H5页面处理
	/// </summary>
	protected virtual void OnBattleBtnClick(int a, object b)
	{
		OpenBattleTeamH5();
	}

	/// <summary>
	/// After the user confirms, a room that passes IsOnlyWZRYRoom calls ExitRoom, and any other
	/// room goes through OnDestroyTeamClick.
	/// </summary>
	protected override void OnTeamListClick(int a, object b)
	{
		UIHallUtils.ShowDynamicMessageBox("提示", "确认离开吗？", delegate
		{
			if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom())
			{
				ExitRoom();
			}
			else
			{
				OnDestroyTeamClick(a, b);
			}
		}, "确认", null, "取消");
	}

	/// <summary>
	/// A null payload converts to 0, which is not negative, so LeaveRoom uses cid 0 and does not
	/// fall back to Pcid.
	/// </summary>
	private void LeaveTeamRoom(object b = null)
	{
		if (m_OnOpen)
		{
			LeaveRoom(Convert.ToInt32(b));
		}
	}

	/// <summary>
	/// Handlers can fire while the dialog is closed, so this returns early unless m_OnOpen is set.
	/// </summary>
	protected virtual void OnPlayerInfoChanged(object b = null)
	{
		if (!m_OnOpen)
		{
			return;
		}
		bool flag = IxsaRa.Singleton<TW_RoomMod>.Inst.IsSmallRoomCreater();
		// The two conditions are exact complements, so only the close button or the quit button is
		// visible, never both.
		_teamBtnClose.SetActive(flag && !IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom());
		_teamBtnQuit.SetActive(!flag || IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom());
		bool num = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();
		// Taking a seat cancels any pending seat request countdown.
		if (num && m_ApplayTime > 0)
		{
			m_ApplayTime = 0;
			TimerManager.Instance.RemoveTimer(m_ApplayTimer);
		}
		micTimeLabel.SetText(num ? "下麦" : "上麦");
		if (!num)
		{
			CloseAgoraState();
		}
		SetMangerBtnState();
		// Counts the entries as they are enumerated. Once the count reaches RoomInfo.Fleetnum,
		// each remaining entry is marked locked. The singer seat at key 2 gets 0 as its last
		// argument, and the other seats get 8.
		int num2 = 0;
		foreach (KeyValuePair<int, GameObject> item in m_WheatMap)
		{
			if (item.Key == 2)
			{
				item.Value.GetComponent<PlayerItem>().SetFleetItem(item.Key, false, 0);
			}
			else
			{
				item.Value.GetComponent<PlayerItem>().SetFleetItem(item.Key, false, 8);
			}
			if (num2 >= IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Fleetnum)
			{
				item.Value.GetComponent<PlayerItem>().SetLockInfo();
			}
			num2++;
		}
		vipBtn?.SetActive(IxsaRa.Singleton<TW_PlayerMod>.Inst.m_TeamPos != 1 && !IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom());
	}

	private void SetApplyWheatListInfo(object b = null)
	{
		if (m_OnOpen)
		{
			SetApplyListInfo();
		}
	}

	private void SetApplyListInfo()
	{
		int count = IxsaRa.Singleton<TW_RoomMod>.Inst.m_ApplyList.Count;
		// For example, no applicants shows the placeholder label, and 3 applicants shows "3".
		micManageLabel.SetText((count == 0) ? "排麦" : count.ToString());
	}

	/// <summary>
	/// The mic manager menu is shown only to a host in a room that passes IsOnlyWZRYRoom. The
	/// open/close mic menu is shown only while the user is seated.
	/// </summary>
	protected void SetMangerBtnState()
	{
		bool num = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfHoster();
		bool flag = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();
		if (num && IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom())
		{
			bottomMenu.Show(ChatRoomMenuType.MicManager);
		}
		else
		{
			bottomMenu.Close(ChatRoomMenuType.MicManager);
		}
		if (flag)
		{
			ChatRoomMenuItem chatRoomMenuItem = bottomMenu.Show(ChatRoomMenuType.OpenOrCloseMic);
			RectTransform child = chatRoomMenuItem.GetChild("OpenWheat");
			RectTransform child2 = chatRoomMenuItem.GetChild("DownWheat");
			// While the mic is open, the DownWheat child is shown and OpenWheat is hidden.
			// Otherwise it is the other way round.
			if (IsOpenMic)
			{
				Utils.SafeActive(child2);
				Utils.SafeActive(child, false);
				return;
			}
			Utils.SafeActive(child2, false);
			Utils.SafeActive(child);
		}
		else
		{
			bottomMenu.Close(ChatRoomMenuType.OpenOrCloseMic);
		}
	}

	/// <summary>
	/// Flips IsOpenMic, mutes the local stream when the mic is now closed, and redraws the menu to
	/// match.
	/// </summary>
	protected override void OnTurnMicClick(int a, object b)
	{
		IsOpenMic = !IsOpenMic;
		AgoraManager.inst.MuteLocalAudioStream(!IsOpenMic);
		SetMangerBtnState();
	}

	protected void CloseAgoraState()
	{
		IsOpenMic = false;
		AgoraManager.inst.MuteLocalAudioStream();
	}

	/// <summary>
	/// b is the clicked seat position, and -1 means the singer seat. In the final empty-seat
	/// branch, a is the position passed to AgreeWheat.
	/// </summary>
	protected override void OnPlayerClick(int a, object b)
	{
		int num = Convert.ToInt32(b);
		bool num2 = IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat();
		// In a room that passes IsOnlyWZRYRoom, an unseated user sees another player's info. An
		// empty host seat asks for confirmation first when the user has host rights, and
		// everything else becomes a seat request.
		if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsOnlyWZRYRoom() && !num2)
		{
			if (IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(num) && IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[num].uid != Selrevio.Const.Store.userData.uid)
			{
				DlgPlayerInfo._ins.Open(null, null, IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[num].uid);
			}
			else if (IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeHasHosterLimit() && num == 2)
			{
				UIHallUtils.ShowDynamicMessageBox("提示", "暂无主持\n您是否要上主持麦位", delegate
				{
					IxsaRa.Singleton<TW_RoomMod>.Inst.AgreeWheat(Selrevio.Const.Store.userData.uid, 2);
				}, "确定", null, "取消");
			}
			else
			{
				ApplyWheat();
			}
		}
		else if (num == -1)
		{
			// GetSingerUid returns -1 when there is no singer, and then the room owner's uid is
			// shown instead.
			int singerUid = IxsaRa.Singleton<TW_RoomMod>.Inst.GetSingerUid();
			if (singerUid != -1)
			{
				if (singerUid == Selrevio.Const.Store.userData.uid)
				{
					DlgPlayerDownWheat._ins.Open(null, null, Selrevio.Const.Store.userData.uid);
				}
				else
				{
					DlgPlayerInfo._ins.Open(null, null, singerUid);
				}
			}
			else
			{
				IxsaRa.Singleton<TW_RoomMod>.Inst.GetSongRoomOwnerUidAndPos(out var uid, out var _);
				if (uid == Selrevio.Const.Store.userData.uid)
				{
					DlgPlayerDownWheat._ins.Open(null, null, Selrevio.Const.Store.userData.uid);
				}
				else
				{
					DlgPlayerInfo._ins.Open(null, null, uid);
				}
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
				DlgPlayerDownWheat._ins.Open(null, null, IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList[num].uid);
			}
		}
		else if (!num2)
		{
			// An unseated user with host rights who clicks seat 2 takes seat 2. Any other unseated
			// click takes position a.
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
			// A user who is already seated gets a toast instead, with wording that depends on
			// IsHost.
			UIHallUtils.ShowToast(IxsaRa.Singleton<TW_RoomMod>.Inst.IsHost() ? "您已经在主持位" : "您已在麦位~");
		}
	}

	protected override void OnCloseButtonClick(int a, object b)
	{
		// Pops only when this dialog's name is on top, so another dialog's entry is never removed.
		// TopUIName changes only if something is left on the stack.
		if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
		{
			UINameStack.Pop();
			if (UINameStack.Count > 0)
			{
				TopUIName = UINameStack.Peek();
			}
		}
		LeaveRoom();
	}

	/// <summary>
	/// A negative cid means the parent room, which is RoomInfo.Pcid. The dialog closes and
	/// disconnects first, then the seat list is cleared before the room info request.
	/// </summary>
	private void LeaveRoom(int cid = -1)
	{
		if (cid < 0)
		{
			cid = IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Pcid;
		}
		Close();
		Selrevio.NetManager.Inst.DisConnect();
		IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList.Clear();
		IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(cid);
	}

	protected override void OnGoComplaintPage(int a, object b)
	{
		// The complaint page's return callback runs the normal close path, so coming back from it
		// leaves the room.
		GoToComplaint = true;
		Action ReturnButtonCallback = delegate
		{
			OnCloseButtonClick(a, b);
		};
		DlgMessageComplaint._ins.Open(null, null, ReturnButtonCallback);
	}

	private void OnDestoryOrLeaveTeam(object b)
	{
		Debugger.Log("[kai] ### Song Room OnDestoryOrLeaveTeam.");
		// Leaves the seat while still connected, before the dialog closes and the network
		// disconnects.
		if (IxsaRa.Singleton<TW_PlayerMod>.Inst.JudgeSelfOnWheat())
		{
			IxsaRa.Singleton<TW_RoomMod>.Inst.DownWheat();
		}
		Close();
		Selrevio.NetManager.Inst.DisConnect();
		IxsaRa.Singleton<TW_RoomMod>.Inst.GetRoomInfo(IxsaRa.Singleton<TW_RoomMod>.Inst.RoomInfo.Pcid);
	}

	public void RefreshAgoraVolume()
	{
		// singerPlayerItem is set only in InitPlayers, hence the null check. The singer is not in
		// _Pos2PlayerItemDic, so it is checked separately.
		singerPlayerItem?.CheckAgoraVolume();
		foreach (KeyValuePair<int, PlayerItem> item in _Pos2PlayerItemDic)
		{
			item.Value.CheckAgoraVolume();
		}
	}
}
