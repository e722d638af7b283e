/*
 * Extends Unity's ToggleGroup by exposing its protected m_Toggles list and adding helpers. They
 * select a registered toggle by index or instance, switch all toggles off, or set interactability
 * on all of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIToggleGroup : ToggleGroup
{
    public List<Toggle> mToggles
    {
        get
        {
            return m_Toggles;
        }
    }

    public void SelectToggle(int idx)
    {
        // An index at or past Count is ignored rather than throwing.
        if (idx < m_Toggles.Count)
        {
            m_Toggles[idx].isOn = true;
        }
    }

    public void SelectToggle(Toggle toggle)
    {
        for (int i = 0; i < m_Toggles.Count; i++)
        {
            // Matches by reference, so a toggle not registered in this group is ignored.
            if (m_Toggles[i] == toggle)
            {
                m_Toggles[i].isOn = true;
            }
        }
    }

    public void ClearAllSelect()
    {
        foreach(var toggle in m_Toggles)
        {
            toggle.isOn = false;
        }
    }


    //设置所有的是否可点击
    public void SetAllToggleInteractable(bool bValue)
    {
        foreach (var toggle in m_Toggles)
        {
            toggle.interactable = bValue;
        }
    }
    
}
