/*
 * Shows one level's award list from the LuxuryRoomSaijiLevelAwardData handed to Open. Each show
 * runs InitInfo, which sets the title from the data's name, destroys every child of the content
 * node except the template, and clones the template once per award. Clicks on control id 300 carry
 * an award sn and open detail views through LuxuryRoomMod. The listener hooks are empty, so the
 * cells only change when the dialog is shown again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.CodeDom;

namespace WolfKill
{
    /// <summary>
    /// Read-only list of one level's rewards, with a detail view per award.
    /// </summary>
    public partial class DlgWkPrivilegeRewardList : DlgBase
    {
        public static readonly DlgWkPrivilegeRewardList _ins = new DlgWkPrivilegeRewardList();
        
        private const string UIName = "DlgWkPrivilegeRewardList";
        private GameObject ContentGo;
        private GameObject CellTemplate;
        private UIText TextTitle;
        
        private int _cfgId;
        private LuxuryRoomSaijiLevelAwardData _data; 
        
        /// <summary>
        /// The param is read with as, so a value of another type leaves _data null, and both
        /// InitInfo and detail clicks then return without changing anything.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs, "");
            // _data is set only after LoadPrefab is called. Any show logic that runs during
            // LoadPrefab reads the previous value.
            _data = param as LuxuryRoomSaijiLevelAwardData;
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
        }

        void InitUIEvent()
        {
            SetEvent((int)EventTriggerType.PointerClick, -1, OnClickBtnClose);
            // Id 300 is the cells' detail control, and -1 is the close control.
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
            
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        /// <summary>
        /// The click payload is the award sn. Every entry whose sn matches opens a detail view, so
        /// duplicate sns open more than one.
        /// </summary>
        void OnClickBtnDetail(int conId, object obj)
        {
            // Convert.ToInt32 turns a null payload into 0, so it matches only an award with sn 0.
            int awardSn = Convert.ToInt32(obj);
            if (_data == null)
            {
                return;
            }
            TextTitle.SetText(_data.name);
            for (int i = 0; i < _data.awardList.Count; i++)
            {
                var item = _data.awardList[i];
                if (item.sn == awardSn)
                {
                    IxsaRa.Singleton<LuxuryRoomMod>.Inst.OpenSpShowItem(item); 
                }
            }
        }
        
        private void InitInfo()
        {
            if (_data == null)
            {
                return;
            }
            TextTitle.SetText(_data.name);
            // The template is itself a child of the content node, so it is skipped and stays the
            // clone source. Unity runs Destroy at the end of the frame, so childCount and the
            // indices stay fixed while this loop runs.
            for (int c = ContentGo.transform.childCount - 1; c >= 0; c--)
            {
                var child = ContentGo.transform.GetChild(c).gameObject;
                if (child != CellTemplate)
                {
                    UnityEngine.Object.Destroy(child);
                }
            }
            // Cells are instantiated on every show and are not kept in a list here.
            for (int i = 0; i < _data.awardList.Count; i++)
            {
                var item = _data.awardList[i];
                var go = UnityEngine.Object.Instantiate(CellTemplate, ContentGo.transform);
                var cmpt = go.GetComponent<WKPrivilegeRewardItem>();
                var count = item.num;
                var unit = item.typeNum;
                // Each cell gets the item plus its num and typeNum as count and unit. The last
                // argument is false for every cell in this list.
                cmpt.SetData(item, count, unit, false);
            }
        }
    }
}
