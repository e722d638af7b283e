/*
 * Runs a small tips dialog with two buttons. One only closes it. The other opens the luxury rank
 * view through LuxuryGameMod, then closes the HaoHuaShengYan main dialog, the match-type selection
 * dialog and itself.
 */
using UnityEngine;

namespace WolfKill
{
    public class DlgWkHaoHuaShengYan_Tips : DlgBase
    {
        public static readonly DlgWkHaoHuaShengYan_Tips _ins = new DlgWkHaoHuaShengYan_Tips();
        private const string UIName = "DlgWkHaoHuaShengYan_Tips";
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
        }

        /// <summary>
        /// Both buttons use event code 10 and are told apart by their ids, -1 for close and 100 for
        /// jump.
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, 100, OnClickBtnJump);
        }
        /// <summary>
        /// OnShow and OnHide call a matched pair of listener hooks. Anything added in
        /// InitEventListener needs the same removal in DelEventListener.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        private void InitEventListener()
        {
         
        }

        public override void OnHide(int _nResult)
        {
            base.OnHide(_nResult);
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

        private void OnClickBtnClose(int _nEvtID, object _oParam)
        {
            this.Close();
        }

        /// <summary>
        /// The rank view is opened with arguments 0 and 0 before the three dialogs are closed, with
        /// this dialog closed last.
        /// </summary>
        private void OnClickBtnJump(int _nEvtID, object _oParam)
        {
            IxsaRa.Singleton<LuxuryGameMod>.Inst.OpenLuxuryRank(0, 0);
            DlgWkHaoHuaShengYan_Main._ins.Close();
            DlgWkSaiShi_SelectType._ins.Close();
            this.Close();
        }
    }
}
