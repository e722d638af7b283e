/*
 * Shows the mid page for one navigation id: a row of tag tabs, each with its own page, filled from
 * requests made through TW_MidPageMod. Open reads the nav id and a default-battle-team flag, then
 * loads the prefab. OnInit binds the prefab children and the event handlers, then initUiInfo
 * requests the page detail. When the detail arrives, InitUI builds one toggle and one page per
 * tag, choosing the page prefab by tagType. A page change syncs the toggle and calls PageToByData,
 * which either loads the hall, gang-up, activity or match list into a per-tab cache or loads an H5
 * window. The loading overlay is driven by the "MidPageShowLoading" event, which OnShow subscribes
 * to and OnHide unsubscribes from.
 */
using System;
using System.Collections.Generic;
using Selrevio.Proto;
using IxsaRa;
using SimpleJSON;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DlgMidPage : DlgBase
{
	public DlgMidPage()
	{
	}

	/// <summary>
	/// Defaults to 9 until Open supplies another value. It is sent with every TW_MidPageMod request
	/// and also selects the tracking source in GetDaDianName.
	/// </summary>
	public int m_NavId = 9;

	private GameObject _midTypeContent;

	private KaiHeiTabScrollViewAnimation tabAni;

	private List<GameObject> m_PageList = new List<GameObject>();

	private GameObject _midPageContent;

	private PageMgr _pageView;

	/// <summary>
	/// Holds one toggle per tag, added in tag order by InitTypeList, so a toggle's position equals
	/// its tag index. OnPageChange relies on this to switch on the matching toggle.
	/// </summary>
	private List<UIToggle> tg_list = new List<UIToggle>();

	/// <summary>
	/// Index of the tag whose page is showing. PageToByData reads the old value before overwriting
	/// it, both for the scroll distance and to leave the battle-team page.
	/// </summary>
	private int _currentToggleIndex = 0;

	/// <summary>
	/// Zero-based page of the gang-up list. Requests send curListPage + 1. A value of 0 replaces
	/// the cached list, and a larger value appends to it.
	/// </summary>
	private int curListPage;

	/// <summary>
	/// The four lists below cache one tab's rows each. Every Update*Data method fetches only while
	/// its list is empty, so returning to a tab reuses the cached rows until Clear empties them.
	/// </summary>
	private List<RoomItemResponse> m_RoomList = new List<RoomItemResponse>();

	private List<GangUpListItemData> m_PeopleSearchList = new List<GangUpListItemData>();

	private List<BannerResponse> m_ActivityList = new List<BannerResponse>();

	private List<BannerResponse> m_MatchList = new List<BannerResponse>();

	/// <summary>
	/// Stays null until GetMidPageDetail succeeds while the dialog is open. Its tag list drives the
	/// tabs, the pages and every tag-indexed lookup.
	/// </summary>
	private MidPageDetailData _detailData;

	/// <summary>
	/// Page size for gang-up requests, and the row stride in OnGangUpItemChange. The same value is
	/// also passed as the first argument of several SetEvent calls.
	/// </summary>
	private const int GangUpLimit = 10;

	/// <summary>
	/// Delay timer that hides the loading overlay after 3 seconds. Showloading replaces it on every
	/// call.
	/// </summary>
	public GmTimer m_ApplayTimer;

	public static DlgMidPage _ins = new DlgMidPage();

	private Transform currentPage;

	private UIListViewPage currentList;

	/// <summary>
	/// DaDian compares this name with DaDianMap.currentName to decide whether this page's tracking
	/// point is already active.
	/// </summary>
	protected override string daDianName {
	    get => "group_page";
	}

	protected override bool autoEnterDaDianPos {
	    get => false;
	}

	/// <summary>
	/// param is either an object[] of {nav id, battle-team flag} or a single nav id. A null param
	/// keeps both previous values. For example, new object[]{10, true} selects nav 10 and makes the
	/// battle-team tag the first tab opened.
	/// </summary>
	public override void Open(Action closeF, Transform trs, object param)
	{
		if (param != null)
		{
			object[] array = param as object[];
			if (array != null)
			{
				this.m_NavId = Convert.ToInt32(array[0]);
				this.defaultBattleTeam = Convert.ToBoolean(array[1]);
			}
			else
			{
				this.m_NavId = Convert.ToInt32(param);
				this.defaultBattleTeam = false;
			}
		}
		Debugger.Log("NAVID:" + this.m_NavId.ToString());
		// Marks the chat room's hidden page as the mid page and closes the bottom bar before the
		// prefab loads.
		DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.MidPage;
		DlgBottom._ins.Close();
		base.LoadPrefab("DlgMidPage", closeF, trs, "");
		// Pushes this dialog's name and makes it the top UI name.
		DlgBase.UINameStack.Push(this.mz_Name);
		DlgBase.TopUIName = DlgBase.UINameStack.Peek();
	}

	/// <summary>
	/// The relatedGameObject indices are fixed by the prefab layout. The handlers are bound before
	/// initUiInfo starts the detail request, so the UI built from the response can raise events
	/// right away.
	/// </summary>
	public override void OnInit(GameObject Go)
	{
		GameObject[] relatedGameObject = this.m_Dlg.relatedGameObject;
		this.m_Cmp["Title"] = relatedGameObject[1].GetComponent<UIText>();
		this.m_Cmp["MidPageTypeItem"] = relatedGameObject[3];
		this.m_Cmp["Page_HallList0"] = relatedGameObject[4];
		this.m_Cmp["Page_HallList1"] = relatedGameObject[5];
		this.m_Cmp["Page_HallList2"] = relatedGameObject[6];
		this.m_Cmp["Page_HallList3"] = relatedGameObject[7];
		this.m_Cmp["BattleTeamPage"] = relatedGameObject[15];
		this._midTypeContent = relatedGameObject[8];
		this._pageView = relatedGameObject[9].GetComponent<PageMgr>();
		this._midPageContent = relatedGameObject[10];
		this.m_Cmp["Page_HallEmpty"] = relatedGameObject[11];
		this.m_Cmp["Loading"] = relatedGameObject[12];
		this._midPageController = relatedGameObject[13].GetComponent<MidPageController>();
		this._midPageController.SetNavId(this.m_NavId);
		this.m_Cmp["ReLoading"] = relatedGameObject[14];
		this.tabAni = relatedGameObject[16].GetComponent<KaiHeiTabScrollViewAnimation>();
		this.h5Loading = new DlgMidPage.H5Loading();
		base.SetEvent(15, 1000, new Action<int, object>(this.OnOpenActivityButtonClick));
		base.SetEvent(GangUpLimit, -1, new Action<int, object>(this.OnCloseButtonClick));
		base.SetEvent(GangUpLimit, -100, new Action<int, object>(this.OnReloadButtonClick));
		base.SetEvent(22, 4000, new Action<int, object>(this.OnToggleTypeClick));
		base.SetEvent(160, 101, new Action<int, object>(this.OnPageChange));
		base.SetEvent(53, 300, new Action<int, object>(this.OnHallItemUpdate));
		base.SetEvent(GangUpLimit, 157, new Action<int, object>(this.OnSearchClick));
		base.SetEvent(GangUpLimit, 300, new Action<int, object>(this.OnPlayerItemClick));
		base.SetEvent(170, 1001, new Action<int, object>(this.OnGangUpItemChange));
		base.SetEvent(171, 1001, new Action<int, object>(this.OnListPageChange));
		base.SetEvent(53, 301, new Action<int, object>(this.OnActivityItemUpdate));
		base.SetEvent(53, 302, new Action<int, object>(this.OnMatchItemUpdate));
		base.SetEvent(15, 1009, new Action<int, object>(this.OnOpenActivityButtonClick));
		base.SetEvent(GangUpLimit, 1800, new Action<int, object>(this.OnQQGangUpQuickClick));
		base.SetEvent(GangUpLimit, 1801, new Action<int, object>(this.OnWechatGangUpQuickClick));
		base.SetEvent(GangUpLimit, 8001, new Action<int, object>(this.OnHallReload));
		base.SetEvent(GangUpLimit, 8002, new Action<int, object>(this.OnGangUpReload));
		base.SetEvent(GangUpLimit, 8003, new Action<int, object>(this.OnActivityReload));
		base.SetEvent(GangUpLimit, 8004, new Action<int, object>(this.OnMatchReload));
		this.initUiInfo();
	}

	/// <summary>
	/// The four reload handlers rerun the loader for the current page. Because each loader skips
	/// when its cache already holds rows, a reload only refetches after a failed or empty load.
	/// </summary>
	private void OnHallReload(int a, object b)
	{
		if (this.currentPage != null)
		{
			this.UpdateHallData(this.currentPage);
		}
	}

	private void OnGangUpReload(int a, object b)
	{
		if (this.currentPage != null)
		{
			// currentList is set only in the gang-up branch of PageToByData, so it stays null
			// until that tab first loads.
			this.UpdateGangUpData(this.currentList, false, this.currentPage);
		}
	}

	private void OnActivityReload(int a, object b)
	{
		if (this.currentPage != null)
		{
			this.UpdateActivityData(this.currentPage);
		}
	}

	private void OnMatchReload(int a, object b)
	{
		if (this.currentPage != null)
		{
			this.UpdateMatchData(this.currentPage);
		}
	}

	/// <summary>
	/// b equal to 1 shows the overlay, and any other value hides it. The previous timer is removed
	/// first, so only the latest show arms the 3-second auto-hide, which clears the overlay even if
	/// no 0 ever arrives.
	/// </summary>
	private void Showloading(object b = null)
	{
		int enable = Convert.ToInt32(b);
		(this.m_Cmp["Loading"] as GameObject).SetActive(enable == 1);
		TimerManager.Instance.RemoveTimer(this.m_ApplayTimer);
		this.m_ApplayTimer = null;
		if (enable == 1)
		{
			this.m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.delay, false, 3f, delegate()
			{
				(this.m_Cmp["Loading"] as GameObject).SetActive(false);
				this.m_ApplayTimer = null;
			});
		}
	}

	/// <summary>
	/// b is {row index, row transform}. The wrap content recycles row transforms, and the shared
	/// "bagTrs" list caches one widget dictionary per transform, so Make runs once per transform.
	/// The hall and activity handlers use the same cache.
	/// </summary>
	public void OnMatchItemUpdate(int a, object b)
	{
		object[] array = b as object[];
		int num = (int)array[0];
		Transform transform = (Transform)array[1];
		if (!this.m_Cmp.ContainsKey("bagTrs"))
		{
			this.m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
		}
		Dictionary<string, object> dictionary = MakeWrapContent.FindItemTrs(this.m_Cmp["bagTrs"], transform);
		if (dictionary == null)
		{
			dictionary = ActivityListItem.Make(transform);
			MakeWrapContent.AddNewItem(this.m_Cmp["bagTrs"], dictionary);
		}
		BannerResponse bannerRespon = null;
		List<BannerResponse> matchList = this.m_MatchList;
		// An index past the list end leaves the row's old contents in place.
		if (matchList != null && num < matchList.Count)
		{
			bannerRespon = matchList[num];
		}
		if (bannerRespon != null)
		{
			ActivityListItem.SetItem(dictionary, num, bannerRespon);
		}
	}

	public void OnActivityItemUpdate(int a, object b)
	{
		object[] array = b as object[];
		int num = (int)array[0];
		Transform transform = (Transform)array[1];
		if (!this.m_Cmp.ContainsKey("bagTrs"))
		{
			this.m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
		}
		Dictionary<string, object> dictionary = MakeWrapContent.FindItemTrs(this.m_Cmp["bagTrs"], transform);
		if (dictionary == null)
		{
			dictionary = ActivityListItem.Make(transform);
			MakeWrapContent.AddNewItem(this.m_Cmp["bagTrs"], dictionary);
		}
		BannerResponse bannerRespon = null;
		List<BannerResponse> activityList = this.m_ActivityList;
		if (activityList != null && num < activityList.Count)
		{
			bannerRespon = activityList[num];
		}
		if (bannerRespon != null)
		{
			ActivityListItem.SetItem(dictionary, num, bannerRespon);
		}
	}

	/// <summary>
	/// b is {page number, list transform}. A negative page is clamped to 0, and page 0 makes
	/// UpdateGangUpData replace the list. isUpLoad is true here, so no loading overlay is shown.
	/// </summary>
	private void OnListPageChange(int a, object b)
	{
		object[] collection = b as object[];
		this.curListPage = (int)collection[0];
		Transform transform = collection[1] as Transform;
		this.curListPage = ((this.curListPage < 0) ? 0 : this.curListPage);
		UIListViewPage component = transform.GetComponent<UIListViewPage>();
		this.UpdateGangUpData(component, true, null);
	}

	private void OnGangUpItemChange(int a, object b)
	{
		object[] array = b as object[];
		// Converts a page and a row into a flat index: page 2, row 3 gives 2 * 10 + 3 = 23.
		int num = (int)array[0] * GangUpLimit + (int)array[1];
		Transform transform = (Transform)array[2];
		// Rows past the loaded data are left untouched.
		if (this.m_PeopleSearchList.Count > num)
		{
			GangUpPagePlayerItem gangUpPagePlayerItem = transform.gameObject.GetComponent<GangUpPagePlayerItem>();
			if (gangUpPagePlayerItem == null)
			{
				// The item component is added and initialized only the first time a row transform
				// is seen.
				gangUpPagePlayerItem = transform.gameObject.AddComponent<GangUpPagePlayerItem>();
				gangUpPagePlayerItem.init();
			}
			gangUpPagePlayerItem.SetItem(num, this.m_PeopleSearchList[num], EnterRoomType.Home_Child_KaiHei);
			// The enter label depends on whether the detail name equals one specific string.
			gangUpPagePlayerItem.SetEnterLabel((this._detailData.name == "唱见") ? "加入" : "上车");
		}
	}

	/// <summary>
	/// The QQ and WeChat quick starts differ only in the second argument, 2 here and 1 below. Both
	/// pass their result to OnQuickStart.
	/// </summary>
	private void OnQQGangUpQuickClick(int a, object b)
	{
		TW_MidPageMod.Inst.MidPageQuickStart(this.m_NavId, 2, delegate(MidPageQuickStartData data)
		{
			this.OnQuickStart(data);
		});
	}

	private void OnWechatGangUpQuickClick(int a, object b)
	{
		TW_MidPageMod.Inst.MidPageQuickStart(this.m_NavId, 1, delegate(MidPageQuickStartData data)
		{
			this.OnQuickStart(data);
		});
	}

	/// <summary>
	/// Adds the fleet first and then requests the room info for the same cid.
	/// </summary>
	private void OnQuickStart(MidPageQuickStartData data)
	{
		TW_RoomMod.Inst.AddFleet(data.cid, data.fid, data.fleet_num, data.token, null, EnterRoomType.None);
		TW_RoomMod.Inst.GetRoomInfo(data.cid, true, null, false, 0, EnterRoomType.Home_Child_Hall, false);
	}

	/// <summary>
	/// b is a fleet id. The first cached row with that fid supplies the room id. If no row matches,
	/// a toast is shown and no room is requested.
	/// </summary>
	private void OnPlayerItemClick(int a, object b)
	{
		int fid = Convert.ToInt32(b);
		GangUpListItemData gangUpListItemData = this.m_PeopleSearchList.Find((GangUpListItemData c) => c.fid == fid);
		int id = (gangUpListItemData != null) ? gangUpListItemData.id : 0;
		if (gangUpListItemData != null)
		{
			TW_RoomMod.Inst.AddFleet(id, gangUpListItemData.fid, gangUpListItemData.fleet_num, (string)gangUpListItemData.token, null, EnterRoomType.None);
		}
		else
		{
			UIHallUtils.ShowToast("车队已不存在");
			return;
		}
		TW_RoomMod.Inst.GetRoomInfo(id, true, null, false, 0, EnterRoomType.Home_Child_Hall, false);
	}

	private void OnSearchClick(int a, object b)
	{
		DlgSearch._ins.Open(null, null, 2);
	}

	public void OnHallItemUpdate(int a, object b)
	{
		object[] array = b as object[];
		int num = (int)array[0];
		Transform transform = (Transform)array[1];
		if (!this.m_Cmp.ContainsKey("bagTrs"))
		{
			this.m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
		}
		Dictionary<string, object> dictionary = MakeWrapContent.FindItemTrs(this.m_Cmp["bagTrs"], transform);
		if (dictionary == null)
		{
			dictionary = HomePageHallRoomItem.Make(transform);
			MakeWrapContent.AddNewItem(this.m_Cmp["bagTrs"], dictionary);
		}
		RoomItemResponse roomItemResponse = null;
		List<RoomItemResponse> roomList = this.m_RoomList;
		if (roomList != null && num < roomList.Count)
		{
			roomItemResponse = roomList[num];
		}
		if (roomItemResponse != null)
		{
			HomePageHallRoomItem.SetItem(dictionary, roomItemResponse, num, false, EnterRoomType.Home_Child_Hall);
		}
	}

	/// <summary>
	/// b is {tab index, page transform}. An index with no toggle is ignored. Otherwise the toggle
	/// is switched on and the page is loaded.
	/// </summary>
	private void OnPageChange(int a, object b)
	{
		object[] array = b as object[];
		int num = (int)array[0];
		Transform page = array[1] as Transform;
		if (this.tg_list.Count > num)
		{
			this.tg_list[num].isOn = true;
			this.PageToByData(num, page);
		}
	}

	/// <summary>
	/// Returns the index of the first tag whose id equals the battle-team id for the current
	/// environment, where AppConst.IS_DEV picks the number. It returns 0 when there is no detail,
	/// no tag or no match, which falls back to the first tab.
	/// </summary>
	private int GetBattleTeamToggleIndex()
	{
		if (this._detailData == null)
		{
			return 0;
		}
		List<MidPageTagResponse> tag = this._detailData.tag;
		int num = (tag != null) ? tag.Count : 0;
		if (num == 0)
		{
			return 0;
		}
		int extendOpenBattleTeamH5Id = AppConst.IS_DEV ? 912 : 2699;
		for (int i = 0; i < num; i++)
		{
			if (Convert.ToInt32(tag[i].id) == extendOpenBattleTeamH5Id)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// The animation time is 12 per tab of distance, or 60 when the index does not change. The
	/// scroll position is index * 1.2 / 6. For example, moving from tab 1 to tab 3 scrolls to 0.6
	/// over 24.
	/// </summary>
	private void PageToByData(int index, Transform page)
	{
		float animationTime = 12f * Mathf.Abs((float)(this._currentToggleIndex - index));
		if (animationTime == 0f)
		{
			animationTime = 60f;
		}
		this.tabAni.PlayScrollAnimation((float)index * 1.2f / 6f, animationTime);
		// While _currentToggleIndex still holds the old tab, leaving the battle-team tag sends the
		// exit message to the H5 window.
		if (this._currentToggleIndex >= 0 && this._currentToggleIndex < this._detailData.tag.Count)
		{
			int num = Convert.ToInt32(this._detailData.tag[this._currentToggleIndex].id);
			int extendOpenBattleTeamH5Id = AppConst.IS_DEV ? 912 : 2699;
			if (num == extendOpenBattleTeamH5Id)
			{
				this.OnExitBattlePage();
			}
		}
		this._currentToggleIndex = index;
		int num2 = Convert.ToInt32(this._detailData.tag[this._currentToggleIndex].tagType);
		string name = this._detailData.tag[this._currentToggleIndex].name;
		this.DaDian("switch", name);
		this.currentPage = page;
		// Dispatch by tagType: 1 is hall, 4 is gang-up, 3 is activity, 9 is match and 8 is H5. Any
		// other type only updates the index, tracking and currentPage.
		if (num2 == 1)
		{
			this.UpdateHallData(page);
			return;
		}
		if (num2 == 4)
		{
			// When gang-up rows are already cached, returning to this tab loads nothing and keeps
			// the existing list and currentList.
			if (this.m_PeopleSearchList.Count == 0)
			{
				this.curListPage = 0;
				UIListViewPage component = page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>();
				this.currentList = component;
				this.UpdateGangUpData(component, false, page);
				return;
			}
		}
		else if (num2 == 3)
		{
			this.UpdateActivityData(page);
			return;
		}
		else if (num2 == 9)
		{
			this.UpdateMatchData(page);
			return;
		}
		else if (num2 == 8)
		{
			string text = this._detailData.tag[this._currentToggleIndex].h5url;
			// A tag with no url leaves the page unloaded and battleH5Window unchanged.
			if (text == null)
			{
				return;
			}
			this.battleH5Window = page.GetComponent<FixedH5Window>();
			int h5 = Convert.ToInt32(this._detailData.tag[this._currentToggleIndex].id);
			int extendOpenBattleTeamH = AppConst.IS_DEV ? 912 : 2699;
			if (h5 == extendOpenBattleTeamH)
			{
				// The completion callback is registered before Load. A successful load of the
				// battle-team page then sends the enter message.
				this.battleH5Window.OnCompleted(delegate(bool success)
				{
					if (success)
					{
						this.OnEnterBattlePage();
					}
				});
			}
			this.battleH5Window.Load(text, false, this.h5Loading, true);
		}
	}

	/// <summary>
	/// Sends {"type":106} to the page's script. OnExitBattlePage sends type 107, and the two are
	/// paired on tab changes, OnShow and OnHide.
	/// </summary>
	private void OnEnterBattlePage()
	{
		JSONNode jsonnode = new JSONObject();
		jsonnode["type"] = 106;
		this.battleH5Window.CallJs(jsonnode);
	}

	private void OnExitBattlePage()
	{
		JSONNode jsonnode = new JSONObject();
		jsonnode["type"] = 107;
		this.battleH5Window.CallJs(jsonnode);
	}

	/// <summary>
	/// Handler for the "RefreshBattleTeamH5" event. It reloads the battle-team window if one has
	/// been bound, and otherwise does nothing.
	/// </summary>
	private void ReceiveH5_53(object obj)
	{
		FixedH5Window fixedH5Window = this.battleH5Window;
		if (fixedH5Window == null)
		{
			return;
		}
		fixedH5Window.Reload();
	}

	/// <summary>
	/// Looks in the app nav data for the entry with id 9, then for a tag whose string id equals the
	/// battle-team id, and returns its h5url. After searching the tags of the first entry with id
	/// 9, it stops and returns null if none matched.
	/// </summary>
	private string GetBattleTeamH5()
	{
		if (TW_HallMod.Inst.RootGetAppNavFirst == null)
		{
			return null;
		}
		List<Datum> data = TW_HallMod.Inst.RootGetAppNavFirst.data;
		if (data == null)
		{
			return null;
		}
		foreach (Datum datum in data)
		{
			if (datum.id == 9)
			{
				if (datum.tag == null)
				{
					return null;
				}
				string value = (AppConst.IS_DEV ? "912" : "2699");
				using (List<Tag>.Enumerator enumerator2 = datum.tag.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						Tag tag = enumerator2.Current;
						if (tag.id.Equals(value))
						{
							return tag.h5url;
						}
					}
					break;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// With isUpLoad false this is a first load and raises the loading overlay. When more rows load
	/// and no page is given, the page is recovered from the list's relatedGameObject[0]. The empty
	/// view at relatedGameObject[2] is hidden before each request.
	/// </summary>
	private void UpdateGangUpData(UIListViewPage m_ViewList, bool isUpLoad = false, Transform page = null)
	{
		if (!isUpLoad)
		{
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
		}
		if (isUpLoad && page == null)
		{
			GameObject[] relatedGameObject = m_ViewList.gameObject.GetComponent<UIItem>().relatedGameObject;
			page = relatedGameObject[0].transform;
		}
		if (page != null)
		{
			page.GetComponent<UIItem>().relatedGameObject[2].SetActive(false);
		}
		TW_MidPageMod.Inst.GetMidPageGangUpList(this.m_NavId, this.curListPage + 1, GangUpLimit, delegate(List<GangUpListItemData> list)
		{
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
			// Page 0 swaps in the returned list and resizes the view to its count.
			if (this.curListPage == 0)
			{
				this.m_PeopleSearchList.Clear();
				this.m_PeopleSearchList = list;
				m_ViewList.ReSize(this.m_PeopleSearchList.Count, true);
				return;
			}
			// A later page appends its rows and adds a view page. An empty result calls AddPage
			// with 0 and -1.
			if (list.Count > 0)
			{
				this.m_PeopleSearchList.AddRange(list);
				m_ViewList.AddPage(list.Count, this.curListPage);
				return;
			}
			m_ViewList.AddPage(0, -1);
		}, delegate
		{
			// On failure, the empty view is shown only when the page is known and nothing has been
			// loaded so far.
			if (page != null && this.m_PeopleSearchList.Count == 0)
			{
				page.GetComponent<UIItem>().relatedGameObject[2].SetActive(true);
			}
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
		});
	}

	/// <summary>
	/// Fetches only while the room cache is empty, using the nav id and the current tag id.
	/// relatedGameObject[3] is hidden before the request and shown on failure. Both callbacks check
	/// m_OnOpen, so a reply that arrives after close changes nothing.
	/// </summary>
	private void UpdateHallData(Transform page)
	{
		if (this.m_RoomList.Count == 0)
		{
			GameObject[] relatedGameObject = page.GetComponent<UIItem>().relatedGameObject;
			relatedGameObject[3].SetActive(false);
			string tagId = this._detailData.tag[this._currentToggleIndex].id.ToString();
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
			TW_MidPageMod.Inst.GetMidPageHallList(this.m_NavId, tagId, delegate(List<RoomItemResponse> list)
			{
				if (this.m_OnOpen)
				{
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
					this.m_RoomList = list;
					relatedGameObject[0].GetComponent<UIWrapContent>().SetDataNum(this.m_RoomList.Count, 0, true, true);
				}
			}, delegate
			{
				if (this.m_OnOpen)
				{
					relatedGameObject[3].SetActive(true);
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
				}
			});
		}
	}

	/// <summary>
	/// Follows the same pattern as UpdateHallData, storing the result in m_ActivityList.
	/// </summary>
	private void UpdateActivityData(Transform page)
	{
		if (this.m_ActivityList.Count == 0)
		{
			GameObject[] relatedGameObject = page.GetComponent<UIItem>().relatedGameObject;
			relatedGameObject[3].SetActive(false);
			string tagId = this._detailData.tag[this._currentToggleIndex].id.ToString();
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
			TW_MidPageMod.Inst.GetMidPageActivityList(this.m_NavId, tagId, delegate(List<BannerResponse> list)
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
				this.m_ActivityList = list;
				relatedGameObject[0].GetComponent<UIWrapContent>().SetDataNum(this.m_ActivityList.Count, 0, true, true);
			}, delegate
			{
				relatedGameObject[3].SetActive(true);
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
			});
		}
	}

	/// <summary>
	/// Requests through GetMidPageActivityList with this tag id and stores the result in
	/// m_MatchList, whose emptiness gates the request.
	/// </summary>
	private void UpdateMatchData(Transform page)
	{
		if (this.m_MatchList.Count == 0)
		{
			GameObject[] relatedGameObject = page.GetComponent<UIItem>().relatedGameObject;
			relatedGameObject[3].SetActive(false);
			string tagId = this._detailData.tag[this._currentToggleIndex].id.ToString();
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
			TW_MidPageMod.Inst.GetMidPageActivityList(this.m_NavId, tagId, delegate(List<BannerResponse> list)
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
				this.m_MatchList = list;
				relatedGameObject[0].GetComponent<UIWrapContent>().SetDataNum(this.m_MatchList.Count, 0, true, true);
			}, delegate
			{
				relatedGameObject[3].SetActive(true);
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
			});
		}
	}

	/// <summary>
	/// b is a URL string. The handler is bound to two different event ids in OnInit.
	/// </summary>
	private void OnOpenActivityButtonClick(int a, object b)
	{
		UIHallUtils.OpenWebView(b.ToString());
	}

	/// <summary>
	/// On success the reload button is hidden, but the detail is stored and the UI built only while
	/// the dialog is open. On failure the reload button is shown, and OnReloadButtonClick retries
	/// from it.
	/// </summary>
	private void GetMidPageDetail()
	{
		TW_MidPageMod.Inst.GetMidPageDetail(this.m_NavId, delegate(MidPageDetailData data)
		{
			Debugger.Log(string.Format("GetMidPageDetail:{0}", data));
			(this.m_Cmp["ReLoading"] as GameObject).SetActive(false);
			if (this.m_OnOpen)
			{
				this._detailData = data;
				this.InitUI();
			}
		}, delegate
		{
			(this.m_Cmp["ReLoading"] as GameObject).SetActive(true);
		});
	}

	/// <summary>
	/// Retries the detail request and resets the controller's nav id.
	/// </summary>
	private void OnReloadButtonClick(int a, object b)
	{
		this.GetMidPageDetail();
		this._midPageController.SetNavId(this.m_NavId);
	}

	private void OnCloseButtonClick(int a, object b)
	{
		Tp<UIText>.Get(this.m_Cmp["Title"]).text = "";
		this.Close();
	}

	/// <summary>
	/// Each toggle's width is 48 per character of the tag name, so a 4-character name gives 192.
	/// controlID 4000 and value set to the tag index route clicks to OnToggleTypeClick with that
	/// index. Each page is added to _pageView under the same index as its toggle, and a tagType
	/// with no dedicated prefab gets the empty page.
	/// </summary>
	private void InitTypeList()
	{
		ToggleGroup component = this._midTypeContent.GetComponent<ToggleGroup>();
		for (int num = 0; num < this._detailData.tag.Count; num++)
		{
			MidPageTagResponse midPageTagResponse = this._detailData.tag[num];
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_Cmp["MidPageTypeItem"] as GameObject);
			float num2 = 48f;
			int length = midPageTagResponse.name.Length;
			num2 *= (float)length;
			RectTransform component2 = gameObject.GetComponent<RectTransform>();
			Vector2 sizeDelta = component2.sizeDelta;
			sizeDelta.x = num2;
			component2.sizeDelta = sizeDelta;
			GameObject[] relatedGameObject = gameObject.GetComponent<UIItem>().relatedGameObject;
			UIToggle component3 = relatedGameObject[0].GetComponent<UIToggle>();
			component3.controlID = 4000;
			component3.value = num;
			relatedGameObject[1].GetComponent<UIText>().text = midPageTagResponse.name;
			relatedGameObject[2].GetComponent<UIText>().text = midPageTagResponse.name;
			component3.group = component;
			gameObject.transform.SetParent(this._midTypeContent.transform);
			gameObject.transform.localScale = Vector3.one;
			component3.SetMode();
			component3.isOn = (num == 0);
			this.tg_list.Add(component3);
			int num3 = Convert.ToInt32(midPageTagResponse.tagType);
			if (num3 == 1)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.m_Cmp["Page_HallList0"] as GameObject);
				gameObject2.transform.SetParent(this._midPageContent.transform);
				gameObject2.transform.localScale = Vector3.one;
				this.m_PageList.Add(gameObject2);
				this._pageView.AddChild(num, gameObject2.transform);
			}
			else if (num3 == 4)
			{
				GameObject gameObject3 = UnityEngine.Object.Instantiate<GameObject>(this.m_Cmp["Page_HallList1"] as GameObject);
				gameObject3.transform.SetParent(this._midPageContent.transform);
				gameObject3.transform.localScale = Vector3.one;
				GameObject[] relatedGameObject2 = gameObject3.GetComponent<UIItem>().relatedGameObject;
				UIListViewPage component4 = relatedGameObject2[0].GetComponent<UIListViewPage>();
				// The quick-start panel is shown according to the detail's is_have_quick.
				relatedGameObject2[1].SetActive(this._detailData.is_have_quick);
				component4.SetMod();
				this.m_PageList.Add(gameObject3);
				this._pageView.AddChild(num, gameObject3.transform);
			}
			else if (num3 == 3)
			{
				GameObject gameObject4 = UnityEngine.Object.Instantiate<GameObject>(this.m_Cmp["Page_HallList2"] as GameObject);
				gameObject4.transform.SetParent(this._midPageContent.transform);
				gameObject4.transform.localScale = Vector3.one;
				this.m_PageList.Add(gameObject4);
				this._pageView.AddChild(num, gameObject4.transform);
			}
			else if (num3 == 9)
			{
				GameObject gameObject5 = UnityEngine.Object.Instantiate<GameObject>(this.m_Cmp["Page_HallList3"] as GameObject);
				gameObject5.transform.SetParent(this._midPageContent.transform);
				gameObject5.transform.localScale = Vector3.one;
				this.m_PageList.Add(gameObject5);
				this._pageView.AddChild(num, gameObject5.transform);
			}
			else if (num3 == 8)
			{
				GameObject gameObject6 = UnityEngine.Object.Instantiate<GameObject>(this.m_Cmp["BattleTeamPage"] as GameObject);
				gameObject6.transform.SetParent(this._midPageContent.transform);
				gameObject6.transform.localScale = Vector3.one;
				this.m_PageList.Add(gameObject6);
				this._pageView.AddChild(num, gameObject6.transform);
			}
			else
			{
				GameObject gameObject7 = UnityEngine.Object.Instantiate<GameObject>(this.m_Cmp["Page_HallEmpty"] as GameObject);
				gameObject7.transform.SetParent(this._midPageContent.transform);
				gameObject7.transform.localScale = Vector3.one;
				this.m_PageList.Add(gameObject7);
				this._pageView.AddChild(num, gameObject7.transform);
			}
		}
		// Opens the battle-team tab when Open asked for it, and the first tab otherwise.
		this.OnToggleTypeClick(4000, this.defaultBattleTeam ? this.GetBattleTeamToggleIndex() : 0);
	}

	/// <summary>
	/// b is the tab index, and PageMgr pages to it.
	/// </summary>
	private void OnToggleTypeClick(int a, object b)
	{
		this._pageView.Page2Index(Convert.ToInt32(b), true);
	}

	/// <summary>
	/// Resets the indices and empties every cache and the toggle list, so the next open refetches
	/// all data.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		this._currentToggleIndex = 0;
		this.curListPage = 0;
		this.m_RoomList.Clear();
		this.m_PeopleSearchList.Clear();
		this.m_ActivityList.Clear();
		this.m_MatchList.Clear();
		this._pageView.Clear();
		this.tg_list.Clear();
		this.currentList = null;
		this.currentPage = null;
	}

	/// <summary>
	/// If the current tag is the battle-team tag, sends the exit message. It then removes the
	/// overlay timer and unsubscribes the two handlers that OnShow added.
	/// </summary>
	public override void OnHide(int Code)
	{
		base.OnHide(Code);
		if (this._detailData != null && this._currentToggleIndex > 0)
		{
			int num = Convert.ToInt32(this._detailData.tag[this._currentToggleIndex].id);
			int extendOpenBattleTeamH5Id = AppConst.IS_DEV ? 912 : 2699;
			if (num == extendOpenBattleTeamH5Id)
			{
				this.OnExitBattlePage();
			}
		}
		TimerManager.Instance.RemoveTimer(this.m_ApplayTimer);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("MidPageShowLoading", new EventFunction(this.Showloading));
		LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshBattleTeamH5", new EventFunction(this.ReceiveH5_53));
	}

	/// <summary>
	/// Resets the title, the overlay, the page and toggle lists, and the tab container's children
	/// before requesting the detail.
	/// </summary>
	private void initUiInfo()
	{
		Tp<UIText>.Get(this.m_Cmp["Title"]).text = "";
		(this.m_Cmp["Loading"] as GameObject).SetActive(false);
		this.m_PageList.Clear();
		this._pageView.pageLst.Clear();
		this.tg_list.Clear();
		Utils.ClearChild(this._midTypeContent.transform);
		this.GetMidPageDetail();
	}

	/// <summary>
	/// Resends the enter message when the battle-team tab is current, and subscribes the loading
	/// and H5 refresh handlers that OnHide removes.
	/// </summary>
	public override void OnShow()
	{
		StatusBarController.Inst.Show();
		base.OnShow();
		if (this._detailData != null && this._currentToggleIndex > 0)
		{
			int num = Convert.ToInt32(this._detailData.tag[this._currentToggleIndex].id);
			int extendOpenBattleTeamH5Id = AppConst.IS_DEV ? 912 : 2699;
			if (num == extendOpenBattleTeamH5Id)
			{
				this.OnEnterBattlePage();
			}
		}
		TextureLoader.Inst.CleanLoadList();
		LE_Single<LE_Event_Mgr>.Get().AddEvent("MidPageShowLoading", new EventFunction(this.Showloading));
		LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshBattleTeamH5", new EventFunction(this.ReceiveH5_53));
	}

	/// <summary>
	/// Maps the nav id to the tracking source. Unlisted ids give null.
	/// </summary>
	private string GetDaDianName()
	{
		switch (this.m_NavId)
		{
		case 7:
			return "lol";
		case 9:
			return "wz";
		case 10:
			return "hpjy";
		case 15:
			return "jcc";
		case 17:
			return "lys";
		default:
			return null;
		}
	}

	/// <summary>
	/// Needs _detailData to be set. It fills the title from the detail name, then builds the tabs.
	/// </summary>
	private void InitUI()
	{
		Tp<UIText>.Get(this.m_Cmp["Title"]).SetText(this._detailData.name, new object[0]);
		this.InitTypeList();
	}

	/// <summary>
	/// Esc behaves exactly like the close button.
	/// </summary>
	protected override void OnEsc()
	{
		this.OnCloseButtonClick(0, null);
	}

	/// <summary>
	/// If this page's tracking point is already current, it logs the event. If "war_team" is
	/// current, it enters this page's point with the event data. Otherwise, with defaultBattleTeam
	/// set, it enters "war_team" with no data, and without it, it enters this page's point with an
	/// empty action.
	/// </summary>
	private void DaDian(string action, string title)
	{
		string text = "war_team";
		if (DaDianMap.currentName == this.daDianName)
		{
			DaDianMap.DaDian(new
			{
				action = action,
				title = title,
				source = this.GetDaDianName()
			}, "");
			return;
		}
		if (DaDianMap.currentName == text)
		{
			DaDianMap.EnterPoint(this.daDianName, new
			{
				action = action,
				title = title,
				source = this.GetDaDianName()
			});
			return;
		}
		if (this.defaultBattleTeam)
		{
			DaDianMap.EnterPoint(text, new
			{
			});
			return;
		}
		DaDianMap.EnterPoint(this.daDianName, new
		{
			action = "",
			title = title,
			source = this.GetDaDianName()
		});
	}

	/// <summary>
	/// Receives the nav id once at init and again on each reload.
	/// </summary>
	private MidPageController _midPageController;

	private DlgMidPage.H5Loading h5Loading;

	/// <summary>
	/// The FixedH5Window of the last tagType 8 page that had a url. The enter, exit and reload
	/// calls all go through it.
	/// </summary>
	private FixedH5Window battleH5Window;

	private bool defaultBattleTeam;

	/// <summary>
	/// Forwards the H5 window's loading open and close to the "MidPageShowLoading" event, so web
	/// loads share the page's overlay and its 3-second auto-hide.
	/// </summary>
	private class H5Loading : IH5Loading
	{
		public void Open()
		{
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
		}

		public void Close()
		{
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
		}
	}
}
