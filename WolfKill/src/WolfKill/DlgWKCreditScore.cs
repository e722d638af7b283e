/*
 * Dialog singleton for rating a player's credit. Open keeps the target SeatInfo and loads the
 * prefab. OnInit maps background and close (ids 100 and 200) to closing and id 300 to submit, and
 * OnShow passes the kept seat to CreditScoreInfo.InitUI.
 */
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 给 信誉分 打分 界面
    /// </summary>
    public class DlgWKCreditScore : DlgBase
    {
        /// <summary>
        /// 用于 XUI绑定component 使用
        /// </summary>
        private CreditScoreInfo _info;
        public static DlgWKCreditScore Ins = new DlgWKCreditScore();
        SeatInfo _seatInfo;
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // This is a direct cast, so a param of another type throws here. Null passes: it makes
            // InitUI return early and submit skip the report.
            _seatInfo=(SeatInfo)param;
            LoadPrefab("DlgWKCreditScore", closeF, trs, "");
        }
        public override void OnInit(GameObject Go)
        {
            _info = Go.GetComponent<CreditScoreInfo>();

            _info.btnBackground.controlID = 100;
            _info.btnClose.controlID = 200;
            _info.btnSubmit.controlID = 300;

            SetEvent(10, 100, _info.btnCloseOnClick);
            SetEvent(10, 200, _info.btnCloseOnClick);
            SetEvent(10, 300, _info.btnSubmitOnClick);
        }
        public override void OnShow()
        {
            base.OnShow();
            _info.InitUI(_seatInfo);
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
