/*
 * Renders one month-card offer from a Datum and turns its four buttons into MonthCardMod calls.
 * The buy, obtain and renew handlers return early until SetData has stored a Datum. SetData picks
 * which button shows from the two status fields. It also fills the reward slot children with
 * ItemData whose ExtraData arrays have the shapes MonthCardInfo.OnItemClicked tests for.
 */
using UnityEngine;

namespace WolfKill
{
    public class CardItem : MonoBehaviour
    {
        public GameObject objStateActive; //开通状态
        public UIText txtDescription; //有效天数
        public GameObject objStateInactive; //未开通状态
        public UIText txtRewardTips; //奖励提示文案

        public UIText txtPrice; //价格

        public Transform transReward; //奖品
        public Transform transDayReward; //每日奖品
        public UIButton buyButton; //购买中
        public UIButton obtainButton; //每日奖励
        public UIButton renewButton; //续费
        public UIButton presentButton; //赠送
        private Datum _datum;

        private void OnEnable()
        {
            // Listeners are added on each enable and all of them are removed on disable, so
            // toggling the card does not stack duplicate handlers.
            buyButton.onClick.AddListener(OnBuyButtonClicked);
            obtainButton.onClick.AddListener(OnObtainButtonClicked);
            renewButton.onClick.AddListener(OnRenewButtonClicked);
            presentButton.onClick.AddListener(OnPresentButtonClicked);
        }

        private void OnDisable()
        {
            buyButton.onClick.RemoveAllListeners();
            obtainButton.onClick.RemoveAllListeners();
            renewButton.onClick.RemoveAllListeners();
            presentButton.onClick.RemoveAllListeners();
        }

        private void OnBuyButtonClicked()
        {
            if (_datum == null)
            {
                return;
            }

            // The last argument is 0 here; MonthPresentInfo passes the chosen recipient's id in
            // this position instead.
            MonthCardMod.CheckPayByDiamond(_datum.diamondPackageId, _datum.cashPackageId, _datum.vipType, 0);
        }

        private void OnObtainButtonClicked()
        {
            if (_datum == null)
            {
                return;
            }

            MonthCardMod.TakeDailyReward(_datum.vipType);
        }

        private void OnRenewButtonClicked()
        {
            if (_datum == null)
            {
                return;
            }

            MonthCardMod.CheckPayByDiamond(_datum.diamondPackageId, _datum.cashPackageId, _datum.vipType, 0);
        }

        private void OnPresentButtonClicked()
        {
            MonthCardMod.RecommendPlayers(_datum, false);
        }

        public void SetData(Datum datum)
        {
            _datum = datum;
            // Only status 1 counts as active; any other value shows the inactive state, where only
            // the buy button is visible.
            var isActive = datum.status == 1;
            objStateActive.SetActive(isActive);
            objStateInactive.SetActive(!isActive);
            var isObtain = false;
            var isRenew = false;
            if (isActive)
            {
                txtDescription.text = string.Format(WkStrHelper.GetSafeStr(20000008), datum.leftDays);
                // While active, dailyRewardsStatus 0 shows the obtain button and 1 shows the renew
                // button. For example, status 1 with dailyRewardsStatus 1 hides buy and obtain and
                // shows renew, and any other value hides all three.
                isObtain = datum.dailyRewardsStatus == 0;
                isRenew = datum.dailyRewardsStatus == 1;
            }

            buyButton.gameObject.SetActive(!isActive);
            obtainButton.gameObject.SetActive(isObtain);
            renewButton.gameObject.SetActive(isRenew);
            //文案
            txtRewardTips.text = isActive ? WkStrHelper.GetSafeStr(20000006) : WkStrHelper.GetSafeStr(20000007);
            txtPrice.text = "￥" + _datum.price;
            // Child slots past the end of selectRewards keep whatever they showed before, and
            // rewards beyond the child count are not shown.
            for (int i = 0, count = transReward.childCount; i < count; i++)
            {
                if (i >= datum.selectRewards.Count)
                {
                    continue;
                }

                var tempData = datum.selectRewards[i];
                // Rewards with selectGoods get a three-element ExtraData: the Datum, the option
                // list, and a {vipType, index} pair or null. MonthCardInfo.OnItemClicked opens the
                // choice dialog for this shape. Rewards without options show tips instead.
                var itemData = new ItemData
                {
                    ID = tempData.id,
                    IconPath = tempData.icon,
                    Title = tempData.title,
                    GoodTypeName = tempData.goodTypeName,
                    Num = tempData.num.ToString(),
                    Desc = tempData.goodDesc,
                    bNewFlag = tempData.showNew,
                    bShowTips = tempData.selectGoods == null,
                    bFlag = tempData.selectGoods != null,
                    ExtraData = new object[] { datum, tempData.selectGoods, tempData.showNew ? new object[] { _datum.vipType, i } : null }
                };
                transReward.GetChild(i).GetComponent<Item>().SetData(itemData);
            }

            for (int i = 0, count = transDayReward.childCount; i < count; i++)
            {
                if (i >= datum.dailyRewards.Count)
                {
                    continue;
                }

                var tempData = datum.dailyRewards[i];
                // Daily rewards carry only the {vipType, index} pair, and only when showNew is
                // set. This matches the two-element branch in MonthCardInfo.OnItemClicked.
                var itemData = new ItemData
                {
                    ID = tempData.id,
                    IconPath = tempData.icon,
                    Title = tempData.title,
                    GoodTypeName = tempData.goodTypeName,
                    Num = tempData.num.ToString(),
                    Desc = tempData.goodDesc,
                    bNewFlag = tempData.showNew,
                    bShowTips = true,
                    ExtraData = tempData.showNew ? new object[] { _datum.vipType, i } : null
                };
                transDayReward.GetChild(i).GetComponent<Item>().SetData(itemData);
            }
        }
    }
}
