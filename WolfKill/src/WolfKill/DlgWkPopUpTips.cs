/*
 * Simple popup with a title, a message and one button that closes it. The caller passes a
 * DlgWkPopUpTipsParam to Open. OnInit binds the close event and looks up three text widgets.
 * OnShow copies each non-empty string from the param onto its widget, so any null or empty field
 * leaves the prefab's existing text in place.
 */
using Common;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// Optional strings for the popup; a null or empty field keeps that label's existing text.
    /// </summary>
    public class DlgWkPopUpTipsParam
    {
        public string titleText;
        public string infoText;
        public string buttonText;
    }
    /// <summary>
    /// 提示弹窗
    /// </summary>
    public class DlgWkPopUpTips : DlgBase
    {
        //资源路径
        private const string UIName = "DlgWkPopUpTips";

        //单例模式
        public static readonly DlgWkPopUpTips _ins = new DlgWkPopUpTips();

        #region  ------------ 定义UI的资源 ---------------
        //对应Prefab的名称要对应一致

        private UIText _titleText, _infoText, _buttronText;

        private DlgWkPopUpTipsParam _param;

        #endregion

        /// <param name="closeF"></param>
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // Any param that is not a DlgWkPopUpTipsParam becomes null, and InitInfo then changes
            // no text.
            _param = param as DlgWkPopUpTipsParam;
            LoadPrefab(UIName, closeF, trs);
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        /// <param name="go"></param>
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();

            /// 初始化 组件
            InitUIObjs();
        }


        #region  --------------  界面初始化 --------------
        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitUIEvent()
        {
            // Only the close button is wired, so the popup has no confirm action of its own.
            SetEvent(10, -1, OnClickBtnClose);
        }

        /// <summary>
        /// 定义UI的资源
        /// </summary>
        private void InitUIObjs()
        {
            var relObjs = m_Dlg.relatedGameObject;// GameObject[]

            _titleText = relObjs[0].GetComponent<UIText>();
            _infoText = relObjs[1].GetComponent<UIText>();
            // The text widgets sit at related-object indices 0, 1 and 4, which must match the
            // prefab's order.
            _buttronText = relObjs[4].GetComponent<UIText>();
        }

        /// <summary>
        /// 此时资源都Load完成 OnInit之后资源中的事件已注册
        /// 可以执行 OnShow
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();

            InitEventListener();
            InitInfo();
        }

        private void InitEventListener()
        {
            
        }

        #endregion  --------------  界面初始化 --------------

        #region  ---------------  关闭窗体相关

        /// <summary>
        /// 隐藏的时候会调用 
        /// </summary>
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

        /// <summary>
        /// /从缓存池里面出来之前执行
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        #endregion  ---------------  关闭窗体相关

        /// <summary>
        /// Each label is set only when its string is non-empty, so callers can override just the
        /// parts they need.
        /// </summary>
        void InitInfo()
        {
            if (_param != null)
            {
                if (!string.IsNullOrEmpty(_param.titleText))
                {
                    _titleText.SetText(_param.titleText);
                }
                if (!string.IsNullOrEmpty(_param.infoText))
                {
                    _infoText.SetText(_param.infoText);
                }
                if (!string.IsNullOrEmpty(_param.buttonText))
                {
                    _buttronText.SetText(_param.buttonText);
                }
            }
             
        }
    }
}
