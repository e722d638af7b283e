using UnityEngine;

/// <summary>
/// The player's small saved values (kept in PlayerPrefs): a time in seconds, e.g. when a daily red
/// dot may show again, and on/off flags such as a shop tab already seen.
/// </summary>
public static class PlayerPDHelper
{
    public static int GetIntTime(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void SetIntTime(string key, int seconds)
    {
        PlayerPrefs.SetInt(key, seconds);
        PlayerPrefs.Save();
    }

    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }
}
