/*
 * Dialog singleton for the complaint-confirmation screen. Open keeps the SCRoomComplaintResp and
 * loads the prefab. OnInit finds CreditCheckInfo and maps control ids 100 to 400 to its handlers,
 * and OnShow hands the kept message to InitUI.
 */
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 举报确认 界面
    /// </summary>
    public class DlgWKCreditCheck : DlgBase
    {
        /// <summary>
        /// 用于 XUI绑定component 使用
        /// </summary>
        private CreditCheckInfo _info;

        public static DlgWKCreditCheck Ins = new DlgWKCreditCheck();
        private SCRoomComplaintResp _msg;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            Debugger.Log("打开 举报确认 界面 1111111111");
            // A param of another type becomes null here, and InitUI then reads its fields, so
            // callers must pass an SCRoomComplaintResp.
            _msg = param as SCRoomComplaintResp;
            LoadPrefab("DlgWKCreditCheck", closeF, trs, "");
        }

        public override void OnInit(GameObject Go)
        {
            _info = Go.GetComponent<CreditCheckInfo>();

            _info.btnBackground.controlID = 100;
            _info.btnClose.controlID = 200;
            _info.btnNotSure.controlID = 300;
            _info.btnSure.controlID = 400;

            // The background and the close button both map to the close handler.
            SetEvent(10, 100, _info.btnCloseOnClick);
            SetEvent(10, 200, _info.btnCloseOnClick);
            SetEvent(10, 300, _info.btnNotSureOnClick);
            SetEvent(10, 400, _info.btnSureOnClick);
        }

        public override void OnShow()
        {
            base.OnShow();
            _info.InitUI(_msg);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
