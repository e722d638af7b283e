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
}
