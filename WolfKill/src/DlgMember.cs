/*
 * Drives the room membership dialog. A pager holds four pages: permanent members, join
 * applications, room managers and a blacklist. Switching pages either renders data already cached
 * on DeluxeRoomMod or shows a loading state and requests the data. The module then raises named
 * events such as RefreshMemberList, which this class subscribes to on show, and those handlers
 * rebuild the page. Each page pairs a full list cached on the module with a local _current list
 * that the recycled scrolling list reads by row index, so a search only swaps the _current list
 * and cancelling swaps it back. Clear drops the cached module data so the next opening fetches it
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using IxsaRa;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WolfKill;

/// <summary>
/// Dialog logic reached through one shared instance. Prefab objects are looked up through
/// m_Dlg.relatedGameObject and control events are routed through SetEvent, both inherited from
/// DlgBase.
/// </summary>
public class DlgMember : DlgBase
{
	/// <summary>
	/// Other code opens the dialog through this instance, so its fields survive between openings.
	/// That is why Clear and OnShow reset them.
	/// </summary>
	public static DlgMember _ins = new DlgMember();

	private PageMgr _pageView;

	private GameObject _toggleContent;

	private GameObject _memberListPage;

	private GameObject _applyListPage;

	private GameObject _roomManagerPage;

	private GameObject _blackListPage;

	private GameObject _applyRedDot;

	/// <summary>
	/// Search box of whichever page was filled last. Each Fill*Page method reassigns it, so the
	/// end-edit and cancel-search handlers read the box of the page rendered most recently.
	/// </summary>
	private UIInputField _inputField;

	/// <summary>
	/// Room that every request in this dialog targets. Open sets it, and it keeps the previous
	/// value when Open receives no parameter.
	/// </summary>
	private int _roomId;

	/// <summary>
	/// Set in OnPageChange from the pager index. OnPlayerInfoClick casts it back to PageType to
	/// choose which cached list to search for a nickname.
	/// </summary>
	private int _currentPageIndex;

	private bool _isShowTopInfoOnExit;

	/// <summary>
	/// False after each show until the room-manager page first rebuilds. FillRoomManager uses it to
	/// record the scroll list's starting offsetMax only once per show.
	/// </summary>
	private bool _isFirstOpenRoomManager;

	/// <summary>
	/// Number of extra blacklist pages loaded. RefreshMoreBlackList increments it and Clear resets
	/// it to 0.
	/// </summary>
	private int _currentBlackListPageIndex;

	/// <summary>
	/// offsetMax of the room-manager scroll list as first recorded. It is restored before each
	/// refill and is the base the choose view shifts from.
	/// </summary>
	private Vector2 _originalRoomMangerScrollingOffsetMax;

	/// <summary>
	/// Orders member lists in place before display. OnShow creates a new one and Clear drops it, so
	/// any fill before OnShow would sort with a null comparer.
	/// </summary>
	private MemberSorter sorter;

	/// <summary>
	/// Rows the member scroll list reads by index. Holds either the module's own member list or a
	/// search result.
	/// </summary>
	private List<Member> _currentMembers;

	private List<BlackListMember> _currentBlackList;

	/// <summary>
	/// Manager rows from the last full room-manager fill, including placeholder and next-level
	/// rows.
	/// </summary>
	private List<RoomManagerItemData> _roomManagerList;

	private List<RoomManagerItemData> _currentRoomManagerList;

	/// <summary>
	/// Plain members (RoleType.Member) that can be picked for a manager slot. Rebuilt on every
	/// room-manager fill, and the source for the manager-page search.
	/// </summary>
	private List<RoomManagerItemData> _chooseRoomManagerList;

	private List<PermanentMembersGetApplyListMember> _currentApplyListMemberList;

	/// <summary>
	/// The parameter must be an EnterMemerPageData; any other non-null type throws on the cast. The
	/// room id and exit flag are stored before the DlgMember prefab is loaded.
	/// </summary>
	public override void Open(Action closeF, Transform trs, object param)
	{
		if (param != null)
		{
			EnterMemerPageData enterMemerPageData = (EnterMemerPageData)param;
			_roomId = enterMemerPageData.RoomId;
			_isShowTopInfoOnExit = enterMemerPageData.IsShowTopInfoOnExit;
		}
		base.LoadPrefab("DlgMember", closeF, trs);
	}

	/// <summary>
	/// Caches page objects from the prefab's relatedGameObject slots 0 to 6. The slot order is
	/// fixed by the prefab, so reordering the slots there breaks these lookups.
	/// </summary>
	public override void OnInit(GameObject go)
	{
		InitUIEvent();
		GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
		_pageView = relatedGameObject[0].GetComponent<PageMgr>();
		_toggleContent = relatedGameObject[1];
		_memberListPage = relatedGameObject[2];
		_applyListPage = relatedGameObject[3];
		_roomManagerPage = relatedGameObject[4];
		_blackListPage = relatedGameObject[5];
		_applyRedDot = relatedGameObject[6];
	}

	/// <summary>
	/// Maps control events to handlers. The second argument ties an event to a control. The scroll
	/// lists set controlID to 1100, 1200, 1300 and 1400 in their fill methods, which routes their
	/// item-change and page-update events to the member, application, manager and blacklist
	/// handlers below.
	/// </summary>
	private void InitUIEvent()
	{
		SetEvent(10, 10, OnGoBackClick);
		SetEvent(10, 550, MemberListCancelSearch);
		SetEvent(10, 560, ApplyListCancelSearch);
		SetEvent(10, 570, RoomManagerListCancelSearch);
		SetEvent(10, 580, BlackListCancelSearch);
		SetEvent(10, 600, OnFollowTheRoomBtnClick);
		SetEvent(10, 700, OnRemoveMemberClick);
		SetEvent(10, 800, OnRejectAllClick);
		SetEvent(10, 900, OnRejectClick);
		SetEvent(10, 1000, OnApproveClick);
		SetEvent(10, 1001, OnApproveAllClick);
		SetEvent(10, 1002, OnClickBtnLimit);
		SetEvent(10, 1200, OnPlayerInfoClick);
		SetEvent(10, 1500, OnApproveRoomManagerClick);
		SetEvent(10, 1600, OnRemoveRoomManagerClick);
		SetEvent(10, 1700, OnRemoveBlackListClick);
		SetEvent(10, 1800, OnAddToBlackListClick);
		SetEvent(22, 100, OnTypeToggleClick);
		SetEvent(160, 101, OnPageChange);
		SetEvent(180, 1100, OnMemberItemChange);
		SetEvent(180, 1200, OnApplyListItemChange);
		SetEvent(180, 1300, OnRoomManagerItemChange);
		SetEvent(180, 1400, OnBlackListItemChange);
		SetEvent(183, 1100, OnPageUpdate);
		SetEvent(181, 1100, OnPageUpdate);
		SetEvent(181, 1200, OnApplyListPageUpdate);
		SetEvent(181, 1300, OnRoomManagerPageUpdate);
		SetEvent(181, 1400, OnBlackPageUpdate);
		SetEvent(182, 1400, OnBlackPageLoadMore);
		SetEvent(61, 500, OnMemberInputFieldEndEdit);
		SetEvent(61, 510, OnApplyListInputFieldEndEdit);
		SetEvent(61, 520, OnRoomManagerListInputFieldEndEdit);
		SetEvent(61, 530, OnBlackListInputFieldEndEdit);
	}

	private void OnGoBackClick(int a, object b)
	{
		Close();
	}

	/// <summary>
	/// The toggle's value in b is used directly as the pager index, so the toggle order must match
	/// the page order.
	/// </summary>
	private void OnTypeToggleClick(int a, object b)
	{
		int num = Convert.ToInt32(b);
		_pageView.Page2Index(num);
		Debugger.Log("OnTypeToggleClick:" + num);
	}

	/// <summary>
	/// Attaches a PointerClick entry to the current search box through its EventTrigger, which
	/// GetOrAddComponent creates only if missing. Each call adds one more entry to that trigger.
	/// </summary>
	private void AddInputNameClickEvent()
	{
		EventTrigger orAddComponent = ((Component)_inputField).gameObject.GetOrAddComponent<EventTrigger>();
		UnityAction<BaseEventData> action = OnInputFieldClicked;
		EventTrigger.Entry entry = new EventTrigger.Entry
		{
			eventID = EventTriggerType.PointerClick
		};
		entry.callback.AddListener(action);
		orAddComponent.triggers.Add(entry);
	}

	private void OnInputFieldClicked(BaseEventData data)
	{
	}

	/// <summary>
	/// OnShow registers the refresh listeners again on every show. Removing them here keeps a
	/// reopened dialog from handling the same event more than once.
	/// </summary>
	public override void OnHide(int Code)
	{
		base.OnHide(Code);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshMemberList", RefreshMemberList);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshApplyList", RefreshApplyList);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshRoomManagerList", RefreshRoomManagerList);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshBlackList", RefreshBlackList);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshMoreBlackList", RefreshMoreBlackList);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshMemberRedDot", RefreshMemberRedDot);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshRoomManagerNotify", RefreshRoomManagerNotify);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("GetDeluxeRoomJoinLimitSucc", OpenMemberApplyLimit);
	}

	/// <summary>
	/// Nulling the module's cached member, application and blacklist data makes OnPageChange take
	/// its fetch path on the next opening. The ?. covers local lists that were never filled.
	/// </summary>
	public override void Clear()
	{
		Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData = null;
		Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData = null;
		Singleton<DeluxeRoomMod>.Inst.BlackListData = null;
		_currentMembers?.Clear();
		_currentApplyListMemberList?.Clear();
		_currentBlackList?.Clear();
		_currentRoomManagerList?.Clear();
		_roomManagerList?.Clear();
		_chooseRoomManagerList?.Clear();
		_currentBlackListPageIndex = 0;
		sorter = null;
		base.Clear();
	}

	/// <summary>
	/// Listeners are registered before the pager moves, so module replies to any request find a
	/// handler. Resetting _isFirstOpenRoomManager makes the manager page record its scroll offset
	/// again. The application red dot mirrors RoomMod's flag.
	/// </summary>
	public override void OnShow()
	{
		base.OnShow();
		InitUiEventListener();
		sorter = new MemberSorter();
		_isFirstOpenRoomManager = false;
		_pageView.Page2Index(0);
		_applyRedDot.SetActive(Singleton<RoomMod>.Inst.IsHasMemberRedDot);
	}

	/// <summary>
	/// Each Refresh* handler rebuilds one page from the module's cached data.
	/// GetDeluxeRoomJoinLimitSucc opens the join-limit dialog instead.
	/// </summary>
	private void InitUiEventListener()
	{
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshMemberList", RefreshMemberList);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshApplyList", RefreshApplyList);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshRoomManagerList", RefreshRoomManagerList);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshBlackList", RefreshBlackList);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshMoreBlackList", RefreshMoreBlackList);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshSearchBlackList", RefreshSearchBlackList);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshHasNorMoreState", RefreshHasNoMoreBlackListState);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshMemberRedDot", RefreshMemberRedDot);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshRoomManagerNotify", RefreshRoomManagerNotify);
		LE_Single<LE_Event_Mgr>.Get().AddEvent("GetDeluxeRoomJoinLimitSucc", OpenMemberApplyLimit);
	}

	/// <summary>
	/// b is an object[] whose first item is the new page index. The matching toggle is switched on
	/// and the index is stored. The page is then either filled from cached data, or its list is put
	/// into a loading state while the data is requested.
	/// </summary>
	private void OnPageChange(int a, object b)
	{
		Debugger.Log("OnPageChange:" + b);
		if (b == null)
		{
			return;
		}
		int num = (int)(b as object[])[0];
		PageType pageType = (PageType)num;
		// Child order under _toggleContent must follow the page order; for example, page 2
		// switches on the toggle under child 2.
		_toggleContent.transform.GetChild(num).Find("UIToggle").GetComponent<UIToggle>().isOn = true;
		_currentPageIndex = num;
		switch (pageType)
		{
		case PageType.MemberList:
			if (Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData != null)
			{
				FillMemberListPage();
				break;
			}
			_memberListPage.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateLoadingState(isLoading: true);
			Singleton<DeluxeRoomMod>.Inst.GetPermanentMembers(_roomId);
			break;
		case PageType.ApplyList:
			// Applications are fetched again whenever the red dot is set, even if data is cached,
			// so newly arrived applicants are listed.
			if (!Singleton<RoomMod>.Inst.IsHasMemberRedDot && Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData != null)
			{
				FillApplyListPage();
				break;
			}
			_applyListPage.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateLoadingState(isLoading: true);
			Singleton<DeluxeRoomMod>.Inst.GetApplyList(_roomId);
			break;
		case PageType.RoomManager:
			// The manager page is built from the same PermanentMembersGetData as the member list,
			// so one cached member fetch serves both pages.
			if (Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData != null)
			{
				FillRoomManagerListPage();
				break;
			}
			_roomManagerPage.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateLoadingState(isLoading: true);
			// Same request as the member page, but with isMember set to false.
			Singleton<DeluxeRoomMod>.Inst.GetPermanentMembers(_roomId, isMember: false);
			break;
		case PageType.BlackList:
			if (Singleton<DeluxeRoomMod>.Inst.BlackListData != null)
			{
				FillBlackListPage();
				break;
			}
			_blackListPage.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateLoadingState(isLoading: true);
			Singleton<DeluxeRoomMod>.Inst.GetBlackList(_roomId);
			break;
		}
	}

	/// <summary>
	/// Registered for two event kinds on control 1100. Both request the member data again,
	/// regardless of the cache.
	/// </summary>
	private void OnPageUpdate(int a, object b)
	{
		Singleton<DeluxeRoomMod>.Inst.GetPermanentMembers(_roomId);
	}

	/// <summary>
	/// b carries a uid, and ids of zero or below are ignored. The nickname comes from the cached
	/// list of the current page and stays empty when that uid is not in it. The player info dialog
	/// opens either way.
	/// </summary>
	private void OnPlayerInfoClick(int a, object b)
	{
		if (b == null)
		{
			return;
		}
		int num = Convert.ToInt32(b);
		if (num <= 0)
		{
			return;
		}
		string nickName = string.Empty;
		PageType pageType = (PageType)_currentPageIndex;
		switch (pageType)
		{
		case PageType.MemberList:
		{
			Member member = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.members.Find(delegate(Member o)
			{
				return o.uid == num;
			});
			if (member != null)
			{
				nickName = member.name;
			}
			break;
		}
		case PageType.ApplyList:
		{
			PermanentMembersGetApplyListMember permanentMembersGetApplyListMember = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.members.Find(delegate(PermanentMembersGetApplyListMember o)
			{
				return o.uid == num;
			});
			if (permanentMembersGetApplyListMember != null)
			{
				nickName = permanentMembersGetApplyListMember.name;
			}
			break;
		}
		case PageType.RoomManager:
		{
			Member member = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.members.Find(delegate(Member o)
			{
				return o.uid == num;
			});
			if (member != null)
			{
				nickName = member.name;
			}
			break;
		}
		case PageType.BlackList:
		{
			BlackListMember blackListMember = Singleton<DeluxeRoomMod>.Inst.BlackListData.members.Find(delegate(BlackListMember o)
			{
				return o.uid == num;
			});
			if (blackListMember != null)
			{
				nickName = blackListMember.name;
			}
			break;
		}
		}
		WolfKill.PersonalInfo personalInfo = new WolfKill.PersonalInfo();
		personalInfo.uid = num;
		personalInfo.NickName = nickName;
		Singleton<RoomMod>.Inst.OpenPlayerInfo(personalInfo);
	}

	/// <summary>
	/// Filters the full cached member list, not the current search result, by substring of the
	/// uid's decimal text or of the name; for example, input "12" matches uid 3125. An empty box
	/// returns without changing the list.
	/// </summary>
	private void OnMemberInputFieldEndEdit(int a, object b)
	{
		Debugger.Log("OnMemberInputFieldEndEdit");
		string inputText = ((InputField)_inputField).text;
		if (string.IsNullOrEmpty(inputText))
		{
			return;
		}
		List<Member> memberList = (from item in Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.members
			where item.uid.ToString().Contains(inputText) || item.name.Contains(inputText)
			select item).ToList();
		FillSearchMemberListPage(memberList);
	}

	/// <summary>
	/// Called for each visible recycled row, with b holding the row index and the row Transform. An
	/// index outside _currentMembers hides the row instead of throwing. Manage rights come from the
	/// cached module data.
	/// </summary>
	private void OnMemberItemChange(int a, object b)
	{
		object[] array = b as object[];
		int num = (int)array[0];
		Transform transform = (Transform)array[1];
		Member member = null;
		if (_currentMembers != null && num >= 0 && num < _currentMembers.Count)
		{
			member = _currentMembers[num];
		}
		if (member != null)
		{
			MemberListItem.SetItem(MemberListItem.Make(transform), member, num, Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.hasManageRight);
		}
		else
		{
			transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The 0.2-second delay runs as a coroutine on UIManager.instance rather than on the dialog.
	/// </summary>
	private void RefreshMemberList(object b = null)
	{
		UIManager.instance.StartCoroutine(FillMember());
	}

	private System.Collections.IEnumerator FillMember()
	{
		yield return new WaitForSeconds(0.2f);
		FillMemberListPage();
	}

	/// <summary>
	/// Renders the full member list. Slots are: 0 the scroll list, 1 a header with the count
	/// (hidden when there are no members), 3 the search box, and 4 an element shown only while a
	/// search is active. _currentMembers is the module's own list, so the sort reorders the cached
	/// data in place.
	/// </summary>
	private void FillMemberListPage()
	{
		GameObject[] relatedGameObject = _memberListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1100;
		PermanentMembersGetData permanentMembersGetData = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData;
		List<Member> members = permanentMembersGetData.members;
		if (members == null || members.Count == 0)
		{
			relatedGameObject[1].SetActive(false);
		}
		else
		{
			relatedGameObject[1].SetActive(true);
			// String 10190411 is formatted with the current member count and the room maximum, for
			// example 12 and 50.
			string text = string.Format(WkStrHelper.GetSafeStr(10190411), permanentMembersGetData.currentRoomMembersSize, permanentMembersGetData.maxRoomMembers);
			relatedGameObject[1].transform.Find("NumberOfMembers").GetComponent<UIText>().SetText(text);
		}
		_inputField = relatedGameObject[3].GetComponent<UIInputField>();
		AddInputNameClickEvent();
		relatedGameObject[4].SetActive(false);
		_currentMembers = permanentMembersGetData.members;
		IComparer<Member> comparer = sorter;
		_currentMembers.Sort(comparer);
		Debug.Log("FillMemberListPage:" + permanentMembersGetData.members.Count);
		component.ResetContentInViewList(reloadData: true, permanentMembersGetData.members.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: true);
	}

	/// <summary>
	/// Search results are sorted with the same comparer. Slot 4 is shown to mark the search state,
	/// and the list is not jumped to its first item.
	/// </summary>
	private void FillSearchMemberListPage(List<Member> memberList)
	{
		GameObject[] relatedGameObject = _memberListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1100;
		_currentMembers = memberList;
		IComparer<Member> comparer = sorter;
		_currentMembers.Sort(comparer);
		relatedGameObject[4].SetActive(true);
		component.ResetContentInViewList(reloadData: true, memberList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: false);
	}

	/// <summary>
	/// Leaves search: hides slot 4, empties the box, and shows the full cached list again,
	/// re-sorted, with the jump to the first item.
	/// </summary>
	private void MemberListCancelSearch(int a, object b)
	{
		GameObject[] relatedGameObject = _memberListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1100;
		relatedGameObject[4].SetActive(false);
		((InputField)_inputField).text = "";
		_currentMembers = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.members;
		IComparer<Member> comparer = sorter;
		_currentMembers.Sort(comparer);
		component.ResetContentInViewList(reloadData: true, _currentMembers.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: true);
	}

	/// <summary>
	/// Passes the id in b to SendJumpToRoomReq. Nothing is sent when b is null.
	/// </summary>
	private void OnFollowTheRoomBtnClick(int a, object b)
	{
		if (b != null)
		{
			int num = Convert.ToInt32(b);
			Singleton<DeluxeRoomMod>.Inst.SendJumpToRoomReq(num);
		}
	}

	/// <summary>
	/// When IsHavaRemoveAuthority allows it, a confirmation dialog names the member, and the
	/// removal request is sent only from its confirm callback. Otherwise only a toast is shown. The
	/// name lookup happens before the authority check.
	/// </summary>
	private void OnRemoveMemberClick(int a, object b)
	{
		if (b != null)
		{
			int uid = Convert.ToInt32(b);
			Member removeMember = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.members.Find((Member c) => c.uid == uid);
			if (Singleton<DeluxeRoomMod>.Inst.IsHavaRemoveAuthority(uid))
			{
				CommonUIUtils.ShowDialogCommon("是否确认将" + removeMember.name + "从成员中移出？", 10180002, 10180001, delegate
				{
					Singleton<DeluxeRoomMod>.Inst.RemovePermanentMembers(uid, _roomId);
				});
			}
			else
			{
				CommonUIUtils.ShowToast("用户ID为纯数字");
			}
		}
	}

	/// <summary>
	/// Opens DlgMemberApplyLimit with the payload of GetDeluxeRoomJoinLimitSucc. A payload that is
	/// not a DeluxeRoomJoinLimitData arrives there as null, because of the as cast.
	/// </summary>
	private void OpenMemberApplyLimit(object b)
	{
		if (b != null)
		{
			DeluxeRoomJoinLimitData param = b as DeluxeRoomJoinLimitData;
			DlgMemberApplyLimit._ins.Open(null, null, param);
		}
	}

	private void RefreshMemberRedDot(object b = null)
	{
		_applyRedDot.SetActive(Singleton<RoomMod>.Inst.IsHasMemberRedDot);
	}

	private void RefreshApplyList(object b = null)
	{
		FillApplyListPage();
	}

	/// <summary>
	/// Renders applications. The header count shows only when there are entries and manage right.
	/// The slot 2 text uses string 10190412 with manage right and 10190413 without. Slot 5 shows
	/// only for a manager with at least one applicant. Slot 7 holds the module's limit message, and
	/// slot 6's layout is rebuilt at once so it fits the new text.
	/// </summary>
	private void FillApplyListPage()
	{
		GameObject[] relatedGameObject = _applyListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1200;
		PermanentMembersGetApplyListData permanentMembersGetApplyListData = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData;
		List<PermanentMembersGetApplyListMember> members = permanentMembersGetApplyListData.members;
		if (members == null || members.Count == 0 || !permanentMembersGetApplyListData.hasManageRight)
		{
			relatedGameObject[1].SetActive(false);
		}
		else
		{
			relatedGameObject[1].SetActive(true);
			string text = string.Format(WkStrHelper.GetSafeStr(10190411), permanentMembersGetApplyListData.currentRoomMembersSize, permanentMembersGetApplyListData.maxRoomMembers);
			relatedGameObject[1].transform.Find("NumberOfMembers").GetComponent<UIText>().SetText(text);
		}
		if (permanentMembersGetApplyListData.hasManageRight)
		{
			relatedGameObject[2].transform.Find("UIText").GetComponent<UIText>().SetText(WkStrHelper.GetSafeStr(10190412));
		}
		else
		{
			relatedGameObject[2].transform.Find("UIText").GetComponent<UIText>().SetText(WkStrHelper.GetSafeStr(10190413));
		}
		_inputField = relatedGameObject[3].GetComponent<UIInputField>();
		AddInputNameClickEvent();
		relatedGameObject[4].SetActive(false);
		relatedGameObject[5].SetActive(permanentMembersGetApplyListData.hasManageRight && permanentMembersGetApplyListData.members.Count != 0);
		relatedGameObject[7].GetComponent<UIText>().SetText(permanentMembersGetApplyListData.limitMessage);
		CommonUIUtils.ForceRebuildLayoutImmediate(relatedGameObject[6].transform);
		_currentApplyListMemberList = permanentMembersGetApplyListData.members;
		component.ResetContentInViewList(reloadData: true, permanentMembersGetApplyListData.members.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: true);
	}

	/// <summary>
	/// Shows application search results. Slot 5 is hidden for an empty result but is never shown
	/// here; ApplyListCancelSearch sets it again.
	/// </summary>
	private void FillSearchApplyListPage(List<PermanentMembersGetApplyListMember> applyList)
	{
		GameObject[] relatedGameObject = _applyListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1200;
		_currentApplyListMemberList = applyList;
		relatedGameObject[4].SetActive(true);
		if (_currentApplyListMemberList.Count == 0)
		{
			relatedGameObject[5].SetActive(false);
		}
		component.ResetContentInViewList(reloadData: true, _currentApplyListMemberList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: false);
	}

	/// <summary>
	/// Same uid-or-name substring filter as the member search, applied to the full cached
	/// application list.
	/// </summary>
	private void OnApplyListInputFieldEndEdit(int a, object b)
	{
		Debugger.Log("OnApplyListInputFieldEndEdit");
		string inputText = ((InputField)_inputField).text;
		if (string.IsNullOrEmpty(inputText))
		{
			return;
		}
		List<PermanentMembersGetApplyListMember> applyList = (from item in Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.members
			where item.uid.ToString().Contains(inputText) || item.name.Contains(inputText)
			select item).ToList();
		FillSearchApplyListPage(applyList);
	}

	/// <summary>
	/// Same bounds check as the member rows. Rows receive the cached application data's manage
	/// right.
	/// </summary>
	private void OnApplyListItemChange(int a, object b)
	{
		object[] array = b as object[];
		int num = (int)array[0];
		Transform transform = (Transform)array[1];
		PermanentMembersGetApplyListMember permanentMembersGetApplyListMember = null;
		if (_currentApplyListMemberList != null && num >= 0 && num < _currentApplyListMemberList.Count)
		{
			permanentMembersGetApplyListMember = _currentApplyListMemberList[num];
		}
		if (permanentMembersGetApplyListMember != null)
		{
			ApplyListItem.SetItem(ApplyListItem.Make(transform), permanentMembersGetApplyListMember, num, Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.hasManageRight);
		}
		else
		{
			transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Restores the full application list. Slot 5 visibility is recomputed from manage right and
	/// the entry count.
	/// </summary>
	private void ApplyListCancelSearch(int a, object b)
	{
		GameObject[] relatedGameObject = _applyListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1200;
		relatedGameObject[4].SetActive(false);
		((InputField)_inputField).text = "";
		relatedGameObject[5].SetActive(Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.hasManageRight && Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.members.Count != 0);
		_currentApplyListMemberList = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.members;
		component.ResetContentInViewList(reloadData: true, _currentApplyListMemberList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: true);
	}

	private void OnApplyListPageUpdate(int a, object b)
	{
		Singleton<DeluxeRoomMod>.Inst.GetApplyList(_roomId);
	}

	/// <summary>
	/// Sends uid 0 with allIgnore set to true. Requires manage right and a non-null b.
	/// </summary>
	private void OnRejectAllClick(int a, object b)
	{
		if (b != null && Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.hasManageRight)
		{
			Singleton<DeluxeRoomMod>.Inst.RejectPermanentMembers(0, allIgnore: true, _roomId);
		}
	}

	private void OnRejectClick(int a, object b)
	{
		if (b != null)
		{
			int uid = Convert.ToInt32(b);
			if (Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.hasManageRight)
			{
				Singleton<DeluxeRoomMod>.Inst.RejectPermanentMembers(uid, allIgnore: false, _roomId);
			}
		}
	}

	/// <summary>
	/// Approves one applicant by the uid in b, only with manage right.
	/// </summary>
	private void OnApproveClick(int a, object b)
	{
		if (b != null)
		{
			int uid = Convert.ToInt32(b);
			if (Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.hasManageRight)
			{
				Singleton<DeluxeRoomMod>.Inst.ApproveToPermanentMembers(uid, _roomId, allApprove: false);
			}
		}
	}

	/// <summary>
	/// Sends uid 0 with allApprove set to true when the viewer has manage right. b is converted,
	/// but the value is not used.
	/// </summary>
	private void OnApproveAllClick(int a, object b)
	{
		Convert.ToInt32(b);
		if (Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetApplyListData.hasManageRight)
		{
			Singleton<DeluxeRoomMod>.Inst.ApproveToPermanentMembers(0, _roomId, allApprove: true);
		}
	}

	private void OnClickBtnLimit(int a, object b)
	{
		Singleton<DeluxeRoomMod>.Inst.GetRoomJoinLimit();
	}

	private void RefreshRoomManagerNotify(object b = null)
	{
	}

	/// <summary>
	/// Rebuilds the manager page through the FillRoomManager coroutine on UIManager.instance.
	/// </summary>
	private void RefreshRoomManagerList(object b = null)
	{
		UIManager.instance.StartCoroutine(FillRoomManager());
	}

	/// <summary>
	/// Searches _chooseRoomManagerList, the plain members, by uid or name substring, then shows the
	/// results in the choose view.
	/// </summary>
	private void OnRoomManagerListInputFieldEndEdit(int a, object b)
	{
		Debugger.Log("OnApplyListInputFieldEndEdit");
		string inputText = ((InputField)_inputField).text;
		if (string.IsNullOrEmpty(inputText))
		{
			return;
		}
		List<RoomManagerItemData> roomManagerPageList = (from item in _chooseRoomManagerList
			where item.Uid.ToString().Contains(inputText) || item.Name.Contains(inputText)
			select item).ToList();
		FillSecondSearchRoomManagerListPage(roomManagerPageList);
	}

	/// <summary>
	/// On the first run after a show, records the list's offsetMax. It then hides slot 1, restores
	/// that offset, waits 0.2 seconds and fills the page. Finally it waits for the end of the frame
	/// and resets the list again, without the jump, using the current row count.
	/// </summary>
	private System.Collections.IEnumerator FillRoomManager()
	{
		GameObject[] relatedGameObject = _roomManagerPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList viewList = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		if (!_isFirstOpenRoomManager)
		{
			_isFirstOpenRoomManager = true;
			_originalRoomMangerScrollingOffsetMax = new Vector2(((Component)viewList).rectTransform().offsetMax.x, ((Component)viewList).rectTransform().offsetMax.y);
		}
		relatedGameObject[1].SetActive(false);
		((Component)viewList).rectTransform().offsetMax = _originalRoomMangerScrollingOffsetMax;
		yield return new WaitForSeconds(0.2f);
		FillRoomManagerListPage();
		yield return ResetContentView(viewList);
	}

	/// <summary>
	/// Plain members go to _chooseRoomManagerList. The displayed list is second owners followed by
	/// managers; each role is padded to its current-level quota and, below room level 9, followed
	/// by a next-level row.
	/// </summary>
	private void FillRoomManagerListPage()
	{
		UIUpdateableScrollingList component = _roomManagerPage.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1300;
		List<Member> members = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.members;
		List<RoomManagerItemData> list = (_chooseRoomManagerList = FilterMembersByRoleType(members, RoleType.Member));
		List<RoomManagerItemData> list2 = new List<RoomManagerItemData>();
		MemberLimits memberLimits = Singleton<DeluxeRoomMod>.Inst.BaseInfo.memberLimits;
		int roomLevel = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.roomLevel;
		ProcessManagersByRoleType(members, list2, RoleType.SecondOwner, memberLimits.currentLevelSecondOwnerSize, memberLimits.nextLevelSecondOwnerDesc, roomLevel);
		ProcessManagersByRoleType(members, list2, RoleType.Manager, memberLimits.currentLevelManagerSize, memberLimits.nextLevelDesc, roomLevel);
		_currentRoomManagerList = list2;
		_roomManagerList = list2;
		component.ResetContentInViewList(reloadData: true, _currentRoomManagerList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: true);
	}

	private List<RoomManagerItemData> FilterMembersByRoleType(List<Member> members, RoleType roleType)
	{
		return (from memberItem in members
			where memberItem.roleType == (int)roleType
			select new RoomManagerItemData
			{
				Uid = memberItem.uid,
				Avatar = memberItem.avatar,
				LevelName = memberItem.userRatingInfo.ratingName,
				Name = memberItem.name,
				RoleType = (RoleType)memberItem.roleType,
				Sex = memberItem.sex,
				State = memberItem.status,
				GaveScores = memberItem.giveScores,
				RatingLevel = memberItem.userRatingInfo.ratingLevel,
				LastLogin = memberItem.lastLogin
			}).ToList();
	}

	/// <summary>
	/// Appends the real holders of roleType, then placeholder rows with Uid -1 until the count
	/// reaches currentLevelSize, then one Uid -2 row naming the next level while roomLv is below 9.
	/// Example: 1 holder, size 3, level 5 gives the holder, placeholders numbered 1 and 2, and the
	/// next-level row, so 4 rows. With more holders than the size, no placeholders are added.
	/// </summary>
	private void ProcessManagersByRoleType(List<Member> members, List<RoomManagerItemData> roomManagerList, RoleType roleType, int currentLevelSize, string nextLevelDesc, int roomLv)
	{
		List<RoomManagerItemData> list = FilterMembersByRoleType(members, roleType);
		roomManagerList.AddRange(list);
		for (int i = list.Count; i < currentLevelSize; i++)
		{
			RoomManagerItemData item = new RoomManagerItemData
			{
				Uid = -1,
				RoleType = roleType,
				Name = $"{GetRoleName((int)roleType)}名额{i}",
				selectType = (int)roleType
			};
			roomManagerList.Add(item);
		}
		if (roomLv < 9)
		{
			RoomManagerItemData item2 = new RoomManagerItemData
			{
				Uid = -2,
				RoleType = roleType,
				Name = "家族" + nextLevelDesc
			};
			roomManagerList.Add(item2);
		}
	}

	/// <summary>
	/// Label for placeholder names. Role values 1 and 5 have labels; any other value yields an
	/// empty string.
	/// </summary>
	private string GetRoleName(int roleType)
	{
		if (roleType != 1)
		{
			if (roleType == 5)
			{
				return "副房主";
			}
		}
		else
		{
			return "房管";
		}
		return "";
	}

	/// <summary>
	/// Opens the choose view with the given rows. It shows slot 1, takes slot 3 as the search box
	/// and clears it. The offsetMax it ends with is the recorded original with y lowered by 107.
	/// The content is reset at the end of the frame.
	/// </summary>
	private void FillSearchRoomManagerListPage(List<RoomManagerItemData> roomManagerPageList)
	{
		GameObject[] relatedGameObject = _roomManagerPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1300;
		SetManagerPageScrollListOffset(relatedGameObject[0], -110f);
		_currentRoomManagerList = roomManagerPageList;
		relatedGameObject[1].SetActive(true);
		_inputField = relatedGameObject[3].GetComponent<UIInputField>();
		((InputField)_inputField).text = "";
		AddInputNameClickEvent();
		((Component)component).rectTransform().offsetMax = _originalRoomMangerScrollingOffsetMax;
		((Component)component).rectTransform().offsetMax = new Vector2(((Component)component).rectTransform().offsetMax.x, ((Component)component).rectTransform().offsetMax.y - 107f);
		UIManager.instance.StartCoroutine(ResetContentView(component));
	}

	/// <summary>
	/// Shows search results inside the choose view, with slots 1 and 4 visible and no jump.
	/// </summary>
	private void FillSecondSearchRoomManagerListPage(List<RoomManagerItemData> roomManagerPageList)
	{
		GameObject[] relatedGameObject = _roomManagerPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1300;
		SetManagerPageScrollListOffset(relatedGameObject[0], -110f);
		_currentRoomManagerList = roomManagerPageList;
		relatedGameObject[1].SetActive(true);
		relatedGameObject[4].SetActive(true);
		component.ResetContentInViewList(reloadData: true, _currentRoomManagerList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: false);
	}

	/// <summary>
	/// Waiting for the end of the frame means the reload uses _currentRoomManagerList's count as it
	/// stands at that point.
	/// </summary>
	private System.Collections.IEnumerator ResetContentView(UIUpdateableScrollingList viewList)
	{
		yield return new WaitForEndOfFrame();
		viewList.ResetContentInViewList(reloadData: true, _currentRoomManagerList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: false);
	}

	/// <summary>
	/// The viewer is found in the cached members by WolfKillGame's user id. isOwnerType is true
	/// when that entry has roleType 0, or roleType 5 while the row is not a second-owner row. A
	/// viewer absent from the cache gets false.
	/// </summary>
	private void OnRoomManagerItemChange(int a, object b)
	{
		object[] array = b as object[];
		int num = (int)array[0];
		Transform transform = (Transform)array[1];
		RoomManagerItemData roomManagerItemData = null;
		if (_currentRoomManagerList != null && num >= 0 && num < _currentRoomManagerList.Count)
		{
			roomManagerItemData = _currentRoomManagerList[num];
		}
		if (roomManagerItemData != null)
		{
			bool isOwnerType = false;
			Dictionary<string, object> refs = RoomManagerListItem.Make(transform);
			Member member = Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData.members.Find((Member l) => l.uid == WolfKillGame.Instance.GetUserID());
			if ((member != null && member.roleType == 0) || (member != null && member.roleType == 5 && roomManagerItemData.RoleType != RoleType.SecondOwner))
			{
				isOwnerType = true;
			}
			RoomManagerListItem.SetItem(refs, roomManagerItemData, num, isOwnerType);
		}
		else
		{
			transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Changes only the y of offsetMax and keeps x.
	/// </summary>
	private void SetManagerPageScrollListOffset(GameObject scrollList, float offsetY)
	{
		RectTransform component = scrollList.GetComponent<RectTransform>();
		Vector2 offsetMax = component.offsetMax;
		offsetMax.y = offsetY;
		component.offsetMax = offsetMax;
	}

	/// <summary>
	/// Leaves the choose view. It sets the y offset back to 0, empties the box and hides slot 1. At
	/// the end of the frame it rebuilds the whole manager page, which replaces
	/// _currentRoomManagerList again.
	/// </summary>
	private void RoomManagerListCancelSearch(int a, object b)
	{
		GameObject[] relatedGameObject = _roomManagerPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1300;
		SetManagerPageScrollListOffset(relatedGameObject[0], 0f);
		((InputField)_inputField).text = "";
		relatedGameObject[1].SetActive(false);
		_currentRoomManagerList = _chooseRoomManagerList;
		UIManager.instance.StartCoroutine(ResetRoomManagerListContentView(component));
	}

	private System.Collections.IEnumerator ResetRoomManagerListContentView(UIUpdateableScrollingList viewList)
	{
		yield return new WaitForEndOfFrame();
		FillRoomManagerListPage();
	}

	/// <summary>
	/// A positive b packs a uid and a role digit; for example, 1235 adds uid 123 with roleType 5.
	/// Zero or a negative value opens the choose view instead. Every plain member is copied with
	/// isChoosePage set and selectType set to the negated value, so -5 gives selectType 5.
	/// </summary>
	private void OnApproveRoomManagerClick(int a, object b)
	{
		if (b == null)
		{
			return;
		}
		long num = Convert.ToInt64(b);
		if (num > 0)
		{
			int num2 = (int)(num / 10);
			int num3 = (int)(num % 10);
			Debugger.LogError("================roleType================" + num3);
			Singleton<DeluxeRoomMod>.Inst.AddRoomManager(num2, _roomId, num3);
			return;
		}
		List<RoomManagerItemData> list = new List<RoomManagerItemData>();
		foreach (RoomManagerItemData chooseItem in _chooseRoomManagerList)
		{
			RoomManagerItemData item = new RoomManagerItemData
			{
				Avatar = chooseItem.Avatar,
				Name = chooseItem.Name,
				GaveScores = chooseItem.GaveScores,
				isChoosePage = true,
				LastLogin = chooseItem.LastLogin,
				LevelName = chooseItem.LevelName,
				RatingLevel = chooseItem.RatingLevel,
				RoleType = chooseItem.RoleType,
				Sex = chooseItem.Sex,
				State = chooseItem.State,
				Uid = chooseItem.Uid,
				selectType = (int)num * -1
			};
			list.Add(item);
		}
		FillSearchRoomManagerListPage(list);
	}

	/// <summary>
	/// Removes the manager whose uid is in b from this room.
	/// </summary>
	private void OnRemoveRoomManagerClick(int a, object b)
	{
		if (b != null)
		{
			int uid = Convert.ToInt32(b);
			Singleton<DeluxeRoomMod>.Inst.RemoveRoomManager(uid, _roomId);
		}
	}

	/// <summary>
	/// Same request as the manager page uses on entry, with isMember set to false.
	/// </summary>
	private void OnRoomManagerPageUpdate(int a, object b)
	{
		Singleton<DeluxeRoomMod>.Inst.GetPermanentMembers(_roomId, isMember: false);
	}

	private void OnBlackPageLoadMore(int a, object b)
	{
		int nextPageIndex = _currentBlackListPageIndex + 1;
		UIUpdateableScrollingList component = _blackListPage.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		Debug.Log("OnBlackPageLoadMore:" + nextPageIndex);
	}

	/// <summary>
	/// Blacklist search asks DeluxeRoomMod by exact uid, so the text must parse as an int;
	/// otherwise a toast is shown. RefreshSearchBlackList displays the returned entry.
	/// </summary>
	private void OnBlackListInputFieldEndEdit(int a, object b)
	{
		Debugger.Log("OnApplyListInputFieldEndEdit");
		string text = ((InputField)_inputField).text;
		if (!string.IsNullOrEmpty(text))
		{
			int number;
			if (int.TryParse(text, out number))
			{
				Singleton<DeluxeRoomMod>.Inst.SearchBlackUid(number, _roomId);
			}
			else
			{
				CommonUIUtils.ShowToast("用户ID为纯数字");
			}
		}
	}

	private void RefreshBlackList(object b = null)
	{
		FillBlackListPage();
	}

	/// <summary>
	/// Counts one more loaded page, then redraws through FillMoreBlackListPage.
	/// </summary>
	private void RefreshMoreBlackList(object b = null)
	{
		_currentBlackListPageIndex++;
		FillMoreBlackListPage();
	}

	/// <summary>
	/// Puts the blacklist scroll list into its no-more state.
	/// </summary>
	private void RefreshHasNoMoreBlackListState(object b = null)
	{
		_blackListPage.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateNoMoreState();
	}

	/// <summary>
	/// Wraps the single BlackListMember payload in a one-row list. A null payload is ignored.
	/// </summary>
	private void RefreshSearchBlackList(object b = null)
	{
		if (b != null)
		{
			List<BlackListMember> blackList = new List<BlackListMember> { (BlackListMember)b };
			FillSearchBlackListPage(blackList);
		}
	}

	/// <summary>
	/// Full blacklist. The header count puts members.Count into string 10190414 and shows only when
	/// there are entries and manage right. The hint text uses 10190412 or 10190413 depending on
	/// manage right, and slot 5 follows manage right.
	/// </summary>
	private void FillBlackListPage()
	{
		GameObject[] relatedGameObject = _blackListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1400;
		GetBlackListData blackListData = Singleton<DeluxeRoomMod>.Inst.BlackListData;
		List<BlackListMember> members = blackListData.members;
		if (members == null || members.Count == 0 || !blackListData.hasManageRight)
		{
			relatedGameObject[1].SetActive(false);
		}
		else
		{
			relatedGameObject[1].SetActive(true);
			relatedGameObject[1].transform.Find("NumberOfMembers").GetComponent<UIText>().SetText(string.Format(WkStrHelper.GetSafeStr(10190414), blackListData.members.Count));
		}
		bool hasManageRight = blackListData.hasManageRight;
		int id = (hasManageRight ? 10190412 : 10190413);
		relatedGameObject[2].transform.Find("UIText").GetComponent<UIText>().SetText(WkStrHelper.GetSafeStr(id));
		relatedGameObject[5].SetActive(hasManageRight);
		_inputField = relatedGameObject[3].GetComponent<UIInputField>();
		AddInputNameClickEvent();
		relatedGameObject[4].SetActive(false);
		_currentBlackList = blackListData.members;
		component.ResetContentInViewList(reloadData: true, _currentBlackList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: true);
	}

	/// <summary>
	/// Used after more entries load. The header and hint logic match FillBlackListPage, but the
	/// count text uses maxRoomMembers, and the list is updated with UpdatePage as a grid instead of
	/// being reset.
	/// </summary>
	private void FillMoreBlackListPage()
	{
		GameObject[] relatedGameObject = _blackListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1400;
		GetBlackListData blackListData = Singleton<DeluxeRoomMod>.Inst.BlackListData;
		List<BlackListMember> members = blackListData.members;
		if (members == null || members.Count == 0 || !blackListData.hasManageRight)
		{
			relatedGameObject[1].SetActive(false);
		}
		else
		{
			relatedGameObject[1].SetActive(true);
			relatedGameObject[1].transform.Find("NumberOfMembers").GetComponent<UIText>().SetText(string.Format(WkStrHelper.GetSafeStr(10190414), blackListData.maxRoomMembers));
		}
		int id = (blackListData.hasManageRight ? 10190412 : 10190413);
		relatedGameObject[2].transform.Find("UIText").GetComponent<UIText>().SetText(WkStrHelper.GetSafeStr(id));
		_inputField = relatedGameObject[3].GetComponent<UIInputField>();
		AddInputNameClickEvent();
		relatedGameObject[4].SetActive(false);
		_currentBlackList = blackListData.members;
		component.UpdatePage(reloadData: true, _currentBlackList.Count, isGrid: true, hasHeadEvent: false, isNeedJumpContentIndex1: true);
	}

	/// <summary>
	/// Search result view. Slot 4 marks the search state, and slot 5 is hidden when nothing was
	/// found.
	/// </summary>
	private void FillSearchBlackListPage(List<BlackListMember> blackList)
	{
		GameObject[] relatedGameObject = _blackListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1400;
		_currentBlackList = blackList;
		relatedGameObject[4].SetActive(true);
		if (_currentBlackList.Count == 0)
		{
			relatedGameObject[5].SetActive(false);
		}
		component.ResetContentInViewList(reloadData: true, _currentBlackList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: false);
	}

	/// <summary>
	/// Restores the full cached blacklist, hides slot 4, empties the box and jumps to the first
	/// item.
	/// </summary>
	private void BlackListCancelSearch(int a, object b)
	{
		GameObject[] relatedGameObject = _blackListPage.GetComponent<UIItem>().relatedGameObject;
		UIUpdateableScrollingList component = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
		component.controlID = 1400;
		relatedGameObject[4].SetActive(false);
		((InputField)_inputField).text = "";
		_currentBlackList = Singleton<DeluxeRoomMod>.Inst.BlackListData.members;
		component.ResetContentInViewList(reloadData: true, _currentBlackList.Count, isGrid: false, hasHeadEvent: false, isNeedJumpContentIndex1: true);
	}

	/// <summary>
	/// Removes the uid in b from this room's blacklist.
	/// </summary>
	private void OnRemoveBlackListClick(int a, object b)
	{
		if (b != null)
		{
			int uid = Convert.ToInt32(b);
			Singleton<DeluxeRoomMod>.Inst.RemoveBlackUid(uid, _roomId);
		}
	}

	/// <summary>
	/// Opens DlgAddToBlackList with the room id as its parameter.
	/// </summary>
	private void OnAddToBlackListClick(int a, object b)
	{
		DlgAddToBlackList._ins.Open(null, null, _roomId);
	}

	/// <summary>
	/// Requests the blacklist again, regardless of the cache.
	/// </summary>
	private void OnBlackPageUpdate(int a, object b)
	{
		Singleton<DeluxeRoomMod>.Inst.GetBlackList(_roomId);
	}

	/// <summary>
	/// Same bounds check as the other rows. Out-of-range indices hide the row, and manage right
	/// comes from the cached blacklist data.
	/// </summary>
	private void OnBlackListItemChange(int a, object b)
	{
		object[] array = b as object[];
		int num = (int)array[0];
		Transform transform = (Transform)array[1];
		BlackListMember blackListMember = null;
		if (_currentBlackList != null && num >= 0 && num < _currentBlackList.Count)
		{
			blackListMember = _currentBlackList[num];
		}
		if (blackListMember != null)
		{
			BlackListItem.SetItem(BlackListItem.Make(transform), blackListMember, num, Singleton<DeluxeRoomMod>.Inst.BlackListData.hasManageRight);
		}
		else
		{
			transform.gameObject.SetActive(false);
		}
	}
}
