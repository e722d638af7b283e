/*
 * A lighter variant of DialogCommon. Open stores a DialogCommonBoxParam and loads the
 * DlgMessageBox_wk prefab. OnInit caches four components by index and wires control IDs 1 and 2,
 * and OnShow copies the parameter texts onto them. Each button invokes its optional callback and
 * then closes the dialog. Unlike DialogCommon, it has no font size, no left-button hiding and no
 * layout padding handling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace WolfKill
{

    /// <summary>
    /// Parameters for DlgMessageBox_wk. A null callback leaves its button just closing the dialog.
    /// </summary>
    public class DialogCommonBoxParam
    {
        /// <summary>
        /// 第一行文字
        /// </summary>
        public string text;
        /// <summary>
        /// 左键，默认为取消
        /// </summary>
        public string leftBtnText = "取消";
        /// <summary>
        /// 右键，默认为确认
        /// </summary>
        public string rightBtnText = "确认";

        /// <summary>
        /// 左键的回调
        /// </summary>
        public Action leftBtnAction;
        /// <summary>
        /// 右键的回调
        /// </summary>
        public Action rightBtnAction;
        /// <summary>
        /// 标题
        /// </summary>
        public string titleText;
        /// <summary>
        /// 按钮图片路径，默认没有
        /// </summary>
        public string btnSpriteName;
    }

    public class DlgMessageBox_wk : DlgBase
    {
        private const int ClickEvent = 10;
        /// <summary>
        /// Shared instance. The dialogParam stored by Open is read later by OnShow and by both
        /// click handlers.
        /// </summary>
        static public DlgMessageBox_wk _ins = new DlgMessageBox_wk();
        UIText text;
        UIText leftBtn_text;
        UIText rightBtn_text;

        private DialogCommonBoxParam dialogParam;
        private UIText titleUIText;

        private UIImage btnSprite;

        private UnityEngine.UI.LayoutGroup layoutGroup;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // Throws InvalidCastException for any other parameter type, including
            // DialogCommonParam.
            dialogParam = (DialogCommonBoxParam)param;
            LoadPrefab("DlgMessageBox_wk", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            // Required order of related objects: 0 body text, 1 left label, 2 right label, 3
            // title.
            GameObject[] elements = m_Dlg.relatedGameObject;
            text = elements[0].GetComponent<UIText>();
            leftBtn_text = elements[1].GetComponent<UIText>();
            rightBtn_text = elements[2].GetComponent<UIText>();
            titleUIText = elements[3].GetComponent<UIText>();
            SetEvent(ClickEvent, 1, OnClickLeft_btn);
            SetEvent(ClickEvent, 2, OnClickRight_btn);
           
        }

        public override void OnShow()
        {
            base.OnShow();
            text.text = dialogParam.text;
            leftBtn_text.text = dialogParam.leftBtnText;
            rightBtn_text.text = dialogParam.rightBtnText;
         
            // The title object is hidden when titleText is null or empty; otherwise it is shown
            // with that text.
            if (string.IsNullOrEmpty(dialogParam.titleText))
            {
                titleUIText.gameObject.SetActive(false);
            }
            else
            {
                titleUIText.gameObject.SetActive(true);
                titleUIText.text = dialogParam.titleText;
            }

        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        /// <summary>
        /// Runs the left callback first, then Close, so the callback executes while the dialog is
        /// still open.
        /// </summary>
        void OnClickLeft_btn(int a, object b)
        {
            if (dialogParam.leftBtnAction != null)
            {
                dialogParam.leftBtnAction.Invoke();
            }
            Close();
        }

        void OnClickRight_btn(int a, object b)
        {
            if (dialogParam.rightBtnAction != null)
            {
                dialogParam.rightBtnAction.Invoke();
            }
            Close();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }

}
