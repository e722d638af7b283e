/*
 * Holds the quiz popups. DlgWkAnswerAnalysis shows a single text passed at open time, with pop-in
 * and pop-out animations. AnswerPopTipParam describes a confirm popup, and its two constructors
 * choose a one-button (showType 0) or two-button (showType 1) layout. DlgWkAnswerConfirmCancel
 * renders such a parameter and runs the pressed button's action before closing itself. DlgWkAnswer
 * builds these parameters for its exit prompt and result messages.
 */
using IxsaRa;
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkAnswerAnalysis:DlgBase
    {
        //解析界面
        public static DlgWkAnswerAnalysis _ins = new DlgWkAnswerAnalysis();
        private UIImage _blackBg;
        private GameObject _popWindow;
        public UIText _uiText;
        /// <summary>
        /// Set in Open before the prefab loads so that OnShow can display it.
        /// </summary>
        public string _answerText;
        public override void Open(Action closeF, Transform trs, object param)
        {
            // A null param opens nothing; any other param must be a string, because the direct
            // cast throws otherwise.
            if (param == null)
            {
                return;
            }
            _answerText = (string)param;
            LoadPrefab("DlgWkAnswerAnalysis", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            _uiText = objs[0].GetComponent<UIText>();
            _popWindow = objs[1];
            _blackBg = objs[2].GetComponent<UIImage>();

            SetEvent((int)EMType.eTypeUIButton, 100, OnCloseBtnClick);
            // The pop-in animation is started from OnInit, so it runs when the prefab is
            // initialised rather than on every OnShow.
            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg, null);
        }

        public override void OnShow()
        {
            base.OnShow();
            _uiText.SetText(_answerText);
        }

        private void OnCloseBtnClick(int a, object b)
        {
            // Close is passed as the animation's completion callback, so the window stays until
            // the pop-out finishes.
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
    }
    public class AnswerPopTipParam
    {
        /// <summary>
        /// 0 shows only the middle button; 1 shows left, right and close buttons plus the extra
        /// text.
        /// </summary>
        public int showType;
        public string titleText;
        public string contentText;
        /// <summary>
        /// These defaults survive only for fields the chosen constructor does not set, and that
        /// layout hides those buttons.
        /// </summary>
        public string plusText = "";
        public string midBtnText = "确认";
        public string leftBtnText = "继续";
        public string rightBtnText = "离开";
        public Action midBtnAction;
        public Action leftBtnAction;
        public Action rightBtnAction;

        /// <summary>
        /// One-button layout; the action is optional.
        /// </summary>
        public AnswerPopTipParam(string tText, string cText, string mBtnText, Action mAction = null)
        {
            showType = 0;
            titleText = tText;
            contentText = cText;
            midBtnText = mBtnText;
            midBtnAction = mAction;
        }

        /// <summary>
        /// Two-button layout. Note that the right action comes before the left one in the parameter
        /// order.
        /// </summary>
        public AnswerPopTipParam(string tText, string cText, string lBtnText, string rBtnText, Action rAction = null, Action lAction = null, string extraText = "")
        {
            showType = 1;
            titleText = tText;
            contentText = cText;
            leftBtnText = lBtnText;
            rightBtnText = rBtnText;
            rightBtnAction = rAction;
            leftBtnAction = lAction;
            plusText = extraText;
        }
    }

    public class DlgWkAnswerConfirmCancel : DlgBase
    {
        private AnswerPopTipParam _answerPopTipParam;
        private UIText _titleText;
        private UIText _contentText;
        private UIText _plusText;
        private GameObject _midBtnObj;
        private GameObject _rightBtnObj;
        private GameObject _leftBtnObj;
        private GameObject _closeBtnObj;
        private UIText _midBtnText;
        private UIText _rightBtnText;
        private UIText _leftBtnText;

        public static DlgWkAnswerConfirmCancel _ins = new DlgWkAnswerConfirmCancel();

        /// <summary>
        /// A param that is not an AnswerPopTipParam opens nothing. The stored param is read again
        /// by OnShow and every button handler.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            _answerPopTipParam = param as AnswerPopTipParam;
            if (_answerPopTipParam == null)
            {
                return;
            }
            LoadPrefab("DlgWkAnswerConfirmCancel", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            _titleText = objs[0].GetComponent<UIText>();
            _contentText = objs[1].GetComponent<UIText>();
            _plusText = objs[2].GetComponent<UIText>();
            _midBtnObj = objs[3];
            _rightBtnObj = objs[4];
            _leftBtnObj = objs[5];
            _closeBtnObj = objs[6];
            _midBtnText = objs[7].GetComponent<UIText>();
            _rightBtnText = objs[8].GetComponent<UIText>();
            _leftBtnText = objs[9].GetComponent<UIText>();

            // Id 1 closes without any action; 100, 200 and 300 run the middle, left and right
            // actions.
            SetEvent((int) EMType.eTypeUIButton, 1, OnCloseBtnClick);
            SetEvent((int) EMType.eTypeUIButton, 100, OnOneConfirmBtnClick);
            SetEvent((int) EMType.eTypeUIButton, 200, OnTwoCancelBtnClick);
            SetEvent((int) EMType.eTypeUIButton, 300, OnTwoConfirmBtnClick);
        }

        public override void OnShow()
        {
            base.OnShow();
            _titleText.SetText(_answerPopTipParam.titleText);
            _contentText.SetText(_answerPopTipParam.contentText);
            _plusText.SetText(_answerPopTipParam.plusText);
            // The extra text line is hidden when empty.
            _plusText.gameObject.SetActive(!string.IsNullOrEmpty(_answerPopTipParam.plusText));
            _midBtnText.SetText(_answerPopTipParam.midBtnText);
            _rightBtnText.SetText(_answerPopTipParam.rightBtnText);
            _leftBtnText.SetText(_answerPopTipParam.leftBtnText);
            // Only the buttons belonging to the chosen layout are shown.
            _closeBtnObj.SetActive(_answerPopTipParam.showType != 0);
            _midBtnObj.SetActive(_answerPopTipParam.showType == 0);
            _rightBtnObj.SetActive(_answerPopTipParam.showType != 0);
            _leftBtnObj.SetActive(_answerPopTipParam.showType != 0);
        }

        private void OnCloseBtnClick(int a, object b)
        {
            Close();
        }

        private void OnOneConfirmBtnClick(int a, object b)
        {
            // The action runs before Close, so an action that opens another dialog (such as the
            // quiz restart) does so while this popup is still open.
            _answerPopTipParam.midBtnAction?.Invoke();
            Close();
        }

        private void OnTwoConfirmBtnClick(int a, object b)
        {
            _answerPopTipParam.rightBtnAction?.Invoke();
            Close();
        }

        private void OnTwoCancelBtnClick(int a, object b)
        {
            _answerPopTipParam.leftBtnAction?.Invoke();
            Close();
        }
    }
}
