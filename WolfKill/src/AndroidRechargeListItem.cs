/*
 * Shows one diamond recharge option: the diamond count, the price and a highlight marking the
 * selected option. Awake takes four child objects from the UIItem, SetItem fills them and tags the
 * button with the row index, and while enabled the item listens for "Android_Recharge_Select" and
 * shows its highlight only when the event value equals that index.
 */
using GameCode.Scripts;
using UnityEngine;

public class AndroidRechargeListItem : MonoBehaviour
{
    private UIText m_Num;
    private UIText m_Price;
    private GameObject m_Current;
    private UIButton m_Btn;

    private void Awake()
    {
        // The order in relatedGameObject is fixed: 0 is the button, 1 the highlight, 2 the count
        // text and 3 the price text.
        GameObject[] relatedGameObject = gameObject.GetComponent<UIItem>().relatedGameObject;
        m_Btn = relatedGameObject[0].GetComponent<UIButton>();
        m_Current = relatedGameObject[1];
        m_Num = relatedGameObject[2].GetComponent<UIText>();
        m_Price = relatedGameObject[3].GetComponent<UIText>();
    }

    public void SetItem(int index, GiftRechargeDiamondResponse data)
    {
        m_Num.SetText(data.goodsNum.ToString());
        m_Price.SetText("¥ " + data.priceRmb.ToString());
        m_Btn.value = index;
        m_Btn.controlID = 1000;
        // Only the first row starts highlighted until a select event arrives.
        m_Current.SetActive(index == 0);
    }

    private void SetCurrent(object b = null)
    {
        // Convert.ToInt32 turns a null argument into 0, so a call with no value highlights the row
        // with index 0.
        m_Current.SetActive(System.Convert.ToInt32(b) == m_Btn.value);
    }

    private void OnEnable()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Android_Recharge_Select", new EventFunction(SetCurrent));
    }

    private void OnDisable()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Android_Recharge_Select", new EventFunction(SetCurrent));
    }
}
