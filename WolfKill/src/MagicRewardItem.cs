/*
 * Fills one reward card on its own GameObject: Awake caches the parts in prefab order, and SetItem
 * draws a reward's background, highlight, icon and count.
 */
using UnityEngine;
using GameCode.Scripts.Manager;

public class MagicRewardItem:MonoBehaviour
{
    UIImage u_Bg;
    UIImage u_Icon;
    UIText u_Num;
    GameObject u_Current;

    void Awake()
    {
        var rets = gameObject.GetComponent<UIItem>().relatedGameObject;
        u_Bg = rets[0].GetComponent<UIImage>();
        u_Icon = rets[1].GetComponent<UIImage>();
        u_Num = rets[2].GetComponent<UIText>();
        u_Current = rets[3];
    }
    public void SetItem(OpenMagicResponse data)
    {
        // gift_type 1 picks the other background and shows u_Current, while any other type hides
        // it. The count comes from the first uid's num, or is x1 when uids is empty.
        string bgImage = data.gift_type == 1 ? "MagicReward_kapian1_wk" : "MagicReward_kapian0_wk";
        u_Bg.SetSprite(bgImage);
        Utils.SafeActive(u_Current, data.gift_type == 1);
        HttpLoad.inst.LoadImage(data.pic, u_Icon);
        if(data.uids.Count>0)
        {
            string numStr = "x" + data.uids[0].num.ToString();
            u_Num.SetText(numStr);
        }
        else
        {
            u_Num.SetText("x1");
        }

    }
}
