/*
 * Shows a coin-spending confirmation configured by the nested UIOpenParam given to Open. OnInit
 * binds four UI events, caches the widgets and then fills in the texts and icon. The left button
 * runs leftBtnAction; the right button passes the toggle's state to rightBtnAction. Both buttons
 * then close the dialog. For type 0, the dialog also listens for NowSpeakSeatChange between OnShow
 * and OnHide and closes itself when the speaking seat changes.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

namespace WolfKill
{
    public partial class DlgWkUseCoinConfirm : DlgBase
    {
        private const string UIName = "DlgWkUseCoinConfirm";



        //页面组件
        private UIText title;
        private UIText firstLineText;
        private UIImage coinIcon;

        private GameObject firstLine;

        private UIText secondLineText;
        private UIToggle uIToggle;

        private GameObject left_btn;
        private GameObject right_btn;

        private UIText leftBtnText;
        private UIText rightBtnText;
        private GameObject bgBack;

        //数据
        private UIOpenParam openParam;
        /// <summary>
        /// Every field is optional: empty strings keep the prefab's own text or icon, and null
        /// actions are skipped.
        /// </summary>
        public class UIOpenParam
        {
            // 0 => 房间里使用铜币
            // 1 => 大厅里使用铜币
            public int type;

            public string titleText;

            public string firstLineText;

            public string iconSpriteName;

            public string secondLineText;

            public Action leftBtnAction;

            /// <summary>
            /// Receives the toggle's isOn value at the moment the right button is pressed.
            /// </summary>
            public Action<bool> rightBtnAction;
        }

        public enum FuncType
        {
            AddTimeCard,

        }

        #region Override
        public override void Open(Action closeF, Transform trs, object param)
        {
            openParam = param as UIOpenParam;

            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
            // Runs after InitUIObjs because it writes to the cached widgets.
            RefreshUI();
        }

        private void InitUIEvent()
        {
            SetEvent((ushort)Btn_Page.btn_Page, (int)UI_Event.Fun_Close, OnClickBtnClose);
            SetEvent((ushort)Btn_Page.btn_Page, (int)UI_BtnCall.Btn_Left, OnClickLeftBtn);
            SetEvent((ushort)Btn_Page.btn_Page, (int)UI_BtnCall.Btn_Right, OnClickRightBtn);
            SetEvent((ushort)Tgl_Page.tgl_Page, (int)UI_TglCall.Tgl_NotShowTips, OnClickToggle);
        }

        private void InitUIObjs()
        {
            GameObject[] gos = m_Dlg.relatedGameObject;
            title = gos[(int)GameObjs.Title].GetComponent<UIText>();
            firstLineText = gos[(int)GameObjs.FirstLineText].GetComponent<UIText>();
            coinIcon = gos[(int)GameObjs.CoinIcon].GetComponent<UIImage>();
            firstLine = gos[(int)GameObjs.FirstLine];
            secondLineText = gos[(int)GameObjs.SecondLineText].GetComponent<UIText>();
            uIToggle = gos[(int)GameObjs.UIToggle].GetComponent<UIToggle>();
            left_btn = gos[(int)GameObjs.LeftBtn];
            right_btn = gos[(int)GameObjs.RightBtn];
            leftBtnText = gos[(int)GameObjs.LeftBtnText].GetComponent<UIText>();
            rightBtnText = gos[(int)GameObjs.RightBtnText].GetComponent<UIText>();
            bgBack = gos[(int)GameObjs.BgBack];
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        private void InitEventListener()
        {
            // Only type 0 subscribes; DelEventListener uses the same test, so adding and removing
            // stay paired while openParam is unchanged.
            if (openParam != null && openParam.type == 0)
            {
                LE_Single<LE_Event_Mgr>.Get().AddEvent("NowSpeakSeatChange", OnNowPlayerSpeakChange);
            }
        }

        public override void OnHide(int Code)
        {
            // Removes the listener added in OnShow before the base hide runs.
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            if (openParam != null && openParam.type == 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DelEvent("NowSpeakSeatChange", OnNowPlayerSpeakChange);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        #endregion

        #region Inner
        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickLeftBtn(int a, object b)
        {
            // The action runs before Close; a null param or a null action just closes.
            openParam?.leftBtnAction?.Invoke();
            Close();
        }

        private void OnClickRightBtn(int a, object b)
        {
            if (openParam?.rightBtnAction != null)
            {
                // The toggle state is read before Close runs.
                var isOn = uIToggle.isOn;
                openParam.rightBtnAction(isOn);
            }
            Close();
        }

        private void OnClickToggle(int a, object b)
        {
        }



        private void RefreshUI()
        {

            if (openParam != null)
            {
                // Each field overwrites only when non-empty, so null or "" leaves what the prefab
                // already shows.
                if (!string.IsNullOrEmpty(openParam.titleText))
                {
                    title.SetText(openParam.titleText);
                }

                if (!string.IsNullOrEmpty(openParam.firstLineText))
                {
                    firstLineText.SetText(openParam.firstLineText);
                }

                if (!string.IsNullOrEmpty(openParam.iconSpriteName))
                {
                    coinIcon.SetSprite(openParam.iconSpriteName);
                }

                if (!string.IsNullOrEmpty(openParam.secondLineText))
                {
                    secondLineText.SetText(openParam.secondLineText);
                }
            }
        }

        /// <summary>
        /// Any change of the speaking seat closes the dialog without running either button action.
        /// </summary>
        private void OnNowPlayerSpeakChange(System.Object obj)
        {
            Close();
        }


        #endregion

        public static readonly DlgWkUseCoinConfirm _ins = new DlgWkUseCoinConfirm();

    }
}
