using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A horizontal layout (a chat line: badges, name, message) that its cell lays out on demand,
/// no wider than maxWidth: the last child is narrowed to what the others leave.
/// </summary>
public class CustomHorizontalLayoutGroup2 : HorizontalLayoutGroup
{
    public float maxWidth;

    public void CustomCalLayoutHorizontalAndLayoutVertical()
    {
        CalculateLayoutInputHorizontal();
        SetLayoutHorizontal();
        CalculateLayoutInputVertical();
        SetLayoutVertical();
        if (maxWidth <= 0 || rectTransform.childCount == 0)
        {
            return;
        }
        float used = 0;
        for (int i = 0; i < rectTransform.childCount - 1; i++)
        {
            var child = rectTransform.GetChild(i) as RectTransform;
            if (child != null && child.gameObject.activeSelf) used += child.sizeDelta.x + spacing;
        }
        var last = rectTransform.GetChild(rectTransform.childCount - 1) as RectTransform;
        if (last != null && used + last.sizeDelta.x > maxWidth)
        {
            last.sizeDelta = new Vector2(Mathf.Max(0, maxWidth - used), last.sizeDelta.y);
        }
    }
}
