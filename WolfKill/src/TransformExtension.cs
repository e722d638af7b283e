using UnityEngine;
using UnityEngine.UI;

/// <summary>What the chat and replay pages do to a transform: remove it, empty it, lay it out now.</summary>
public static class TransformExtension
{
    public static void ClearSelf(this Transform transform)
    {
        Object.Destroy(transform.gameObject);
    }

    public static void DestroyChild(this Transform transform) => CommonUIUtils.DestroyChild(transform);

    public static void ForceRebuildLayoutImmediate(this Transform transform)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
    }
}
