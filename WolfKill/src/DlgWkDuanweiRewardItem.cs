/*
 * Fills one rank-reward row: it loads the rank icon from a URL, sets the rank text, and lists the
 * rewards using GoodsItem clones of a hidden template placed under rewardParent. Clones are kept
 * in a pool. Each call reuses existing clones, creates only the missing ones and hides any that
 * are left over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;

public class DlgWkDuanweiRewardItem : MonoBehaviour
{
    public UIImage icon;
    public UIText rankName;
    // 奖池开启
    public Transform rewardParent;
    public Transform rewardItemTrans;

    /// <summary>
    /// The pool only grows. For example, a first call with 4 rewards creates 4 clones; a later call
    /// with 2 rewards reuses clones 0 and 1 and hides clones 2 and 3.
    /// </summary>
    private List<WolfKill.GoodsItem> itemList = new List<WolfKill.GoodsItem>();
    private void Awake()
    {
        // Clones copy the template's inactive state, which is why each reused or new item is
        // activated explicitly before it is filled.
        rewardItemTrans.gameObject.SetActive(false);
    }

    public void SetData(WKDuanweiRewardItemResponse data)
    {
        HttpLoad.inst.LoadImage(data.showUrl, icon);
        rankName.text = data.showText;

        // 阶段奖池
        for (int i = 0; i < data.rewardItems.Count; i++)
        {
            WolfKill.GoodsItem item;
            // True when no pooled clone exists yet at index i.
            if (itemList.Count < i + 1)
            {
                item = Instantiate(rewardItemTrans, rewardParent).GetComponent<WolfKill.GoodsItem>();
                itemList.Add(item);
            }
            else
            {
                item = itemList[i];
            }
            item.SetActive(true);
            item.SetData(new WolfKill.GoodsItemData
            {
                itemId = data.rewardItems[i].itemId,
                icon = data.rewardItems[i].icon,
                count = data.rewardItems[i].count,
                itemName = data.rewardItems[i].itemName,
                goodTypeName = data.rewardItems[i].goodTypeName,
                desc = data.rewardItems[i].desc,
            });
        }

        if (itemList.Count > data.rewardItems.Count)
        {
            for (int i = data.rewardItems.Count; i < itemList.Count; ++i)
            {
                itemList[i].SetActive(false);
            }
        }
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    public void Destroy()
    {
        // Drops only the references, so the next SetData creates new clones instead of reusing the
        // existing ones.
        itemList.Clear();
    }
}
