/*
 * Shows a payment dialog with the price passed to Open and two selectable payment methods, then
 * starts the payment through WKPayMod. The chosen method is stored in WKPayMod as an integer, and
 * OnShow restores the matching highlight each time the dialog appears. Buy calls the SDK payment
 * and closes the dialog.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkPay : DlgBase
    {
        public static DlgWkPay _ins = new DlgWkPay();
        private UIText payNum;
        private UIImage toggle_btn_1;
        private UIImage toggle_btn_2;
        private string price;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // param must be the price as a string; it is displayed after a ¥ sign.
            price = (string)param;
            LoadPrefab("DlgWkPay", closeF, trs, "");
        }

        public override void OnInit(GameObject Go)
        {
            // Related objects must be ordered: price text, first toggle image, second toggle
            // image.
            GameObject[] Objs = (m_Dlg as UIMod).relatedGameObject;
            payNum = Objs[0].GetComponent<UIText>();
            toggle_btn_1 = Objs[1].GetComponent<UIImage>();
            toggle_btn_2 = Objs[2].GetComponent<UIImage>();

            SetEvent((int)UIEventID.MSG_ID_WkPay, (int)(UIEvent_WkPay.OnClick_Buy_weiXin), OnClick_Buy_weiXin);
            SetEvent((int)UIEventID.MSG_ID_WkPay, (int)(UIEvent_WkPay.OnClick_Buy_zhiFuBao), OnClick_Buy_zhiFuBao);
            SetEvent((int)UIEventID.MSG_ID_WkPay, (int)(UIEvent_WkPay.OnClick_Buy), OnClick_Buy);
            SetEvent((int)UIEventID.MSG_ID_WkPay, (int)(UIEvent_WkPay.OnClick_CloseBtn), OnClick_CloseBtn);
        }

        public override void OnShow()
        {
            base.OnShow();
            payNum.text = "¥" + price;
            // A pay type other than 1 or 2 leaves both toggles hidden.
            toggle_btn_1.gameObject.SetActive(WKPayMod.Inst.GetPayType() == 1);
            toggle_btn_2.gameObject.SetActive(WKPayMod.Inst.GetPayType() == 2);
        }

        public override void OnHide(int Code = 0)
        {
            base.OnHide(Code);
        }
        
        private void OnClick_CloseBtn(int a, object b)
        {
            Close();
        }
        
        private void OnClick_Buy_weiXin(int a, object b)
        {
            // The event payload b is stored as the pay type. The highlight follows which button
            // was clicked, not the payload value.
            WKPayMod.Inst.SetPayType(Convert.ToInt32(b));
            toggle_btn_1.gameObject.SetActive(true);
            toggle_btn_2.gameObject.SetActive(false);
        }
        
        private void OnClick_Buy_zhiFuBao(int a, object b)
        {
            WKPayMod.Inst.SetPayType(Convert.ToInt32(b));
            toggle_btn_1.gameObject.SetActive(false);
            toggle_btn_2.gameObject.SetActive(true);
        }
        
        private void OnClick_Buy(int a, object b)
        {
            // Payment uses whatever pay type WKPayMod currently holds, and the dialog closes right
            // after the call.
            WKPayMod.Inst.Pay_BySDK();
            Close();
        }

    }
}
