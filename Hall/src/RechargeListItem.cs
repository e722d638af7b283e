/*
 * Shows one recharge option: diamond count, price, an optional first-recharge bonus badge, and a
 * buy button tagged with the item's index.
 */
using UnityEngine;

public class RechargeListItem : MonoBehaviour
{
    private UIText m_Num;
    private UIText m_Price;
    private UIButton m_Buy;
    private GameObject freeBg;
    private UIText freeText;
    
    void Awake()
    {
        var relateObjs = this.gameObject.GetComponent<UIItem>().relatedGameObject;
        m_Num = relateObjs[0].GetComponent<UIText>();
        m_Buy = relateObjs[1].GetComponent<UIButton>();
        m_Price = relateObjs[2].GetComponent<UIText>();
        freeBg = relateObjs[3];
        freeText = freeBg.transform.Find("UIText").GetComponent<UIText>();
    }

    public void SetItem(int index, Selrevio.Proto.IosRechargeListResponse data)
    {
        m_Num.SetText(data.num.ToString() + "钻石");
        m_Price.SetText("¥ " + data.price.ToString());
        // The bonus badge shows only when reward_num is above 0; for example, reward 10 gives
        // "首充+10".
        Utils.SafeActive(freeBg,data.reward_num > 0);
        freeText.SetText($"首充+{data.reward_num}");
        // The buy button carries the list index and the Rec_Buy id, so its click event identifies
        // the chosen option.
        m_Buy.value = index;
        m_Buy.controlID = (int)EN_TraceEvID.Rec_Buy;
    }
}
