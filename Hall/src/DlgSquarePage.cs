/*
 * Shows a feed of square posts split into category tabs, with one swipeable list page per
 * category. On init it fetches the category list and builds a toggle and a page for each. It then
 * selects the default category. When the page changes, the toggle follows, the tab strip scrolls,
 * and the first batch loads only if that category has no cached posts. UpdatePageData requests
 * posts by cursor, and ProcessPageDataCallback either replaces a category's cache or appends to
 * it, recording how many posts each loaded page added. Item callbacks bind cached posts to
 * SquarePostItem cells. SquareTools adds a navigation helper used from other dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using GameCode.Scripts.Manager;
using LitJson;
using Newtonsoft.Json;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Debug = UnityEngine.Debug;

public class DlgSquarePage : DlgBase
{
    /// <summary>
    /// Shared instance created eagerly when the class loads; other dialogs reach this one through
    /// it.
    /// </summary>
    public static DlgSquarePage _ins = new();

    /// <summary>
    /// One toggle per category, in the same order as _idListData.List, so a page index is also a
    /// toggle index.
    /// </summary>
    List<UIToggle> tg_list = new List<UIToggle>();
    /// <summary>
    /// Position in _idListData.List of the selected category; every data lookup turns it into a
    /// navId through ParentId.
    /// </summary>
    int _currentToggleIndex = 1;
    /// <summary>
    /// Cached posts per category navId. InitTypeList seeds each key with null, so a null value
    /// means the category was never loaded successfully.
    /// </summary>
    Dictionary<int, SquarePostList> _dataMap = new Dictionary<int, SquarePostList>();
    /// <summary>
    /// Per navId, the index of the last page loaded: reset to 0 on a full load and raised by one on
    /// each successful append.
    /// </summary>
    Dictionary<int, int> _pageIndexMap = new Dictionary<int, int>();
    List<GameObject> pageTypeList = new List<GameObject>();
    List<GameObject> pageList = new List<GameObject>();
    /// <summary>
    /// Keyed by page index for the currently selected category. It holds the number of posts each
    /// loaded page added.
    /// </summary>
    Dictionary<int, int> pageCountDict = new Dictionary<int, int>();
    /// <summary>
    /// Per-navId page-count tables, created on demand by GetPageCountDict; pageCountDict is
    /// re-pointed at one of these on each page switch.
    /// </summary>
    Dictionary<int, Dictionary<int, int>> _pageCountMap = new Dictionary<int, Dictionary<int, int>>();
    public GmTimer m_ApplayTimer;
    private PageMgr _pageView;

    /// <summary>
    /// 记录当前显示页
    /// </summary>
    private Transform currentPage;

    /// <summary>
    /// Used only as the control id for the button events registered in OnInit.
    /// </summary>
    private const int GangUpLimit = 10;

    /// <summary>
    /// List view of the current page, captured by PageToByData when it starts a load; OnPageReload
    /// passes it back to UpdatePageData.
    /// </summary>
    private UIListViewPage currentList;
    
    GameObject _typeScrollView;
    GameObject loadingObj;
    GameObject reloadObj;
    GameObject _typeContent;
    private ParentIdListData _idListData;
    GameObject typeItem;
    GameObject _pageContent;
    GameObject pageItem;
    private GameObject _postProgress;

    /// <summary>
    /// Name handed to DaDianMap.EnterPoint in Open; the override below returning false keeps the
    /// base class from entering that point by itself.
    /// </summary>
    protected override string daDianName => "square";
    protected override bool autoEnterDaDianPos
    {
        get { return false; }
    }

    /// <summary>
    /// Marks the square page as the chat room's hidden page, loads the prefab and pushes this
    /// dialog's name so it becomes the top UI name.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.SquarePage;
        LoadPrefab("DlgSquarePage", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
        DaDianMap.EnterPoint(DaDianName, null);
    }
   
    /// <summary>
    /// Picks its widgets out of relatedGameObject by fixed slot, so the prefab's slot order must
    /// match these indexes. It wires list, toggle and button events, then starts loading the
    /// categories through InitUI.
    /// </summary>
    public override void OnInit(GameObject Go)
    {       
        _typeScrollView = m_Dlg.relatedGameObject[2];
        _typeContent = m_Dlg.relatedGameObject[3];
        typeItem = m_Dlg.relatedGameObject[4];
        _pageView = m_Dlg.relatedGameObject[5].GetComponent<PageMgr>();
        _pageContent = m_Dlg.relatedGameObject[6];
        pageItem = m_Dlg.relatedGameObject[7];
        _postProgress = m_Dlg.relatedGameObject[8];

        loadingObj = m_Dlg.relatedGameObject[0];
        reloadObj = m_Dlg.relatedGameObject[1];

        SetEvent(160, 101, OnPageChange);
        SetEvent(22, 4000, OnToggleTypeClick);
        SetEvent(171, 1000, OnListPageChange);
        SetEvent(170, 1000, OnPageItemInit);
        SetEvent(200, 1000, OnPageItemInit2);
        SetEvent(201, 1000, OnPageItemInit2);
        SetEvent(GangUpLimit, 8001, OnPageReload);
        SetEvent(GangUpLimit, 157, OnSearchClick);
        SetEvent(GangUpLimit, -100, OnReloadButtonClick);
        SetEvent(GangUpLimit, 200, OnPublishButtonClick);
        SetEvent(GangUpLimit, 300, OnCancelPOstButtonClick);
        InitUI();
    }

    /// <summary>
    /// Subscribes to upload-progress notifications and opens the bottom bar on its fourth type;
    /// OnHide undoes the subscription and closes the bar.
    /// </summary>
    public override void OnShow()
    {
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_NotifyPostProgressShow", PostProgressShowOrHide);
        DlgBottom._ins.Open(null, null, null);
        DlgBottom._ins.SetCurrentType(4);
    }

    /// <summary>
    /// Removes the loading timer so its callback cannot fire after the dialog is hidden. When
    /// DlgFloat is open, remote audio streams are unmuted.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_NotifyPostProgressShow", PostProgressShowOrHide);
        DlgBottom._ins.Close();
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);

        if (DlgFloat._ins.m_OnOpen)
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(false);
        }
    }

    /// <summary>
    /// Resets every cache and list so that a reopened dialog rebuilds its categories from scratch.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        _pageView.Clear();
        tg_list.Clear();

        _dataMap.Clear();
        pageCountDict.Clear();
        _pageCountMap.Clear();
        _idListData = null;
        pageTypeList.Clear();
        _pageIndexMap.Clear();
        pageList.Clear();
        currentList = null;
        currentPage = null;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    /// <summary>
    /// The device back button asks to quit the app instead of closing the dialog.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        QuitAppConfirm();
    }

    /// <summary>
    /// State 1 shows the progress bar and moves the page view 100 units down; any other value hides
    /// it and moves the view 100 units up. Shows and hides must alternate, or the offset builds up.
    /// </summary>
    private void PostProgressShowOrHide(object b = null)
    {
        int state = Convert.ToInt32(b);
        _postProgress.SetActive(state == 1);
        var rect = _pageView.transform.rectTransform();
        var p = rect.anchoredPosition;
        rect.anchoredPosition = state == 1 ? new Vector2(p.x, p.y - 100) : new Vector2(p.x, p.y + 100);
    }

    private void OnReloadButtonClick(int a, object b)
    {
        GetPageData();
    }

    private void OnSearchClick(int a, object b)
    {
        DlgSearch._ins.Open(null, null, 5);
    }

    private void OnPublishButtonClick(int arg1, object arg2)
    {
        DlgSquarePost._ins.Open(null, null, null);
    }

    /// <summary>
    /// Clears the upload flag while holding the module's lock object, then hides the progress bar.
    /// </summary>
    private void OnCancelPOstButtonClick(int arg1, object arg2)
    {
        lock (Singleton<TW_SquareMod>.Inst.LockObject)
        {
            Singleton<TW_SquareMod>.Inst.isUpload = false;
        }

        PostProgressShowOrHide(0);
    }

    /// <summary>
    /// Does a full reload (mode 0, with the loading indicator) of the page last shown by
    /// PageToByData.
    /// </summary>
    private void OnPageReload(int a, object b)
    {
        if (currentPage != null)
        {
            UpdatePageData(currentList, 0, currentPage);
        }
    }

    /// <summary>
    /// 顶部栏目Toggle点击回调
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnToggleTypeClick(int a, object b)
    {
        int index = Convert.ToInt32(b);
        _pageView.Page2Index(index);
    }

    /// <summary>
    /// Math.Sign folds the list's direction into -1 (refresh), 0 or 1 (load more), the modes that
    /// UpdatePageData switches on.
    /// </summary>
    private void OnListPageChange(int a, object b)
    {
        Debugger.LogError("OnListPageChange");
        object[] arr = b as object[];
        int sign = (int)arr[0];
        sign = Math.Sign(sign);
        UIListViewPage m_ViewList = (arr[1] as Transform).GetComponent<UIListViewPage>();

        UpdatePageData(m_ViewList, sign);
    }

    /// <summary>
    /// Turns a slot on a loaded page into an index in the category's flat post list by adding the
    /// counts of all earlier pages. For example, with counts {0:20, 1:15}, slot 3 on page 2 gives 3
    /// + 20 + 15 = 38. Pages missing from the table add nothing.
    /// </summary>
    private int GetItemIndex(int pageIndex, int index)
    {
        if (pageIndex == 0)
        {
            return index;
        }

        int itemIndex = index;
        for (int i = 0; i < pageIndex; i++)
        {
            if (pageCountDict.ContainsKey(i))
            {
                itemIndex += pageCountDict[i];
            }
        }

        return itemIndex;
    }

    /// <summary>
    /// Returns the count table for navId, creating and storing an empty one on first use so that
    /// later writes land in the shared map.
    /// </summary>
    private Dictionary<int, int> GetPageCountDict(int navId)
    {
        if (!_pageCountMap.TryGetValue(navId, out var dict))
        {
            dict = new Dictionary<int, int>();
            _pageCountMap[navId] = dict;
        }

        return dict;
    }

    /// <summary>
    /// Binds a paged list slot. The cell component is added and initialised only once per item and
    /// then rebound, and slots past the cached post count are left unchanged.
    /// </summary>
    private void OnPageItemInit(int a, object b)
    {
        object[] arr = b as object[];
        int pageIndex = (int)arr[0];
        int index = GetItemIndex(pageIndex, (int)arr[1]);
        Transform item = arr[2] as Transform;

        SquarePostList m_hotList = null;
        int navId = _idListData.List[_currentToggleIndex].ParentId;
        if (_dataMap.ContainsKey(navId))
        {
            m_hotList = _dataMap[navId];
        }

        if (m_hotList != null && m_hotList.PostInfoBeans.Count > index)
        {
            var cell = item.gameObject.GetComponent<SquarePostItem>();
            if (cell == null)
            {
                cell = item.gameObject.AddComponent<SquarePostItem>();
                cell.Init();
            }

            cell.SetItem(index, m_hotList.PostInfoBeans[index]);
            cell.SetBelongPanel(SourceDlgType.DlgSquarePage);
        }
    }

    //正常item
    private void OnPageItemInit2(int a, object b)
    {
        object[] arr = b as object[];
        int index = (int)arr[0];
        Transform item = arr[1] as Transform;
        Debugger.LogError("OnPageItemInit2 " + index);
        SquarePostList m_hotList = null;
        int navId = _idListData.List[_currentToggleIndex].ParentId;
        if (_dataMap.ContainsKey(navId))
        {
            m_hotList = _dataMap[navId];
        }

        if (m_hotList != null && m_hotList.PostInfoBeans.Count > index)
        {
            var cell = item.gameObject.GetComponent<SquarePostItem>();
            if (cell == null)
            {
                cell = item.gameObject.AddComponent<SquarePostItem>();
                cell.Init();
            }

            cell.SetItem(index, m_hotList.PostInfoBeans[index]);
            cell.SetBelongPanel(SourceDlgType.DlgSquarePage);
        }
    }

    /// <summary>
    /// loadMode is -1 for pull-down refresh, 0 for a full load with the loading indicator, and 1
    /// for loading more. Load-more calls stop early once the server has reported no more posts
    /// (IsMore 0).
    /// </summary>
    private void UpdatePageData(UIListViewPage m_ViewList, int loadMode = 0, Transform page = null)
    {
        SquarePostList m_hotList = null;
        int navId = _idListData.List[_currentToggleIndex].ParentId;
        if (_dataMap.ContainsKey(navId))
        {
            m_hotList = _dataMap[navId];
        }

        // 上拉加载
        if (loadMode > 0 && m_hotList != null && m_hotList.IsMore == 0)
        {
            return;
        }

        // Refresh and full loads send an empty cursor and so start from the top; only load-more
        // continues from the saved PageCursor.
        string cursor = "";
        switch (loadMode)
        {
            case -1:
                Debugger.LogError("下拉刷新");
                break;
            case 0:
                Showloading(true);
                break;
            case 1:
                Debugger.LogError("上拉加载");
                if (m_hotList is { IsMore: 0 })
                {
                    // Tells the list there is nothing more to add, using the same (0, -1) call as
                    // an empty append.
                    m_ViewList.AddPage(0, -1);
                    Debugger.LogError("没有更多信息");
                    return;
                }

                if (m_hotList != null)
                {
                    cursor = m_hotList.PageCursor;
                }
                break;
        }

        if (page == null && m_ViewList != null)
        {
            // With no page given, the page is taken to be the list's great-grandparent transform,
            // so this depends on the prefab's nesting.
            page = m_ViewList.transform.parent.parent.parent;
        }

        if (page != null)
        {
            // Hides the page's reload indicator before the request; the failure branch of the
            // callback may show it again.
            page.GetComponent<UIItem>().relatedGameObject[2].SetActive(false);
        }

        switch (navId)
        {
            // The two pseudo-categories go to the recommend endpoint, -1 as 0 and -2 as 1; every
            // other navId asks the community endpoint for that id.
            case -1:
            case -2:
                // 推荐帖子
                Singleton<TW_SquareMod>.Inst.SquarePostListRecom(navId == -1 ? 0 : 1, cursor, (a, b) =>
                    ProcessPageDataCallback(m_ViewList, page, navId, loadMode, m_hotList, a, b));
                break;
            default:
                // 社区页
                Singleton<TW_SquareMod>.Inst.SquarePostList(navId, cursor, (a, b) =>
                    ProcessPageDataCallback(m_ViewList, page, navId, loadMode, m_hotList, a, b));
                break;
        }
    }

    /// <summary>
    /// a is the request's success flag and b the returned batch. m_hotList is the cache as it stood
    /// when the request was sent, which decides between appending and replacing.
    /// </summary>
    private void ProcessPageDataCallback(UIListViewPage m_ViewList, Transform page, int navId, int loadMode,
        SquarePostList m_hotList, bool a, SquarePostList b)
    {
        // Called with false, so the indicator is hidden and its timer cleared whether the request
        // succeeded or not.
        Showloading(false);
        if (a)
        {
            if (loadMode > 0 && m_hotList != null)
            {
                // The page index advances even when the batch is empty, so the next page number is
                // fixed before any posts are added.
                _pageIndexMap[navId] += 1;
                if (b is { PostInfoBeans: not null } && b.PostInfoBeans.Count > 0)
                {
                    m_hotList.PostInfoBeans.AddRange(b.PostInfoBeans);
                    _dataMap[navId] = m_hotList;
                    m_hotList.IsMore = b.IsMore;
                    m_hotList.PageCursor = b.PageCursor;
                    // Records the batch size under the new page index, so GetItemIndex can offset
                    // slots on that page by all earlier batches.
                    GetPageCountDict(navId)[_pageIndexMap[navId]] = b.PostInfoBeans.Count;
                    m_ViewList.AddPage(b.PostInfoBeans.Count, _pageIndexMap[navId]);
                }
                else
                {
                    m_ViewList.AddPage(0, -1);
                }
            }
            else
            {
                // Refresh, a full load, or a first load-more with no cache all replace the cached
                // list and restart page numbering at 0.
                m_hotList = b;
                _pageIndexMap[navId] = 0;
                _dataMap[navId] = m_hotList;

                //专题页另外设置
                GameObject[] relatedGameObjects = page.GetComponent<UIItem>().relatedGameObject;
                relatedGameObjects[3].SetActive(navId == 210);
                if (navId == 210)
                {
                    //专题页
                    List<UIItem> labelList = new List<UIItem>();
                    labelList.Add(relatedGameObjects[4].GetComponent<UIItem>());
                    labelList.Add(relatedGameObjects[5].GetComponent<UIItem>());
                    labelList.Add(relatedGameObjects[6].GetComponent<UIItem>());
                    labelList.Add(relatedGameObjects[7].GetComponent<UIItem>());
                    for (int i = 0; i < labelList.Count; i++)
                    {
                        // Shows up to four label cards, one per LabelDetail entry. A null batch or
                        // label list gives a count of 0 and hides all four.
                        labelList[i].gameObject.SetActive(i < (m_hotList?.LabelDetail?.Count ?? 0));
                        if (i < (m_hotList?.LabelDetail?.Count ?? 0))
                        {
                            HttpLoad.inst.LoadGif(m_hotList.LabelDetail[i].LabelPic,
                                labelList[i].relatedGameObject[0].GetComponent<UIImage>());
                            labelList[i].relatedGameObject[1].GetComponent<UIText>().text =
                                $"#{m_hotList.LabelDetail[i].LabelName}";
                            labelList[i].relatedGameObject[2].GetComponent<UIText>().text = Utils.FormateConstLengthContent(m_hotList.LabelDetail[i].LabelDesc, 11);
                            UIButton btn = labelList[i].GetComponent<UIButton>();
                            // Clears earlier listeners so reused buttons do not stack handlers.
                            // The label id is copied into a local so each closure opens its own
                            // label.
                            btn.RemoveListener();
                            int tempLabelId = m_hotList.LabelDetail[i].LabelId;
                            btn.AddListener((object[] c) =>
                            {
                                DlgSquareLabelPage._ins.Open(null, null, tempLabelId);
                            });
                        }
                    }
                }

                // A successful but empty reply leaves the list with zero rows and records no page
                // count.
                if (m_hotList == null || m_hotList.PostInfoBeans == null)
                {
                    m_ViewList.ReSize(0);
                    return;
                }

                GetPageCountDict(navId)[_pageIndexMap[navId]] = m_hotList.PostInfoBeans.Count;
                m_ViewList.ReSize(m_hotList.PostInfoBeans.Count);
            }
        }
        else
        {
            // On failure, the reload indicator appears only if the category had nothing cached, so
            // posts already shown stay visible.
            if (page != null && m_hotList == null)
            {
                page.GetComponent<UIItem>().relatedGameObject[2].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 滚动页面Page回调
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    private void OnPageChange(int a, object b)
    {
        object[] arr = b as object[];
        int i = (int)arr[0];
        Transform page = arr[1] as Transform;
        if (tg_list.Count > i)
        {
            tg_list[i].isOn = true;
            PageToByData(i, page);
        }
    }

    /// <summary>
    /// 页面切换
    /// </summary>
    /// <param name="index"></param>
    /// <param name="page"></param>
    private void PageToByData(int index, Transform page)
    {
        // Before anything else, the MidPageShowLoading event is sent with 0.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
        Debug.Log("PageToByData _currentToggleIndex:" + _currentToggleIndex);
        //最小动画速度改为12
        float f = 12 * Mathf.Abs(_currentToggleIndex - index);
        if (f == 0)
        {
            f = 60;
        }

        _typeScrollView.GetComponent<KaiHeiTabScrollViewAnimation>()
            .PlayScrollAnimation(index * 1.2f / _idListData.List.Count, f);
        _currentToggleIndex = index;
        int navId = _idListData.List[_currentToggleIndex].ParentId;
        // Switches the shared count table to this category, so item binding after the switch uses
        // this category's page sizes.
        pageCountDict = GetPageCountDict(navId);
        currentPage = page;
        SquarePostList m_hotList = null;
        if (_dataMap.ContainsKey(navId))
        {
            m_hotList = _dataMap[navId];
        }

        // Data is fetched only if the category has no cached posts; revisiting a loaded tab keeps
        // its existing list.
        if (m_hotList == null || m_hotList.PostInfoBeans == null || m_hotList.PostInfoBeans.Count == 0)
        {
            UIListViewPage m_hotViewList = page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>();
            currentList = m_hotViewList;
            UpdatePageData(m_hotViewList, 0, page);
        }
    }

    /// <summary>
    /// Convert.ToInt32 gives 1 for true and 0 for false or null, so only true shows the indicator,
    /// and a call with no argument hides it. A shown indicator hides itself after three seconds
    /// through a one-shot timer that replaces any earlier one.
    /// </summary>
    private void Showloading(object b = null)
    {
        int state = Convert.ToInt32(b);
        loadingObj.SetActive(state == 1);
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        m_ApplayTimer = null;
        if (state == 1)
        {
            m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.Once, false, 3f, () =>
            {
                loadingObj.SetActive(false);
                m_ApplayTimer = null;
            });
        }
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    private void InitUI()
    {
        // Empties the page and toggle lists and removes old tab objects, so that the categories
        // built next do not duplicate earlier ones.
        pageList.Clear();
        _pageView.pageLst.Clear();
        tg_list.Clear();
        Utils.ClearChild(_typeContent.transform);
        GetPageData();
    }

    /// <summary>
    /// 获取推荐数据
    /// </summary>
    private void GetPageData()
    {
        Showloading();
        // A reply that arrives after the dialog has closed is ignored. A failure or empty reply
        // shows the reload button, which calls this method again.
        Singleton<TW_SquareMod>.Inst.SquareParentIdList((a, b) =>
        {
            if (!m_OnOpen)
            {
                return;
            }
            reloadObj.SetActive(!a || b == null);
            if (!a || b == null)
            {
                return;
            }
            _idListData = b;
            InitTypeList();
        });        
    }

    /// <summary>
    /// 初始化类型Toggle
    /// </summary>
    private void InitTypeList()
    {
        var group = _typeContent.GetComponent<ToggleGroup>();
        for (int i = 0; i < _idListData.List.Count; i++)
        {
            var data = _idListData.List[i];
            GameObject go = UnityEngine.Object.Instantiate(typeItem, _typeContent.transform);
            GameObject[] relatedGameObjects = go.GetComponent<UIItem>().relatedGameObject;
            var t = relatedGameObjects[0].GetComponent<UIToggle>();
            t.controlID = 4000;
            t.value = i;
            relatedGameObjects[0].GetComponent<UIText>().text = data.Title;
            relatedGameObjects[1].GetComponent<UIText>().text = data.Title;
            relatedGameObjects[2].GetComponent<UIText>().text = data.Title;
            t.group = group;
            go.transform.localScale = Vector3.one;
            t.SetMode();
            t.isOn = _idListData.List[i].ParentId == _idListData.DefaultId;

            tg_list.Add(t);
            // ParentId values must be distinct, because Dictionary.Add throws on a repeated key.
            _dataMap.Add(data.ParentId, null);

            GameObject pageObj = UnityEngine.Object.Instantiate(pageItem, _pageContent.transform);
            pageObj.transform.localScale = Vector3.one;
            pageList.Add(pageObj);
            _pageView.AddChild(i, pageObj.transform);
            pageObj.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>().SetMod();
            if (_idListData.List[i].ParentId == _idListData.DefaultId)
            {
                _currentToggleIndex = i;
            }
        }

        // Jumps to the chosen category as if its toggle had been clicked. If no ParentId matches
        // DefaultId, the index set in the field (1) is used.
        OnToggleTypeClick(4000, _currentToggleIndex);
    }

    /// <summary>
    /// Sends an analytics event tagged with a fixed label for the current category's ParentId.
    /// ParentIds not listed leave the label null.
    /// </summary>
    public void DaDian(string action,int media_user_id=-1,int media_id=-1)
    {
        ParentIdList a = _idListData.List[_currentToggleIndex];
        string b = null;
        switch (a.ParentId)
        {
            case -2:
                b = "follow";
                break;
            case -1:
                b = "recommend";
                break;
            case 20:
                b = "wangzhe";
                break;
            case 6:
                b = "lol";
                break;
            case 27:
                b = "hpjy";
                break;
            case 174:
                b = "lrs";
                break;
            case 141:
                b = "lolm";
                break;
            case 163:
                b = "jcc";
                break;
            case 210:
                b = "cj";
                break;
            case 265:
                b = "lys";
                break;
        }

        DaDianMap.DaDian(new SquareMediaEvent<string, string,int,int>(action, b,media_user_id,media_id));
    }

}

public static class SquareTools
{
    /// <summary>
    /// 页面跳转
    /// </summary>
    /// <param name="self"></param>
    /// <param name="source"></param>
    /// <param name="closeF"></param>
    /// <param name="trans"></param>
    /// <param name="param"></param>
    public static void ToDlg(this DlgBase self, SourceDlgType source, Action closeF = null, Transform trans = null, object param = null)
    {
        switch (source)
        {
            case SourceDlgType.DlgSquarePage:
                DlgSquarePageNew._ins.Open(closeF, trans, param);
                break;
            default:
                self.Close();
                break;
        }
    }
}
