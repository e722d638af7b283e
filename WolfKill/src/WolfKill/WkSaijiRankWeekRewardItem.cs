/*
 * Shows one weekly reward tier: the rank range, the condition to meet and the reward goods. A
 * numeric condition is read as a star level and shown with the star tier name and count; any other
 * text is shown as it is. GoodsItem views are pooled in itemList: they are reused by index, cloned
 * from the hidden template when more are needed, and hidden when there are fewer rewards than
 * views.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;
using WolfKill.Config;
using GameCode.Scripts.Manager;
using System;
using Spine.Unity;
using System.Linq;
using Selrevio;

namespace WolfKill
{
    public class WkSaijiRankWeekRewardItem : MonoBehaviour
    {
        public UIText txtRank;
        public RectTransform rectCondition;
        public UIText txtRankName;
        public GameObject starGo;
        public UIText txtCount;
        public Transform rewardParent;
        public Transform rewardItemTrans;

        private List<GoodsItem> itemList = new List<GoodsItem>();
        void Awake()
        {
            // Hides the template so only the clones appear; each clone is turned on in SetData.
            rewardItemTrans.gameObject.SetActive(false);
        }

        public void SetData(SaijiRankWeekReward data)
        {
            // A single rank shows as "3", and a range shows as "4-10".
            if (data.startRank == data.endRank)
            {
                txtRank.text = data.startRank.ToString();
            }
            else
            {
                txtRank.text = data.startRank.ToString() + "-" + data.endRank.ToString();
            }

            int count = 0;
            // A numeric condition such as "5" reads the star table at row 6 and shows the count 5.
            // Non-numeric text is shown as the tier name with the star hidden.
            if (int.TryParse(data.conditionDesc, out count))
            {
                var rankInfo = ConfTableRankStar.Get(count + 1);
                txtRankName.text = rankInfo.rating;
                starGo.SetActive(true);
                txtCount.text = count.ToString();
            }
            else
            {
                txtRankName.text = data.conditionDesc;
                starGo.SetActive(false);
                txtCount.text = string.Empty;
            }


            // Rebuilds the condition layout at once so it fits the new texts in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectCondition);


            for (int i = 0; i < data.rewardItems.Count; i++)
            {
                GoodsItem goodsItem;
                // Reuses the pooled view at index i. A clone is made only when the pool is shorter
                // than the reward list.
                if (itemList.Count < i + 1)
                {
                    goodsItem = GameObject.Instantiate(rewardItemTrans, rewardParent).GetComponent<GoodsItem>();
                    itemList.Add(goodsItem);
                }
                else
                {
                    goodsItem = itemList[i];
                }

                goodsItem.SetActive(true);
                GoodsItemData gItemData = default(GoodsItemData);
                gItemData.itemId = data.rewardItems[i].itemId;
                gItemData.icon = data.rewardItems[i].icon;
                gItemData.count = data.rewardItems[i].count;
                gItemData.itemName = data.rewardItems[i].itemName;
                gItemData.goodTypeName = data.rewardItems[i].goodTypeName;
                gItemData.desc = data.rewardItems[i].desc;

                goodsItem.SetData(gItemData);
            }



            // For example, five views and three rewards leaves views 3 and 4 hidden but still
            // pooled.
            if (itemList.Count > data.rewardItems.Count)
            {
                for (int i = data.rewardItems.Count; i < itemList.Count; i++)
                {
                    itemList[i].SetActive(false);
                }
            }
        }

        public void SetActive(bool isActive)
        {
            this.gameObject.SetActive(isActive);
        }

        public void Destroy()
        {
            // Only drops the references; the cloned views remain under rewardParent.
            itemList.Clear();
        }
    }
}
