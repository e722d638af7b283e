/*
 * Fills the currency-conversion purchase prompt from one ConvertData. The type field picks which
 * icon object is shown and which localized cost and balance templates are used. needNum and
 * balance fill the {0} placeholders in those templates.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarBuyConvertUI : MonoBehaviour
{
    public GameObject diamondType;      //钻石类型
    public GameObject dianDianCoinType; //点点币类型

    public UIText tips;     //提示（你的装扮有部分物品金币不足，付款时候将会自动替换为钻石当钻石不足以…）
    public UIText cost;     //花费（金币试衣间(fjskljfkl7282) 需支付 {0}金币）
    public UIText remaining;// 还剩（还剩： 金币 {0}  钻石{1}）

    /// <summary>
    /// Type 1 selects the diamond object and string IDs 10020068 and 10020072. Any other type,
    /// including a default 0, selects the other object and IDs 10020069 and 10020073.
    /// </summary>
    public void SetUI(PurchaseSC.ConvertData convertData)
    {
        diamondType.SetActive(convertData.type == 1);
        dianDianCoinType.SetActive(convertData.type != 1);

        tips.text = DlgAvatar.GetConfLocalize(10020067);
        int strID = convertData.type == 1 ? 10020068 : 10020069;
        cost.text = string.Format(DlgAvatar.GetConfLocalize(strID), convertData.needNum);
        strID = convertData.type == 1 ? 10020072 : 10020073;
        remaining.text = string.Format(DlgAvatar.GetConfLocalize(strID), convertData.balance);
    }
}
