/*
 * Builds a tabbed page of room categories fetched from the server and fills each tab with a paged
 * list of rooms. GetGangUpData loads the categories, and InitTypeList creates one toggle and one
 * page per category. Tab clicks and page swipes both end in PageToByData, which requests the first
 * page of rooms only when that category's cached list is empty. Rooms are cached per category id
 * in m_RoomDic and extended GangUpLimit items at a time through list-view events. Tabs with
 * quickType 1 use a plain list, while the others pin the first two rooms into fixed slots and add
 * quick-start buttons and banners. Every handler reads _currentToggleIndex to find the active
 * category, and a shared "MidPageShowLoading" event drives a loading overlay that hides itself
 * after three seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameCode.Scripts.Manager;
using LitJson;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class DlgGangUpPage : DlgBase
{
    protected override string daDianName => "kaihei";

    protected override bool autoEnterDaDianPos => false;
    /// <summary>
    /// Single shared instance created when the class loads; other dialogs reach this page through
    /// it.
    /// </summary>
    public static DlgGangUpPage _ins = new DlgGangUpPage();
    /// <summary>
    /// One toggle per category in _detailData order, so index i here, in _detailData and in
    /// _pageView.AddChild all refer to the same category.
    /// </summary>
    private List<UIToggle> tg_list = new List<UIToggle>();
    private List<GameObject> m_PageList = new List<GameObject>();
    public GmTimer m_ApplayTimer;
    public int m_NavId = 9;
    private GameObject _midTypeContent;
    private GameObject _midPageContent;
    private GameObject _typeScrollView;
    private MidPageController _midPageController;
    /// <summary>
    /// Room lists keyed by category id. InitTypeList creates every entry up front so request
    /// callbacks can index m_RoomDic[navId] directly, and PageToByData treats an empty list as not
    /// loaded yet.
    /// </summary>
    private Dictionary<int, List<GangUpListItemData>> m_RoomDic = new Dictionary<int, List<GangUpListItemData>>();
    /// <summary>
    /// Quick-start game types per category id, stored only the first time a category's type list
    /// arrives; OnFindPeopleClick searches it for the clicked type id.
    /// </summary>
    private Dictionary<int, List<GangUpGameTypeData>> m_RoomQuickDic = new Dictionary<int, List<GangUpGameTypeData>>();
    private List<GangUpTypeData> _detailData;
    private PageMgr _pageView;
    /// <summary>
    /// Index into _detailData of the selected category; every list, item and click handler reads
    /// it, so it must point at a valid entry before they run.
    /// </summary>
    private int _currentToggleIndex;
    
    /// <summary>
    /// Marks the chat room's hidden page, loads the prefab, then pushes this dialog's name so
    /// TopUIName reflects it.
    /// </summary>
    public override void Open(Action closeF,Transform trs, object param)
    {
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.GangUp;
        LoadPrefab(nameof(DlgGangUpPage), closeF, trs, "");
        UINameStack.Push(mz_Name);
        TopUIName=UINameStack.Peek();
    }
    public override void Clear()
    {
        base.Clear();

        ClearUI();
    }

    public override void OnInit(GameObject Go)
    {
        // The indexes below must match the order of relatedGameObject in the prefab; shifting that
        // list breaks every lookup that follows.
        var list = m_Dlg.relatedGameObject;
        

        m_Cmp["MidPageTypeItem"] = list[0];
        _midPageController = list[1].GetComponent<MidPageController>();
        m_Cmp["TitleIcon"] = list[2].GetComponent<UIImage>();
        _midTypeContent = list[3];
        _pageView = list[5].GetComponent<PageMgr>();
        _midPageContent = list[6];
        m_Cmp["Loading"] = list[8];
        m_Cmp["Page_HallList0"] = list[9];
        m_Cmp["Page_HallList1"] = list[10];
        _typeScrollView = list[11];
        m_Cmp["ReLoading"] = list[12];

        _midPageController.SetNavId(10000);

        // Each registration pairs a control type and id with a handler. The hot list and the
        // general list use separate item-change ids, but both page changes go to OnListPageChange,
        // which picks the loader by the current category's quickType.
        SetEvent(160, 101, OnPageChange);
        SetEvent(22, 4000, OnToggleTypeClick);
        SetEvent(170, 1001, OnGangUpItemChange);
        SetEvent(171, 1001, OnListPageChange);
        SetEvent(170, 1002, OnGangUpHotItemChange);
        SetEvent(171, 1002, OnListPageChange);
        
        SetEvent(15, 6000, OnOpenActivityButtonClick);
        SetEvent(10, 8001, OnGangUpHotReload);
        SetEvent(10, 8002, OnGangUpReload);

        SetEvent(10, 157, OnSearchClick);
        
        SetEvent(10, 1800, OnFindPeopleClick);
        SetEvent(15, 1000, OnOpenActivityButtonClick);

        
        SetEvent(10, -100, OnReloadButtonClick);

        // Runs last so that all components are mapped before the category request starts.
        InitUI();
    }

    private void OnReloadButtonClick(int a, object b)
    {
        // Requests the category list again and resets the controller to the same nav id set in
        // OnInit.
        GetGangUpData();
        _midPageController.SetNavId(10000);
    }

    private void OnFindPeopleClick(int a, object b)
    {
        // b is the type id that SetQuickInfo stored in the quick button's value. The action
        // depends on that game type's click_type: enter a room, register a fleet and then enter,
        // or run the quick-join check. Nothing happens if the category has no stored type list.
        int type_id = System.Convert.ToInt32(b);
        int navId = _detailData[_currentToggleIndex].id;
        if (m_RoomQuickDic.ContainsKey(navId))
        {
            var gameType = m_RoomQuickDic[navId].Where(c => c.typeid == type_id).FirstOrDefault() ;
            if (gameType.click_type == (int) GangUpGameClickType.IsJoinRoom)
            {
                TW_MidPageMod.Inst.GangUpFindPeople(navId, type_id,
                    data =>
                    {
                        // The chat room dialog is closed only when the target room differs from
                        // the current one, so returning to the same room keeps it open.
                        if (data.cid != TW_RoomMod.Inst.Cid)
                        {
                            DlgChatRoom._ins.Close();
                        }

                        TW_RoomMod.Inst.GetRoomInfo(data.cid, enterRoomType: EnterRoomType.KaiHei_Block);
                    });
            }
            else if (gameType.click_type == (int) GangUpGameClickType.IsRank)
            {
                TW_MidPageMod.Inst.GangUpQuickStart(navId, type_id,
                    data =>
                    {
                        // The fleet is registered with the returned token before the room info
                        // request is made.
                        TW_RoomMod.Inst.AddFleet(data.cid, data.fid, data.fleet_num, data.token);
                        if (data.cid != TW_RoomMod.Inst.Cid)
                        {
                            DlgChatRoom._ins.Close();
                        }
                        TW_RoomMod.Inst.GetRoomInfo(data.cid, enterRoomType: EnterRoomType.KaiHei_Block);
                    });
            }
            else if (gameType.click_type == (int) GangUpGameClickType.IsQuick)
            {
                TW_RoomMod.Inst.GetWKQuickCanJoin(navId, type_id.ToString());
            }
        }
    }
    private void OnSearchClick(int a, object b)
    {
        DlgSearch._ins.Open(null, null, 4);
    }

    private void OnGangUpHotReload(int a, object b)
    {
        // Uses the page and list remembered by PageToByData, so it does nothing until a category
        // page has been shown. Passing isUpLoad false shows the loading overlay.
        if (currentPage != null)
            UpdateGangUpHotData(currentList, false, currentPage);
    }

    private void OnGangUpReload(int a, object b)
    {
        if (currentPage != null)
            UpdateGangUpData(currentList, false, currentPage);
    }

    private void startPlay(string filepath)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("StartPlayUserVolume", filepath);
    }

    private void OnOpenActivityButtonClick(int a, object b)
    {
        // b is the URL that SetActivity stored on the banner button.
        UIHallUtils.OpenWebView(b.ToString());
    }

    /// <summary>
    /// Set by PageToByData; the reload handlers use them to refresh the visible category.
    /// </summary>
    private Transform currentPage;
    /// <summary>
    /// Items per server page and per list-view page; an item's overall index is
    /// part*GangUpLimit+offset, e.g. part 2, offset 3 gives 23.
    /// </summary>
    private const int GangUpLimit = 10;
    private int curListPage;
    private UIListViewPage currentList;
    private void OnListPageChange(int a, object b)
    {
        // b is [page index, list transform]. Negative indexes are clamped to 0, and the stored
        // curListPage later decides whether the request callback replaces or appends, e.g. page 0
        // requests server page 1 and replaces the cache.
        object[] list = b as object[];
        curListPage = (int) list[0];
        Transform tf = list[1] as Transform;
        curListPage = curListPage < 0 ? 0 : curListPage;
        UIListViewPage uivp = tf.GetComponent<UIListViewPage>();
        if (System.Convert.ToInt32(_detailData[_currentToggleIndex].quickType) == 1)
        {
            UpdateGangUpHotData(uivp, true);
        }
        else
        {
            UpdateGangUpData(uivp, true);
        }
    }
    private void OnGangUpHotItemChange(int a, object b)
    {
        object[] list = b as object[];
        // Overall index into the cached list, e.g. part 1, offset 4 gives 14; the row is filled
        // only when the cache holds that many rooms.
        int page = (int) list[0]*GangUpLimit+(int) list[1];
        Transform tf = (Transform) list[2];
        List<GangUpListItemData> m_hotList = new List<GangUpListItemData>();
        int navId = _detailData[_currentToggleIndex].id;
        if (m_RoomDic.ContainsKey(navId))
        {
            m_hotList = m_RoomDic[navId];
        }
        if (m_hotList.Count > page)
        {
            GangUpPagePlayerItem gupi = tf.gameObject.GetComponent<GangUpPagePlayerItem>();
            // The player-item component is added and initialised once per row object; rows that
            // are reused keep it.
            if (gupi == null)
            {
                gupi = tf.gameObject.AddComponent<GangUpPagePlayerItem>();
                gupi.init();
            }
            gupi.SetItem(page, m_hotList[page], EnterRoomType.KaiHei);
            gupi.SetEnterLabel(_detailData[_currentToggleIndex].quickType == 1 ? "加入" : "上车");
        }
    }

    private void OnGangUpItemChange(int a, object b)
    {
        object[] list = b as object[];
        int part = (int) list[0];
        // In these categories rooms 0 and 1 sit in the two pinned slots, so on part 0 the row
        // offset is shifted by two (row 0 shows room 2), while later parts use the computed index
        // unshifted.
        int page = part*GangUpLimit+(int) list[1];
        Transform tf = (Transform) list[2];
        List<GangUpListItemData> m_PeopleSearchList = new List<GangUpListItemData>();
        int navId = _detailData[_currentToggleIndex].id;
        if (m_RoomDic.ContainsKey(navId))
        {
            m_PeopleSearchList = m_RoomDic[navId];
        }
        if (m_PeopleSearchList.Count > page)
        {
            GangUpPagePlayerItem gupi = tf.gameObject.GetComponent<GangUpPagePlayerItem>();
            if (gupi == null)
            {
                gupi = tf.gameObject.AddComponent<GangUpPagePlayerItem>();
                gupi.init();
            }
            if(part==0)
            {
                gupi.SetItem(page + 2, m_PeopleSearchList[page + 2], EnterRoomType.KaiHei);
            }
            else
            {
                gupi.SetItem(page, m_PeopleSearchList[page], EnterRoomType.KaiHei);
            }
            //设置上车或加入文字
            gupi.SetEnterLabel(_detailData[_currentToggleIndex].quickType == 1 ? "加入" : "上车");
          
        }
    }

    private void SetQuickActive(GameObject quick,int num)
    {
        // Shows the first num slots and hides the rest, e.g. num 3 with five slots shows slots 0
        // to 2. The layout is rebuilt at once so sizes update in the same frame.
        var tempQuick = quick.GetComponent<UIItem>().relatedGameObject;
        for (int i = 0; i < tempQuick.Length; i++)
        {
            if (i < num)
                tempQuick[i].SetActive(true);
            else
                tempQuick[i].SetActive(false);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(quick.GetComponent<RectTransform>());
    }
    
    private void SetQuickInfo(GameObject quick,List<GangUpGameTypeData> list)
    {
        // Fills one slot per game type with its icon and stores the type id in the button value
        // that OnFindPeopleClick later reads; slots beyond the list are hidden.
        var tempQuick = quick.GetComponent<UIItem>().relatedGameObject;
        for (int i = 0; i < tempQuick.Length; i++)
        {
            if (i < list.Count)
            {
                tempQuick[i].SetActive(true);
                HttpLoad.inst.LoadImage(list[i].icon,tempQuick[i].GetComponent<UIImage>());
                tempQuick[i].GetComponent<UIButton>().value = list[i].typeid;
            }
            else
                tempQuick[i].SetActive(false);
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate(quick.GetComponent<RectTransform>());
    }
    
    private void SetActivity(GameObject activityLayout,GameObject activityItem,List<BannerResponse> list)
    {
        // Destroys every child except the template before cloning, so repeated calls do not stack
        // duplicate banners.
        foreach (Transform child in activityLayout.transform)
        {
            if (child.gameObject != activityItem)
                GameObject.Destroy(child.gameObject);
        }
        for (int i = 0; i < list.Count; i++)
        {
            // One clone per banner, carrying its picture and target URL; the scale is reset to one
            // after reparenting.
            GameObject go = GameObject.Instantiate(activityItem);
            HttpLoad.inst.LoadImage(list[i].pic,go.GetComponent<UIImage>());
            go.transform.parent = activityLayout.transform;
            go.GetComponent<UIButton>().url = list[i].value;
            go.transform.localScale = Vector3.one;
        }
    }

    private void UpdateGangUpHotData(UIListViewPage m_ViewList, bool isUpLoad = false, Transform page = null)
    {
        // Only initial or reload requests (isUpLoad false) show the overlay; paging requests load
        // silently.
        if (!isUpLoad)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
        }

        // When paging without a page transform, the page is taken from the first related object of
        // the list view itself.
        if (isUpLoad && page == null)
        {
            var item = m_ViewList.gameObject.GetComponent<UIItem>().relatedGameObject;
            page = item[0].transform;
        }
        
        if (page != null)
        {
            // Related object 2 acts as the empty-state view; it is hidden before each request and
            // shown again only by the failure callback.
            page.GetComponent<UIItem>().relatedGameObject[2].SetActive(false);
        }

        
        // Starts from the cached list so the failure callback can check whether anything is
        // already cached for this category.
        List<GangUpListItemData> m_hotList = new List<GangUpListItemData>();
        int navId = _detailData[_currentToggleIndex].id;
        if (m_RoomDic.ContainsKey(navId))
        {
            m_hotList = m_RoomDic[navId];
        }
        
        
        // Server pages start at 1, so it sends curListPage+1. The callback reads curListPage when
        // the response arrives, not when it was sent. Page 0 replaces the cache and resizes the
        // view, a later page appends, and an empty later page calls AddPage(0, -1).
        TW_MidPageMod.Inst.GetGangUpList(navId, curListPage+1, GangUpLimit, list =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
            if (curListPage == 0)
            {
                m_hotList.Clear();
                m_RoomDic[navId].Clear();
                m_hotList = list;
                m_RoomDic[navId] = m_hotList;
                m_ViewList.ReSize(m_hotList.Count, true);
            }
            else
            {
                if (list.Count > 0)
                {
                    m_hotList.AddRange(list);
                    m_RoomDic[navId] = m_hotList;
                    m_ViewList.AddPage(list.Count, curListPage);
                }
                else
                {
                    m_ViewList.AddPage(0, -1);
                }
            }
        }, () =>
        {
            // The empty-state view appears only when the first page failed and nothing is cached.
            if (curListPage == 0 && page != null && m_hotList.Count == 0)
            {
                page.GetComponent<UIItem>().relatedGameObject[2].SetActive(true);
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
        });
    }
    
    /// <summary>
    /// Same request flow as the hot list, with extra parts: related objects 3 and 4 are the two
    /// pinned room slots, 1 is the quick-start row, and 5 to 8 are the banner containers and
    /// template.
    /// </summary>
    private void UpdateGangUpData(UIListViewPage m_ViewList, bool isUpLoad = false, Transform page = null)
    {
        if (!isUpLoad)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 1);
        }
        int actLength;

        if (isUpLoad && page == null)
        {
            var pages = m_ViewList.gameObject.GetComponent<UIItem>().relatedGameObject;
            page = pages[0].transform;
        }

        GameObject quick = null;
        GameObject activity = null;
        GameObject activityMin = null;
        List<GangUpPagePlayerItem> playerList = new List<GangUpPagePlayerItem>();
        GameObject activityLayout = null;
        GameObject activityItem = null;
        if (page != null)
        {
            var item = page.GetComponent<UIItem>().relatedGameObject;
            item[2].SetActive(false);
            quick = item[1];
            activity = item[5];
            activityItem = item[6];
            activityLayout = item[7];
            activityMin = item[8];
            GangUpPagePlayerItem huiZhang = item[3].GetComponent<GangUpPagePlayerItem>();
            GangUpPagePlayerItem zhuGong = item[4].GetComponent<GangUpPagePlayerItem>();
            if (huiZhang != null)
            {
                playerList.Add(huiZhang);
            }

            if (zhuGong != null)
            {
                playerList.Add(zhuGong);
            }
        }

        List<GangUpListItemData> m_PeopleSearchList = new List<GangUpListItemData>();
        int navId = _detailData[_currentToggleIndex].id;
        // quickNum sets how many quick slots are shown before the type list arrives.
        actLength = _detailData[_currentToggleIndex].quickNum;
        if (m_RoomDic.ContainsKey(navId))
        {
            m_PeopleSearchList = m_RoomDic[navId];
        }

        // Quick-start types and banners load only on initial or reload calls. The slots are first
        // shown by count, then filled with icons once the type list returns.
        if (!isUpLoad)
        {
            quick.SetActive(actLength>0);

            
            SetQuickActive(quick, actLength);

            
            TW_MidPageMod.Inst.GetGangUpGameTypeList(navId, typeList =>
            {
                if (!m_RoomQuickDic.ContainsKey(navId))
                {
                    m_RoomQuickDic[navId] = typeList;
                }

                SetQuickInfo(quick, typeList);
            });
        }
        TW_MidPageMod.Inst.GetGangUpList(navId, curListPage+1, GangUpLimit, list =>
        {
            if (!isUpLoad)//第一次初始化页面获取活动列表
            {
                TW_MidPageMod.Inst.GetGangUpPageBannerList(navId, activityList =>
                {
                    // Two or fewer banners go into the compact container and more go into the
                    // other, e.g. three banners show activity and are cloned into activityLayout.
                    activityMin.SetActive(activityList.Count<=2);
                    activity.SetActive(activityList.Count>2);

                    if (activityList.Count <= 2)
                    {
                        SetActivity(activityMin, activityItem, activityList);
                    }
                    else
                    {
                        SetActivity(activityLayout, activityItem, activityList);
                    }
                });
            }
            
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
            // On the first page, rooms 0 and 1 fill the pinned slots and the list is sized to
            // Count-2, e.g. seven rooms give two pinned slots and five list rows. With two or
            // fewer rooms the list only resets its slide state.
            if (curListPage == 0)
            {
                m_RoomDic[navId].Clear();
                m_PeopleSearchList.Clear();
                m_PeopleSearchList = list;
                m_RoomDic[navId] = m_PeopleSearchList;
                if (m_PeopleSearchList.Count > 0)
                {
                    playerList[0].gameObject.SetActive(true);
                    playerList[0].SetItem(0, m_PeopleSearchList[0], EnterRoomType.KaiHei);
                }
                else
                {
                    playerList[0].gameObject.SetActive(false);
                }

                if (m_PeopleSearchList.Count > 1)
                {
                    playerList[1].gameObject.SetActive(true);
                    playerList[1].SetItem(1, m_PeopleSearchList[1], EnterRoomType.KaiHei);
                }
                else
                {
                    playerList[1].gameObject.SetActive(false);
                }

                if (m_PeopleSearchList.Count > 2)
                {
                    m_ViewList.ReSize(m_PeopleSearchList.Count - 2, true);
                }
                else
                {
                    m_ViewList.ResetSlideState();
                }
            }
            else
            {
                // Later pages are appended to the cache and added to the view as page curListPage;
                // an empty response calls AddPage(0, -1).
                if (list.Count > 0)
                {
                    m_PeopleSearchList.AddRange(list);
                    m_RoomDic[navId] = m_PeopleSearchList;
                    m_ViewList.AddPage(list.Count, curListPage);
                }
                else
                {
                    m_ViewList.AddPage(0, -1);
                }
            }
        }, () =>
        {
            // If the first page failed with nothing cached, the pinned slots and both banner
            // containers are hidden and the empty-state view is shown.
            if (curListPage == 0 && page != null && m_PeopleSearchList.Count == 0)
            {
                page.GetComponent<UIItem>().relatedGameObject[2].SetActive(true);
                playerList[0].gameObject.SetActive(false);
                playerList[1].gameObject.SetActive(false);
                activity.SetActive(false);
                activityMin.SetActive(false);
            }

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
        });
    }


    private void OnPageChange(int a, object b)
    {
        // b is [page index, page transform]; indexes beyond the toggle count are ignored. Turning
        // the matching toggle on keeps the tab strip in step with swipes.
        object[] list = b as object[];
        int index = (int) list[0];
        Transform page = list[1] as Transform;

        if (tg_list.Count > index)
        {
            tg_list[index].isOn = true;
            PageToByData(index, page);
        }
    }

    private void PageToByData(int index, Transform page)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
        Debugger.Log("PageToByData _currentToggleIndex:" + _currentToggleIndex);

        // The second animation argument is 12 per tab moved, or 60 when the tab does not change,
        // e.g. moving from tab 1 to tab 4 gives 36. The first argument is index*1.2 divided by the
        // category count.
        var d = 12f * UnityEngine.Mathf.Abs(_currentToggleIndex - index);
        if (d == 0)
        {
            d = 60;
        }

        _typeScrollView.GetComponent<KaiHeiTabScrollViewAnimation>().PlayScrollAnimation((index) * 1.2f / _detailData.Count, d);
        // The index is updated before DaDian so it reports the newly selected category.
        _currentToggleIndex = index;
        int actType=System.Convert.ToInt32(_detailData[_currentToggleIndex].quickType);
        int navId= System.Convert.ToInt32(_detailData[_currentToggleIndex].id);
        DaDian("switch");
        currentPage = page;
        currentList = page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>();
        List<GangUpListItemData> m_PeopleSearchList = new List<GangUpListItemData>();
        if (m_RoomDic.ContainsKey(navId))
        {
            m_PeopleSearchList = m_RoomDic[navId];
        }
        // A cached category is shown as it is; only an empty cache resets curListPage to 0 and
        // requests the first page with the loader for that quickType.
        if (actType==1)
        {
            if (m_PeopleSearchList.Count == 0)
            {
                curListPage = 0;
                UIListViewPage m_ViewList = page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>();
                currentList = m_ViewList;
                UpdateGangUpHotData(m_ViewList, false, page);
            }
        }
        else
        {
            if (m_PeopleSearchList.Count == 0)
            {
                curListPage = 0;
                UIListViewPage m_ViewList = page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>();
                currentList = m_ViewList;
                UpdateGangUpData(m_ViewList, false, page);
            }
        }
    }

    /// <summary>
    /// Start time used only for the timing logs.
    /// </summary>
    float aT;

    /// <summary>
    /// For each category, clones the tab template and sets controlID 4000 with value i, so clicks
    /// reach OnToggleTypeClick with the index. Only the first toggle starts on. Because the rooms
    /// are stored with Dictionary.Add, a duplicate category id throws.
    /// </summary>
    private void InitTypeList()
    {
        aT = Time.time;
        ToggleGroup tg = _midTypeContent.GetComponent<ToggleGroup>();

        for (int i = 0; i < _detailData.Count; i++)
        {
            GangUpTypeData data = _detailData[i];
            GameObject typeItem = GameObject.Instantiate(m_Cmp["MidPageTypeItem"] as GameObject); //页签
            var relatedGos = typeItem.GetComponent<UIItem>().relatedGameObject;
            UIToggle toggle = relatedGos[0].GetComponent<UIToggle>();
            toggle.controlID = 4000;
            toggle.value = i;
            relatedGos[0].GetComponent<UIText>().text = data.name;
            relatedGos[1].GetComponent<UIText>().text = data.name;
            relatedGos[2].GetComponent<UIText>().text = data.name;
            toggle.group = tg;
            typeItem.transform.parent = _midTypeContent.transform;
            typeItem.transform.localScale = Vector3.one;
            toggle.SetMode();
            toggle.isOn = (i == 0);
            tg_list.Add(toggle);
            int quickType = System.Convert.ToInt32(data.quickType); //1大厅 2排麦

            m_RoomDic.Add(data.id, new List<GangUpListItemData>()); //根据md保持和服务器一致
            // quickType 1 uses the plain hall template. Other types use the template with two
            // pinned slots, add the player component if missing, and show the quick row when
            // quickType is above 0.
            if (quickType == 1)
            {
                GameObject page = GameObject.Instantiate(m_Cmp["Page_HallList0"] as GameObject); //页签内容
                page.transform.parent = _midPageContent.transform;
                page.transform.localScale = Vector3.one;
                m_PageList.Add(page);
                _pageView.AddChild(i, page.transform);
                page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIListViewPage>().SetMod();
            }
            else
            {
                GameObject page = GameObject.Instantiate(m_Cmp["Page_HallList1"] as GameObject); //页签内容
                page.transform.parent = _midPageContent.transform;
                page.transform.localScale = Vector3.one;
                var relateGos = page.GetComponent<UIItem>().relatedGameObject;
                if (relateGos[3].GetComponent<GangUpPagePlayerItem>() == null)
                {
                    relateGos[3].AddComponent<GangUpPagePlayerItem>().init();
                }
                if (relateGos[4].GetComponent<GangUpPagePlayerItem>() == null)
                {
                    relateGos[4].AddComponent<GangUpPagePlayerItem>().init();
                }
                var m_ViewList = relateGos[0].GetComponent<UIListViewPage>();
                relateGos[1].SetActive(_detailData[i].quickType>0);
                m_ViewList.SetMod();
                m_PageList.Add(page);
                _pageView.AddChild(i, page.transform);
            }
        }

        Debugger.Log($"InitTypeList Use Time:{Time.time - aT}");
        // Moves the page view to the category that GetGangUpData picked as selected.
        OnToggleTypeClick(4000, _currentToggleIndex);
    }

    private void OnToggleTypeClick(int a, object b)
    {
        // b is the toggle's value, which InitTypeList set to the category index.
        int index = System.Convert.ToInt32(b);
        _pageView.Page2Index(index, true);
    }
#region 与DlgMidPage重复代码

    private void Showloading(object b = null)
    {
        // A value of 1 shows the overlay and any other value hides it. The previous timer is
        // always removed first, so two show events within three seconds restart the auto-hide
        // instead of running two timers.
        int t = Convert.ToInt32(b);
        (m_Cmp["Loading"] as GameObject).SetActive(t == 1);
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        m_ApplayTimer = null;
        if (t == 1)
        {
            m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.ScaleTimer, false, (float) 3, () =>
            {
                (m_Cmp["Loading"] as GameObject).SetActive(false);
                m_ApplayTimer = null;
            });
        }
    }

    public override void OnHide(int Code)
    {
        // Removes the handlers that OnShow adds so they do not stack across show and hide cycles.
        // It also closes the bottom bar, restores remote audio when the float dialog is open, and
        // stops all audio effects.
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshUserInfo", RefreshUserInfo);
        DlgBottom._ins.Close();
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("MidPageShowLoading", Showloading);
        if (DlgFloat._ins.m_OnOpen)
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(false);
        }

        AgoraManager.inst.StopAllEffects();
    }

    private void RefreshUserInfo(object b = null)
    {
        DaDian("");
    }

    public override void Close()
    {
        base.Close();
    }

    public override void OnShow()
    {
        // Clears the pending texture loads before showing, then opens the bottom bar and registers
        // the handlers that OnHide removes.
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();
        DlgBottom._ins.Open();
        DlgBottom._ins.SetCurrentType(1);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("MidPageShowLoading", Showloading);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshUserInfo", RefreshUserInfo);
    }

#endregion

    private void ClearUI()
    {
        // Also nulls _pageView and _midPageController, so OnInit must run again before any handler
        // that uses them.
        _pageView.Clear();
        tg_list.Clear();
        m_RoomDic.Clear();
        m_RoomQuickDic.Clear();
        curListPage = 0;
        currentList = null;
        currentPage = null;
        _midPageController = null;
        _detailData?.Clear();
        m_PageList?.Clear();
        _pageView = null;
    }

    private void GetGangUpData()
    {
        // On success the reload view is hidden, and the categories are applied only if the dialog
        // is still open. The first entry with selected == 1 becomes the current tab, falling back
        // to 0, e.g. flags [0,0,1,1] give index 2. On failure the reload view is shown.
        DlgHomePage._ins.CanClickNavigation = true;
        UIRoot.instance.ResetSplash();
        aT = Time.time;
        TW_MidPageMod.Inst.GetGangUpData(data =>
        {
            Debugger.Log($"加载开黑页 Use Time：{Time.time - aT}");
            (m_Cmp["ReLoading"] as GameObject).SetActive(false);
            if (m_OnOpen)
            {
                _detailData = data;
                _currentToggleIndex = 0;
                if (_detailData != null && _detailData.Count > 0 )
                    for (int i = 0; i < _detailData.Count; i++)
                    {
                        if (_detailData[i].selected == 1)
                        {
                            _currentToggleIndex = i;
                            break;
                        }
                    }
                InitTypeList();
            }
        }, () =>
        {
            (m_Cmp["ReLoading"] as GameObject).SetActive(true);
        });
    }

    private void InitUI()
    {
        // Clears the page and toggle lists and the old tab objects before requesting, so
        // InitTypeList starts from empty containers.
        m_PageList.Clear();
        _pageView.pageLst.Clear();
        tg_list.Clear();
        Utils.ClearChild(_midTypeContent.transform);
        GetGangUpData();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Announces memory cleanup after the base teardown.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The native back button asks for confirmation to quit.
        QuitAppConfirm();
    }

    private void DaDian(string action)
    {
        // Does nothing when the user id is 0 or when the current index is outside the category
        // list.
        if (Selrevio.Const.Store.userData.uid == 0)
        {
            return;
        }

        if (_detailData == null || _currentToggleIndex >= _detailData.Count)
        {
            return;
        }

        string propName = "";
        // Category ids not listed here send an empty property name.
        switch (_detailData[_currentToggleIndex].id)
        {
            case 1: //热门
                propName = "hot";
                break;
            case 9: //王者
                propName = "wz";
                break;
            case 10: //荒野
                propName = "hpjy";
                break;
            case 11: //LOL
                propName = "lolm";
                break;
            case 15:
                propName = "jcc";
                break;
            case 7: //英雄联盟
                propName = "lol";
                break;
        }

        // Sends the action event when this page is the current name; otherwise it enters the page
        // with an empty action.
        if (DaDianMap.currentName == daDianName)
        {
            DaDianMap.DaDian(new PageActionEvent<string, string>(action, propName), "");
        }
        else
        {
            DaDianMap.EnterPoint(daDianName, new PageActionEvent<string, string>("", propName));
        }
    }

}
