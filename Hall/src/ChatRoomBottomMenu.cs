/*
 * Lays out a bottom chat bar whose configurable menu items sit between two fixed groups, left and
 * right. Items are switched on and off by type through Show, Close and CloseAll. A state change
 * that asks for it calls Refresh, which stretches the input-field item to fill the gap between the
 * groups. ChatRoomMenuItem wraps one item's RectTransform with lookups and activation that
 * tolerate a missing transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector entry that pairs a menu type with its UI root. Each helper that checks transform
/// returns null or false when it is unset.
/// </summary>
[Serializable]
public class ChatRoomMenuItem
{
    public ChatRoomMenuType itemType;
    public RectTransform transform;
    /// <summary>
    /// An empty path returns the component on the root itself. Otherwise the path is resolved with
    /// Find, and null comes back when the child is missing.
    /// </summary>
    public T GetComponent<T>(string path) where T : Component
    {
        if (transform == null)
        {
            return default(T);
        }

        if (string.IsNullOrEmpty(path))
        {
            return transform.GetComponent<T>();
        }

        var child = transform.Find(path);
        return child?.GetComponent<T>();
    }

    public RectTransform GetChild(string path)
    {
        if (transform == null || string.IsNullOrEmpty(path))
        {
            return null;
        }

        var child = transform.Find(path);
        // Null is also returned when the child has a plain Transform rather than a RectTransform.
        return child != null ? child as RectTransform : null;
    }

    public void SetActive(bool active)
    {
        Utils.SafeActive(transform, active);
    }

    public bool GetActive()
    {
        if (transform == null)
        {
            return false;
        }
        return transform.gameObject.activeSelf;
    }
}


public class ChatRoomBottomMenu : MonoBehaviour
{
    [SerializeField] private RectTransform left;
    [SerializeField] private RectTransform right;
    [SerializeField] private ChatRoomMenuItem[] menuItems;
    [SerializeField] private float space = 30f;
    private ChatRoomMenuItem _inputFieldItem;

    /// <summary>
    /// Looked up once and then cached. While no item has the InputField type, nothing is cached and
    /// the array is searched again on every read.
    /// </summary>
    private ChatRoomMenuItem inputFieldItem
    {
        get
        {
            if (_inputFieldItem == null)
            {
                _inputFieldItem = GetItem(ChatRoomMenuType.InputField);
            }

            return _inputFieldItem;
        }
    }

    private float m_windowWidth = -1f;

    /// <summary>
    /// Read from this object's rect the first time and kept, so later changes to the bar's width
    /// are not picked up.
    /// </summary>
    public float windowWidth
    {
        get
        {
            if (m_windowWidth < 0)
            {
                m_windowWidth = transform.rectTransform().rect.width;
            }

            return m_windowWidth;
        }
    }


    /// <summary>
    /// Width left for the input field after both groups and four spacing gaps. A 750-wide window
    /// with groups of 200 and 150 and space 30 gives 750 - 350 - 120 = 280.
    /// </summary>
    private float GetInputFieldWidth()
    {
        var leftWidth = left.rect.width;
        var rightWidth = right.rect.width;
        return windowWidth - leftWidth - rightWidth - space * 4;
    }


    public void CloseAll()
    {
        if (menuItems == null || menuItems.Length == 0)
        {
            return;
        }

        foreach (var item in menuItems)
        {
            item.SetActive(false);
        }
    }
    
    

    /// <summary>
    /// Activates every listed type without a relayout for each one, then runs a single Refresh.
    /// </summary>
    public void Show(IList<ChatRoomMenuType> types)
    {
        foreach (var type in types)
        {
            Show(type, false);
        }

        Refresh();
    }


    /// <summary>
    /// Refreshes only when the item actually changes state. The type must be present in menuItems,
    /// because GetItem's null result is used directly.
    /// </summary>
    public ChatRoomMenuItem Show(ChatRoomMenuType itemType, bool refresh = true)
    {
        var item = GetItem(itemType);
        if (!item.GetActive())
        {
            item.SetActive(true);
            if (refresh)
            {
                Refresh();
            }
        }

        return item;
    }

    public ChatRoomMenuItem Close(ChatRoomMenuType itemType, bool refresh = true)
    {
        var item = GetItem(itemType);
        if (item.GetActive())
        {
            item.SetActive(false);
            if (refresh)
            {
                Refresh();
            }
        }

        return item;
    }


    /// <summary>
    /// When two entries share a type, the first in array order is returned.
    /// </summary>
    public ChatRoomMenuItem GetItem(ChatRoomMenuType itemType)
    {
        if (menuItems == null || menuItems.Length == 0)
        {
            return null;
        }

        foreach (var item in menuItems)
        {
            if (item.itemType == itemType)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Skipped while the input field is hidden. Both groups are rebuilt first so their widths
    /// reflect items just shown or hidden. The field is then placed at the left group's x plus its
    /// width plus one space.
    /// </summary>
    public void Refresh()
    {
        if (!inputFieldItem.GetActive())
        {
            return;
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(left);
        LayoutRebuilder.ForceRebuildLayoutImmediate(right);

        var inputFieldWidth = GetInputFieldWidth();
        var posX = left.anchoredPosition.x + left.rect.width + space;

        Expand.SetSizeDeltaX(inputFieldItem.transform, inputFieldWidth);
        Expand.SetAnchoredPosX(inputFieldItem.transform, posX);
    }
}
