/*
 * Drives the two-tab luxury room ranking dialog. OnInit wires control events, caches prefab
 * references by slot, and builds one scrollable page per tab, each tied to a nav id used in server
 * requests. Swiping or tapping a tab reaches PageToByData, which fetches the first page of rows
 * only when that tab's cache is empty. Scroll events then refresh or append further pages of 50
 * rows through UpdateRankPageData. Row taps read the cached rows of the current tab to enter or
 * apply to a room, and the global "MidPageShowLoading" event is raised around each request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 奢华房排行界面
    /// </summary>
    public class DlgWkLuxuryRoom_Rank:DlgBase
    {
        #region base
        private const bool UseTestCode = false;
        private const string UIName = "DlgWkLuxuryRoom_Rank";
        /// <summary>
        /// Single shared instance, so every field below survives between openings until Clear runs.
        /// </summary>
        public static DlgWkLuxuryRoom_Rank _ins = new DlgWkLuxuryRoom_Rank();
        private List<GameObject> m_PageList = new List<GameObject>();
        private PageMgr _pageView;
        private GameObject _midPageContent;//排行内容节点
        private List<UIToggle> tg_list = new List<UIToggle>();
        
        /// <summary>
        /// Per nav id, the row count of each page fetched so far, e.g. [50, 50, 12] after three
        /// requests.
        /// </summary>
        private Dictionary<int, List<int>> m_eachPageCountDic = new Dictionary<int, List<int>>();
        public GmTimer m_ApplayTimer;
        /// <summary>
        /// Per nav id, the cached rows shown in that tab's list. List positions match item indices
        /// sent by the list and by row buttons.
        /// </summary>
        private Dictionary<int, List<LuxuryRoomRankListItemData>> m_RoomDic = new Dictionary<int, List<LuxuryRoomRankListItemData>>();
        private  int _currentToggleIndex;
        /// <summary>
        /// Taken from the open parameter. OnClickBtnClose uses 0 to decide that closing the dialog
        /// stops the game.
        /// </summary>
        private int _fromType = 0; //从游戏还是从大厅进来
        /// <summary>
        /// Filled by InitTypeList as toggle index i to nav id i + 1, so toggle 0 asks for nav 1 and
        /// toggle 1 for nav 2.
        /// </summary>
        private Dictionary<int,int> m_toggleIndexToNavId = new Dictionary<int,int>();//toggle对应的navid
        private Transform currentPage;
        /// <summary>
        /// Zero-based page counter. Server requests use curListPage + 1 because the server side
        /// counts from 1. The counter is shared by both tabs and is reset to 0 whenever a tab with
        /// an empty cache is shown.
        /// </summary>
        private int curListPage = 0;
        private UIUpdateableScrollingList currentList;
        /// <summary>
        /// Rows requested per server page.
        /// </summary>
        private const int PageRoomLimit = 50;
        private DlgWkLuxuryRoom_Rank_Param _param;
        /// <summary>
        /// Parameters must be applied before LoadPrefab, because OnInit ends up scrolling to
        /// _currentToggleIndex. A missing or wrongly typed param keeps the previous values.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                _param = param as DlgWkLuxuryRoom_Rank_Param;
                if (_param != null)
                {
                    _currentToggleIndex = _param.openToggle;
                    _fromType = _param.fromType;
                }
            }

            // After loading, the dialog name is pushed onto the shared name stack and becomes the
            // top UI name.
            LoadPrefab(UIName, closeF, trs);
            UINameStack.Push(mz_Name);
            TopUIName = UINameStack.Peek();
        }

        /// <summary>
        /// Unlike InitUI, ClearUI also resets the selected tab to 0, so the next opening starts on
        /// the first tab unless a parameter says otherwise.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ClearUI();
        }

        /// <summary>
        /// Order matters: InitUI reads m_Cmp entries and _pageView, which InitUIObjs fills in.
        /// </summary>
        public override void OnInit(GameObject Go)
        {
            InitUIEvent();
            InitUIObjs();
            InitUI();
        }
      

        /// <summary>
        /// Slots follow the prefab's relatedGameObject order: 0 page manager, 1 page container, 2
        /// loading, 3 page template, 4 reload, 5 toggle group, 6 and 7 the two tab toggles.
        /// </summary>
        private void InitUIObjs()
        {
            var gameObjects = m_Dlg.relatedGameObject;
            _pageView = gameObjects[0].GetComponent<PageMgr>();
            _midPageContent = gameObjects[1];
            m_Cmp["Loading"] = gameObjects[2];
            m_Cmp["PageListItemTemplate"] = gameObjects[3];
            m_Cmp["ReLoading"] = gameObjects[4];
            m_Cmp["ToggleGroup"] = gameObjects[5];
            m_Cmp["Toggle0"] = gameObjects[6];
            m_Cmp["Toggle1"] = gameObjects[7];
        }

        /// <summary>
        /// 注册事件回调
        /// </summary>
        private void InitUIEvent()
        {
            // First argument is the event kind and second the control id. Kinds 180, 181 and 182
            // come from the scrolling list with control id 1002, and kind 22 with id 4000 comes
            // from the tab toggles.
            SetEvent(10, -1, OnClickBtnClose); //注册关闭界面回调
            SetEvent(10, -2, OnClickBtnHelp); //帮助按钮回调
            SetEvent(10, -100, OnReloadButtonClick); //重新加载按钮回调
            SetEvent(160, 101, OnPageChange); //页面左右滑动的时候回调
            SetEvent(10, 200, OnClickCreateRoom); //创建房间按钮回调
            SetEvent(22, 4000, OnToggleTypeClick); //类型页签切换回调
            SetEvent(10, 8001, OnTryPageReload);
            SetEvent(10, 1008, OnClickBtnItemBg); //列表Item点击
            SetEvent(10, 1009, OnClickBtnJoin); //Click Apply
            
            SetEvent(180, 1002, OnItemChange); //Item滑动
            SetEvent(181, 1002, OnPageUpdate); //Item更新
            SetEvent(182, 1002, OnPageLoadMore); //Item滑动加载
        }

        /// <summary>
        /// Close runs first. A season context reopens the season main dialog. Entry type 0 stops
        /// the game outright. Otherwise the game stops only when no other UI is still shown.
        /// </summary>
        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
            if (WolfKillGame.Instance.IsSaiji)
            {
                DlgWkLuxurySaiji_Main._ins.Open(null,null,new object[]{0,1});
            }
            else if(_fromType==0)
            {
                WolfKillGame.Instance.StopGame(); 
            }
            else if (UIManager.instance.GetShowUINum() == 0)
            {
                WolfKillGame.Instance.StopGame();
            }
        }

        private void OnClickBtnHelp(int conId, object obj)
        {
            DlgWkLuxuryRoomHelp._ins.Open();
        }

        private void OnClickCreateRoom(int a,object b)
        {
            LuxuryRoomMod.GetCreateRoomInfo();
        }

        /// <summary>
        /// obj is the row index in the current tab. The room id is written to the global game
        /// parameters, the room module and the chat module before the room dialog opens, and the
        /// socket state is set to Room before ConnectGame is called.
        /// </summary>
        private void OnClickBtnItemBg(int conId, object obj)
        {
            int index = Convert.ToInt32(obj);
            Debugger.LogError("OnClickBtnItemBg:" + index);
            LuxuryRoomRankListItemData item = GetRoomDataByIndex(index);
            if (item != null)
            {
                var roomId = item.roomId;
                var pcid = item.pcid;
                Debugger.LogError(String.Format("Click RoomId==={0} pcid==={1}", roomId,pcid));
                AppConst._gameParamInfo["roomId"] = roomId;
                IxsaRa.Singleton<RoomMod>.Inst.RoomID = roomId;
                IxsaRa.Singleton<LuxuryChatRoomMod>.Inst.Cid = pcid;
                Close();
                
                DlgWkLuxuryRoom_Main._ins.Open();
                IxsaRa.Singleton<WebSocketManager>.Inst.mState=WebGameSate.Room;
                IxsaRa.Singleton<NetMod>.Inst.ConnectGame();
            }
        }

        /// <summary>
        /// Looks in the cached rows of the selected tab. An index at or past the end returns null,
        /// so both callers do nothing.
        /// </summary>
        private LuxuryRoomRankListItemData GetRoomDataByIndex(int index)
        {
            var navId=m_toggleIndexToNavId[_currentToggleIndex];
            var dataList = GetRoomDataList(navId);
            if (dataList.Count > index)
            {
                return dataList[index];
            }
            return null;
        }

        /// <summary>
        /// Sends a permanent-member application for the tapped row's room and leaves the dialog
        /// open.
        /// </summary>
        private void OnClickBtnJoin(int conId, object obj)
        {
            int index = Convert.ToInt32(obj);
            Debugger.LogError("OnClickBtnJoin:" + index);
            LuxuryRoomRankListItemData item = GetRoomDataByIndex(index);
            if (item != null)
            {
                IxsaRa.Singleton<DeluxeRoomMod>.Inst.ApplyToPermanentMembersByRoomId(item.roomId);
            }
         }   


        /// <summary>
        /// 点击打开界面，或刷新列表数据，eg：入队列
        /// </summary>
        public override void OnShow()
        {
            // OnShow adds the loading listener and OnHide removes it. Keeping them paired stops
            // the handler from being registered twice across repeated shows.
            base.OnShow();

            DlgWkMidPage._ins.Close();

            LE_Event_Mgr.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
            InitEventListener();
       
        }

        private void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("MidPageShowLoading",Showloading);
        }
        
        
        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("MidPageShowLoading",Showloading);
        }
        /// <summary>
        /// 点击退出界面，或打开新界面盖住此界面，eg：出队列
        /// </summary>
        /// <param name="Code"></param>
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            
            // Stops a pending timer so it cannot fire after the dialog is hidden.
            if (m_ApplayTimer != null)
            {
                TimerManager.Instance.RemoveTimer(m_ApplayTimer);
                m_ApplayTimer = null;
            }
            DelEventListener();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Resets everything InitUI rebuilds, plus the selected tab and the page counter. _pageView
        /// must already exist, which OnInit guarantees.
        /// </summary>
        private void ClearUI()
        {
            _currentToggleIndex = 0; //默认第一个
            curListPage = 0;
            m_PageList.Clear();
            _pageView.pageLst.Clear();
            tg_list.Clear();
            m_RoomDic.Clear();
            m_eachPageCountDic.Clear();
            m_toggleIndexToNavId.Clear();
        }


        /// <summary>
        /// Must clear the dictionaries first, because InitTypeList uses Dictionary.Add and would
        /// throw on nav ids left from an earlier build. The selected tab is kept, so a reload
        /// returns to the same tab.
        /// </summary>
        private void InitUI()
        {
            {
                m_PageList.Clear();
                _pageView.pageLst.Clear();
                tg_list.Clear();
                m_RoomDic.Clear();
                m_eachPageCountDic.Clear();
                m_toggleIndexToNavId.Clear();
                GetRankData();
            }
        }

        private void GetRankData()
        {
            InitTypeList();
        }

        /// <summary>
        /// 第一个列表
        /// </summary>
        private void InitTypeList()
        {
            //ToggleGroup
            GameObject toGameObject = Tp<GameObject>.Get(m_Cmp["ToggleGroup"]);
            ToggleGroup tg = toGameObject.GetComponent<ToggleGroup>();

            //Toggle0
            UIToggle tog0 = Tp<GameObject>.Get(m_Cmp["Toggle0"]).GetComponent<UIToggle>();
            // Both toggles share control id 4000, so OnToggleTypeClick receives their value, 0 or
            // 1, as the tab index.
            tog0.controlID = 4000;
            tog0.value = 0;
            tog0.SetMode();
            tog0.isOn = true;
            //Toggle1
            UIToggle tog1 = Tp<GameObject>.Get(m_Cmp["Toggle1"]).GetComponent<UIToggle>();
            tog1.controlID = 4000;
            tog1.value = 1;
            tog1.SetMode();
            tog1.isOn = false;

            tg_list.Add(tog0);
            tg_list.Add(tog1);


            // One page per toggle. Raising this also needs more toggles and toggle slots.
            var max = 2;
            
            for (int i = 0; i < max; i++)
            {
                var navId = i + 1;
                // Each nav id gets an empty row cache and page-size list. Empty caches are what
                // make PageToByData fetch on the first visit.
                m_RoomDic.Add(navId, new List<LuxuryRoomRankListItemData>()); //Init RoomDic
                m_eachPageCountDic.Add(navId, new List<int>());
                m_toggleIndexToNavId[i] = navId;
                GameObject newPage =
                    UnityEngine.Object.Instantiate(m_Cmp["PageListItemTemplate"] as GameObject); //list实例化
                newPage.transform.parent = _midPageContent.transform;
                newPage.transform.localScale=Vector3.one;
                m_PageList.Add(newPage);
                // The page manager receives the page at position i, so the page index, the toggle
                // index and the key of m_toggleIndexToNavId all agree.
                _pageView.AddChild(i, newPage.transform);

                GameObject[] relatedGameObject = newPage.GetComponent<UIItem>().relatedGameObject;
                UIUpdateableScrollingList m_ViewList = relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
            }

            // Scrolls to the tab chosen at Open. Data is fetched later through OnPageChange and
            // PageToByData.
            OnToggleTypeClick(4000,_currentToggleIndex);
        }

        /// <summary>
        /// 切换类型页签
        /// </summary>
        private void OnToggleTypeClick(int a, object b)
        {
            // Only moves the page view; it loads no data itself.
            int index = Convert.ToInt32(b);
            //设置page页位置
            _pageView.Page2Index(index,true);
        }
        
        
        /// <summary>
        /// Reload Page
        /// </summary>
        private void OnReloadButtonClick(int a, object b)
        {
            // Old page objects are destroyed before InitUI, which clears m_PageList and
            // instantiates fresh pages from the template.
            foreach (var oldPage in m_PageList)
            {
                UnityEngine.Object.Destroy(oldPage);
            }
            InitUI();
        }

        /// <summary>
        /// b is [target page index, page Transform]. Indices beyond the built toggles are ignored.
        /// </summary>
        private void OnPageChange(int a, object b)
        {
            object[] _params = b as object[];
            int toIndex = (int) _params[0];
            Transform curPage = _params[1] as Transform;
            if (tg_list.Count > toIndex)
            {
                tg_list[toIndex].isOn = true;
                PageToByData(toIndex,curPage);
            }
        }

        /// <summary>
        /// The loading event is first raised with 0. The page and its list become the current
        /// targets used by OnTryPageReload. A fetch starts only when the tab has no cached rows, so
        /// returning to a loaded tab keeps its rows and scroll state.
        /// </summary>
        private void PageToByData(int index,Transform page)
        {
            LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading",0);
            Debugger.Log("PageToByData _currentToggleIndex:" + _currentToggleIndex);
            _currentToggleIndex = index;
            this.currentPage = page;
            currentList = page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
            var navId = m_toggleIndexToNavId[_currentToggleIndex];
            var roomDataList = GetRoomDataList(navId);
            if (roomDataList.Count == 0)
            {
                curListPage = 0;
                UIUpdateableScrollingList m_ViewList =
                    page.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>();
                currentList = m_ViewList;
                // m_ViewList has type UIUpdateableScrollingList, so this resolves to the paging
                // overload further down, not the UIListViewPage one.
                UpdateRankPageData(m_ViewList,false,page);
            }
        }
        
        
        
        /// <summary>
        /// Variant for a UIListViewPage list. It hides the empty-state node (related slot 2) before
        /// fetching page curListPage + 1 for the current nav id. With isUpLoad and no page given,
        /// it takes the page from the list's first related object.
        /// </summary>
        private void UpdateRankPageData(UIListViewPage m_ViewList,bool isUpLoad=false,Transform page=null)
        {
            if (!isUpLoad)
            {
                LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading",1);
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

           
            // navId is read once, so the callbacks write into the tab that made the request even
            // if the user switches tabs before the reply.
            var navId = m_toggleIndexToNavId[_currentToggleIndex];
            var roomDataList = GetRoomDataList(navId);
            var eachPageCountList = GetEachPageCountList(navId);
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.GetLuxuryRoomRankList(navId, curListPage + 1, PageRoomLimit, (list) =>
            {
                 LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading",0);
                // The first page replaces the cache with the returned list object and restarts the
                // page sizes. Later pages are appended, and an empty later page switches the list
                // to its no-more state.
                if (curListPage == 0)
                {
                    roomDataList.Clear();
                    m_RoomDic[navId].Clear();
                    roomDataList = list;
                    m_RoomDic[navId] = roomDataList;
                    eachPageCountList.Clear();
                    eachPageCountList.Add(list.Count);
                    m_eachPageCountDic[navId] = eachPageCountList;
                    m_ViewList.ReSize(roomDataList.Count,true);
                    m_ViewList.UpdateLoadMoreState(true);
                    m_ViewList.UpdateNoMoreState(false);
                }
                else
                {
                    if (list.Count>0)
                    {
                        roomDataList.AddRange(list);
                        m_RoomDic[navId] = roomDataList;
                        eachPageCountList.Add(list.Count);
                        m_eachPageCountDic[navId] = eachPageCountList;
                        m_ViewList.AddPage(list.Count,curListPage);
                        m_ViewList.UpdateLoadMoreState(true);
                        m_ViewList.UpdateNoMoreState(false);
                    }
                    else
                    {
                         m_ViewList.AddPage(0,-1);
                         m_ViewList.UpdateLoadMoreState(false);
                         m_ViewList.UpdateNoMoreState(true);
                    }
                }
            },()=>
            {
                // Failure on the first page with nothing cached shows the empty-state node again.
                if (curListPage==0 && page != null && roomDataList.Count==0)
                {
                    page.GetComponent<UIItem>().relatedGameObject[2].SetActive(true);
                }
                LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading",0);
            });
        }
        
        #region 滑动相关

        

       

        /// <summary>
        /// b is [row index, row Transform]. The row script is added on first use. A rank skips rows
        /// flagged newRoom that come before this one; e.g. with flags [new, -, new, -], index 3
        /// gets rank 4 - 2 = 2 and index 1 gets 2 - 1 = 1.
        /// </summary>
        void OnItemChange(int a, object b)
        {
            object[] _params = b as object[];
            int index = (int) _params[0];
            Transform itemRoot = (Transform) _params[1];

            var navId = m_toggleIndexToNavId[_currentToggleIndex];
            var roomDataList = GetRoomDataList(navId);
            if (roomDataList.Count > index)
            {
                WkLuxuryRoomRankListItem itemScript = itemRoot.gameObject.GetComponent<WkLuxuryRoomRankListItem>();
                if (itemScript == null)
                {
                    itemScript = itemRoot.gameObject.AddComponent<WkLuxuryRoomRankListItem>();
                }

                int rank = index + 1;
                var newRoomCount = 0;
                for (int i = 0; i < index; i++)
                {
                    if (roomDataList[i].newRoom)
                    {
                        newRoomCount++;
                    }
                }

                rank = rank - newRoomCount;
                itemScript.SetItem(index, rank, roomDataList[index]);
            }
            
            

        }

        /// <summary>
        /// b is [page index, list Transform]. A negative page becomes 0, and that page is requested
        /// without the load-more step.
        /// </summary>
        void OnPageUpdate(int a, object b)
        {
            object[] _params = b as object[];
            curListPage = (int) _params[0];
            Transform itemRoot = _params[1] as Transform;
            curListPage = curListPage < 0 ? 0 : curListPage;
            UIUpdateableScrollingList m_ViewList = itemRoot.GetComponent<UIUpdateableScrollingList>();
            UpdateRankPageData(m_ViewList,false, itemRoot);
        }

        /// <summary>
        /// Requests the current page counter again, clamped to 0, for the list in b[0].
        /// </summary>
        void OnPageReload(int a, object b)
        {
            object[] _params = b as object[];
            Transform itemRoot = _params[0] as Transform;
            curListPage = curListPage < 0 ? 0 : curListPage;
            UIUpdateableScrollingList m_ViewList = itemRoot.GetComponent<UIUpdateableScrollingList>();
            UpdateRankPageData(m_ViewList,false, itemRoot);
        }

        /// <summary>
        /// b[1] is the list Transform. isUpLoad makes UpdateRankPageData ask for the page after
        /// curListPage.
        /// </summary>
        void OnPageLoadMore(int a, object b)
        {
            object[] _params = b as object[];
            Transform itemRoot = _params[1] as Transform;
            UIUpdateableScrollingList m_ViewList = itemRoot.GetComponent<UIUpdateableScrollingList>();
            UpdateRankPageData(m_ViewList,true, itemRoot);
        }
        
        /// <summary>
        /// 分页
        /// </summary>
        private void UpdateRankPageData(UIUpdateableScrollingList m_ViewList,bool isUpLoad=false,Transform page=null)
        {
            // The loading event with 1 is raised only for refreshes; load-more relies on the
            // list's own loading state.
            if (!isUpLoad)
            {
                LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading",1);
            }
            
            var navId = m_toggleIndexToNavId[_currentToggleIndex];
            var roomDataList = GetRoomDataList(navId);
            var eachPageCountList = GetEachPageCountList(navId);
             m_ViewList.UpdateLoadingState(true);
            // nextPage is zero-based and sent as nextPage + 1. For example, curListPage 0 with
            // load-more requests server page 2 with 50 rows.
            int nextPage = curListPage;
            if (isUpLoad)
            {
                nextPage = curListPage + 1;
            }
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.GetLuxuryRoomRankList(navId, nextPage + 1, PageRoomLimit, (list) =>
            {
                LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading",0);
                // Page 0 replaces the cache and page sizes and resets the list to the new count.
                if (nextPage == 0)
                {
                    roomDataList.Clear();
                    m_RoomDic[navId].Clear();
                    roomDataList = list;
                    m_RoomDic[navId] = roomDataList;
                    eachPageCountList.Clear();
                    eachPageCountList.Add(list.Count);
                    m_eachPageCountDic[navId] = eachPageCountList;
                    m_ViewList.ResetContentInViewList(true,roomDataList.Count,true,false,true);
                }
                else
                {
                    if (list.Count>0)
                    {
                        roomDataList.AddRange(list);
                        m_RoomDic[navId] = roomDataList;
                        eachPageCountList.Add(list.Count);
                        m_eachPageCountDic[navId] = eachPageCountList;
                        m_ViewList.UpdatePage(true,roomDataList.Count,true,false,true);
                        // curListPage advances only after a non-empty page arrives, so an empty or
                        // failed load-more asks for the same page next time.
                        curListPage = nextPage;
                    }
                    else
                    {
                        // An empty page keeps the current row count and passes false in the third
                        // argument instead of true.
                        m_ViewList.UpdatePage(true, roomDataList.Count, false,false,true);
                    }
                }
            }, () =>
            {
                LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading",0);
            });
        }
        
        /// <summary>
        /// Does nothing until PageToByData has chosen a page. After that it refetches the first
        /// page of the current tab.
        /// </summary>
        private void OnTryPageReload(int a,object b)
        {
            if (currentPage != null)
            {
                curListPage = 0;
                UpdateRankPageData(currentList,false,currentPage);      
            }
        }
        #endregion

        #region test

        /// <summary>
        /// Hides the loading node and drops the timer reference, so OnHide does not try to remove
        /// it.
        /// </summary>
        private void HideLoading()
        {
            (m_Cmp["Loading"] as GameObject).SetActive(false);
            m_ApplayTimer = null;
        }

        #endregion


        #region Method

        private void Showloading(System.Object b=null)
        {
        }
        

        #endregion
        
        /// <summary>
        /// Creates and stores an empty list for an unknown nav id, so callers never receive null.
        /// </summary>
        private List<LuxuryRoomRankListItemData> GetRoomDataList(int navId)
        {
            List<LuxuryRoomRankListItemData> v;
            if (m_RoomDic.TryGetValue(navId, out v))
            {
                return v;
            }

            m_RoomDic.Add(navId, new List<LuxuryRoomRankListItemData>());
            return m_RoomDic[navId];
        }

        /// <summary>
        /// Same lazy creation as GetRoomDataList, for the page-size lists.
        /// </summary>
        private List<int> GetEachPageCountList(int navId)
        {
            List<int> v;
            if (m_eachPageCountDic.TryGetValue(navId, out v))
            {
                return v;
            }

            m_eachPageCountDic.Add(navId, new List<int>());
            return m_eachPageCountDic[navId];
        }

        /// <summary>
        /// 释放界面内存
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        
        #endregion
    }
}
