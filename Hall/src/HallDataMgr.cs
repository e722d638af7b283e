/*
 * A Dropdown and a Toggle subclass that report item clicks through their own events. ClickDropDown
 * opens its list on click or submit. It then hooks each active row's ClickToggle to raise
 * onClickItem with that row's position among the active rows. ClickToggle raises onClick after the
 * base toggle handling.
 */
using System.Text.Json.Serialization;

using Common;

using Selrevio;

using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;

/// <summary>
/// IOS点击事件不生效问题
/// </summary>
public class ClickDropDown : Dropdown
{
    private UnityEngine.Events.UnityEvent<int> m_onClickItem;

    public UnityEngine.Events.UnityEvent<int> onClickItem
    {
        get
        {
            if (m_onClickItem == null)
                m_onClickItem = new UnityEngine.Events.UnityEvent<int>();
            return m_onClickItem;
        }
    }

    public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Replaces the base click handling; the list opens through OnShow instead.
        OnShow();
    }

    public override void OnSubmit(UnityEngine.EventSystems.BaseEventData eventData)
    {
        OnShow();
    }

    public void OnShow()
    {
        base.Show();
        // Finds the list by the name Dropdown gives the object it creates.
        Transform transform = base.transform.Find("Dropdown List");
        ScrollRect scrollRect = transform.GetComponent<ScrollRect>();
        Transform itemParent = scrollRect.content.transform;
        int childCount = itemParent.childCount;
        if (childCount == 0)
            return;

        // 实际的Index记录
        int startIndex = 0;
		for (int i = 0; i < childCount; i++)
        {
            var item = itemParent.GetChild(i).GetComponent<ClickToggle>();
            if (item.gameObject.activeSelf)
            {
                // Copied for each row, so each listener keeps its own index instead of the final
                // count.
                int index = startIndex;
                item.onClick.AddListener(() =>
                    onClickItem?.Invoke(index));
                startIndex += 1;
            }
        }
    }
}

public class ClickToggle : Toggle
{
    private UnityEngine.Events.UnityEvent m_onClick;

    public UnityEngine.Events.UnityEvent onClick
    {
        get
        {
            if (m_onClick == null)
                m_onClick = new UnityEngine.Events.UnityEvent();
            return m_onClick;
        }
    }      

    public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        onClick?.Invoke();
    }
}
