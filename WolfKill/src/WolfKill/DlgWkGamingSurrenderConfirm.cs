/*
 * A surrender confirmation dialog. ConfirmParam's optional cancel and confirm actions run from
 * their buttons, each followed by Close, while the close button only closes.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkGamingSurrenderConfirm : DlgBase
    {
        public static DlgWkGamingSurrenderConfirm _ins = new DlgWkGamingSurrenderConfirm();

        /// <summary>
        /// Both callbacks are optional, and the constructor defaults both to null.
        /// </summary>
        public class ConfirmParam
        {
            public Action cancelBtnAction = null;
            public Action confirmBtnAction = null;

            public ConfirmParam(Action cancelAction = null, Action confirmAction = null)
            {
                cancelBtnAction = cancelAction;
                confirmBtnAction = confirmAction;
            }
        }

        private ConfirmParam _confirmParam;
        private UIText _titleText;
        private UIText _mainText;
        private UIText _subText;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // A null or wrong-type param stores null and returns without loading the prefab, so
            // nothing opens.
            _confirmParam = param as DlgWkGamingSurrenderConfirm.ConfirmParam;
            if (_confirmParam == null)
                return;
            LoadPrefab("DlgWkGamingSurrenderConfirm", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            // Indexes 0 to 2 must carry UIText; they are only cached here.
            GameObject[] objs = m_Dlg.relatedGameObject;
            _titleText = objs[0].GetComponent<UIText>();
            _mainText = objs[1].GetComponent<UIText>();
            _subText = objs[2].GetComponent<UIText>();

            // Close is bound to id 1, and cancel and confirm to ids 200 and 300.
            SetEvent(10, 1, OnCloseBtnClick);
            SetEvent(10, 200, OnClickBtnCancel);
            SetEvent(10, 300, OnClickBtnConfirm);
        }

        public override void OnShow()
        {
            base.OnShow();
        }

        #region 交互回调
        private void OnCloseBtnClick(int a, object b)
        {
            Close();
        }

        private void OnClickBtnConfirm(int a, object b)
        {
            // Runs the caller's action before Close; a null action is skipped.
            _confirmParam.confirmBtnAction?.Invoke();
            Close();
        }

        private void OnClickBtnCancel(int a, object b)
        {
            _confirmParam.cancelBtnAction?.Invoke();
            Close();
        }
        #endregion
    }
}
