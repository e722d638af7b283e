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
        return obj.Get<T>();
    }

    public static void SetActive(this object obj, bool value)
    {
        obj.Get<GameObject>()?.SetActive(value);
    }

    public static void SetSprite(this object obj, string spriteName)
    {
        obj.Get<UIImage>().SetSprite(spriteName);
    }

    public static void SetText(this object obj, string text)
    {
        obj.Get<UIText>().SetText(text);
    }
}
