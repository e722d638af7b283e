using UnityEngine;

/// <summary>
/// The reads WolfKill's dialogs make on the entries of DlgBase.m_Cmp (stored as object: a
/// GameObject or one of its components), beside Common's Get: the component asked for, shown or
/// hidden, its sprite or text set.
/// </summary>
public static class DlgCmpExtension
{
    public static T GetComponent<T>(this object obj) where T : class
    {
        return Get<T>(obj);
    }

    public static void SetActive(this object obj, bool value)
    {
        Get<GameObject>(obj)?.SetActive(value);
    }

    public static void SetSprite(this object obj, string spriteName)
    {
        Get<UIImage>(obj).SetSprite(spriteName);
    }

    public static void SetText(this object obj, string text)
    {
        Get<UIText>(obj).SetText(text);
    }
}
