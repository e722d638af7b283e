/*
 * Wraps a WkCommonRewardItem for a passport reward slot, forwarding data, background, count,
 * colour and got state to it. It adds a lock overlay and an optional claim button.
 */
using UnityEngine;

namespace WolfKill
{
    public class WKPassportRewardItem : MonoBehaviour
    {
        public GameObject lockGo;
        public WkCommonRewardItem item;
        public GameObject getBtnGo;

        /// <summary>
        /// controlID defaults to 2000 and is set on the claim button only when getBtnGo is
        /// assigned.
        /// </summary>
        public void SetData(WKCommonRewardData rewardInfo, int controlID = 2000)
        {
            this.item.SetData(rewardInfo);
            if (getBtnGo != null)
            {
                this.getBtnGo.GetComponent<UIButton>().controlID = controlID;
            }
        }

        public void SetGetBtn(bool isCanGet)
        {
            // Unlike SetData, this assumes getBtnGo is assigned.
            this.getBtnGo.SetActive(isCanGet);
        }

        public void SetGot(bool isGot)
        {
            this.item.SetImgGotVisible(isGot);
        }

        public void SetActive(bool isActive)
        {
            this.gameObject.SetActive(isActive);
        }

        public void SetLock(bool isLock)
        {
            this.lockGo.SetActive(isLock);
        }

        public void SetBg(string spriteName)
        {
            this.item.SetLocalImageDi(spriteName);
        }

        public void SetNum(int num)
        {
            item.SetNum(num);
        }

        public void SetNumColor(Color color)
        {
            this.item.SetNumColor(color);
        }
    }
}
