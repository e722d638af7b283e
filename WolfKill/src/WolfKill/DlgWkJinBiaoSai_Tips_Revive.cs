/*
 * Pop-up asking the player to confirm a paid revive; confirming sends the revive request. Open
 * takes the cost as an object array, and OnShow formats it into one of two tip strings and hides
 * the main view through JinBiaoSai_SetMainViewStatus. CloseView always dispatches true to restore
 * the main view, then runs the pop-close animation with Close as its callback.
 */
using DG.Tweening;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkJinBiaoSai_Tips_Revive : DlgBase
    {
        private const string UIName = "DlgWkJinBiaoSai_Tips_Revive";
        
        public static readonly DlgWkJinBiaoSai_Tips_Revive _ins = new DlgWkJinBiaoSai_Tips_Revive();
        private UIText textTitle;
        private UIText textTips;
        private UIText textCancel;
        private UIText textSure;
        private GameObject rootObj;
        
        /// <summary>
        /// Cost kind and amount read from the Open argument; they are stored on the shared
        /// instance.
        /// </summary>
        int costType;
        int costNum;
        
        public override void Open(System.Action closeF, Transform trs, object obj)
        {
            var dataList = obj as object[];
            // Needs at least two elements, e.g. { 2, 50 }; otherwise costType and costNum keep the
            // values from the previous opening. Convert.ToInt32 throws on an entry it cannot
            // convert.
            if (dataList != null && dataList.Length > 1)
            {
                costType = System.Convert.ToInt32(dataList[0]);
                costNum = System.Convert.ToInt32(dataList[1]);
            }
            LoadPrefab(UIName, closeF, trs);
        }
        
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
            CommonUIUtils.DoPopShowAnimation(rootObj);
        }

        private void InitUIObjs()
        {
            var relatedObjs = m_Dlg.relatedGameObject;
            textTitle = relatedObjs[0].GetComponent<UIText>();
            textTips = relatedObjs[1].GetComponent<UIText>();
            textCancel = relatedObjs[2].GetComponent<UIText>();
            textSure = relatedObjs[3].GetComponent<UIText>();

            rootObj = relatedObjs[4];
        }
        
        private void InitUIEvent()
        {
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWkJinBiaoSai_Tips_Revive_Event.BTN_CLOSE, OnClickBtnClose);
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWkJinBiaoSai_Tips_Revive_Event.BTN_SURE, OnClickBtnSure);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            
            // costType 2 selects the TIPS1 text and any other value selects TIPS2, and costNum
            // fills the format placeholder, so { 2, 50 } puts 50 into the TIPS1 text.
            string costStr = string.Format(WkStrHelper.GetSafeStr(costType == 2 ? (int)ClientStringID.STRID_JBS_REVIVE_TIPS1:(int)ClientStringID.STRID_JBS_REVIVE_TIPS2), costNum);
            textTips.SetText(costStr);
            
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinBiaoSai_SetMainViewStatus", false);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            CloseView();
        }

        private void OnClickBtnSure(int conId, object obj)
        {
            Debugger.LogError("=============点击确定复活==============");
            // The revive request is sent before the view starts closing.
            JinBiaoSaiMod.Inst.JinBiaoSai_RequestRevive();
            CloseView();
        }

        private void CloseView()
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinBiaoSai_SetMainViewStatus", true);
            CommonUIUtils.DoPopCloseAnimation(rootObj, null, Close);
        }
    }
}
