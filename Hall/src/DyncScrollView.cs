using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A vertical scroll view over rows of different heights (the rooms' chat messages). The caller
/// tells it how many rows there are, each row's size, how to get a row's object from its pool,
/// fill it and give it back. Only the rows that reach into the viewport exist; they are laid out
/// from the content's top edge down, and the content is as high as all the rows together.
/// </summary>
public class DyncScrollView : ScrollRect
{
    Action<int, RectTransform> m_UpdateFunc;
    Func<int, Vector2> m_ItemSizeFunc;
    Func<int> m_ItemCountFunc;
    Func<int, RectTransform> m_GetFunc;
    Action<int, RectTransform> m_RecycleFunc;

    // The rows that exist, by index.
    readonly Dictionary<int, RectTransform> m_Shown = new Dictionary<int, RectTransform>();
    // Each row's top as a distance below the content's top edge; the last entry is the height.
    readonly List<float> m_Tops = new List<float> { 0 };
    readonly Vector3[] m_ViewCorners = new Vector3[4];

    public void SetUpdateFunc(Action<int, RectTransform> func) => m_UpdateFunc = func;

    public void SetItemSizeFunc(Func<int, Vector2> func) => m_ItemSizeFunc = func;

    public void SetItemCountFunc(Func<int> func) => m_ItemCountFunc = func;

    public void SetItemGetAndRecycleFunc(Func<int, RectTransform> get, Action<int, RectTransform> recycle)
    {
        m_GetFunc = get;
        m_RecycleFunc = recycle;
    }

    /// <summary>Lays the rows out again from their count and sizes; rows coming into the view are
    /// got and filled, rows leaving it given back.</summary>
    public void UpdateData() => Refresh(false);

    /// <summary>As UpdateData, and every row shown is filled again.</summary>
    public void ForceUpdateData() => Refresh(true);

    /// <summary>The row at index leaves: its object is given back (while the caller's data still
    /// holds the row) and the rows after it move up one index.</summary>
    public void RemoveIndex(int index)
    {
        if (m_Shown.TryGetValue(index, out RectTransform item))
        {
            m_Shown.Remove(index);
            m_RecycleFunc?.Invoke(index, item);
        }
        var after = new List<int>(m_Shown.Keys);
        after.Sort();
        foreach (int i in after)
        {
            if (i < index) continue;
            m_Shown[i - 1] = m_Shown[i];
            m_Shown.Remove(i);
        }
    }

    /// <summary>The last row whose top is at or above the view's bottom edge; -1 with no rows.
    /// A row just added under a view that was at the bottom counts as in view.</summary>
    public int GetBottomIndex()
    {
        ViewRange(out _, out float bottom);
        int last = -1;
        for (int i = 0; i + 1 < m_Tops.Count; i++)
        {
            if (m_Tops[i] <= bottom + 0.01f) last = i;
        }
        return last;
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        if (content != null && m_Tops.Count > 1) Refresh(false);
    }

    void Refresh(bool force)
    {
        if (content == null) return;
        int count = m_ItemCountFunc?.Invoke() ?? 0;
        m_Tops.Clear();
        m_Tops.Add(0);
        for (int i = 0; i < count; i++)
        {
            m_Tops.Add(m_Tops[i] + (m_ItemSizeFunc?.Invoke(i).y ?? 0));
        }
        content.sizeDelta = new Vector2(content.sizeDelta.x, m_Tops[count]);

        ViewRange(out float top, out float bottom);
        foreach (int i in new List<int>(m_Shown.Keys))
        {
            if (i < count && InView(i, top, bottom)) continue;
            RectTransform gone = m_Shown[i];
            m_Shown.Remove(i);
            if (i < count) m_RecycleFunc?.Invoke(i, gone);
        }
        for (int i = 0; i < count; i++)
        {
            if (!InView(i, top, bottom)) continue;
            bool isNew = !m_Shown.TryGetValue(i, out RectTransform item);
            if (isNew)
            {
                item = m_GetFunc?.Invoke(i);
                if (item == null) continue;
                m_Shown[i] = item;
                item.SetParent(content, false);
                item.gameObject.SetActive(true);
            }
            item.anchorMin = item.anchorMax = new Vector2(0, 1);
            item.pivot = new Vector2(0, 1);
            item.sizeDelta = m_ItemSizeFunc?.Invoke(i) ?? item.sizeDelta;
            item.anchoredPosition = new Vector2(0, -m_Tops[i]);
            if (isNew || force) m_UpdateFunc?.Invoke(i, item);
        }
    }

    bool InView(int index, float top, float bottom)
    {
        return m_Tops[index] <= bottom + 0.01f && m_Tops[index + 1] >= top - 0.01f;
    }

    // The viewport's top and bottom edges as distances below the content's top edge.
    void ViewRange(out float top, out float bottom)
    {
        top = bottom = 0;
        if (content == null) return;
        viewRect.GetWorldCorners(m_ViewCorners);
        float contentTop = content.rect.yMax;
        top = contentTop - content.InverseTransformPoint(m_ViewCorners[1]).y;
        bottom = contentTop - content.InverseTransformPoint(m_ViewCorners[0]).y;
    }
}
