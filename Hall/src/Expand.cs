using UnityEngine;
using UnityEngine.UI;

/// <summary>Small layout setters the room's UI uses: one coordinate of a rect, a graphic's alpha.</summary>
public static class Expand
{
    public static void SetSizeDeltaX(Transform transform, float x)
    {
        if (transform is RectTransform rect) rect.sizeDelta = new Vector2(x, rect.sizeDelta.y);
    }

    public static void SetAnchoredPosX(Transform transform, float x)
    {
        if (transform is RectTransform rect) rect.anchoredPosition = new Vector2(x, rect.anchoredPosition.y);
    }

    public static void SetAlpha(Graphic graphic, float alpha)
    {
        if (graphic == null) return;
        var c = graphic.color;
        graphic.color = new Color(c.r, c.g, c.b, alpha);
    }
}
