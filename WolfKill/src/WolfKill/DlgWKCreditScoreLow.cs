/*
 * Dialog singleton for the low-credit notice. Open keeps the Credit_InSufficient data and loads
 * the prefab. OnInit maps ids 100 and 200 to closing and 300 to buying, and OnShow fills
 * CreditScoreLowInfo from the kept data.
 */
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 低信誉分 界面
    /// </summary>
    public class DlgWKCreditScoreLow : DlgBase
    {
        /// <summary>
        /// 用于 XUI绑定component 使用
        /// </summary>
        private CreditScoreLowInfo _info;

        public static DlgWKCreditScoreLow Ins = new DlgWKCreditScoreLow();
        /// <summary>
        /// Kept between Open and OnShow. Each Open replaces it, so the panel shows the data from
        /// the latest call.
        /// </summary>
        Credit_InSufficient credit_Insufficient;
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            credit_Insufficient =(Credit_InSufficient)param;
            LoadPrefab("DlgWKCreditScoreLow", closeF, trs, "");
        }
        public override void OnInit(GameObject Go)
        {
            _info = Go.GetComponent<CreditScoreLowInfo>();

            _info.btnBackground.controlID = 100;
            _info.btnClose.controlID = 200;
            _info.btnBuy.controlID = 300;

            SetEvent(10, 100, _info.btnCloseOnClick);
            SetEvent(10, 200, _info.btnCloseOnClick);
            // Id 300 on the buy button maps to the purchase request, and that handler leaves the
            // dialog open.
            SetEvent(10, 300, _info.btnBuyOnClick);
        }
        public override void OnShow()
        {
            base.OnShow();
            _info.InitUI( credit_Insufficient);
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
