/*
 * Shows a room's award warehouse as one cell per entry and routes cell clicks. Open and
 * RefreshView both copy the response, role type and room id out of a
 * DlgWkPrivilegeRewardStoreParam. InitInfo then replaces the cells, keeping them in _cmptList so
 * the next rebuild or Clear can destroy them. Control id 100 sends a row index that picks the
 * entry whose sn goes to the dispatch dialog, and id 300 sends an award sn for the detail view.
 * Listeners are added in OnShow and removed in OnHide, so refresh and close events are ignored
 * while the dialog is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.CodeDom;
using System.Collections.Generic;

namespace WolfKill
{
    /// <summary>
    /// Serves both as the Open argument and as the LuxuryRoomStoreDataRefresh payload. Both paths
    /// read res without a null check, so they need a non-null value of this type.
    /// </summary>
    public class DlgWkPrivilegeRewardStoreParam
    {
        public LuxuryRoomSaijiAwardWarehouseResponse res;

        public int roleType;

        public int roomId;
    }
    
    /// <summary>
    /// Room reward warehouse. It rebuilds from each "LuxuryRoomStoreDataRefresh" payload and
    /// refetches itself after the dispatch dialog closes.
    /// </summary>
    public partial class DlgWkPrivilegeRewardStore : DlgBase
    {
        public static readonly DlgWkPrivilegeRewardStore _ins = new DlgWkPrivilegeRewardStore();
        
        private const string UIName = "DlgWkPrivilegeRewardStore";
        private GameObject ContentGo;
        private GameObject CellTemplate;
        private UIText TextTitle;
        private GameObject _emptyGo;
        
        private List<WKPrivilegeRewardStoreItem> _cmptList = new List<WKPrivilegeRewardStoreItem>();
        /// <summary>
        /// Starts at -1, which matches neither the host nor the deputy role type, until Open sets
        /// it.
        /// </summary>
        private int _roleType = -1;

        private DlgWkPrivilegeRewardStoreParam _param;
        private LuxuryRoomSaijiAwardWarehouseResponse _data;
        private int _roomId;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            _param = param as DlgWkPrivilegeRewardStoreParam;
            _data = _param.res;
            _roleType = _param.roleType;
            _roomId = _param.roomId;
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
            ContentGo = gos[0];
            CellTemplate = gos[1];
            TextTitle = gos[2].GetComponent<UIText>();
            _emptyGo = gos[3];
        }

        void InitUIEvent()
        {
            SetEvent((int)EventTriggerType.PointerClick, -1, OnClickBtnClose);
            // Id 100 is each cell's dispatch button and 300 its detail button. -1 closes the
            // dialog.
            SetEvent((int)EventTriggerType.PointerClick, 100, OnClickBtnDispatch);
            SetEvent((int)EventTriggerType.PointerClick, 300, OnClickBtnDetail);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            InitInfo();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxuryRoomDispatchUiClose", OnDispatchUiClose);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxuryRoomStoreDataRefresh", RefreshView);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxuryRoomDispatchUiClose", OnDispatchUiClose);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxuryRoomStoreDataRefresh", RefreshView);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            // Clear destroys the same tracked cells as InitInfo, so a later show starts with no
            // stale rows.
            base.Clear();
            
            for (int i = _cmptList.Count - 1; i >= 0; --i)
            {
                UnityEngine.Object.Destroy(_cmptList[i].gameObject);
            }
            _cmptList.Clear();
        }

        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        void OnClickBtnDispatch(int conId, object obj)
        {
            // The payload is the row position passed to SetDataByResponse, so it indexes
            // _data.data directly.
            var dataPos = Convert.ToInt32(obj);
            // For example, the third row sends 2, so the dispatch dialog opens with
            // _data.data[2].sn as the clicked award.
            var data =  _data.data[dataPos];
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.ShowPrivilegeDispatch(_roomId, _roleType, data.sn);
        }

        void OnClickBtnDetail(int conId, object obj)
        {
            // A null payload converts to 0. This handler matches on awardInfo.sn, while the
            // dispatch button uses the entry's own sn.
            int awardSn = Convert.ToInt32(obj);
            if (_data == null)
            {
                return;
            }
            for (int i = 0; i < _data.data.Count; i++)
            {
                var item = _data.data[i];
                if (item.awardInfo.sn == awardSn)
                {
                    IxsaRa.Singleton<LuxuryRoomMod>.Inst.OpenSpShowItem(item.awardInfo);
                }
            }
        }

        void OnDispatchUiClose(object obj)
        {
            // Refetches so item counts reflect any reward sent from the dispatch dialog.
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.RefreshPrivilegeStore(_roomId, _roleType);
        }

        void RefreshView(object obj)
        {
            // Room id and role type come from the payload as well, so the next refetch after a
            // dispatch uses whatever room the latest payload names.
            _param = obj as DlgWkPrivilegeRewardStoreParam;
            _data = _param.res;
            _roleType = _param.roleType;
            _roomId = _param.roomId;
            InitInfo();
        }

        void InitInfo()
        {
            // Old cells are destroyed first, so repeated refreshes never stack duplicate rows.
            for (int i = _cmptList.Count - 1; i >= 0; --i)
            {
                UnityEngine.Object.Destroy(_cmptList[i].gameObject);
            }
            _cmptList.Clear();
            
            // A null list counts as empty and also skips the row loop.
            if(_data.data == null)
            {
                // Returns before the loop. The old cells are already destroyed by then, so only
                // the empty marker shows.
                _emptyGo.SetActive(true);
                return;
            }

            if (_data.data.Count == 0)
            {
                _emptyGo.SetActive(true); 
            }
            else
            {
                _emptyGo.SetActive(false);   
            }
            
            for (int i = 0; i < _data.data.Count; i++)
            {
                var item = _data.data[i];
                // Clones are parented to the content node. The template itself is never destroyed,
                // because only tracked clones are.
                var go = UnityEngine.Object.Instantiate(CellTemplate, ContentGo.transform);
                var cmpt = go.GetComponent<WKPrivilegeRewardStoreItem>();
                // Role types 0 and 5 get host or deputy rows.
                bool isHostOrVice = _roleType == 0 || _roleType == 5;
                // Every cell of one rebuild gets the same host-or-deputy flag, since it depends
                // only on _roleType.
                cmpt.SetDataByResponse(i, item, isHostOrVice);
                _cmptList.Add(cmpt);
            }
        }
    }
}
