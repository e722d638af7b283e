using UnityEngine;
using UnityEngine.UI;

/// <summary>What the chat and replay pages do to a transform: remove it, empty it, lay it out now.</summary>
public static class TransformExtension
{
    public static void ClearSelf(this Transform transform)
    {
        Object.Destroy(transform.gameObject);
    }

    public static void DestroyChild(this Transform transform)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
    }

    public static void ForceRebuildLayoutImmediate(this Transform transform)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
    }
}
