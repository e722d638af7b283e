/*
 * Binds one recharge list row. Awake reads the button, highlight and two labels from the UIItem's
 * related objects in a fixed order. SetItem writes the diamond count and price and tags the button
 * with the row index. While enabled, the row listens for the select event to toggle its highlight.
 */
using UnityEngine;
using System;

public class AndroidRechargeListItem_DD : MonoBehaviour {
    private UIText m_Num;
    private UIText m_Price;
    private GameObject m_Current;

    private UIButton m_Btn;
    
    void Awake() {
        GameObject[] gos = gameObject.GetComponent<UIItem>().relatedGameObject;

        m_Btn = gos[0].GetComponent<UIButton>();
        m_Current = gos[1];
        m_Num = gos[2].GetComponent<UIText>();
        m_Price = gos[3].GetComponent<UIText>();
    }

    public void SetItem(int index, AndroidRechargeListResponse_DD data) {
        m_Num.SetText(data.diamond.ToString());
        m_Price.SetText("¥" + " "+ data.money.ToString());
        m_Btn.value = index;
        m_Btn.controlID = 1000;
    }

    void SetCurrent(object b=null) {
        // The highlight shows only when the payload, as an int, equals this row's index; a null
        // payload converts to 0 and selects row 0.
        m_Current.SetActive(Convert.ToInt32(b) == m_Btn.value);
    }

    void OnEnable() {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Android_Recharge_Select", SetCurrent);
    }

    /// <summary>
    /// Removing the handler on disable stops hidden rows from reacting to later select events.
    /// </summary>
    void OnDisable() {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Android_Recharge_Select", SetCurrent);
    }
}
