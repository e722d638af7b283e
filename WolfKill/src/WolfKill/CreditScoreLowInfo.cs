/*
 * Shows the insufficient-credit panel. InitUI writes the current score, the minimum purchasable
 * score formatted into config string 10191001, the price, and three config strings into the texts.
 * The buy button sends a purchase request through CreditScoreMode and does not close the panel.
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class CreditScoreLowInfo : MonoBehaviour
    {
        public UIButton btnBackground;
        public UIButton btnClose;
        public UIButton btnBuy;

        public Text currentScore;
        public Text needScore;
        public Text money;
        public Text text1;
        public Text text2;
        public Text text3;

        public void btnCloseOnClick(int a, object b)
        {
            DlgWKCreditScoreLow.Ins.Close();
        }

        public void btnBuyOnClick(int a, object b)
        {
            Singleton<CreditScoreMode>.Inst.SendCsplatformBuyCreditScoreReq();
        }

        public void InitUI(Credit_InSufficient credit_InSufficient)
        {
            currentScore.text = credit_InSufficient.currentScore.ToString();
            needScore.text = string.Format(WolfKill.Config.ConfStrDictionary.Get(10191001).str, credit_InSufficient.minBuyCreditScore.ToString());
            money.text = credit_InSufficient.price.ToString();
            
            text1.text = WolfKill.Config.ConfStrDictionary.Get(10191002).str;
            text2.text = WolfKill.Config.ConfStrDictionary.Get(10191003).str;
            text3.text = WolfKill.Config.ConfStrDictionary.Get(10191004).str;
            // Rebuilds the price row's layout at once so its size fits the new text lengths in
            // this frame.
            CommonUIUtils.ForceRebuildLayoutImmediate(money.transform.parent);
        }
    }
}
