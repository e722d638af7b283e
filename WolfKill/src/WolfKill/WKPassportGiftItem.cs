/*
 * Shows one passport gift offer from the first config entry in its data. When the offer has a
 * nonzero activity type, it also runs a countdown on UIManager that rewrites the time text. The
 * coroutine handle is kept so a rebind or ClearCoroutine can stop the previous countdown.
 */
using GameCode.Scripts.Manager;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

namespace WolfKill
{
    public class WKPassportGiftItem : MonoBehaviour
    {
        public UIText txtTitle;
        public UIText txtValue;
        public UIImage picture;
        public UIButton btnHelp;
        public GameObject timeGo;
        public UIText txtTime;
        public UIButton btnBuy;
        public UIText txtBuy;

        private Coroutine coroutine;

        public void SetData(WKPassportGiftData data, int index)
        {
            // Only the first config entry is used, so the list must not be empty.
            var giftData = data.passportConfigVos[0];
            HttpLoad.inst.LoadGif(giftData.passportTitleImg, picture);

            this.txtTitle.text = giftData.passportTitle;
            this.txtValue.text = giftData.discount + "%";
            // Both buttons carry the item index as their value.
            this.btnHelp.value = index;
            this.btnBuy.value = index;

            // buyStatus 0 shows the price; any other value shows the unlocked label.
            if (giftData.buyStatus == 0)
            {
                this.txtBuy.text = giftData.price + "元";
            }
            else
            {
                this.txtBuy.text = "<color=#C5AE7C>已解锁</color>";
            }
            // Stopped before any restart, so a rebind never leaves two countdowns writing txtTime.
            // Because it runs on UIManager, hiding this item does not stop it.
            this.ClearCoroutine();
            this.timeGo.SetActive(data.actType != 0);
            if (data.actType != 0)
            {
                var countDown = data.countDownTime;
                this.coroutine = UIManager.instance.StartCoroutine(CountDown(countDown));
            }

        }
        /// <summary>
        /// Decreases by one every 60 seconds. A start value of 3 shows three values over three
        /// minutes and then the ended text; 0 or less shows the ended text at once.
        /// </summary>
        IEnumerator CountDown(long countdown)
        {
            WaitForSeconds second = new WaitForSeconds(60f);
            while (countdown > 0)
            {
                txtTime.text = WkCommonMod.GetTimeCountDownMin((long)countdown);
                yield return second;
                countdown--;
            }
            txtTime.text = "已结束";
        }

        public void SetActive(bool isActive)
        {
            this.gameObject.SetActive(isActive);
        }

        public void ClearCoroutine()
        {
            if (this.coroutine != null)
            {
                UIManager.instance.StopCoroutine(this.coroutine);
                this.coroutine = null;
            }
        }
    }
}
