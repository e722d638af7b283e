/*
 * Runs the home page dialog, which shows the user header, a game navigation strip, an activity
 * bar, a people-search list, and one paged room list per kai-hei nav entry. Open loads the prefab
 * and makes this page the root of the UI name stack. OnInit binds prefab handles and event codes.
 * OnShow subscribes to module events and calls ReloadPage. ReloadPage shows a full-screen overlay
 * with a 5-second timeout and, once TW_HallMod.PrepareHomepageData succeeds, fills every section.
 * Kai-hei pages are built once by GetAppNavV4 and selected through OnPageChanged and
 * OnKaiHeiPageChanged. Their room lists are cached in TW_HallMod.RoomItemResponseDic, and all
 * pages draw from the shared m_RoomList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using IxsaRa;
using Selrevio;

[UISystemFlag(uiType = UIType.NormalUI)]
public class DlgHomePage : DlgBase
{
    /// <summary>
    /// Created once, eagerly; other dialogs in this file are reached the same way through their own
    /// static _ins.
    /// </summary>
    public static DlgHomePage _ins = new DlgHomePage();
    private GameObject u_RoomContent;
    private UIUpdateableListView u_ListView;
    //快捷栏
    private GameObject _activityContent;
    private GameObject _activityItemPrefab;

    private GameObject _roomTypeItem;
    private GameObject _navContent;
    private PageMgr _pageView;
    private KaiHeiPageView _kaiHeiPageView;
    private GameObject _kaiHeiPageContent;
    private RectTransform _kaiHeiPageContentRectTransform;
    private RectTransform _kaiHeiPageContentParentRectTransform;
    private GameObject _kaiHeiPageItemPrefab;
    /// <summary>
    /// The list OnItemUpdate reads for every kai-hei page. ShowKaiHeiPage and GetAppNavRoomList
    /// replace it, so pages render from whichever list was assigned last.
    /// </summary>
    private List<Selrevio.Proto.RoomItemResponse> m_RoomList = new List<Selrevio.Proto.RoomItemResponse>();

    private GameObject _appNav;
    private GameObject _appNavFirst;
    private DG.Tweening.Tweener _appNavLoadingTweener = null;
    private GameObject fullLoading;
    private GameObject fullLoadError;

    private GameObject avatarRedPoint;
    /// <summary>
    /// Maps a kai-hei nav id to its page instance. GetAppNavV4 fills it, and the loading and
    /// room-list methods use it to find the page for an id.
    /// </summary>
    private Dictionary<int, GameObject> _kaiHeiPageDic = new Dictionary<int, GameObject>();
    private UIScrollView _kaiHeiPageTab;
    private RectTransform _kaiHeiPageTabRectTransform;
    /// <summary>
    /// Selected kai-hei tab index. -1 means no tab is selected, which is set by Clear and whenever
    /// page 0 is shown.
    /// </summary>
    private int _currentKaiHeiToggleIndex = -1;
    /// <summary>
    /// Becomes true only at the end of a successful GetAppNav and false in OnHide. The nav click
    /// handlers show a toast instead of acting while it is false.
    /// </summary>
    private bool _appNavInit;
    /// <summary>
    /// Loading-timeout timers keyed by nav id, created in ShowKaiHeiPageLoading.
    /// OnKaiHeiPageChanged removes the entry when that tab is selected again.
    /// </summary>
    private Dictionary<int, GmTimer> _kaiHeiIdToPageLoadingTimer = new Dictionary<int, GmTimer>();
    /// <summary>
    /// One-shot 1-second realtime timer created in OnInit. When it fires, it sets
    /// CanClickNavigation.
    /// </summary>
    private GmTimer _homePageInitTimer;
    public bool CanClickNavigation;
    private GmTimer _kaiHeiPageLoadingTimer;

    /// <summary>
    /// Timeout for the full-screen loading overlay. ReloadPage removes any earlier one before
    /// creating a new timer, so at most one is pending.
    /// </summary>
    private GmTimer _fullLoadingTimer;
    /// <summary>
    /// Only removed here, in OnHide, when set.
    /// </summary>
    private GmTimer _currencyShowTimer;
    /// <summary>
    /// Tag passed to DaDianMap.EnterPoint. Because autoEnterDaDianPos is false, the entry point is
    /// entered explicitly in Open and InitUserInfo.
    /// </summary>
    protected override string daDianName { get { return "room_home"; } }
    protected override bool autoEnterDaDianPos { get { return false; } }

    /// <summary>
    /// Last value received by GameTogetherToggleClick.
    /// </summary>
    private int type_title;

    /// <summary>
    /// Marks the home page as the chat room's hidden page and loads the prefab. It then clears the
    /// UI name stack and pushes this dialog, so the home page becomes the only entry and the top
    /// name.
    /// </summary>
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        Debugger.Log("Open Home");
        StatusBarController.Inst.Show();
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.Homepage;
        LoadPrefab("DlgHomePage", closeF, trs);

        UINameStack.Clear();
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
        // Entering the tracking point here depends on user info being loaded. Otherwise
        // InitUserInfo enters it after PrepareHomepageData succeeds.
        if (Singleton<TW_HallMod>.Inst.UserInfoLoaded)
        {
            DaDianMap.EnterPoint(DaDianName);
        }
    }
    /// <summary>
    /// Handle indices follow the prefab's relatedGameObject order, so reordering the prefab breaks
    /// these bindings. Each SetEvent pairs two numeric codes with a handler, and one handler can
    /// serve several codes: 309 and 157 both open search, and 307 and 600 both open activities.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        var handles = m_Dlg.relatedGameObject;
        m_Cmp["UserHead"] = handles[0].GetComponent<UIImage>();
        m_Cmp["UserName"] = handles[2].GetComponent<UIText>();
        m_Cmp["UserRankTitle"] = handles[3].GetComponent<UIImage>();
        m_Cmp["UserDiamond"] = handles[4].GetComponent<UIText>();
        m_Cmp["UserMoney"] = handles[5].GetComponent<UIText>();
        u_RoomContent = handles[1];
        u_ListView = u_RoomContent.GetComponent<UIUpdateableListView>();
        _activityContent = handles[7];
        _activityItemPrefab = handles[8];
        m_Cmp["LanRenShaGamePeopleNum"] = handles[9].GetComponent<UIText>();
        m_Cmp["LeYuanShaPeopleNum"] = handles[10].GetComponent<UIText>();
        _appNavFirst = handles[11];
        m_Cmp["LanRenShaImage"] = handles[12].GetComponent<UIImage>();
        m_Cmp["LeYuanShaImage"] = handles[13].GetComponent<UIImage>();
        _navContent = handles[15];
        _roomTypeItem = handles[14];
        _pageView = handles[19].GetComponent<PageMgr>();
        m_Cmp["GameTogetherToggleGroup"] = handles[20].GetComponent<UIItem>();
        _kaiHeiPageContent = handles[23];
        _kaiHeiPageContentRectTransform = _kaiHeiPageContent.GetComponent<RectTransform>();
        // The parent rect of the kai-hei page content. OnPageScroll reads its width.
        _kaiHeiPageContentParentRectTransform = _kaiHeiPageContentRectTransform.parent.rectTransform();
        _kaiHeiPageItemPrefab = handles[24];
        _kaiHeiPageTab = handles[25].GetComponent<UIScrollView>();
        _kaiHeiPageTabRectTransform = _kaiHeiPageTab.GetComponent<RectTransform>();
        // This button is wired directly through onClick below instead of through SetEvent.
        var toggle = handles[26].GetComponent<UnityEngine.UI.Button>();
        //AppNav
        _appNav = handles[29];
        //游戏Loading
        fullLoading = handles[31];
        fullLoadError = handles[32];
        //头像红点
        avatarRedPoint = handles[33];

        toggle.onClick.AddListener(OnDiamondAssetClick);

        // Handler that reloads the page with the overlay shown again.
        SetEvent(10, 99, OnFullLoadingOperation);

        SetEvent(22, 100, OnRoomTypeClick);
        SetEvent(22, 60, GameTogetherToggleClick);
        SetEvent(53, 200, OnItemUpdate);

        SetEvent(10, 300, OnRoomItemClick);
        SetEvent(10, 302, OnPlayerHeadClick);
        SetEvent(10, 305, OnAvatarClick);
        SetEvent(10, 306, OnRankClick);
        SetEvent(10, 307, OnActivityClick);
        SetEvent(10, 308, OnGoldAssetClick);
        SetEvent(10, 309, OnSearchClick);
        SetEvent(10, 311, OnLeYuanSha);
        SetEvent(10, 312, OnAppNavItemClick);
        SetEvent(15, 313, OnActivityItemClick);
        SetEvent(10, 157, OnSearchClick);
        SetEvent(10, 600, OnActivityClick);

        SetEvent(160, 700, OnPageChanged);

        SetEvent(10, 900, OnKaiHeiLoadingFailClick);

        SetEvent(170, 1000, OnListItemUpdate);
        SetEvent(171, 1000, OnPageUpdate);

        // Realtime, non-repeating, 1 second.
        _homePageInitTimer = TimerManager.Instance.CreateTimer(TimerType.realtime, false, 1f, HomePageInitTimeFinish);

        // Enables drag events on the scroll view holding the kai-hei pages. OnPageScroll,
        // registered next, reads that content's anchored position.
        _kaiHeiPageContent.GetComponentInParent<UIScrollView>().dragEventOn = true;
        SetEvent(52, 700, OnPageScroll);
    }
    /// <summary>
    /// Retry path for the full load, so the overlay is shown again.
    /// </summary>
    private void OnFullLoadingOperation(int a, object b)
    {
        ReloadPage(true);
    }
    private void HomePageInitTimeFinish()
    {
        CanClickNavigation = true;
    }
    /// <summary>
    /// Resetting to -1 makes the next OnKaiHeiPageChanged treat every tab, including the last one
    /// shown, as newly selected.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        _currentKaiHeiToggleIndex = -1;
    }
    /// <summary>
    /// b is an object array with the page index at slot 0. Page 0 is the hall page and pages 1 and
    /// up are kai-hei pages, so page 3 maps to kai-hei index 2 and to KaiHeiPageIndexToId[2]. The
    /// scan tracking event is sent only for pages 0 and 1.
    /// </summary>
    void OnPageChanged(int a, object b)
    {
        int index = (int)(b as object[])[0];
        if (index == 0 || index == 1)
        {
            DaDianMap.DaDian((new TitledActionEvent<string, string, string>("scan", "", GetTypeTitle())));
        }
        Debugger.Log("onPageChanged:" + index.ToString());

        if (index == 0)
        {
            // Keeps the top toggle group in step with the page. Toggle 0 is turned on for the hall
            // page and toggle 1 for any kai-hei page.
            Tp<UIItem>.Get(m_Cmp["GameTogetherToggleGroup"]).relatedGameObject[0].GetComponent<UIToggle>().isOn = true;
            // Animates the previously selected kai-hei tab back to its inactive look before the
            // index is cleared.
            ResetKaiHeiPageTab();
            _currentKaiHeiToggleIndex = -1;
        }
        else
        {
            Tp<UIItem>.Get(m_Cmp["GameTogetherToggleGroup"]).relatedGameObject[1].GetComponent<UIToggle>().isOn = true;
            _kaiHeiPageTab.gameObject.SetActive(true);
            OnKaiHeiPageChanged(index - 1);
        }
    }

    /// <summary>
    /// Nav children are created one per kai-hei index by GetAppNavV4, so the child at
    /// _currentKaiHeiToggleIndex is the selected tab. Nothing happens while no tab is selected.
    /// </summary>
    private void ResetKaiHeiPageTab()
    {
        if (_currentKaiHeiToggleIndex != -1)
        {
            SetPageToggleActive(_navContent.transform.GetChild(_currentKaiHeiToggleIndex).GetComponent<UIItem>(), false, 0.5f);
        }
    }

    /// <summary>
    /// Item slots: 0 is the inner background, 2 is shown only while active, 3 is the toggle, 4 is
    /// the shadow, and 5 is the outer background. The toggle is written only when its state
    /// differs. All tweens run together for animTime seconds.
    /// </summary>
    private void SetPageToggleActive(UIItem item, bool active, float animTime = 0.5f)
    {
        var toggle = item.relatedGameObject[3].GetComponent<UIToggle>();
        if (toggle.isOn != active)
        {
            toggle.isOn = active;
        }
        var sequence = DG.Tweening.DOTween.Sequence();
        if (active)
        {
            var innerBack = item.relatedGameObject[0].GetComponent<UIImage>();
            var outerBack = item.relatedGameObject[5].GetComponent<UIImage>();
            var shadow = item.relatedGameObject[4].GetComponent<UIImage>();
            shadow.SafeActive(false);
            outerBack.SafeActive(true);
            item.relatedGameObject[2].SetActive(true);
            var outerBackRect = outerBack.rectTransform;
            // The outer background starts 15 units above its current y and fully transparent, then
            // slides to y 0 while fading in. After a deactivation has left it at y 15, it starts
            // from 30.
            outerBackRect.SetAnchoredPosY(outerBackRect.anchoredPosition.y + 15);
            outerBack.color = new Color(1, 1, 1, 0);
            // The inner background grows to 1.2 scale and the shadow fades out over the same
            // duration.
            sequence.Append(outerBackRect.DOAnchorPosY(0, animTime))
                .Join(innerBack.rectTransform.DOScale(1.2f, animTime))
                .Join(outerBackRect.GetComponent<UnityEngine.UI.Image>().DOFade(1, animTime))
                .Join(shadow.GetComponent<UnityEngine.UI.Image>().DOFade(0, animTime));
        }
        else
        {
            var innerBack = item.relatedGameObject[0].GetComponent<UIImage>();
            var shadow = item.relatedGameObject[4].GetComponent<UIImage>();
            var outerBack = item.relatedGameObject[5].GetComponent<UIImage>();
            item.relatedGameObject[2].SetActive(false);
            outerBack.color = new Color(1, 1, 1, 1);
            outerBack.SafeActive(true);
            shadow.SafeActive(true);
            // Reverse of the active branch: the outer background slides up to y 15 and fades out,
            // the inner background returns to scale 1, and the shadow fades back in.
            sequence.Append(outerBack.rectTransform.DOAnchorPosY(15, animTime))
                .Join(outerBack.GetComponent<UnityEngine.UI.Image>().DOFade(0, animTime))
                .Join(innerBack.rectTransform.DOScale(1.0f, animTime))
                .Join(shadow.GetComponent<UnityEngine.UI.Image>().DOFade(1, animTime));
        }
        DG.Tweening.TweenExtensions.Play(sequence);
    }
    /// <summary>
    /// Does nothing while the dialog is closed or when the index is already selected. Otherwise it
    /// swaps the tab visuals and cancels any pending timeout for the id. It then shows the cached
    /// room list or a loading state plus a request, preloads the next tab's list if that list is
    /// not cached, and scrolls the tab bar.
    /// </summary>
    private void OnKaiHeiPageChanged(int index)
    {
        if (!m_OnOpen)
            return;
        if (_currentKaiHeiToggleIndex != index)
        {
            SetPageToggleActive(_navContent.transform.GetChild(index).GetComponent<UIItem>(), true, 0.5f);

            if (_currentKaiHeiToggleIndex != -1)
            {
                SetPageToggleActive(_navContent.transform.GetChild(_currentKaiHeiToggleIndex).GetComponent<UIItem>(), false, 0.5f);
            }

            // Drops the id's old loading timer so its timeout cannot switch the page to the
            // failure view after the page is shown or reloaded below.
            if (_kaiHeiIdToPageLoadingTimer.ContainsKey(Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index]))
            {
                var timer = _kaiHeiIdToPageLoadingTimer[Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index]];
                TimerManager.Instance.RemoveTimer(timer);
                _kaiHeiIdToPageLoadingTimer.Remove(Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index]);
            }
            if (Singleton<TW_HallMod>.Inst.RoomItemResponseDic.ContainsKey(Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index]))
            {
                ShowKaiHeiPage(Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index]);
            }
            else
            {
                ShowKaiHeiPageLoading(Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index]);
                GetRoomListById(Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index]);
            }
            // Preloads only the next tab, and only when a next index exists and its list is not
            // yet cached.
            if (index + 1 < Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId.Count &&
                !Singleton<TW_HallMod>.Inst.RoomItemResponseDic.ContainsKey(Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index + 1]))
            {
                PreloadKaiHeiRoomList(Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[index + 1]);
            }
            // Example with 4 tabs, moving from index 0 to 2: the first argument is 2 × 1.3 / 4 =
            // 0.65 and the second is 12 × |0 − 2| = 24. This runs before the index is updated, so
            // the distance uses the old index. When coming from -1 to index 0, the distance is 12.
            _kaiHeiPageTab.GetComponent<KaiHeiTabScrollViewAnimation>().PlayScrollAnimation(index * 1.3f / Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId.Count, 12.0f * Mathf.Abs(_currentKaiHeiToggleIndex - index));
            _currentKaiHeiToggleIndex = index;
        }
    }

    /// <summary>
    /// 显示加载状态
    /// </summary>
    /// <param name="id"></param>
    private void ShowKaiHeiPageLoading(int id)
    {
        if (_kaiHeiPageDic.ContainsKey(id))
        {
            var loadingZone = _kaiHeiPageDic[id].GetComponent<UIItem>().relatedGameObject[1];
            loadingZone.SetActive(true);
            loadingZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(true);
            loadingZone.GetComponent<UIItem>().relatedGameObject[1].SetActive(false);
            _kaiHeiIdToPageLoadingTimer[id] = TimerManager.Instance.CreateTimer(TimerType.realtime, false, 5, () =>
             {
                 // The timeout does nothing if the dialog has closed in the meantime.
                 if (!m_OnOpen)
                     return;
                 loadingZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
                 loadingZone.GetComponent<UIItem>().relatedGameObject[1].SetActive(true);
                 loadingZone.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIButton>().value = id;
             });
        }
    }

    /// <summary>
    /// 显示开黑房间列表
    /// </summary>
    /// <param name="id"></param>
    private void ShowKaiHeiPage(int id)
    {
        if (_kaiHeiPageDic.ContainsKey(id))
        {
            m_RoomList = Singleton<TW_HallMod>.Inst.RoomItemResponseDic[id];
            _kaiHeiPageDic[id].GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIWrapContent>().SetDataNum(m_RoomList.Count, 0, true, true);
            _kaiHeiPageDic[id].GetComponent<UIItem>().relatedGameObject[1].SetActive(false);
        }
    }
    //跳往app游戏版本
    void OnAppNavItemClick(int a, object b)
    {
        if (_appNavInit)
        {
            var id = Convert.ToInt64(b);
            if (id == 3) //聊天室
            {
                DlgMidPageChangjian._ins.Open(null, null, id);
            }
            else if (id == 12)  //Wolf Kill
            {
                DlgSquarePageNew._ins.Close();
                OnWolfKillClick(a, b);
            }
            else
            {
                DlgMidPage._ins.Open(null, null, id);
            }
        }
        else
        {
            UIHallUtils.ShowToast("点太快了~~");
        }

    }


    /// <summary>
    /// Clearing the shared cache means every kai-hei tab will request its list again the next time
    /// it is selected.
    /// </summary>
    public void CloseHomePage()
    {
        m_RoomList.Clear();
        Singleton<TW_HallMod>.Inst.RoomItemResponseDic.Clear();
        DlgMessageUserList._ins.Close();
        Close();
    }

    /// <summary>
    /// The GET has no callback. The red point itself is only updated through GetAvatarRedPoint.
    /// </summary>
    void OnAvatarClick(int a, object b)
    {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("OnAvatarClick");
        DlgAvatar._ins.Open(null, null, ConstDefine.AvatarOpenFrom.Home);
        HttpRequestUtil.AsyncGet(LE_COMMON_API.clickAvatarRedPoint, string.Empty, null);
    }

    void OnRankClick(int a, object b)
    {
        DlgHomeRank_New._ins.Open(null, null, "敬请期待");
    }
    /// <summary>
    /// Retry for a timed-out kai-hei page. A null argument is ignored, and otherwise the loading
    /// state is shown again and the list re-requested.
    /// </summary>
    void OnKaiHeiLoadingFailClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }
        int id = Convert.ToInt32(b);
        ShowKaiHeiPageLoading(id);
        GetRoomListById(id);
    }
    void OnActivityClick(int a, object b)
    {
        DlgActivity._ins.Open(null, null, null);
    }

    /// <summary>
    /// Returns one of two labels depending on whether the first toggle of the top group is on. The
    /// tracking events in OnPageChanged and OnWolfKillClick use it.
    /// </summary>
    string GetTypeTitle()
    {
        return Tp<UIItem>.Get(m_Cmp["GameTogetherToggleGroup"]).relatedGameObject[0].GetComponent<UIToggle>().isOn ? "一起玩" : "大厅";
    }

    /// <summary>
    /// Sends the tracking event first. When umengcode is "2202" and the player card is unchecked,
    /// it opens the youth dialog and stops. If IsArraign is false, it closes DlgMy and the chat
    /// room and opens either DlgWolfLoad or DlgTmpLogin depending on isSelectWolfServer. If
    /// IsArraign is true, it takes the same nav-data path as OnLeYuanSha, using b as the nav id.
    /// </summary>
    void OnWolfKillClick(int a, object b)
    {
        DaDianMap.DaDian((new TitledActionEvent<string, string, string>("lrs", "", GetTypeTitle())));
        if (AppConst.umengcode == "2202" && !Singleton<TW_LoginMod>.Inst.playerCardChecked)
        {
            RALBETOR.OpenYouth(3, Singleton<TW_LoginMod>.Inst.m_YouthData.pwd, Singleton<TW_LoginMod>.Inst.m_YouthData.force_tips);
            return;
        }
        if (!AppConst.IsArraign)
        {
            DlgMy._ins.Close();
            DlgChatRoom._ins.Close();
            if (!AppConst.isSelectWolfServer)
            {
                DlgWolfLoad._ins.Open(null, null, null);
            }
            else
            {
                DlgTmpLogin._ins.Open(null, null, null);
            }
        }
        else
        {
            if (_appNavInit)
            {
                var id = Convert.ToInt64(b);
                // Fetches nav data for the id and closes the chat room only when the target cid
                // differs from the current one. After the room info loads, it hands DlgFloat the
                // title, cover image and cid.
                Singleton<TW_HallMod>.Inst.GetIndexNavData(id, (data) =>
                {
                    var cid = Convert.ToInt32(data.cid);
                    if (cid != Singleton<TW_RoomMod>.Inst.Cid)
                    {
                        DlgChatRoom._ins.Close();
                    }
                    Singleton<TW_RoomMod>.Inst.GetRoomInfo(cid, true, () =>
                    {
                        var floatData = new DlgFloatData();
                        floatData.m_Desc = data.title;
                        floatData.m_LoadUrl = Singleton<TW_RoomMod>.Inst.RoomInfo.ImgCover;
                        floatData.m_Cid = data.cid;
                        DlgFloat._ins.floatdata = floatData;
                    });
                });
            }
            else
            {
                UIHallUtils.ShowToast("点太快了~~");
            }
        }

    }
    /// <summary>
    /// Chooses between two routes by AppConst.IS_DEV and opens the full-screen H5 dialog with the
    /// route followed by three flags.
    /// </summary>
    void OnGoldAssetClick(int a, object b)
    {
        string route = AppConst.IS_DEV ? "https://y-test.example/events/blindbox?popup=1" : "https://y.example/events/blindbox?popup=1";
        DlgFullH5.Ins.Open(null, null, new object[] { route, false, true, true });
    }
    /// <summary>
    /// Same flow as the IsArraign branch of OnWolfKillClick. b is the nav id stored on the featured
    /// button or an _appNav child by GetAppNav. A toast is shown instead until GetAppNav has
    /// finished.
    /// </summary>
    void OnLeYuanSha(int a, object b)
    {
        if (_appNavInit)
        {
            var id = Convert.ToInt64(b);
            Debugger.Log("OnAppNavItemClick:" + id);
            Singleton<TW_HallMod>.Inst.GetIndexNavData(id, (data) =>
            {
                var cid = Convert.ToInt32(data.cid);
                if (cid != Singleton<TW_RoomMod>.Inst.Cid)
                {
                    DlgChatRoom._ins.Close();
                }
                Singleton<TW_RoomMod>.Inst.GetRoomInfo(cid, true, () =>
                {
                    var floatData = new DlgFloatData();
                    floatData.m_Desc = data.title;
                    floatData.m_LoadUrl = Singleton<TW_RoomMod>.Inst.RoomInfo.ImgCover;
                    floatData.m_Cid = data.cid;
                    DlgFloat._ins.floatdata = floatData;
                });
            });
        }
        else
        {
            UIHallUtils.ShowToast("点太快了~~");
        }
    }
    void OnDiamondAssetClick()
    {
        DlgIosRecharge._ins.Open(null, null, null);
    }

    /// <summary>
    /// Switches the bottom bar to its type 3 entry.
    /// </summary>
    void OnPlayerHeadClick(int a, object b)
    {
        DlgBottom._ins.ChangeSelectedType(3);
    }

    /// <summary>
    /// b is an object array holding a list index and the row transform. A HomePageHallRoomItem is
    /// made once per transform and kept in a list stored lazily under "bagTrs". Indexes past the
    /// end of m_RoomList leave the row unchanged: with 5 rooms, index 5 sets nothing.
    /// </summary>
    public void OnItemUpdate(int a, object b)
    {
        object[] trss = b as object[];
        int listindex = (int)trss[0];
        Transform trs = (Transform)trss[1];

        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }
        var item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
        if (item == null)
        {
            item = HomePageHallRoomItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
        }
        Selrevio.Proto.RoomItemResponse info = null;
        var list = m_RoomList;
        if (list != null && listindex < list.Count)
        {
            info = list[listindex];
        }

        if (info != null)
        {
            HomePageHallRoomItem.SetItem(item, info, listindex, false, EnterRoomType.Home_Hall);
        }
    }

    /// <summary>
    /// Same request as GetRoomListById except that it passes false as the second argument.
    /// </summary>
    void PreloadKaiHeiRoomList(int id)
    {

        Singleton<TW_HallMod>.Inst.GetChatRoomListByIdFromHomPage(id, false);

    }
    void GetRoomListById(int id)
    {
        Debugger.Log("GetRoomListById:" + id);
        Singleton<TW_HallMod>.Inst.GetChatRoomListByIdFromHomPage(id);
    }

    public void CloseHall()
    {
        CloseHomePage();
    }
    /// <summary>
    /// 游戏cp切换
    /// </summary>
    /// <param name="b"></param>
    void GameTogetherToggleClick(int a, object b)
    {
        Debugger.Log("GameTogetherToggleClick:" + b);
        type_title = (int)b;
        if (type_title == 0)
        {
            _pageView.Page2Index(0);
        }
        else
        {
            _pageView.Page2Index(1);
        }
    }
    /// <summary>
    /// 游戏切换
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void OnRoomTypeClick(int a, object b)
    {
        int i = Convert.ToInt32(b);
        Debugger.Log("OnRoomTypeClick:" + i);

        _pageView.Page2Index(i + 1);
    }

    void OnSearchClick(int a, object b)
    {
        DlgSearch._ins.Open(null, null, 1);
    }
    /// <summary>
    /// b is converted to a string URL. SetActivityItem stores each activity's value on its button.
    /// An empty or null URL shows a toast instead of opening the web view.
    /// </summary>
    void OnActivityItemClick(int a, object b)
    {
        String url = Convert.ToString(b);
        if (!string.IsNullOrEmpty(url))
        {
            RALBETOR.OpenWebView(url);
        }
        else
        {
            UIHallUtils.ShowToast("打开webview 失败,url 不存在");
        }
    }
    /// <summary>
    /// Looks up the fleet by fid in the home page's peopleSearch list; a missing fleet shows a
    /// toast. The chat room is closed only when the fleet belongs to a different cid. The fleet is
    /// registered with AddFleet before GetRoomInfo is called.
    /// </summary>
    void OnRoomItemClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }
        int fid = Convert.ToInt32(b);
        PeopleSearch fleet = Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.peopleSearch.Where(c => c.fid == fid).FirstOrDefault();
        if (fleet != null)
        {
            if (fleet.cid != Singleton<TW_RoomMod>.Inst.Cid)
            {
                DlgChatRoom._ins.Close();
            }
            Singleton<TW_RoomMod>.Inst.AddFleet(fleet.cid, fleet.fid, fleet.fleet_num, fleet.token);
            Singleton<TW_RoomMod>.Inst.GetRoomInfo(fleet.cid);
        }
        else
        {
            UIHallUtils.ShowToast("车队已不存在");
        }
    }

    /// <summary>
    /// Skipped while the dialog is closed. It enters the tracking point, loads the avatar and VIP
    /// icon into their images, and sets the nickname and diamond text.
    /// </summary>
    void InitUserInfo()
    {
        if (!m_OnOpen)
            return;
        DaDianMap.EnterPoint(DaDianName);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGifForAvatar(Singleton<TW_PlayerMod>.Inst.m_IndexInfo.avatar, Tp<UIImage>.Get(m_Cmp["UserHead"]));
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(Singleton<TW_PlayerMod>.Inst.m_IndexInfo.vipicon, Tp<UIImage>.Get(m_Cmp["UserRankTitle"]));
        Tp<UIText>.Get(m_Cmp["UserName"]).SetText(Singleton<TW_PlayerMod>.Inst.m_IndexInfo.nickname);
        SetMoneyInfo();
    }

    /// <summary>
    /// Removes both timers and unsubscribes the events added in OnShow, then closes the bottom bar.
    /// Clearing _appNavInit makes nav clicks show the toast until GetAppNav runs again after the
    /// next reload.
    /// </summary>
    public override void OnHide(int Code)
    {
        Debugger.Log("AAAAAAAAAAAAAAAAAAAAAAAAAA");
        if (_currencyShowTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_currencyShowTimer);
            _currencyShowTimer = null;
        }
        if (_fullLoadingTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_fullLoadingTimer);
            _fullLoadingTimer = null;
        }
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshUserInfo", RefreshUserInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETMONEY", SetMoneyInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuyCoinSuccess", BuyCoinSuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetAppNavRoomList", GetAppNavRoomList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GetAvatarRedPoint", OnGetAvatarRedPoint);
        DlgBottom._ins.Close();
        _appNavInit = false;
    }
    /// <summary>
    /// Opens the bottom bar at type 0 and subscribes to module events. It requests the avatar red
    /// point and reloads with the full overlay, then asks the hall and player modules to refresh
    /// the kai-hei list check, money and enter tip.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        RALBETOR.CloseSvga();
        DlgBottom._ins.Open(null, null, null);
        DlgBottom._ins.SetCurrentType(0);
        UIRoot.instance.ResetSplash();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshUserInfo", RefreshUserInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETMONEY", SetMoneyInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuyCoinSuccess", BuyCoinSuccess);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetAppNavRoomList", GetAppNavRoomList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshChatRoomList", RefreshChatRoomList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GetAvatarRedPoint", OnGetAvatarRedPoint);
        GetAvatarRedPoint();
        ReloadPage(true);
        Singleton<TW_HallMod>.Inst.CheckHomePageKaiheiListNeedUpdate();
        Singleton<TW_PlayerMod>.Inst.GetMoney();
        Singleton<TW_HallMod>.Inst.GetEnterTip();
    }
    /// <summary>
    /// The overlay appears only when requested, but the error view is always hidden first and a
    /// 5-second timeout is always armed. The timeout hides the overlay and shows the error view. On
    /// success, sections are filled in a fixed order: user info, app nav, activity list, people
    /// list, then kai-hei tabs.
    /// </summary>
    private void ReloadPage(bool isShowFullLoading = false)
    {
        if (isShowFullLoading)
        {
            fullLoading.SetActive(true);
        }
        fullLoadError.SetActive(false);

        if (_fullLoadingTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_fullLoadingTimer);
            _fullLoadingTimer = null;
        }
        _fullLoadingTimer = TimerManager.Instance.CreateTimer(TimerType.realtime, false, 5, () =>
        {
            fullLoading.SetActive(false);
            fullLoadError.SetActive(true);
        });
        // The timer is removed before the m_OnOpen check, so a response that arrives after the
        // page is hidden still cancels the pending error view.
        Singleton<TW_HallMod>.Inst.PrepareHomepageData((r) =>
        {
            if (_fullLoadingTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_fullLoadingTimer);
                _fullLoadingTimer = null;
            }
            if (!m_OnOpen)
            {
                return;
            }
            fullLoading.SetActive(false);
            // A false result shows the error view, from which OnFullLoadingOperation can reload.
            if (!r)
            {
                fullLoadError.SetActive(true);
                return;
            }
            fullLoadError.SetActive(false);
            InitUserInfo();
            GetAppNav();
            ShowActivityList();
            RefreshChatRoomList();
            GetAppNavV4();
        });
    }
    //游戏切换
    private void GetAppNavV4()
    {
        if (!m_OnOpen)
            return;
        var GetAppNavKaiHei = Singleton<TW_HallMod>.Inst.RootGetAppNavKaiHei;
        if (GetAppNavKaiHei == null)
        {
            return;
        }
        if (GetAppNavKaiHei.data == null)
        {
            return;
        }
        if (_navContent.transform.childCount > 1)
        {
            return;
        }

        int count = GetAppNavKaiHei.data.Count;
        // For each entry, it names the tab by its index, loads its icon, and writes its name into
        // both text slots. It sets the toggle value to the index, creates a page from the prefab
        // under the page content, and records the page under the entry id along with the
        // index-to-id mapping.
        _navContent.transform.ResetChilds(count, (i, trans) =>
        {
            trans.name = i.ToString();
            var item = trans.GetComponent<UIItem>();
            GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(GetAppNavKaiHei.data[i].icon, item.relatedGameObject[0].GetComponent<UIImage>());
            item.relatedGameObject[1].GetComponent<UIText>().SetText(GetAppNavKaiHei.data[i].name);
            item.relatedGameObject[2].GetComponent<UIText>().SetText(GetAppNavKaiHei.data[i].name);
            item.relatedGameObject[3].GetComponent<UIToggle>().value = i;
            var item2 = GameObject.Instantiate(_kaiHeiPageItemPrefab, _kaiHeiPageContent.transform, false);
            item2.SetActive(true);
            _pageView.AddChild(i, item2.transform);
            _kaiHeiPageDic[GetAppNavKaiHei.data[i].id] = item2;
            Singleton<TW_HallMod>.Inst.KaiHeiPageIndexToId[i] = GetAppNavKaiHei.data[i].id;
            // Only the first tab's list is preloaded and only that tab starts with the active
            // look. The page view is then moved to page 0.
            if (i == 0)
            {
                //	模拟第一个tab被点击，加载数据
                PreloadKaiHeiRoomList(GetAppNavKaiHei.data[i].id);
                SetPageToggleActive(item, true, 0.5f);
            }
            else
            {
                SetPageToggleActive(item, false, 0.5f);
            }
        }, _roomTypeItem);
        _pageView.Page2Index(0);
    }
    /// <summary>
    /// 获取游戏列表的轮播图
    /// </summary>
    private void GetAppNav()
    {
        if (!m_OnOpen)
            return;
        RootGetAppNav roots = Singleton<TW_HallMod>.Inst.RootGetAppNavFirst;

        _appNav.SetActive(true);
        _appNavFirst.SetActive(true);
        Debugger.Log(string.Format("ReloadPage GetAppNav {0} {1}", roots == null, roots?.data == null));
        if (roots == null || roots.data == null)
        {
            return;
        }

        for (var i = 0; i < roots.data.Count; i++)
        {
            Datum data = roots.data[i];

            // Checked before the index test, so an entry with id 1 is skipped even at index 0,
            // which leaves the featured slot unfilled.
            if (data.id == 1) continue;
            if (i == 0)
            {
                // Utils.SubString is given the people-count text and 8.
                Tp<UIText>.Get(m_Cmp["LanRenShaGamePeopleNum"]).SetText(Utils.SubString(data.user_num.ToString() + "人在玩", 8));
                GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.icon, Tp<UIImage>.Get(m_Cmp["LanRenShaImage"]));
                Tp<UIImage>.Get(m_Cmp["LanRenShaImage"]).GetComponent<UIButton>().value = data.id;
                continue;
            }

            var objAn = _appNav.transform.GetChild(i - 1);
            objAn.GetComponent<UIButton>().value = data.id;
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.icon, objAn.GetComponent<UIImage>());
            objAn.transform.Find("GameAmount").GetComponent<UIText>().SetText(data.user_num.ToString() + "人在玩");
        }
        _appNavInit = true;
    }
    /// <summary>
    /// Also the handler for the UI_RefreshChatRoomList event, whose payload is ignored. It resets
    /// the list view to the peopleSearch count, and OnListItemUpdate then fills each visible row.
    /// </summary>
    private void RefreshChatRoomList(object list = null)
    {
        Debugger.Log($"ReloadPage RefreshChatRoomList m_OnOpen={m_OnOpen}");
        if (!m_OnOpen)
            return;
        if (Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse != null && Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.peopleSearch != null)
        {
            u_ListView.ResetContentInViewList(Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.peopleSearch.Count);
        }
    }

    //快捷栏
    private void ShowActivityList()
    {
        if (!m_OnOpen)
        {
            return;
        }
        if (Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse == null)
        {
            return;
        }
        int count = Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.activityList == null ? 0 : Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.activityList.Count;
        _activityContent.transform.ResetChilds(count, (i, trans) =>
        {
            SetActivityItem(trans.gameObject, Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.activityList[i]);
        }, _activityItemPrefab);
    }

    private void RefreshUserInfo(object b = null)
    {
        InitUserInfo();
    }
    /// <summary>
    /// The response is re-dispatched as the GetAvatarRedPoint event rather than handled directly,
    /// so OnGetAvatarRedPoint receives it only while the OnShow subscription is active.
    /// </summary>
    private void GetAvatarRedPoint()
    {
        HttpRequestUtil.AsyncGet(LE_COMMON_API.getAvatarRedPoint, string.Empty, str =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetAvatarRedPoint", str);
        });
    }
    /// <summary>
    /// Parses the raw JSON string and shows the red point only when data.avatarHot is true.
    /// </summary>
    private void OnGetAvatarRedPoint(object o)
    {
        AvatarRedPointSC sc = AvatarRedPointSC.FromJson((string)o);
        Debugger.Log($"AvatarRedPoint sc:{sc} sc.data:{sc.data} sc.data.avatarHot:{sc.data.avatarHot}");
        avatarRedPoint?.SetActive(sc.data.avatarHot);
    }
    /// <summary>
    /// Writes only the diamond string. Also called with the event payload as b, which it ignores.
    /// </summary>
    private void SetMoneyInfo(object b = null)
    {
        Tp<UIText>.Get(m_Cmp["UserDiamond"]).SetText(Singleton<TW_PlayerMod>.Inst.m_IndexInfo.diamond_str);
    }
    /// <summary>
    /// Payload is an object array holding the nav id and its room list. m_RoomList is replaced for
    /// whichever id arrives. If a page exists for the id, its wrap content is resized and the
    /// loading zone hidden. The list is cached either way, so later selecting that tab shows it
    /// without a request.
    /// </summary>
    private void GetAppNavRoomList(object b = null)
    {
        if (b == null)
        {
            return;
        }
        object[] ret = (object[])b;
        int id = (int)ret[0];
        var info = (List<Selrevio.Proto.RoomItemResponse>)ret[1];
        m_RoomList = info;

        if (_kaiHeiPageDic.ContainsKey(id) && _kaiHeiPageDic[id] != null)
        {
            var wrapContent = _kaiHeiPageDic[id].GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIWrapContent>();
            if (wrapContent != null)
                wrapContent.SetDataNum(m_RoomList.Count, 0, true, true);
            _kaiHeiPageDic[id].GetComponent<UIItem>().relatedGameObject[1].SetActive(false);
        }
        Singleton<TW_HallMod>.Inst.RoomItemResponseDic[id] = info;
    }

    /// <summary>
    /// After a coin purchase, money and index info are requested again. Their results come back
    /// through the module events subscribed in OnShow.
    /// </summary>
    private void BuyCoinSuccess(object b = null)
    {
        Singleton<TW_PlayerMod>.Inst.GetMoney();
        Singleton<TW_PlayerMod>.Inst.GetIndxInfo();
    }

    /// <summary>
    /// Hides slot 2 and resets the picture tint to white before loading the new image. The
    /// activity's value is stored as the button URL.
    /// </summary>
    private void SetActivityItem(GameObject go, ActivityList activityList)
    {
        var item = go.GetComponent<UIItem>();
        item.relatedGameObject[2].SetActive(false);
        var homePic = item.relatedGameObject[0].GetComponent<UIImage>();
        homePic.color = Color.white;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(activityList.pic, homePic);
        item.relatedGameObject[1].GetComponent<UIButton>().url = activityList.value;
    }

    /// <summary>
    /// Copies the search entry into a GangUpListItemData, mapping channel to channel_name and
    /// avatar to cover_img. It then adds a GangUpPagePlayerItem to the row if none exists,
    /// initialises it, and sets it with index 0.
    /// </summary>
    void SetPeopleSearchItem(GameObject go, PeopleSearch item)
    {
        Selrevio.Proto.GangUpListItemData huahua = new Selrevio.Proto.GangUpListItemData()
        {
            uid = item.uid,
            nickname = item.nickname,
            fid = item.fid,
            id = item.id,
            tcid = item.tcid,
            token = item.token,
            title = item.title,
            typeid = item.typeid,
            speech = item.speech,
            speech_durtion = item.speech_durtion,
            fleet_num = item.fleet_num,
            data_type = item.data_type,
            gameid = item.gameid,
            score = item.score,
            game_icon = item.game_icon,
            number = item.number,
            played = item.played,
            gameInfo = item.gameInfo,
            rightTopTag = item.rightTopTag,
            intro = item.intro,
            channel_name = item.channel,
            cover_img = item.avatar
        };
        GangUpPagePlayerItem playerItem = go.GetOrAddComponent<GangUpPagePlayerItem>();
        playerItem.init();
        playerItem.SetItem(0, huahua, EnterRoomType.Home_FindPeople);
    }

    /// <summary>
    /// Keeps the tab bar moving with the page content. For content x in [−w, 0], the tab x is x +
    /// w: with w = 1080 and content x = −540, the tab sits at 540. Content x above 0 clamps the tab
    /// to w, and below −w clamps it to 0.
    /// </summary>
    private void OnPageScroll(int a, object b)
    {
        var contentAp = _kaiHeiPageContentRectTransform.anchoredPosition;
        var parentRect = _kaiHeiPageContentParentRectTransform.rect;
        if (contentAp.x <= 0 && contentAp.x >= -parentRect.width)
        {
            _kaiHeiPageTabRectTransform.anchoredPosition = new Vector2(contentAp.x + parentRect.width, _kaiHeiPageTabRectTransform.anchoredPosition.y);
        }
        else if (contentAp.x >= 0)
        {
            _kaiHeiPageTabRectTransform.anchoredPosition = new Vector2(parentRect.width, _kaiHeiPageTabRectTransform.anchoredPosition.y);
        }
        else
        {
            _kaiHeiPageTabRectTransform.anchoredPosition = new Vector2(0, _kaiHeiPageTabRectTransform.anchoredPosition.y);
        }
    }

    /// <summary>
    /// b is an object array with the row index at slot 1 and the transform at slot 2; arrays
    /// shorter than three are ignored. Indexes outside peopleSearch are also skipped: with 10
    /// entries, index 10 fails the check because 9 &lt; 10.
    /// </summary>
    public void OnListItemUpdate(int a, object b)
    {
        object[] trss = b as object[];
        if (trss.Length < 3) { return; }
        int index = (int)trss[1];
        Transform trs = (Transform)trss[2];
        if (index < 0 || Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.peopleSearch.Count - 1 < index)
        {
            return;
        }
        SetPeopleSearchItem(trs.gameObject, Singleton<TW_HallMod>.Inst.HomePageChatRoomInfoResponse.peopleSearch[index]);

    }
    /// <summary>
    /// Clears the hall module's loaded flags, then reloads without showing the overlay. The error
    /// view is still hidden and the 5-second timeout is still armed.
    /// </summary>
    private void OnPageUpdate(int arg1, object arg2)
    {
        Singleton<TW_HallMod>.Inst.FindPeopleLoaded = false;
        Singleton<TW_HallMod>.Inst.AppNavLoaded = false;
        ReloadPage();
    }
    /// <summary>
    /// Dispatches OnMemClear with a null payload after the base teardown.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }
}
