/*
 * A reusable two-button confirm dialog. A caller fills a DialogCommonParam and passes it to Open
 * or OpenNew, which store it and load a prefab through DlgBase. Once the prefab is loaded, OnInit
 * caches components from the prefab's related objects by fixed index and registers the two button
 * handlers. OnShow then copies the stored parameters onto those components. Either button runs its
 * optional callback and then closes the dialog. The single shared instance holds one parameter
 * object at a time, so a later Open replaces the earlier settings.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{

    /// <summary>
    /// Settings for one showing of DialogCommon. Only text has no default, and a null callback
    /// leaves its button simply closing the dialog.
    /// </summary>
    public class DialogCommonParam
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
        /// 正文文字大小，默认为 44
        /// </summary>
        public int textFontSize = 44;

        /// <summary>
        /// 按钮图片路径，默认没有
        /// </summary>
        public string btnSpriteName;
        
        /// <summary>
        /// 显示左边按钮
        /// </summary>
        public bool isShowLeft = true;
    }

    public class DialogCommon : DlgBase
    {
        /// <summary>
        /// Event type passed to SetEvent when registering the button click handlers.
        /// </summary>
        private const int ClickEvent = 10;
        /// <summary>
        /// Shared instance whose fields carry the parameters and cached components from Open
        /// through OnInit and OnShow to the click handlers.
        /// </summary>
        static public DialogCommon _ins = new DialogCommon();
        UIText text;
        UIText leftBtn_text;
        UIText rightBtn_text;

        private DialogCommonParam dialogParam;
        private UIText titleUIText;

        private UIImage btnSprite;

        private UnityEngine.UI.LayoutGroup layoutGroup;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // The cast throws InvalidCastException if param is not a DialogCommonParam.
            dialogParam = (DialogCommonParam)param;
            LoadPrefab("DialogCommon", closeF, trs);
        }

        /// <summary>
        /// Works like Open but loads the prefab named by uiName. That prefab must order its related
        /// objects the way OnInit expects.
        /// </summary>
        public void OpenNew(string uiName, System.Action closeF, Transform trs, object param)
        {
            dialogParam = (DialogCommonParam)param;
            LoadPrefab(uiName, closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            // Required order: 0 body text, 1 left label, 2 right label, 3 title, 4 button image, 5
            // layout group. A different order or a shorter array breaks the lookups below.
            GameObject[] elements = m_Dlg.relatedGameObject;
            text = elements[0].GetComponent<UIText>();
            leftBtn_text = elements[1].GetComponent<UIText>();
            rightBtn_text = elements[2].GetComponent<UIText>();
            titleUIText = elements[3].GetComponent<UIText>();
            btnSprite = elements[4].GetComponent<UIImage>();
            layoutGroup = elements[5].GetComponent<LayoutGroup>();
            // Control 1 goes to the left-button handler and control 2 to the right-button handler.
            SetEvent(ClickEvent, 1, OnClickLeaveRoom_btn);
            SetEvent(ClickEvent, 2, OnClickReconnect_btn);
        }

        public override void OnShow()
        {
            base.OnShow();
            text.text = dialogParam.text;
            text.fontSize = dialogParam.textFontSize;
            leftBtn_text.text = dialogParam.leftBtnText;
            rightBtn_text.text = dialogParam.rightBtnText;
            // The left button is hidden by deactivating the parent of its label. It is set both
            // ways on every show, so its state always follows the current parameters.
            if (!dialogParam.isShowLeft)
            {
                leftBtn_text.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                leftBtn_text.transform.parent.gameObject.SetActive(true);
            }
            // With no title (null or empty), the title is hidden and the layout's top padding is
            // 80. With a title, the padding is 30.
            if (string.IsNullOrEmpty(dialogParam.titleText))
            {
                titleUIText.gameObject.SetActive(false);
                layoutGroup.padding.top = 80;
            }
            else
            {
                layoutGroup.padding.top = 30;
                titleUIText.gameObject.SetActive(true);
                titleUIText.text = dialogParam.titleText;
            }

            // The button image is shown only when a sprite name is given.
            if (string.IsNullOrEmpty(dialogParam.btnSpriteName))
            {
                btnSprite.gameObject.SetActive(false);
            }
            else
            {
                btnSprite.gameObject.SetActive(true);
                btnSprite.SetSprite(dialogParam.btnSpriteName);
            }
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        /// <summary>
        /// The callback runs before Close, so it executes while the dialog is still open.
        /// </summary>
        void OnClickLeaveRoom_btn(int a, object b)
        {
            if (dialogParam.leftBtnAction != null)
            {
                dialogParam.leftBtnAction.Invoke();
            }
            Close();
        }

        void OnClickReconnect_btn(int a, object b)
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
