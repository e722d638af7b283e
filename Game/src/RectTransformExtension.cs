using UnityEngine;

/// <summary>
/// The RectTransform of a UI component or transform.
/// </summary>
public static class RectTransformExtension
{
    public static RectTransform rectTransform(this Component component)
    {
        return component.transform as RectTransform;
    }

    /// <summary>Moves the rectangle vertically, keeping its anchored x.</summary>
    public static void SetAnchoredPosY(this RectTransform rectTransform, float y)
    {
        Vector2 position = rectTransform.anchoredPosition;
        position.y = y;
        rectTransform.anchoredPosition = position;
    }
}
