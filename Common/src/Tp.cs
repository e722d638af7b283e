using UnityEngine;

/// <summary>
/// Reads a dialog's or a list item's stored object as the type the caller wants: the object itself
/// when it is one, else that component of it when it is a game object or a component; null when
/// it is neither.
/// </summary>
public static class Tp<T> where T : class
{
    public static T Get(object obj)
    {
        if (obj is T t) return t;
        if (obj is Component component && typeof(T) == typeof(GameObject)) return component.gameObject as T;
        if (obj is GameObject go) return go.GetComponent<T>();
        if (obj is Component c) return c.GetComponent<T>();
        return null;
    }
}

/// <summary>
/// Tp's read as a call on the stored object (m_Cmp["Icon"].Get&lt;UIImage&gt;()).
/// </summary>
public static class TpExtensions
{
    public static T Get<T>(this object obj) where T : class
    {
        return Tp<T>.Get(obj);
    }
}
