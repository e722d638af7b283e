using UnityEngine;

/// <summary>
/// Game.Common's DlgExtention.GetOrAddComponent for the files that call it without naming that
/// namespace (the hall's and WolfKill's dialogs): the same existing-or-added component.
/// </summary>
public static class GetOrAddComponentExtensions
{
    public static T GetOrAddComponent<T>(this GameObject origin) where T : Component
    {
        return Game.Common.DlgExtention.GetOrAddComponent<T>(origin);
    }

    public static T GetOrAddComponent<T>(this Transform origin) where T : Component
    {
        return Game.Common.DlgExtention.GetOrAddComponent<T>(origin);
    }
}
