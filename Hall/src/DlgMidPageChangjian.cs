/*
 * Builds a mid-page screen for the nav id m_NavId. On show it fetches page details, creates one
 * toggle and one page per tag, loads banner items and loads a paged singer list. Tags of the Hall
 * or MyRoom type get a scrolling room list; other tags get an empty page. A page change selects
 * the matching toggle and fetches that tag's rooms. Each list's controlID (300 plus the tag type)
 * routes item updates back to OnHallItemUpdate. The loading indicator is driven by the
 * "MidPageShowLoading" event, which is subscribed in OnShow and removed in OnHide. Async callbacks
 * check m_OnOpen so that results arriving after hide are dropped.
 */
using Selrevio.Const; using System; using System.Collections; using System.Collections.Generic; using System.Linq; using UnityEngine; using UnityEngine.UI; using Selrevio; using Selrevio.Proto;  using DG.Tweening; using IxsaRa;    public class DlgMidPageChangjian : DlgBase {  public static DlgMidPageChangjian _ins = new DlgMidPageChangjian(); 
	#region GameObject
	GameObject _midTypeContent;
	GameObject _midPageContent;
	#endregion

	#region Gameobject
	/// <summary>
	/// Holds pages keyed by tag index, the same index used by the toggles in tg_list.
	/// </summary>
	PageMgr _pageView;



	#endregion
	#region logicData
	/// <summary>
	/// Index into _detailData.tag for the selected page. UpdateHallData reads it to choose the tag
	/// id.
	/// </summary>
	int _currentToggleIndex = 0;
	int curListPage = 0;
	/// <summary>
	/// The 1-based singer page that is requested. InitUI resets it to 1, and OnNextSingerPageClick
	/// wraps it after totalPage.
	/// </summary>
	int pageIndex = 0;
	/// <summary>
	/// Stays null until the first successful singer fetch. The failure effects and the paging logic
	/// check it.
	/// </summary>
	SingerListPageData _singerPageData = null;
	MidPageDetailData _detailData;
	/// <summary>
	/// Auto-hides the loading indicator 3 seconds after Showloading(1), even if the request has not
	/// finished.
	/// </summary>
	public GmTimer m_ApplayTimer;
	public GmTimer m_SingerTimer = null;
	/// <summary>
	/// The page that was last selected. OnSubPageReload refreshes it and does nothing while it is
	/// null.
	/// </summary>
	Transform currentPage = null;
	UIListViewPage currentList = null;
	MidPageController _midPageController;
	#endregion
	#region modle
	List<GameObject> m_PageList = new List<GameObject>();
	List<UIToggle> tg_list = new List<UIToggle>();
	List<RoomItemResponse> m_RoomList = new List<RoomItemResponse>();
	List<BannerResponse> m_ActivityList = new List<BannerResponse>();
	public int m_NavId = 9;
	#endregion

	List<RoomItemResponse> m_MyRoomList = new List<RoomItemResponse>();
	/// <summary>
	/// The tag id that m_RoomList was loaded for, so switching between Hall tags triggers a new
	/// fetch.
	/// </summary>
	string m_RoomListCid = null;

	protected override string daDianName { get { return "group_page"; } }
	public override void Open(Action closeF, Transform trs, object param)
	{
		// A non-null param becomes the nav id. With null, the value from the previous opening is
		// kept because this instance is reused.
		if (param != null)
		{
			int infoIndex = System.Convert.ToInt32(param);
			m_NavId = infoIndex;
		}
		DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.MidPageChangjian;
		DlgBottom._ins.Close();
		LoadPrefab("DlgMidPageChangjian", closeF, trs);
		DlgBase.UINameStack.Push(mz_Name);
		DlgBase.TopUIName = DlgBase.UINameStack.Peek();
	}


	UIScrollView activityScrollView;
	RectTransform activityContainer;
	GameObject activityItem;
	private List<UIButton> activityBtnList;
	RectTransform scrollAlignContainer;

	GameObject singerContainer;
	List<UIItem> singerItems;

	GameObject singerReloadBtn;

	GameObject wholePageLoadFailedEffect;
	GameObject singerLoadFailedEffect;
	GameObject singerLoadingEffect;

	/// <summary>
	/// Destroys the banner clones and moves the scroll alignment container back to the origin.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		ClearActivityItems();

		scrollAlignContainer.anchoredPosition = Vector2.zero;
	}

	void ClearActivityItems()
	{
		if (activityBtnList != null && activityBtnList.Count > 0)
		{
			for (int i = 0; i < activityBtnList.Count; i++)
			{
				UnityEngine.Object.Destroy(activityBtnList[i].gameObject);
			}
			activityBtnList.Clear();
		}
	}

	public override void OnInit(GameObject Go)
	{
		// relatedGameObject indexes are fixed by the prefab: 0 controller, 1 title, 3 to 7
		// templates, 8 to 10 tag row, pager and page container, 11 and 12 empty page and loading,
		// 13 to 16 banners, 17 singers, 18 to 20 failure effects and reload button.
		GameObject[] objs = m_Dlg.relatedGameObject;

		_midPageController = objs[0].GetComponent<MidPageController>();
		_midPageController.SetNavId(m_NavId);

		m_Cmp["Title"] = objs[1].GetComponent<UIText>();
		m_Cmp["MidPageTypeItem"] = objs[3];
		m_Cmp["Page_HallList0"] = objs[4];
		m_Cmp["Page_HallList1"] = objs[5];
		m_Cmp["Page_HallList2"] = objs[6];
		m_Cmp["Page_HallList3"] = objs[7];

		_midTypeContent = objs[8];
		_pageView = objs[9].GetComponent<PageMgr>();
		_midPageContent = objs[10];

		m_Cmp["Page_HallEmpty"] = objs[11];
		m_Cmp["Loading"] = objs[12];

		activityScrollView = objs[13].GetComponent<UIScrollView>();
		activityContainer = objs[14].GetComponent<RectTransform>();
		activityItem = objs[15];
		// The template stays hidden. Clones made in DoRefreshActivityList are switched on one by
		// one.
		activityItem.SetActive(false);
		// Scrolling stays off until DoRefreshActivityList measures the banner row.
		activityScrollView.horizontal = false;
		activityScrollView.vertical = false;
		ClearActivityItems();
		activityBtnList = new List<UIButton>();

		scrollAlignContainer = objs[16].GetComponent<RectTransform>();

		singerContainer = objs[17];
		singerItems = new List<UIItem>();
		// The singer slots are the container's existing children, so one page shows at most that
		// many singers.
		for (int i = 0; i < singerContainer.transform.childCount; i++) {
			singerItems.Add(singerContainer.transform.GetChild(i).GetComponent<UIItem>()); }

		wholePageLoadFailedEffect = objs[18];
		wholePageLoadFailedEffect.SetActive(false);

		singerLoadFailedEffect = objs[19];
		// The singer spinner is the same object as the page loading indicator, so both flows
		// toggle it.
		singerLoadingEffect = (GameObject)m_Cmp["Loading"];
		singerLoadFailedEffect.SetActive(false);

		singerReloadBtn = objs[20];
		singerReloadBtn.SetActive(false);

		SetEvent(15, 1000, OnOpenActivityButtonClick);
		SetEvent(10, -1, OnCloseButtonClick);
		SetEvent(10, -100, OnAllPageReloadClick);
		SetEvent(160, 101, OnPageChange);
		SetEvent(10, 157, OnSearchClick);
		SetEvent((int)Enum_UI.Button, 200, OnNextSingerPageClick);
		SetEvent((int)Enum_UI.Button, 201, OnSingerReloadClick);
		
		// Lists built in InitTypeList get controlID 300 plus their tag type, so 301 and 310 are
		// the ids those lists send.
		SetEvent(180, 301, OnHallItemUpdate);
		SetEvent(180, 310, OnHallItemUpdate);

		SetEvent(22, 4000, OnToggleTypeClick);
		SetEvent(10, 8000, OnSubPageReload);

		((Text)Tp<UIText>.Get(m_Cmp["Title"])).text = "";
		(m_Cmp["Loading"] as GameObject).SetActive(false);
	}

	void OnSingerReloadClick(int arg1, object arg2)
	{
		GetSingerListForChangjian();
	}

	void OnAllPageReloadClick(int arg1, object arg2)
	{
		ReloadAllPage();
	}

	private void OnSubPageReload(int arg1, object arg2)
	{
		if (currentPage == null)
		{
			return;
		}
		// Payload 0 refreshes the hall list and payload 10 refreshes the user's room list. Any
		// other value is ignored.
		int arg0 = Convert.ToInt32(arg2);
		switch (arg0)
		{
			case 0:
				UpdateHallData(currentPage);
				break;
			case 10:
				UpdateMyRoomList(currentPage);
				break;
			default:
				break;
		}
	}

	void Showloading(object b = null)
	{
		// Payload 1 shows the indicator and any other value hides it. Any pending auto-hide timer
		// is cancelled first, and a new 3-second one is started only when showing.
		int i = System.Convert.ToInt32(b);
		(m_Cmp["Loading"] as GameObject).SetActive(i == 1);
		TimerManager.Instance.RemoveTimer(m_ApplayTimer);
		m_ApplayTimer = null;
		if (i == 1)
		{
			m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.TypeGeneral, false, 3f, () =>
			{
				(m_Cmp["Loading"] as GameObject).SetActive(false);
				m_ApplayTimer = null;
			});
		}
	}

	void OnSearchClick(int a, object b) {
		DlgSearch._ins.Open(null, null, 3);
	}

	/// <summary>
	/// 列表项更新回调
	/// </summary>
	public void OnHallItemUpdate(int a, object b) {
		// Recovers the tag type from the list's controlID; for example, 310 becomes 10. An
		// unmatched type leaves room null and returns.
		a -= 300;
		object[] arr = b as object[];
		int index = (int)arr[0];
		Transform item = (Transform)arr[1];

		RoomItemResponse room = null;

		switch (a) {
		case (int)HallPageType.Hall:
			room = m_RoomList[index];
			break;
		case (int)HallPageType.MyRoom:
			room = m_MyRoomList[index];
			break;
		}

		if (room == null) {
			return;
		}

		var homePageHallRoomItem = HomePageHallRoomItem.Make(item);
		HomePageHallRoomItem.SetItem(homePageHallRoomItem, room, index, false, EnterRoomType.Home_Child_Hall);
	}


	private void OnPageChange(int a, object b)
	{
		object[] arr = b as object[];
		int index = (int)arr[0];
		Transform page = arr[1] as Transform;
		// Only indexes that have a toggle are handled. Turning the toggle on keeps the tab row in
		// step with a swipe.
		if (tg_list.Count > index)
		{
			tg_list[index].isOn = true;
			PageToByData(index, page);
		}
	}

	void PageToByData(int index, Transform page)
	{
		_currentToggleIndex = index;
		int tagType = Convert.ToInt32(_detailData.tag[_currentToggleIndex].tagType);
		currentPage = page;
		switch (tagType)
		{
			case (int)HallPageType.Hall:
				UpdateHallData(page);
				break;
			case (int)HallPageType.MyRoom:
				UpdateMyRoomList(page);
				break;
			default:
				break;
		}
	}

	void UpdateHallData(Transform page)
	{
		// Fetched while empty or when it was loaded for another tag id. OnHide clears it, so each
		// showing loads once; an empty result is fetched again on every visit.
		string cid = _detailData.tag[_currentToggleIndex].id.ToString();
		if (m_RoomList.Count == 0 || cid != m_RoomListCid)
		{
			// Both callbacks below hide the indicator again. On failure, the list is reset with
			// the old count.
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
			TW_MidPageMod.Inst.GetMidPageHallList(m_NavId, cid, list =>
			{
				if (m_OnOpen == false)
				{
					return;
				}
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
				m_RoomList = list;
				m_RoomListCid = cid;
				// Passing true on success and false on failure lets the list show its loaded or
				// failed state.
				page.GetComponent<UIUpdateableScrollingList>().ResetContentInViewList(true, m_RoomList.Count);
			}, () => {
				if (m_OnOpen == false)
				{
					return;
				}
				page.GetComponent<UIUpdateableScrollingList>().ResetContentInViewList(false, m_RoomList.Count);
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
			});
		}
	}

	void UpdateMyRoomList(Transform page)
	{
		// This list has no tag id check, so every MyRoom tab shares one fetched list until OnHide
		// clears it.
		if (m_MyRoomList.Count == 0)
		{
			UIUpdateableScrollingList scrollingList = page.GetComponent<UIUpdateableScrollingList>();
			TW_MidPageMod.Inst.GetMidPageChangjianMyList(list =>
			{
				if (m_OnOpen == false)
				{
					return;
				}
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
				m_MyRoomList = list;
				scrollingList.ResetContentInViewList(true, m_MyRoomList.Count);
			}, () => {
				scrollingList.ResetContentInViewList(false, m_MyRoomList.Count);
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
			});
		}
	}

	void OnOpenActivityButtonClick(int a ,object b)
	{
		// The click payload is passed as the URL to open.
		RALBETOR.OpenWebView(b.ToString(), "", 0);
	}

	void OnCloseButtonClick(int a,object b)
	{
		Close();
	}

	void InitTypeList()
	{
		ToggleGroup toggleGroup = _midTypeContent.GetComponent<ToggleGroup>();
		// The toggle value, the PageMgr key and the m_PageList position all use the tag index i,
		// which keeps them aligned.
		for (int i = 0; i < _detailData.tag.Count; i++)
		{
			MidPageTagResponse _tagData = _detailData.tag[i];
			GameObject itemObj = GameObject.Instantiate(m_Cmp["MidPageTypeItem"] as GameObject);

			GameObject[] objs = itemObj.GetComponent<UIItem>().relatedGameObject;

			UIToggle uiToggle = objs[0].GetComponent<UIToggle>();
			// Control id 4000 routes clicks to OnToggleTypeClick with the tag index as the value.
			uiToggle.controlID = 4000;
			uiToggle.value = i;
			((Text)objs[1].GetComponent<UIText>()).text = _tagData.name;
			((Text)objs[2].GetComponent<UIText>()).text = _tagData.name;
			uiToggle.group = toggleGroup;
			
			itemObj.transform.SetParent(_midTypeContent.transform);
			itemObj.transform.localScale = Vector3.one;
			uiToggle.SetMode();
			uiToggle.isOn = i == 0;
			tg_list.Add(uiToggle);

			int tagType = Convert.ToInt32(_tagData.tagType);
			if (tagType == (int)HallPageType.Hall || tagType == (int)HallPageType.MyRoom)
			{
				GameObject pageFab = GameObject.Instantiate(m_Cmp["Page_HallList0"] as GameObject);
				pageFab.transform.SetParent(_midPageContent.transform);
				pageFab.transform.localScale = Vector3.one;
				m_PageList.Add(pageFab);
				_pageView.AddChild(i, pageFab.transform);

				// OnHallItemUpdate subtracts 300 from this id to find which list to read.
				pageFab.GetComponent<UIUpdateableScrollingList>().controlID = 300 + tagType;

				//当滚动列表尺寸改变时，通知SVRect进行更新
				UpdateableScrollViewAlignController asv = pageFab.AddComponent<UpdateableScrollViewAlignController>();
				asv.alignRecttran = scrollAlignContainer;
				// The alignment bounds run from the container's current position to 656 units
				// above it.
				asv.alignTopLeftPos = scrollAlignContainer.anchoredPosition + new Vector2(0f, 656f);
				asv.alignBottomRightPos = scrollAlignContainer.anchoredPosition;
			}
			else
			{
				GameObject pageFab = GameObject.Instantiate(m_Cmp["Page_HallEmpty"] as GameObject);
				pageFab.transform.parent = _midPageContent.transform;
				pageFab.transform.localScale = Vector3.one;
				m_PageList.Add(pageFab);
				_pageView.AddChild(i, pageFab.transform);
			}
		}

		// The tab row scrolls only when it is wider than its parent.
		if (_midTypeContent.GetComponent<RectTransform>().rect.width > _midTypeContent.transform.parent.rectTransform().rect.width)
		{
			_midTypeContent.transform.parent.parent.GetComponent<UIScrollView>().horizontal = true;
		}
		else
		{
			_midTypeContent.transform.parent.parent.GetComponent<UIScrollView>().horizontal = false;
		}
		// Opens the first tag's page, matching the toggle that was turned on above.
		OnToggleTypeClick(4000, 0);
	}

	void OnToggleTypeClick(int a, object b)
	{
		int i = Convert.ToInt32(b);
		_pageView.Page2Index(i, true);
	}

	public override void OnHide(int Code)
	{
		// Resets state so the next OnShow rebuilds tabs and refetches every list.
		_currentToggleIndex = 0;
		curListPage = 0;
		m_RoomList.Clear();
		m_MyRoomList.Clear();
		m_ActivityList.Clear();
		_pageView.Clear();
		tg_list.Clear();

		currentList = null;
		currentPage = null;

		base.OnHide(Code);

		TimerManager.Instance.RemoveTimer(m_ApplayTimer);
		TimerManager.Instance.RemoveTimer(m_SingerTimer);

		// Removes the listener that OnShow added, so repeated openings do not stack handlers.
		LE_Single<LE_Event_Mgr>.Get().DelEvent("MidPageShowLoading", Showloading);
		ClearActivityItems();
		scrollAlignContainer.anchoredPosition = Vector2.zero;
	}

	public override void OnShow() {
		StatusBarController.Inst.Show();
		base.OnShow();
		DaDianMap.DaDian(new { id = "cj" });
		TextureLoader.Inst.CleanLoadList();
		LE_Single<LE_Event_Mgr>.Get().AddEvent("MidPageShowLoading", Showloading);
		// Clears earlier pages and tabs before ReloadAllPage builds them again from fresh data.
		m_PageList.Clear();
		_pageView.pageLst.Clear();
		tg_list.Clear();
		Utils.ClearChild(_midTypeContent.transform);
		ReloadAllPage();
	}

	void ReloadAllPage()
	{
		// On failure, the whole-page failure effect is shown, and control -100 calls this method
		// again.
		TW_MidPageMod.Inst.GetMidPageDetail(m_NavId, data =>
		{
			if (m_OnOpen == false)
			{
				return;
			}
			wholePageLoadFailedEffect.SetActive(false);
			_detailData = data;
			InitUI();
		}
		, () => {
			(m_Cmp["Loading"] as GameObject).SetActive(false);
			wholePageLoadFailedEffect.SetActive(true);
		});
	}

	void InitUI()
	{
		Tp<UIText>.Get(m_Cmp["Title"]).SetText(_detailData.name);
		InitTypeList();
		(m_Cmp["Loading"] as GameObject).SetActive(false);

		// The failure callback is null, so if this fetch fails the banners stay as they were.
		TW_MidPageMod.Inst.GetMidPageActivityList(m_NavId, "0", list =>
		{
			m_ActivityList = list;
			DoRefreshActivityList();
		}, null);

		pageIndex = 1;
		GetSingerListForChangjian();
	}

	void DoRefreshActivityList()
	{
		// Existing buttons are reused, missing ones are created and extra ones are destroyed. Each
		// click rechecks its index against the current list.
		for (int i = 0; i < m_ActivityList.Count; i++)
		{
			UIButton item = null;
			if (activityBtnList.Count <= i)
			{
				item = UnityEngine.Object.Instantiate(activityItem, activityContainer).GetComponent<UIButton>();
				activityBtnList.Add(item);
			}
			item = activityBtnList[i];
			item.gameObject.SetActive(true);
			item.onClick.RemoveAllListeners();

			// Copied so that each closure keeps its own index instead of the shared loop variable.
			int index = i;
			item.AddListener(@params =>
			{
				if (index < m_ActivityList.Count)
				{
					RALBETOR.OpenWebView(m_ActivityList[index].value, "", 0);
				}
			});
			GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(m_ActivityList[i].pic, item.GetComponent<UIImage>());
		}

		if (activityBtnList.Count > m_ActivityList.Count)
		{
			for (int i = activityBtnList.Count - 1; i >= m_ActivityList.Count; i--)
			{
				UnityEngine.Object.Destroy(activityBtnList[i].gameObject);
				activityBtnList.RemoveAt(i);
			}
		}

		// Rebuilds the layout so the measured width reflects the banners just added or removed.
		LayoutRebuilder.ForceRebuildLayoutImmediate(activityContainer);
		if (activityContainer.rect.width > activityContainer.parent.rectTransform().rect.width)
		{
			activityScrollView.horizontal = true;
		}
		else
		{
			activityScrollView.horizontal = false;
		}
	}

	void OnNextSingerPageClick(int arg1, object arg2)
	{
		// With no data yet, the same page is requested again rather than advancing.
		if (_singerPageData == null)
		{
			GetSingerListForChangjian();
			return;
		}

		pageIndex += 1;
		// For example, with totalPage 3 the page index goes from 3 to 4 and wraps to 1.
		if (pageIndex > _singerPageData.totalPage)
		{
			pageIndex = 1;
		}
		GetSingerListForChangjian();
	}

	void GetSingerListForChangjian()
	{
		singerLoadingEffect.SetActive(true);
		singerLoadFailedEffect.SetActive(false);
		// A 3-second timer runs alongside the request. If it fires first, the spinner is hidden
		// and the failure effect is shown only when no list was ever loaded. A successful reply
		// cancels the timer.
		TimerManager.Instance.RemoveTimer(m_SingerTimer);
		m_SingerTimer = null;
		m_SingerTimer = TimerManager.Instance.CreateTimer(TimerType.TypeGeneral, false, 3f, () =>
		{
			singerLoadingEffect.SetActive(false);
			m_SingerTimer = null;
			if (_singerPageData == null || _singerPageData.list == null)
			{
				singerLoadFailedEffect.SetActive(true);
			}
		});
		TW_MidPageMod.Inst.GetSingerListForChangjian(pageIndex, data =>
		{
			TimerManager.Instance.RemoveTimer(m_SingerTimer);
			m_SingerTimer = null;
			singerLoadFailedEffect.SetActive(false);
			singerLoadingEffect.SetActive(false);
			_singerPageData = data;
			// The reload button appears only after a successful fetch.
			singerReloadBtn.SetActive(true);
			RefreshSingerList();
		}, () => {
			TimerManager.Instance.RemoveTimer(m_SingerTimer);
			m_SingerTimer = null;
			// With no earlier data the failure effect is shown. Otherwise the old list stays
			// visible and a toast is shown.
			if (_singerPageData == null || _singerPageData.list == null)
			{
				singerLoadFailedEffect.SetActive(true);
				return;
			}

			UIHallUtils.ShowToast("网络请求失败");
		});
	}

	void RefreshSingerList()
	{
		for (int i = 0; i < singerItems.Count; i++)
		{
			// Slots beyond the list count are hidden, and entries beyond the number of slots are
			// not shown.
			singerItems[i].gameObject.SetActive(i < _singerPageData.list.Count);
			if (i < _singerPageData.list.Count)
			{
				UIButton uiBtn = singerItems[i].relatedGameObject[0].GetComponent<UIButton>();
				uiBtn.onClick.RemoveAllListeners();
				int tcid = _singerPageData.list[i].cid;
				uiBtn.onClick.AddListener(() =>
				{
					// If the target room differs from the current one, the chat room is closed
					// before the new room is entered.
					if(tcid != TW_RoomMod.Inst.Cid)
					{
						DlgChatRoom._ins.Close();
					}
					TW_RoomMod.Inst.GetRoomInfo(tcid, true, null, false, 0, EnterRoomType.Home_ChangJian_Singer);
				});

				GameObject uLoading = singerItems[i].relatedGameObject[3];
				uLoading.SetActive(true);
				UIImage uiImg = singerItems[i].relatedGameObject[2].GetComponent<UIImage>();
				//加载个人头像
				GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(_singerPageData.list[i].avatar, uiImg, () => 
				{

					// Hides that slot's spinner once its avatar has loaded.
					if (uLoading != null)
					{
						uLoading.SetActive(false);
					}

				});

				singerItems[i].relatedGameObject[4].GetComponent<UIText>().SetText(FormateConstNameLength(_singerPageData.list[i].name));
			}
		}
	}

	protected override void OnEsc()
	{
		OnCloseButtonClick(0, null);
	}

	/// <summary>
	/// Names of six characters or fewer are returned unchanged. Otherwise CJK characters in 0x4E00
	/// to 0x9FA5 count as width 2 and all others as 1, and characters are kept while the total
	/// width stays at or below 12. If the full width exceeds 12, the last kept character is
	/// replaced by "...". For example, 8 CJK characters keep 6, then drop one, giving 5 plus "...".
	/// "abcdefgh" has width 8 and is kept whole.
	/// </summary>
	private string FormateConstNameLength(string name)
	{
		if (name.Length <= 6)
		{
			return name;
		}
		int currentLength = 0;
		string newName = "";
		for (int i = 0; i < name.Length; i++)
		{
			char s = name[i];
			if ((int)s >= 0x4e00 && (int)s <= 0x9fa5)
			{
				currentLength += 2;
			}
			else
			{
				currentLength++;
			}
			if (currentLength <= 12)
			{
				newName += name[i];
			}
		}
		if (currentLength > 12)
		{
			newName = newName.Substring(0, newName.Length - 1) + "...";
		}
		return newName;
	}
}
