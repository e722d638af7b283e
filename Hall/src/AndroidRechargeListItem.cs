/*
 * Drives one recharge option row: Awake binds the button, highlight object and two texts from
 * UIItem slots, SetItem shows diamonds and price and tags the button with the row index, and while
 * enabled the row listens for Android_Recharge_Select to highlight itself.
 */
using System;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;

public class AndroidRechargeListItem : MonoBehaviour
{
    private UIText m_Num;
    private UIText m_Price;
    private GameObject m_Current;
    private UIButton m_Btn;

    private void Awake()
    {
        var aChild = gameObject.GetComponent<UIItem>().relatedGameObject;
        m_Btn = aChild[0].GetComponent<UIButton>();
        m_Current = aChild[1];
        m_Num = aChild[2].GetComponent<UIText>();
        m_Price = aChild[3].GetComponent<UIText>();
    }
    
    public void SetItem(int index, AndroidRechargeListResponse data)
    {
        m_Num.SetText(data.diamond.ToString());
        m_Price.SetText("¥ "+ data.money);
        m_Btn.value = index;
        m_Btn.controlID = 1000;
    }

    private void SetCurrent(object b = null)
    {
        // The row is highlighted only when the payload, converted to int, equals its index; a null
        // payload converts to 0, so row 0 lights up.
        m_Current.SetActive(Convert.ToInt32(b) == m_Btn.value);
    }

    private void OnEnable()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Android_Recharge_Select", SetCurrent);
    }
    
    private void OnDisable()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Android_Recharge_Select", SetCurrent);
    }
}
