/*
 * Fills one lottery reward row with the goods title and its chanceStr, showing the background
 * image only on dark rows.
 */
using UnityEngine;

namespace WolfKill
{
    public class LuckyBagDescItem : MonoBehaviour
    {
        public UIImage imgBackground;
        public UIText txtName;
        public UIText txtValue;

        public void Init(LuckyBagResponseLotteryReward reward,bool bDark)
        {
            imgBackground.enabled = bDark;
            txtName.text = reward.goods.title;
            txtValue.text = reward.chanceStr;
        }
    }
}
