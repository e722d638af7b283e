using System;
using UnityEngine;

/// <summary>The child helpers the hall's pages call on a Transform.</summary>
public static class TransformExtensions
{
    /// <summary>
    /// Shows count children, each filled by fill with its index: the children there are reused,
    /// new ones copied from prefab (or from the first child when there is none) and the extra ones
    /// hidden.
    /// </summary>
    public static void ResetChilds(this Transform parent, int count, Action<int, Transform> fill, GameObject prefab = null)
    {
        GameObject template = prefab != null ? prefab : parent.childCount > 0 ? parent.GetChild(0).gameObject : null;
        for (int i = parent.childCount; i < count && template != null; i++)
        {
            UnityEngine.Object.Instantiate(template, parent, false);
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            child.gameObject.SetActive(i < count);
            if (i < count) fill?.Invoke(i, child);
        }
    }

    /// <summary>The first child, null when there is none.</summary>
    public static Transform GetFirstChild(this Transform parent) => parent.childCount > 0 ? parent.GetChild(0) : null;

    /// <summary>The last child, null when there is none.</summary>
    public static Transform GetLastChild(this Transform parent) => parent.childCount > 0 ? parent.GetChild(parent.childCount - 1) : null;
}
