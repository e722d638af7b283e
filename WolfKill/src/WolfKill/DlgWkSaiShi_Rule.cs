/*
 * Shows a rule dialog with the title, description text and optional image passed to Open as a
 * SaiShiCommonRuleParam. The image appears only when its URL is non-empty; it is loaded over HTTP
 * and sized to its native size once loaded. Layout is rebuilt right away, and the scroll position
 * is reset at the end of the frame.
 */
using System;
using GameCode.Scripts.Manager;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class SaiShiCommonRuleParam
    {
        public string title;
        public string ruleDesc;
        public string imgRuleUrl;
    }

    public partial class DlgWkSaiShi_Rule_New : DlgBase
    {
        public static readonly DlgWkSaiShi_Rule_New _ins = new DlgWkSaiShi_Rule_New();
        private const string UIName = "DlgWkSaiShi_Rule_New";


        private Animation rootAnim;
        private UIText txtTitle;
        private Transform contentTrans;
        private UIText txtDesc;
        private UIImage imgRule;
        private UIScrollView scrollRect;

        private SaiShiCommonRuleParam ruleParam;

        public override void Open(Action closeF, Transform trs, object param)
        { 
            if (param != null) ruleParam = param as SaiShiCommonRuleParam; 
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIEvent()
        {
            SetEvent((int)CLICK, -1, OnClickBtnClose);
        }

        void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            this.rootAnim = objs[0].GetComponent<Animation>();
            this.txtTitle = objs[1].GetComponent<UIText>();
            this.contentTrans = objs[2].transform;
            this.txtDesc = objs[3].GetComponent<UIText>();
            this.imgRule = objs[4].GetComponent<UIImage>();
            this.scrollRect = objs[5].GetComponent<UIScrollView>();
        }

        public override void OnShow()
        {
            base.OnShow();
            txtTitle.SetText(ruleParam.title);
            txtDesc.SetText(ruleParam.ruleDesc);
            // A null or empty URL hides the image and skips the load.
            var showImg = !string.IsNullOrEmpty(ruleParam.imgRuleUrl);
            
            imgRule.gameObject.SetActive(showImg);
            if (showImg)
            {
                // SetNativeSize runs in the load callback, so the image takes its size only after
                // the picture has arrived.
                HttpLoad.inst.LoadGif(ruleParam.imgRuleUrl, imgRule, () => { imgRule.SetNativeSize(); });
            }

            // The immediate rebuild sizes the content for the new text before the deferred reset
            // below runs.
            CommonUIUtils.ForceRebuildLayoutImmediate(contentTrans);
            UIManager.instance.StartCoroutine(DelayResetContentPos());
        }

        /// <summary>
        /// Waits for the end of the frame, then sets the vertical position to 1 and zeroes the
        /// content's offsetMax, so the view starts from a fixed position.
        /// </summary>
        private System.Collections.IEnumerator DelayResetContentPos()
        {
            yield return new WaitForEndOfFrame();
            scrollRect.verticalNormalizedPosition = 1;
            contentTrans.GetComponent<RectTransform>().offsetMax = Vector2.zero;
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
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }
    }
}
