/*
 * Shows a small dialog listing four experience amounts passed in as a DlgWkPrivilegeExpInfoParam.
 * On each show, every amount is inserted into a localized format string fetched by id from
 * WkStrHelper. The close button just closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using System;

namespace WolfKill
{
    public class DlgWkPrivilegeExpInfoParam
    {
        public int donateExp;
        public int gameExp;
        public int activeExp;
        public int matchExp;
    }

    public class DlgWkPrivilegeExpInfo : DlgBase
    {
        public static readonly DlgWkPrivilegeExpInfo _ins = new DlgWkPrivilegeExpInfo();

        private const string UIName = "DlgWkPrivilegeExpInfo";
        private UIText _donateText;
        private UIText _gameText;
        private UIText _activeText;
        private UIText _matchText;
        private DlgWkPrivilegeExpInfoParam _param;
        public override void Open(Action closeF, Transform trs, object param)
        {
            // A param of any other type leaves _param null, and InitInfo then leaves the four
            // texts as they were.
            _param = param as DlgWkPrivilegeExpInfoParam;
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
            GameObject[] _objs = m_Dlg.relatedGameObject;
            // Only slots 3 to 6 of relatedGameObject are used here, one text per experience kind.
            _donateText = _objs[3].GetComponent<UIText>();
            _gameText = _objs[4].GetComponent<UIText>();
            _activeText = _objs[5].GetComponent<UIText>();
            _matchText = _objs[6].GetComponent<UIText>();
        }

        private void InitUIEvent()
        {
            SetEvent((int)EventID.EVT_GLOBAL_BUTTONCLICK, (int)UINameEnum.BTN_CLOSE, OnClickBtnClose);
        }

        #region 生命周期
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
        #endregion

        #region 事件回调
        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
        
        #endregion

        #region 私有方法

        private void InitInfo()
        {
            // Text is refreshed on every show, so reopening with a new param updates the amounts.
            if(_param!= null)
            {
                // The localized string is used as a format template with the amount as its first
                // argument.
                _donateText.text = string.Format(WkStrHelper.GetSafeStr(10192037), _param.donateExp);
                _gameText.text = string.Format(WkStrHelper.GetSafeStr(10192038), _param.gameExp);
                _activeText.text = string.Format(WkStrHelper.GetSafeStr(10192039), _param.activeExp);
                _matchText.text = string.Format(WkStrHelper.GetSafeStr(10192040), _param.matchExp);
            }
        }
        #endregion
    }
}
