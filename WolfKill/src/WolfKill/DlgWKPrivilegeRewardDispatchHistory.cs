/*
 * Shows a paged history of reward dispatches for one room. OnShow asks LuxuryRoomMod for the
 * current page, and the reply arrives through the "LuxuryRoomDispatchHistoryRefresh" event. That
 * reply sets the page number, page count, arrow visibility and rows. Rows are drawn into a fixed
 * pool of cells built from a template on the first reply. The arrows change the page index and
 * request again, and the server's page number then replaces the local one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace WolfKill
{
    public partial class DlgWkPrivilegeRewardDispatchHistory : DlgBase
    {
        public static readonly DlgWkPrivilegeRewardDispatchHistory _ins = new DlgWkPrivilegeRewardDispatchHistory();
        
        private const string UIName = "DlgWkPrivilegeRewardDispatchHistory";
        
        private GameObject _contentGo;
        private GameObject _cellTemplate;
        private UIText _textTitle;
        private UIButton _btnLeft;
        private UIButton _btnRight;
        private UIText _textPage;
        
        private int _roomId;
        private List<WKPrivilegeRewardHistoryItem> _uiItemList = new List<WKPrivilegeRewardHistoryItem>();
        private LuxuryRoomSaijiAwardRecordData _curPageData;
        /// <summary>
        /// Pages are 1-based; Open does not reset the index, so reopening requests the last page
        /// viewed.
        /// </summary>
        private int _curPageIndex = 1;
        private int _maxPageIndex = 1;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            // Param is the room id in any form Convert.ToInt32 accepts.
            _roomId = Convert.ToInt32(param);
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIObjs()
        {
            GameObject[] gos = ((UIMod)m_Dlg).relatedGameObject;
            _contentGo = gos[0];
            _cellTemplate = gos[1];
            _textTitle = gos[2].GetComponent<UIText>();
            _btnLeft = gos[3].GetComponent<UIButton>();
            _btnRight = gos[4].GetComponent<UIButton>();
            _textPage = gos[5].GetComponent<UIText>();
            // The pager controls stay hidden until the first page reply sets them.
            _textPage.gameObject.SetActive(false);
            _btnLeft.gameObject.SetActive(false);
            _btnRight.gameObject.SetActive(false);
        }

        void InitUIEvent()
        {
            SetEvent((int)EventTriggerType.PointerClick, -1, OnClickBtnClose);
            SetEvent((int)EventTriggerType.PointerClick, 100, OnClickBtnLeft);
            SetEvent((int)EventTriggerType.PointerClick, 200, OnClickBtnRight);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            RequestCurPage();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxuryRoomDispatchHistoryRefresh", RefreshView);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxuryRoomDispatchHistoryRefresh", RefreshView);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
            // Empties the pool list, so the next reply builds a new set of cells.
            _uiItemList.Clear();
        }

        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
        
        void OnClickBtnLeft(int conId, object obj)
        {
            // These guards keep the index between 1 and the page count from the last reply.
            if (_curPageIndex <= 1)
            {
                return;
            }
            // The local index moves before the reply arrives; RefreshView then overwrites it with
            // the server's currentPageNum.
            _curPageIndex--;
            RequestCurPage();
        }
        
        void OnClickBtnRight(int conId, object obj)
        {
            if (_curPageIndex >= _maxPageIndex)
            {
                return;
            }
            _curPageIndex++;
            RequestCurPage();
        }

        private List<WKPrivilegeRewardHistoryItem> GetUIItemList()
        {
            if (_uiItemList == null)
            {
                _uiItemList = new List<WKPrivilegeRewardHistoryItem>();
            }

            if (_uiItemList.Count == 0)
            {
                // The pool holds 15 cells, so a page with more records shows only its first 15.
                int count = 15;
                for (int i = 0; i < count; i++)
                {
                    var go = UnityEngine.Object.Instantiate(_cellTemplate, _contentGo.transform);
                    var item = go.GetComponent<WKPrivilegeRewardHistoryItem>();
                    // A copy without the item component is still created and deactivated, but it
                    // is left out of the pool.
                    if (item != null)
                    {
                        _uiItemList.Add(item);
                    }
                    go.SetActive(false);
                }
            }
            return _uiItemList;    
        }
        
        void RequestCurPage()
        {
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.GetPrivilegeDispatchHistoryPage(_roomId, _curPageIndex);
        }
        
        void RefreshView(object obj = null)
        {
            // Called with no argument or with null, it does nothing.
            if (obj == null)
            {
                return;
            }
            _curPageData = obj as LuxuryRoomSaijiAwardRecordData;
            _curPageIndex = _curPageData.currentPageNum;
            _maxPageIndex = _curPageData.totalPageNum;
            _textPage.gameObject.SetActive(true);
            // For example, page 2 of 3 shows "2/3" with both arrows, while page 1 of 1 hides both.
            _textPage.SetText($"{_curPageIndex}/{_maxPageIndex}");
            _btnLeft.gameObject.SetActive(_curPageIndex > 1);
            _btnRight.gameObject.SetActive(_curPageIndex < _maxPageIndex);
            
            List<LuxuryRoomSaijiAwardRecordItemData> datas = _curPageData.recordList;
            // A missing record list leaves the cells from the previous page unchanged.
            if (datas == null) {return;}

            var cmpts = GetUIItemList();
            for (int i = 0; i < cmpts.Count; i++)
            {
                var cmpt = cmpts[i];
                // Cells past the record count are hidden rather than destroyed, so the pool is
                // reused.
                if (datas.Count > i)
                {
                    var data = datas[i];
                    cmpt.gameObject.SetActive(true);
                    var dt = WKDateTimeConvert.FromTimetag(data.datetime, true);
                    // Only the date part is shown.
                    var dtStr = dt.ToString("yyyy/MM/dd");
                    cmpt.SetData(data.operatorName, data.awardName, data.receiveName, dtStr);
                }
                else
                {
                    cmpt.gameObject.SetActive(false);
                }
            }
        }
    }
}
