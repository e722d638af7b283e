/*
 * Shows the posts under one square label: a header with the label's picture, name, post count and
 * a foldable description, a row of tab toggles, and one paged list per tab. Open records the label
 * id and pushes the dialog name onto UINameStack. OnShow subscribes to four events and calls
 * RequestData, which asks TW_SquareMod for the label's tabs and details. RefreshSquareLabelTab
 * builds one toggle and one page per tab and moves to the default tab. A tab with no cached posts
 * loads through UpdatePageData, whose callback caches posts per tab id in _dataMap and sizes the
 * list; scrolling appends more batches using the stored cursor. OnHide and Clear reset this state
 * so the next show starts empty.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using HttpLoad = GameCode.Scripts.Manager.HttpLoad;

/// <summary>
/// Reached through the static _ins; all per-label state lives in instance fields and is reset in
/// OnHide and Clear.
/// </summary>
public class DlgSquareLabelPage : DlgBase
{
    /// <summary>
    /// One toggle per tab, in the same order as _idListData.List and the pages in the page view.
    /// </summary>
    private List<UIToggle> tg_list = new List<UIToggle>();
    
    /// <summary>
    /// A position in _idListData.List, not a tab id; InitTypeList overwrites it only when a tab
    /// matches DefaultId.
    /// </summary>
    private int _currentToggleIndex = 1;
    
    public static DlgSquareLabelPage _ins = new DlgSquareLabelPage();
    
    /// <summary>
    /// Keyed by tab Id. InitTypeList stores a null placeholder per tab, and the first successful
    /// load replaces it.
    /// </summary>
    private Dictionary<int, SquarePostList> _dataMap = new Dictionary<int, SquarePostList>();
    
    /// <summary>
    /// Per tab id, the number of batches appended after the first; it is reset to 0 whenever a
    /// tab's data is replaced.
    /// </summary>
    private Dictionary<int, int> _pageIndexMap = new Dictionary<int, int>();
    
    private List<GameObject> pageTypeList = new List<GameObject>();
    
    /// <summary>
    /// One instantiated page object per tab, added in InitTypeList.
    /// </summary>
    private List<GameObject> pageList = new List<GameObject>();
    //分页最大数量
    private const int GangUpLimit = 10;
    /// <summary>
    /// Only a non-null Open param overwrites this, so a null param reuses the previous label id (0
    /// on first use).
    /// </summary>
    private int _labelId = 0;

    /// <summary>
    /// Timeout for the dialog-wide loading overlay; Showloading creates and replaces it.
    /// </summary>
    public GmTimer m_ApplayTimer;

    /// <summary>
    /// Timeout for the per-page loading object; ShowPageloading creates and replaces it.
    /// </summary>
    private GmTimer _pageLoadingTimer;

    #region override
    /// <summary>
    /// After this runs, TopUIName equals this dialog's name, which NativeBackBtnEvent checks before
    /// closing. A param that is not a boxed int fails the cast.
    /// </summary>
    public override void Open(Action closeF, Transform trs,object param)
    {
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.SquareLabelPage;
        DlgBottom._ins.Close();
        if (null != param)
            _labelId = (int)param;
        LoadPrefab("DlgSquareLabelPage", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    private GameObject loadingObj;
    private GameObject reloadObj;
    private GameObject _typeScrollView;
    private GameObject _typeContent;

    // 动态类型数据
    private LabelTabListData _idListData;
    // 板块数据
    private LabelDetailData _labelDetailData;
    private GameObject typeItem;
    
    private PageMgr _pageView;
    private GameObject _pageContent;
    private GameObject pageItem;

    UIImage _titleBg;
    UIText _title;
    UIImage _labelPic;
    UIText _subTitle;
    UIText _activeNum;
    UIText _labelDesc;
    GameObject _textExpandBtn;
    GameObject _textFoldBtn;
    
    GameObject _bottom;
    GameObject _pageLoading;
    GameObject _pageReload;
    
    public override void OnInit(GameObject Go)
    {
        // relatedGameObject is read by fixed position, so the prefab's list order must match these
        // indices. Entries 8, 14 and 15 are not read here.
        GameObject[] gos = m_Dlg.relatedGameObject;
        loadingObj = gos[0];
        reloadObj = gos[1];
        _typeScrollView = gos[2];
        _typeContent = gos[3];
        typeItem = gos[4];
        _pageView = gos[5].GetComponent<PageMgr>();
        _pageContent = gos[6];
        pageItem = gos[7];
        _titleBg = gos[9].GetComponent<UIImage>();
        _title = gos[10].GetComponent<UIText>();;
        _labelPic = gos[11].GetComponent<UIImage>();
        _subTitle = gos[12].GetComponent<UIText>();
        _activeNum = gos[13].GetComponent<UIText>();
        _labelDesc = gos[16].GetComponent<UIText>();
        _textExpandBtn = gos[17];
        _textFoldBtn = gos[18];
        _bottom = gos[19];
        _pageLoading = gos[20];
        _pageReload = gos[21];
        //返回按钮
        SetEvent(GangUpLimit, 2,  OnCloseButtonClick);
        // Each SetEvent pairs two ids with a handler. The constant GangUpLimit (10) is the first
        // id for most buttons, so changing the page size also changes those registrations. The id
        // 4000 matches the controlID that InitTypeList gives every tab toggle.
        SetEvent(160, 101,  OnPageChange);
        SetEvent(22, 4000, OnToggleTypeClick);
        SetEvent(171, 1000, OnListPageChange);
        SetEvent(170, 1000, OnPageItemInit);
        SetEvent(GangUpLimit, 8001, OnPageReload);
        SetEvent(GangUpLimit, 157, OnSearchClick);
        SetEvent(GangUpLimit, -100, OnReloadButtonClick);
        SetEvent(GangUpLimit, -200, OnPageReloadButtonClick);
        SetEvent(GangUpLimit, 200, OnPublishButtonClick);
        SetEvent(GangUpLimit, 100, OnExpandTextButtonClick);
        SetEvent(GangUpLimit, 300, OnFoldTextButtonClick);
        SetEvent(15, 313, OnActivityBannerButtonClick);
    }

    /// <summary>
    /// Captured in OnShow before any detail refresh moves the bottom panel, and restored in OnHide.
    /// RefreshSquareLabelDetail always shifts the panel relative to its current position.
    /// </summary>
    private Vector2 _bottomOriginalAnchorPos;
    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().AddEvent("UI_RefreshSquareLabelDetail", RefreshSquareLabelDetail);
        LE_Event_Mgr.Get().AddEvent("UI_RefreshSquarePostLabelTabs", RefreshSquareLabelTab);
        LE_Event_Mgr.Get().AddEvent("UI_RefreshSquareLabelDataLoadState", RefreshSquareLabelLoadState);
        LE_Event_Mgr.Get().AddEvent("UI_RefreshSquareLabelDataReLoadState", RefreshSquareLabelReLoadState);
        _bottomOriginalAnchorPos = _bottom.transform.rectTransform().anchoredPosition;
        RequestData();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        DlgBottom._ins.Open();
        LE_Event_Mgr.Get().DelEvent("UI_RefreshSquareLabelDetail", RefreshSquareLabelDetail);
        LE_Event_Mgr.Get().DelEvent("UI_RefreshSquarePostLabelTabs", RefreshSquareLabelTab);
        LE_Event_Mgr.Get().DelEvent("UI_RefreshSquareLabelDataLoadState", RefreshSquareLabelLoadState);
        LE_Event_Mgr.Get().DelEvent("UI_RefreshSquareLabelDataReLoadState", RefreshSquareLabelReLoadState);
        // Both timers are removed so a pending timeout cannot switch loading or reload objects
        // after the dialog is hidden.
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        
        TimerManager.Instance.RemoveTimer(_pageLoadingTimer);
        
        if (DlgFloat._ins.m_OnOpen)
        {
            // Remote audio is unmuted only while DlgFloat reports it is open.
            AgoraManager.inst.MuteAllRemoteAudioStreams(false);
        }
        IxsaRa.Singleton<TW_SquareMod>.Inst.ClearSquareLabelLoadState();
        TextureLoader.Inst.CleanLoadList();
        _bottom.transform.rectTransform().anchoredPosition = _bottomOriginalAnchorPos;
        // _dataMap must be emptied here because InitTypeList inserts tab ids with Dictionary.Add,
        // which throws on a key that is already present.
        _pageView.Clear();
        tg_list.Clear();
        _dataMap.Clear();
        _idListData = null;
        pageTypeList.Clear();
        _pageIndexMap.Clear();
        pageList.Clear();
        currentList = null;
        currentPage = null;
    }

    private void RefreshSquareLabelDetail(object b = null)
    {
        LabelDetailData typeData = b as LabelDetailData;
        if (null == typeData)
            return;
        _labelDetailData = typeData;
        _title.SetText("#"+typeData.LabelName);
         
        // The same picture is loaded twice: once as the header background, which is rescaled in
        // the callback, and once as the small label image.
        HttpLoad.inst.LoadGif(typeData.LabelPic, _titleBg,(() =>
        {
            if (_titleBg.sprite == null)
            {
                return;
            }
            float spriteWidth = _titleBg.sprite.rect.width;
            float spriteHeight = _titleBg.sprite.rect.height;
 
            // Cover-fit into a 750x300 box: the larger factor makes both sides at least fill the
            // box. Example: a 500x500 sprite gives scaleX 1.5 and scaleY 0.6, so scale is 1.5 and
            // the size becomes 750x750, which overflows vertically.
            float scaleX = 750f / spriteWidth;
            float scaleY = 300f / spriteHeight;
            float scale = Mathf.Max(scaleX, scaleY);
 
            _titleBg.rectTransform.sizeDelta = new Vector2(spriteWidth, spriteHeight) * scale;
        }));
        HttpLoad.inst.LoadGif(typeData.LabelPic, _labelPic);
        _subTitle.SetText("#"+typeData.LabelName);
        _activeNum.SetText(string.Format("{0}个动态", typeData.PostNum));
        float lastDescHeight = _labelDesc.rectTransform.sizeDelta.y;
        string desc = _labelDetailData.LabelDesc;
        Debugger.Log("RefreshSquareLabelDetail:"+desc.Length);
        // Descriptions up to 136 places, as measured by CalculatePlaces, are shown whole with no
        // buttons. Longer text is cut to 136 places by InterceptPlaces, followed by an ellipsis
        // and the expand button.
        if (StringUtil.CalculatePlaces(desc) <= 136)
        {
            _labelDesc.SetText(desc);
            _textExpandBtn.SetActive(false);
            _textFoldBtn.SetActive(false);
        }
        else
        {
            string shortText = StringUtil.InterceptPlaces(desc, 136);
            _labelDesc.SetText(shortText + "...");
            _textExpandBtn.SetActive(true);
        }
        // The layout is rebuilt immediately so that sizeDelta.y reflects the new text before the
        // height difference is measured.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_labelDesc.rectTransform);
        float currentDescHeight = _labelDesc.rectTransform.sizeDelta.y;
        float deltaY = currentDescHeight - lastDescHeight;
        RectTransform bottom = _bottom.transform.rectTransform();
        var anchoredPosition = bottom.anchoredPosition;
        // Moving anchoredPosition shifts both edges of the bottom panel. Resetting offsetMin.y to
        // 0 then restores the lower edge, so only the top edge drops, by deltaY plus a 30 gap, and
        // the panel shrinks by that amount. Example: a description growing from 40 to 100 gives
        // deltaY 60, so the top edge drops by 90.
        anchoredPosition = new Vector2(anchoredPosition.x, anchoredPosition.y - deltaY - 30);
        bottom.anchoredPosition = anchoredPosition;
        Vector2 offsetMin = bottom.offsetMin;
        bottom.offsetMin = new Vector2(offsetMin.x, 0);
    }
    
    private void RefreshSquareLabelTab(object b = null)
    {
        LabelTabListData typeData = b as LabelTabListData;
        if (null == typeData)
            return;
        // The tab list is stored before InitTypeList runs because InitTypeList, UpdatePageData and
        // OnPageItemInit all index into _idListData.List.
        _idListData = typeData;
        InitTypeList();
    }

    private void RefreshSquareLabelLoadState(object b = null)
    {
        // Convert.ToInt32 turns the payload into a flag: 1 shows the state and any other value
        // hides it. A null payload converts to 0.
        int typeData = Convert.ToInt32(b);
        Showloading(typeData);
    }
    
    private void RefreshSquareLabelReLoadState(object b = null)
    {
        int typeData = Convert.ToInt32(b);
        ShowReload(typeData);
    }

    public override void Clear()
    {
        // Performs the same data reset as OnHide, but does not touch events, timers or the bottom
        // panel position.
        base.Clear();
        _pageView.Clear();
        tg_list.Clear();
        _dataMap.Clear();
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
        LE_Event_Mgr.Get().DispatchEvent("OnMemClear", null);
    }

    #endregion
    
    #region Button
    private void OnCloseButtonClick(int arg1, object arg2)
    {
        // Close runs first. The name is popped only when this dialog is on top, so the stack is
        // untouched otherwise, and TopUIName is refreshed only if entries remain.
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

    public override void NativeBackBtnEvent(object b)
    {
        Debugger.Log("NativeBackBtnEvent TopUIName:"+TopUIName+" mzName:"+mz_Name);
        // The back key closes the dialog only when it is the top entry; otherwise the event is
        // ignored.
        if (TopUIName == mz_Name)
        {
            Debugger.Log("NativeBackBtnEvent TopUIName1:"+TopUIName+" mzName:"+mz_Name);
            OnCloseButtonClick(0, null);
        }
    }
    //没有数据刷新按钮
    private void OnReloadButtonClick(int a,object b)
    {
        _pageView.Clear();
        // _dataMap is cleared before RequestData because InitTypeList adds every tab id again.
        _dataMap.Clear();
        RequestData();
    }
    
    //列表上拉加载的失败按钮
    private void OnPageReloadButtonClick(int a,object b)
    {
        // Moves to the current tab position again, which is the same value a tab toggle sends with
        // control id 4000.
        OnToggleTypeClick(4000, _currentToggleIndex);
    }

    private void OnSearchClick(int a,object b)
    {
        DlgSearch._ins.Open(null, null, 5);
    }
    
    private void OnPublishButtonClick(int arg1, object arg2)
    {
        int parentId = _labelDetailData.ParentId;
        int labelId = _labelDetailData.LabelId;
        // The post dialog receives the parent id and the label id, in that order, as a two-element
        // array. Both values are read from _labelDetailData, which RefreshSquareLabelDetail sets.
        object[] data = new object[2] { parentId, labelId };
        DlgSquarePost._ins.Open(null, null, data);
    }
    private void OnExpandTextButtonClick(int arg1, object arg2)
    {
        Debugger.Log("OnExpandTextButtonClick");
        string desc = _labelDetailData.LabelDesc;
        // Shows the full text and moves the bottom panel's top edge down by the growth in height.
        // The extra 30 gap is not added again here, because the detail refresh already applied it.
        // The expand button is swapped for the fold button, which is shifted down by the same
        // amount so it sits under the longer text.
        float lastDescHeight = _labelDesc.rectTransform.sizeDelta.y;
        _labelDesc.SetText(desc);
        LayoutRebuilder.ForceRebuildLayoutImmediate(_labelDesc.rectTransform);
        float currentDescHeight = _labelDesc.rectTransform.sizeDelta.y;
        float deltaY = currentDescHeight - lastDescHeight;
        var bottom = _bottom.transform.rectTransform();
        var anchoredPosition = bottom.anchoredPosition;
        anchoredPosition = new Vector2(anchoredPosition.x, anchoredPosition.y - deltaY);
        bottom.anchoredPosition = anchoredPosition;
        bottom.offsetMin = new Vector2(bottom.offsetMin.x, 0);
        _textExpandBtn.SetActive(false);
        _textFoldBtn.SetActive(true);
        RectTransform foldController = _textFoldBtn.transform.rectTransform();
        {
            var anchoredPosition1 = foldController.anchoredPosition;
            anchoredPosition1 = new Vector2(anchoredPosition1.x, anchoredPosition1.y - deltaY);
            foldController.anchoredPosition = anchoredPosition1;
        }
    }
    
    private void OnFoldTextButtonClick(int arg1, object arg2)
    {
        Debugger.Log("OnFoldTextButtonClick");
        // Reverses the expand step: the text returns to the 136-place cut, so deltaY is negative
        // and the panel edge and fold button move back up. Example: a height going from 200 to 100
        // gives deltaY -100, so both move up by 100. The fold button is hidden after the shift, so
        // its position is ready for the next expand.
        float lastDescHeight = _labelDesc.rectTransform.sizeDelta.y;
        string desc = _labelDetailData.LabelDesc;
        Debugger.Log("RefreshSquareLabelDetail:"+desc.Length);
        if (StringUtil.CalculatePlaces(desc) <= 136)
        {
            _labelDesc.SetText(desc);
            _textExpandBtn.SetActive(false);
            _textFoldBtn.SetActive(false);
        }
        else
        {
            string shortText = StringUtil.InterceptPlaces(desc, 136);
            _labelDesc.SetText(shortText + "...");
            _textFoldBtn.SetActive(false);
            _textExpandBtn.SetActive(true);
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate(_labelDesc.rectTransform);
        float currentDescHeight = _labelDesc.rectTransform.sizeDelta.y;
        float deltaY = currentDescHeight - lastDescHeight;
        var bottom = _bottom.transform.rectTransform();
        var anchoredPosition = bottom.anchoredPosition;
        anchoredPosition = new Vector2(anchoredPosition.x, anchoredPosition.y - deltaY);
        bottom.anchoredPosition = anchoredPosition;
        Vector2 offsetMin = bottom.offsetMin;
        bottom.offsetMin = new Vector2(offsetMin.x, 0);
        RectTransform foldController = _textFoldBtn.transform.rectTransform();
        {
            var anchoredPosition1 = foldController.anchoredPosition;
            anchoredPosition1 = new Vector2(anchoredPosition1.x, anchoredPosition1.y - deltaY);
            foldController.anchoredPosition = anchoredPosition1;
        }
    }
    
    private void OnActivityBannerButtonClick(int arg1, object arg2)
    {
        // The argument is used as a link only when it is a string; anything else becomes null
        // through as, and nothing opens. ProcessPageDataCallback sets each banner button's url
        // from ActiveUrl.
        string href = arg2 as string;
        Debugger.Log("OnActivityBannerButtonClick:" + href);
        if (!string.IsNullOrEmpty(href))
        {
            RALBETOR.OpenWebView(href);
        }
    }

    #endregion

    private void OnPageReload(int a, object b)
    {
        // currentPage is set only by PageToByData, so nothing happens before a tab has been shown.
        // Otherwise the current tab reloads its first batch in mode 0.
        if (currentPage != null)
        {
            UpdatePageData(currentList, 0, currentPage);
        }
    }

    private void OnToggleTypeClick(int a, object b)
    {
        // b is the toggle's value, which InitTypeList sets to the tab's position i, not its id.
        int index = Convert.ToInt32(b);
        _pageView.Page2Index(index);
    }

    private void OnListPageChange(int a, object b)
    {
        Debugger.LogError("OnListPageChange");
        object[] arg = b as object[];
        int last_page = (int)arg[0];
        // Unity's Mathf.Sign returns 1 for zero and for positive numbers, so the mode here is only
        // 1 or -1. Examples: 3 gives 1 (append with cursor), 0 gives 1, and -2 gives -1 (refresh
        // from an empty cursor). No page transform is passed, so the banner and failure object are
        // left alone.
        int result = (int)Mathf.Sign((float)last_page);
        Transform page = arg[1] as Transform;
        UIListViewPage m_ViewList = page.GetComponent<UIListViewPage>();
        //加载数据
        UpdatePageData(m_ViewList, result);
    }
    
    private void OnPageItemInit(int a, object b)
    {
        object[] arg = b as object[];
        // Items are numbered across pages, with GangUpLimit items per page. Example: page 2, slot
        // 3 gives 2*10+3 = 23, which is the position in PostInfoBeans. Slots beyond the cached
        // posts are left unchanged.
        int index = (int)arg[0] * GangUpLimit + (int)arg[1];
        Transform item = (Transform)arg[2];
        SquarePostList m_hotList = null;
        int navId = _idListData.List[_currentToggleIndex].Id;
        if (_dataMap.ContainsKey(navId))
        {
            m_hotList = _dataMap[navId];
        }
        if (m_hotList != null && m_hotList.PostInfoBeans.Count > index)
        {
            SquarePostItem squarePostItem = item.gameObject.GetComponent<SquarePostItem>();
            // The SquarePostItem component is added and initialised once per item object; later
            // binds only call SetItem.
            if (squarePostItem == null)
            {
                squarePostItem = item.gameObject.AddComponent<SquarePostItem>();
                squarePostItem.Init();
            }
            squarePostItem.SetItem(index, m_hotList.PostInfoBeans[index]);
        }
    }
    
    private UIListViewPage currentList;
    private Transform currentPage;
    /// <summary>
    /// 更新页面数据
    /// 0 默认加载 1 上拉加载 -1 下拉刷新
    /// </summary>
    /// <param name="m_ViewList"></param>
    /// <param name="loadMode"></param>
    /// <param name="page"></param>
    private void UpdatePageData(UIListViewPage m_ViewList, int loadMode = 0, Transform page = null)
    {
        SquarePostList m_hotList = null;
        // The request always targets the selected tab. Its _dataMap entry may still be null if the
        // tab has not loaded yet.
        int navId =_idListData.List[_currentToggleIndex].Id;
        if (_dataMap.ContainsKey(navId))
        {
            m_hotList = _dataMap[navId];
        }
        string pageCursor = "";
        switch (loadMode)
        {
            case -1:
                Debugger.LogError("下拉刷新");
                break;
            case 0:
                ShowPageloading(true);
                // In mode 0 without a page, the page is taken from the first related object of the
                // list's UIItem.
                if (page == null)
                {
                    GameObject[] arg = m_ViewList.gameObject.GetComponent<UIItem>().relatedGameObject;
                    page = arg[0].transform;
                }
                break;
            case 1:
                Debugger.LogError("上拉加载");
                // When the cached list reports IsMore 0, no request is sent and AddPage is called
                // with no data. With no cached list, mode 1 sends an empty cursor, and the
                // callback treats the reply as a fresh first batch.
                if (m_hotList != null && m_hotList.IsMore == 0)
                {
                    m_ViewList.AddPage();
                    Debugger.LogError("没有更多信息");
                    return;
                }
                if (m_hotList != null)
                    pageCursor = m_hotList.PageCursor;
                break;
        }
        // relatedGameObject[2] is hidden before each request; the callback shows it again only
        // when a request fails for a tab that has no data.
        if (page != null)
        {
            page.GetComponent<UIItem>().relatedGameObject[2].SetActive(false);
        }
        // The callback captures navId and the list cached at request time, so a late reply is
        // stored under the tab it was requested for, even after a tab switch.
        IxsaRa.Singleton<TW_SquareMod>.Inst.SquarePostListInLabel(_labelId, navId, pageCursor, (a, b) => { ProcessPageDataCallback(m_ViewList, page, navId, loadMode, m_hotList, a, b); });
    }

    private void ProcessPageDataCallback(UIListViewPage m_ViewList, Transform page, int navId, int loadMode, SquarePostList m_hotList, bool a, SquarePostList b)
    {
        ShowPageloading(false);
        if (a)
        {
            // The append path runs only in mode 1 with an existing list. _pageIndexMap already
            // holds navId at this point, because a non-null list is only cached by the replace
            // branch, which also sets the index to 0. Example: two appends raise it to 2, which
            // AddPage receives along with the batch size. The index still rises when a batch is
            // empty.
            if (loadMode > 0 && m_hotList != null)
            {
                _pageIndexMap[navId] += 1;
                if (b.PostInfoBeans.Count > 0)
                {
                    m_hotList.PostInfoBeans.AddRange(b.PostInfoBeans);
                    _dataMap[navId] = m_hotList;
                    m_hotList.IsMore = b.IsMore;
                    m_hotList.PageCursor = b.PageCursor;
                    m_ViewList.AddPage(b.PostInfoBeans.Count, _pageIndexMap[navId]);
                }
                else
                {
                    m_ViewList.AddPage();
                }
            }
            else
            {
                // Modes 0 and -1, and mode 1 with nothing cached, replace the tab's data and reset
                // its page index.
                m_hotList = b;
                _pageIndexMap[navId] = 0;
                _dataMap[navId] = m_hotList;
                // The activity banner is rebuilt only for the tab whose id is 1, and only when a
                // page transform was given. Entries with an empty Url are skipped, and the banner
                // is hidden if no items remain.
                if (m_hotList != null && m_hotList.LabelDetail != null && navId == 1 && page != null)
                {
                    GameObject activityBanner = page.GetComponent<UIItem>().relatedGameObject[8];
                    GameObject content = activityBanner.GetComponent<UIItem>().relatedGameObject[0];
                    GameObject bannerItem = activityBanner.GetComponent<UIItem>().relatedGameObject[1];
                    Utils.ClearChild(content.transform);
                    activityBanner.SetActive(true);
                    for (int i = 0; i < m_hotList.LabelDetail.Count; i++)
                    {
                        LabelDetailInfo bannerData = m_hotList.LabelDetail[i];
                        if (!string.IsNullOrEmpty(bannerData.Url))
                        {
                            GameObject item = GameObject.Instantiate(bannerItem, content.transform);
                            item.SetActive(true);
                            GameObject[] goUIItem = item.GetComponent<UIItem>().relatedGameObject;
                            goUIItem[1].GetComponent<UIButton>().url = bannerData.ActiveUrl;
                            HttpLoad.inst.LoadGif(bannerData.Url, goUIItem[0].GetComponent<UIImage>(), () =>
                            {
                                // goUIItem[2] is hidden once the image load callback runs.
                                goUIItem[2].SetActive(false);
                            });
                        }
                    }
                    if (content.transform.childCount < 1)
                        activityBanner.SetActive(false);
                }
                // 设置
                if (m_hotList == null || m_hotList.PostInfoBeans == null)
                {
                    m_ViewList.ReSize(0);
                    return;
                }
                // The list is sized to the full cached count; OnPageItemInit fills each visible
                // slot from _dataMap.
                m_ViewList.ReSize(m_hotList.PostInfoBeans.Count);
            }
        }
        else
        {
            // On failure, any data already shown stays on screen. The page's failure object
            // appears only when there is a page and nothing was cached for the tab.
            if (page != null && m_hotList == null)
            {
                page.GetComponent<UIItem>().relatedGameObject[2].SetActive(true);
            }
        }
    }

    private void OnPageChange(int a, object b)
    {
        object[] arg = b as object[];
        int index = (int)arg[0];
        Transform page = arg[1] as Transform;
        // Indices beyond the built toggles are ignored; otherwise the matching toggle is switched
        // on before the page data is checked.
        if (tg_list.Count > index)
        {
            tg_list[index].isOn = true;
            PageToByData(index, page);
        }
    }

    private void PageToByData(int index, Transform page)
    {
        LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading", 0);
        // The gap grows with the distance between tabs, and switching to the same tab uses 60.
        // Example: moving from tab 1 to tab 4 gives 12*3 = 36.
        float gap = 12f * Mathf.Abs(_currentToggleIndex - index);
        if (gap == 0)
        {
            gap = 60;
        }
        // The scroll target is index*1.2 divided by the tab count. Example: index 2 of 5 tabs
        // gives 0.48.
        _typeScrollView.GetComponent<KaiHeiTabScrollViewAnimation>().PlayScrollAnimation((float)index * 1.2f / (float)_idListData.List.Count, gap);
        _currentToggleIndex = index;
        int navId = _idListData.List[_currentToggleIndex].Id;
        currentPage = page;
        SquarePostList m_hotList = null;
        if (_dataMap.ContainsKey(navId))
        {
            m_hotList = _dataMap[navId];
        }
        // Data is fetched only when the tab has nothing cached (null or zero posts). currentList
        // changes only on this path, while currentPage changes on every switch.
        if (m_hotList == null || m_hotList.PostInfoBeans.Count == 0)
        {
            UIListViewPage m_ViewList = page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>();
            currentList = m_ViewList;
            UpdatePageData(m_ViewList, 0, page);
        }
    }

    private void Showloading(object b = null)
    {
        // GetPageData passes true, which converts to 1. Every call cancels the previous timer and
        // hides the reload object. A value of 1 starts a new timer with delay argument 8; if
        // loading is still on when it fires, loading is hidden and reload is shown.
        int index = Convert.ToInt32(b);
        loadingObj.SetActive(index == 1);
        ShowReload(0);
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        m_ApplayTimer = null;
        if (index == 1)
        {
            m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.Macro, false, 8, () =>
            {
                loadingObj.SetActive(false);
                ShowReload(1);
                m_ApplayTimer = null;
            });
        }
    }
    
    private void ShowPageloading(object b = null)
    {
        // Works like Showloading but uses the page-level objects and _pageLoadingTimer.
        // UpdatePageData turns it on in mode 0, and every callback turns it off.
        int index = Convert.ToInt32(b);
        _pageLoading.SetActive(index == 1);
        ShowPageReload(0);
        TimerManager.Instance.RemoveTimer(_pageLoadingTimer);
        _pageLoadingTimer = null;
        if (index == 1)
        {
            _pageLoadingTimer = TimerManager.Instance.CreateTimer(TimerType.Macro, false, 8, () =>
            {
                _pageLoading.SetActive(false);
                ShowPageReload(1);
                _pageLoadingTimer = null;
            });
        }
    }

    private void ShowReload(object b = null)
    {
        int index = Convert.ToInt32(b);
        reloadObj.SetActive(index == 1);
    }
    
    private void ShowPageReload(object b = null)
    {
        int index = Convert.ToInt32(b);
        _pageReload.SetActive(index == 1);
    }

    private void RequestData()
    {
        // Clears the previous pages, the page view's own list, the toggles and the tab objects,
        // because InitTypeList appends new ones. _dataMap is not cleared here;
        // OnReloadButtonClick, OnHide and Clear empty it.
        pageList.Clear();
        _pageView.pageLst.Clear();
        tg_list.Clear();
        Utils.ClearChild(_typeContent.transform);
        GetPageData();
    }
    
    private void GetPageData()
    {
        // Turns on the dialog-wide loading overlay and its timeout before requesting the label's
        // tabs and details.
        Showloading(true);
        IxsaRa.Singleton<TW_SquareMod>.Inst.SquarePostLabelTabs(_labelId);
        IxsaRa.Singleton<TW_SquareMod>.Inst.SquarePostLabelDetail(_labelId);
    }

    private void InitTypeList()
    {
        ToggleGroup tggroup = _typeContent.GetComponent<ToggleGroup>();
        for (int i = 0; i < _idListData.List.Count; i++)
        {
            LabelTab typeData = _idListData.List[i];
            GameObject item = GameObject.Instantiate(typeItem, _typeContent.transform);
            GameObject[] goUIItem = item.GetComponent<UIItem>().relatedGameObject;
            UIToggle m_toggle = goUIItem[0].GetComponent<UIToggle>();
            // controlID 4000 together with value i makes a click on this toggle reach
            // OnToggleTypeClick with the tab's position.
            m_toggle.controlID = 4000;
            m_toggle.value = i;
            //普通按钮  和选中按钮文字
            goUIItem[0].GetComponent<UIText>().text = typeData.Title;
            goUIItem[1].GetComponent<UIText>().text = typeData.Title;
            goUIItem[2].GetComponent<UIText>().text = typeData.Title;
            m_toggle.group = tggroup;
            item.transform.localScale = Vector3.one;
            m_toggle.SetMode();
            // Only the tab whose Id equals DefaultId starts switched on.
            m_toggle.isOn = _idListData.List[i].Id == _idListData.DefaultId;
            tg_list.Add(m_toggle);
            // The null placeholder marks the tab as not loaded. Add throws if a tab id appears
            // twice or is left over from an earlier build.
            _dataMap.Add(typeData.Id,null);
            GameObject page = GameObject.Instantiate(pageItem, _pageContent.transform);
            page.transform.localScale = Vector3.one;
            pageList.Add(page);
            // Page i in the page view lines up with toggle i and with _idListData.List[i].
            _pageView.AddChild(i, page.transform);
            page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>().SetMod();
            // If no tab matches DefaultId, _currentToggleIndex keeps its previous value, which is
            // 1 at first.
            if (_idListData.List[i].Id == _idListData.DefaultId)
            {
                _currentToggleIndex = i;
            }
        }
        // Moves the page view to the chosen tab once every page has been created.
        OnToggleTypeClick(4000, _currentToggleIndex);
    }
}
