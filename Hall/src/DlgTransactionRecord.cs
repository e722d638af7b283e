/*
 * Shows transaction records as a row of category tabs, each with its own paged, scrolling list,
 * using menus and records held by the TW_MyMod singleton. On show, cached menus build the tabs at
 * once; otherwise page 1 is requested first and the tabs are built when it succeeds, while a
 * ten-second timer shows the load-failed panel unless it is cancelled. Tabs, pages and the per-tab
 * page counters are parallel lists indexed by _currentKaiHeiToggleIndex, and InitTypeList rebuilds
 * them all together. Selecting a tab scrolls the pager, fills its list from cached records and
 * requests page 1 again. Reaching the list end requests the next page until the total is reached.
 */
using System.Collections.Generic;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 交易记录
/// </summary>
public class DlgTransactionRecord : DlgBase
{
    public static DlgTransactionRecord _ins = new DlgTransactionRecord();

    private GameObject TransactionRecordTypeContent;
    private GameObject TransactionRecordContent;
    /// <summary>
    /// Records of the selected type, replaced by the cached map entry on each fill; OnItemChange
    /// reads rows from it by index.
    /// </summary>
    private List<TransactionData> _TransactionList = new List<TransactionData>();
    /// <summary>
    /// One toggle per menu, in menu order, so a tab index also indexes this list.
    /// </summary>
    private List<UIToggle> tg_list = new List<UIToggle>(); //分页

    /// <summary>
    /// One scrolling-list page per menu, added to the pager under the same index as its toggle.
    /// </summary>
    private List<GameObject> m_PageList = new List<GameObject>();

    public int cur_type;
    
    private PageMgr _pageView;
    private UIScrollView _UIScroll;
    /// <summary>
    /// Selected tab; the shared index into tg_list, m_PageList, pageIndex and pageTotal.
    /// </summary>
    private int _currentKaiHeiToggleIndex;
    
    /// <summary>
    /// Last loaded page number and page total for each tab, both reset to 1 whenever the tabs are
    /// rebuilt.
    /// </summary>
    public List<int> pageIndex = new List<int>();
    public List<int> pageTotal = new List<int>();
    /// <summary>
    /// Set by DoFirstLoad so the next PageTo shows the records just loaded without requesting them
    /// again; PageTo clears it.
    /// </summary>
    private bool mFirstOpen;
    private GameObject loadFailed;
    private GmTimer _gmTimer;
    private GameObject loadingEffect;


    public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
    {
        base.LoadPrefab("DlgTransactionRecord", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(UnityEngine.GameObject Go)
    {
        // Related objects are read by fixed slot, so the prefab must keep this order: tab
        // template, tab container, pager, list template, failed panel, scroll view, page
        // container, loading effect.
        GameObject[] objs = m_Dlg.relatedGameObject;
        m_Cmp["TransactionRecordTypeItem"] = objs[0];
        TransactionRecordTypeContent = objs[1];
        _pageView = objs[2].GetComponent<PageMgr>();
        m_Cmp["Wrap_TransactionRecordList"] = objs[3];
        loadFailed = objs[4];
        _UIScroll = objs[5].GetComponent<UIScrollView>();
        TransactionRecordContent = objs[6];
        loadingEffect = objs[7];
        
        // 关闭当前页面
        SetEvent((int) ENUM_BTN_EVENTS.ENUM_BTN_CLOSE, -1, GoBack);
        //刷新按钮
        SetEvent((int) ENUM_BTN_EVENTS.ENUM_BTN_CLOSE, (int) ENUM_TransactionRecord.Refresh, OnRefreshClick);

        // 分类切换列表
        SetEvent((int) ENUM_COMMON_EVENTS.ENUM_SP_CHANGED, (int) ENUM_TransactionRecord.ListTypes, OnToggleTypeClick);

        // 商品列表的 item 变化
        SetEvent((int) EventControlDefine.UpdateableScrollingList, (int) ENUM_TransactionRecord.UpdateableScrollingList, OnItemChange);

        // 翻页处理
        SetEvent((int) EventControlDefine.PageUpdate, (int) ENUM_TransactionRecord.UpdateableScrollingList, OnPageUpdate);
        SetEvent((int) EventControlDefine.PageLoadMore, (int) ENUM_TransactionRecord.UpdateableScrollingList, OnPageLoadMore);
        // A full reload is handled like a page update, restarting from page 1.
        SetEvent((int) EventControlDefine.ReloadAll, (int) ENUM_TransactionRecord.UpdateableScrollingList, OnPageUpdate);

        // 快速跳转平台
        SetEvent((int) ENUM_Page.PageFastJump, (int) ENUM_Page.Changed, OnPageChange);
    }

    public override void Clear()
    {
        base.Clear();
        _TransactionList.Clear();
        tg_list.Clear();
    }

    public override void OnShow()
    {
        base.OnShow();
        // Shows the load-failed panel after 10 seconds unless InitTypeList removes this timer
        // first.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.HallTimer, false, 10f, ShowTimeOutLoadFail);
        if (IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMenus != null && IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMenus.Count > 0)
        {
            mFirstOpen = false;
            InitTypeList();
        }
        else
        {
            DoFirstLoad();
        }
    }

    /// <summary>
    /// 加载类型列表
    /// </summary>
    private void InitTypeList()
    {
        // Menus are available at this point, so the pending timeout is cancelled.
        if (_gmTimer != null)TimerManager.Instance.RemoveTimer(_gmTimer);
        // Old toggles and pages are destroyed and every per-tab list emptied, so the loop rebuilds
        // them from empty at the same length as the menu list.
        foreach (Transform child in TransactionRecordTypeContent.transform)
        {
            Object.Destroy(child.gameObject);
        }
        tg_list.Clear();
        foreach (GameObject page in m_PageList)
        {
            if (page != null) Object.Destroy(page);
        }
        m_PageList.Clear();
        _pageView.pageLst.Clear();
        pageIndex.Clear();
        pageTotal.Clear();
        ToggleGroup tg = TransactionRecordTypeContent.GetComponent<ToggleGroup>();
        List<TransactionRecordMenu> transactionRecordMenus = IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMenus;
        for (int i = 0; i < transactionRecordMenus.Count; i++)
        {
            TransactionRecordMenu menu = transactionRecordMenus[i];
            GameObject item = Object.Instantiate(m_Cmp["TransactionRecordTypeItem"] as GameObject);
            GameObject[] objs = item.GetComponent<UIItem>().relatedGameObject;
            UIToggle tg_item = objs[0].GetComponent<UIToggle>();
            tg_item.controlID = (int) ENUM_TransactionRecord.ListTypes;
            // The toggle value is the tab index, which OnToggleTypeClick reads back.
            tg_item.value = i;
            objs[1].GetComponent<UIText>().text = menu.name;
            objs[2].GetComponent<UIText>().text = menu.name;
            tg_item.group = tg;
            item.transform.parent = TransactionRecordTypeContent.transform;
            item.transform.localScale = Vector3.one;
            tg_item.SetMode();
            tg_item.isOn = i == 0;
            tg_list.Add(tg_item);

            // 自动生成翻页
            GameObject wraplist = Object.Instantiate(m_Cmp["Wrap_TransactionRecordList"] as GameObject);
            wraplist.transform.parent = TransactionRecordContent.transform;
            wraplist.transform.localScale = Vector3.one;
            // Each page takes the size of the page container's parent rect.
            wraplist.GetComponent<RectTransform>().sizeDelta = TransactionRecordContent.transform.parent.rectTransform().rect.size;
            m_PageList.Add(wraplist);

            // 添加翻页
            _pageView.AddChild(i, wraplist.transform);
            pageIndex.Add(1);
            pageTotal.Add(1);
        }

        // Reselects the tab that was current before the rebuild, which is tab 0 on the first
        // build.
        OnToggleTypeClick((int) ENUM_TransactionRecord.ListTypes, _currentKaiHeiToggleIndex);
    }
    
    /// <summary>
    /// 关闭交易记录界面
    /// </summary>
    private void GoBack(int a, object b)
    {
        Close();
    }

    /// <summary>
    /// 刷新按钮
    /// </summary>
    private void OnRefreshClick(int a, object b)
    {
        // Restarts the ten-second timeout before reloading.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.HallTimer, false, 10f, ShowTimeOutLoadFail);
        loadFailed.SetActive(false);
        loadingEffect.SetActive(true);
        DoFirstLoad();
    }

    /// <summary>
    /// 第一次加载
    /// </summary>
    private void DoFirstLoad()
    {
        mFirstOpen = true;
        loadingEffect.SetActive(true);
        loadFailed.SetActive(false);
        IxsaRa.Singleton<TW_MyMod>.Inst.GetTransactionRecordListByType(cur_type,1, (state, page, total) =>
        {
            if (!state)
            {
                ShowTimeOutLoadFail();
                return;
            }

            loadingEffect.SetActive(false);
            // Tabs are rebuilt before the counters are written, because InitTypeList empties and
            // refills pageIndex and pageTotal; written earlier, the values would be lost or the
            // index out of range.
            InitTypeList();
            pageIndex[_currentKaiHeiToggleIndex] = page;
            pageTotal[_currentKaiHeiToggleIndex] = total;
        });
    }
    
    private void ShowTimeOutLoadFail()
    {
        loadFailed.SetActive(true);
        loadingEffect.SetActive(false);
    }
    
    /// <summary>
    /// 页面改变
    /// </summary>
    private void OnPageChange(int a, object b)
    {
        // The first element of the parameter array is the target tab index; an index with no
        // toggle is ignored.
        int page = (int) (b as object[])[0];
        if (tg_list.Count > page)
        {
            tg_list[page].isOn = true;
            PageTo(page);
        }
    }
    
    /// <summary>
    /// 跳转到指定平台
    /// </summary>
    private void PageTo(int index)
    {
        // Stops when no menus are loaded or the index exceeds the menu count.
        if (IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMenus == null || IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMenus.Count < index)
            return;
        // Scroll target is index × 1.1 ÷ menu count and the second argument is 12 per tab moved:
        // with 4 menus, going from tab 0 to tab 2 gives 0.55 and 24.
        _UIScroll.GetComponent<KaiHeiTabScrollViewAnimation>().PlayScrollAnimation(index* 1.1f /IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMenus.Count, UnityEngine.Mathf.Abs(_currentKaiHeiToggleIndex-index)*12);
        _currentKaiHeiToggleIndex = index;

        // 列表类型
        cur_type = IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMenus[index].type;
        if (mFirstOpen)
        {
            mFirstOpen = false;
            FillThePage();
        }
        else
        {
            // Cached records are shown at once while page 1 is fetched again.
            if (IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMap.ContainsKey(cur_type))//字典有值时先填充
            {
                FillThePage();
            }
            RequestTransactionData(1);
        }

    }
    
    /// <summary>
    /// 填充页面
    /// </summary>
    private void FillThePage(bool state = true)
    {
        // Reads the cached records for cur_type, so the map must already hold that type.
        _TransactionList = IxsaRa.Singleton<TW_MyMod>.Inst.mTransactionRecordMap[cur_type];
        UIUpdateableScrollingList scrlist = m_PageList[_currentKaiHeiToggleIndex].GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
        scrlist.controlID = (int) ENUM_TransactionRecord.UpdateableScrollingList;

        // Page 1 resets the list and later pages go to UpdatePage; the flags are page != total and
        // page == total, so page 2 of 3 passes true, false and page 3 of 3 passes false, true.
        if (pageIndex[_currentKaiHeiToggleIndex] == 1)
        {
            scrlist.ResetContentInViewList(state,_TransactionList.Count,pageIndex[_currentKaiHeiToggleIndex] != pageTotal[_currentKaiHeiToggleIndex],
                pageIndex[_currentKaiHeiToggleIndex] == pageTotal[_currentKaiHeiToggleIndex]);
        }
        else
        {
            scrlist.UpdatePage(state,_TransactionList.Count,pageIndex[_currentKaiHeiToggleIndex] != pageTotal[_currentKaiHeiToggleIndex],
                pageIndex[_currentKaiHeiToggleIndex] == pageTotal[_currentKaiHeiToggleIndex]);
        }
    }

    /// <summary>
    /// 列表内容切换
    /// </summary>
    private void OnToggleTypeClick(int a, object b)
    {
        // The toggle value is the tab index, and the pager is asked to move to it.
        int index = System.Convert.ToInt32(b);
        _pageView.Page2Index(index);
    }
    
    
    /// <summary>
    /// 商品列表的 item 数据变化
    /// </summary>
    private void OnItemChange(int a, object b)
    {
        object[] param = b as object[];
        int index = (int) param[0];
        Transform trans = (Transform) param[1];

        TransactionData data = null;
        // An index outside the list or missing data hides the row instead of filling it.
        if (_TransactionList != null && index >= 0 && index < _TransactionList.Count)
        {
            data = _TransactionList[index];
        }

        if (data != null)
        {
            TransactionRecordItem.SetItem(TransactionRecordItem.Make(trans), data);
        }
        else
        {
            trans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 翻页更新
    /// </summary>
    private void OnPageUpdate(int a, object b)
    {
        RequestTransactionData(1);
    }

    /// <summary>
    /// 翻页加载更多
    /// </summary>
    private void OnPageLoadMore(int a, object b)
    {
        // At page 3 of 3 the next page would be 4, which exceeds the total, so no request is made.
        int tmpPage = pageIndex[_currentKaiHeiToggleIndex] + 1;
        if (tmpPage > pageTotal[_currentKaiHeiToggleIndex])
        {
            return;
        }

        RequestTransactionData(tmpPage);
    }
    
    /// <summary>
    /// 请求
    /// </summary>
    private void RequestTransactionData(int index)
    {
        // Puts the current tab's list into its loading state before the request.
        m_PageList[_currentKaiHeiToggleIndex].GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateLoadingState(true);
        IxsaRa.Singleton<TW_MyMod>.Inst.GetTransactionRecordListByType(cur_type,index, (state, page, total) =>
        {
            // Page and total are stored and the list refilled even when the request fails, with
            // state passed on to FillThePage.
            pageIndex[_currentKaiHeiToggleIndex] = page;
            pageTotal[_currentKaiHeiToggleIndex] = total;
            
            FillThePage(state);
        });
    }
}
