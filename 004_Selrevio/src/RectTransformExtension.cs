using UnityEngine;

public static class RectTransformExtension
{
    /// <summary>Moves the rectangle vertically, keeping its anchored x.</summary>
    public static void SetAnchoredPosY(this RectTransform rectTransform, float y)
    {
        Vector2 position = rectTransform.anchoredPosition;
        position.y = y;
        rectTransform.anchoredPosition = position;
    }
}
