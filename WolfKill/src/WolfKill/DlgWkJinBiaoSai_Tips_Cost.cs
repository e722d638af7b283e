/*
 * Pop-up that shows a cost tip before signing up for a match and, on confirm, sends the sign-up
 * request. Open stores the text, OnInit sets the title and plays the pop-in animation, and OnShow
 * fills in the tip and dispatches JinBiaoSai_SetMainViewStatus with false. The close button and
 * the mask both just close the view; the confirm button closes it and then signs up for whichever
 * match type SaishiMod reports.
 */
using DG.Tweening;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkJinBiaoSai_Tips_Cost : DlgBase
    {
        private const string UIName = "DlgWkJinBiaoSai_Tips_Cost";
        
        public static readonly DlgWkJinBiaoSai_Tips_Cost _ins = new DlgWkJinBiaoSai_Tips_Cost();
        private UIText txtTitle;
        private UIText txtTips;
        
        private GameObject rootObj;

        private string tipsStr;
        
        public override void Open(System.Action closeF, Transform trs, object obj)
        {
            // The text is kept in a field because the text components only exist after the prefab
            // loads, and OnShow applies it.
            tipsStr = obj.ToString();
            LoadPrefab(UIName, closeF, trs);
        }
        
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            // InitUIObjs has to run before the animation, since it is what assigns rootObj.
            InitUIObjs();
            CommonUIUtils.DoPopShowAnimation(rootObj);
        }

        private void InitUIObjs()
        {
            var relatedObjs = m_Dlg.relatedGameObject;
            txtTitle = relatedObjs[0].GetComponent<UIText>();
            txtTips = relatedObjs[1].GetComponent<UIText>();
            txtTitle.SetText(WkStrHelper.GetSafeStr((int)ClientStringID.STRID_JBS_SIGN_TITLE_TIPS));
            
            rootObj = relatedObjs[2];
        }
        
        private void InitUIEvent()
        {
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWkJinBiaoSai_Tips_Cost_Event.BTN_CLOSE, OnClickBtnClose);
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWkJinBiaoSai_Tips_Cost_Event.MASK_RAYCAST, OnClickBtnClose);
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWkJinBiaoSai_Tips_Cost_Event.BTN_SURE, OnClickBtnSure);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            
            txtTips.SetText(tipsStr);
            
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
            CloseView();
            // Only the two listed match types send a request; any other type just closes.
            if (SaishiMod.Inst.kMatchType == SaishiMod.Inst.kMatchType_LWS){
                LangWangSaiMod.Inst.LangWangSai_RequestSignUp(true);
            }else if (SaishiMod.Inst.kMatchType == SaishiMod.Inst.kMatchType_JBS){
                JinBiaoSaiMod.Inst.JinBiaoSai_SignUp(true, true);
            }
        }

        private void CloseView()
        {
            // The main view status is set back to true only for the JBS match type.
            if (SaishiMod.Inst.kMatchType == SaishiMod.Inst.kMatchType_JBS){
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinBiaoSai_SetMainViewStatus", true);
            }
            // Close is passed as the close animation's callback rather than called directly.
            CommonUIUtils.DoPopCloseAnimation(rootObj, null, Close);
        }
    }
}
