using System;
using System.Collections.Generic;
using Common.Config;
using UnityEngine;

/// <summary>
/// The dressing shop's red dots: a part put on sale in the last NewDays days is new for the
/// player's sex, and shows a dot (on itself, its tabs, and the body or face menu) until the
/// player has seen it. What was seen is kept per player and sex.
/// </summary>
public static class AvatarRedPointManager
{
    public const int NewDays = 7;

    private static readonly HashSet<int> _new = new HashSet<int>();
    private static readonly HashSet<int> _seen = new HashSet<int>();
    private static string _key;

    public static void Init(int playerId, int sex)
    {
        _key = $"AvatarRedPoint_{playerId}_{sex}";
        _new.Clear();
        _seen.Clear();
        DateTime since = DateTime.Now.AddDays(-NewDays);
        ConfAvatarParts.ForEach(part =>
        {
            if (part.cloth_gender == sex && DateTime.TryParse(part.release_time, out var released) && released >= since)
            {
                _new.Add(part.sn);
            }
        });
        foreach (var sn in PlayerPrefs.GetString(_key, "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (int.TryParse(sn, out var id)) _seen.Add(id);
        }
    }

    public static bool GetRedPoint(int playerId, int sex, int sn)
    {
        Ensure(playerId, sex);
        return _new.Contains(sn) && !_seen.Contains(sn);
    }

    public static bool GetTabRedPoint(int playerId, int sex, int tabSn)
    {
        var tab = ConfAvatarTabs.Get(tabSn);
        if (tab?.cloth_list == null) return false;
        foreach (var sn in tab.cloth_list)
        {
            if (GetRedPoint(playerId, sex, sn)) return true;
        }
        return false;
    }

    /// <summary>body true: the body tabs (the shop's); false: the face tabs.</summary>
    public static bool GetMainTabRedPoint(int playerId, int sex, bool body)
    {
        bool red = false;
        ForEachTab(sex, body, tab => red |= GetTabRedPoint(playerId, sex, tab.sn));
        return red;
    }

    public static void SetRedPointClose(int playerId, int sex, int sn)
    {
        Ensure(playerId, sex);
        if (_new.Contains(sn) && _seen.Add(sn)) Save();
    }

    public static void SetTabRedPointClose(int playerId, int sex, int tabSn)
    {
        var tab = ConfAvatarTabs.Get(tabSn);
        if (tab?.cloth_list == null) return;
        foreach (var sn in tab.cloth_list) SetRedPointClose(playerId, sex, sn);
    }

    public static void SetMainTabRedPointClose(int playerId, int sex, bool body)
    {
        ForEachTab(sex, body, tab => SetTabRedPointClose(playerId, sex, tab.sn));
    }

    private static void ForEachTab(int sex, bool body, Action<ConfAvatarTabs> action)
    {
        ConfAvatarTabs.ForEach(tab =>
        {
            bool isBody = tab.tab_type == 1 || tab.tab_type == 3;
            if ((tab.tab_gender == 0 || tab.tab_gender == sex) && (body ? isBody : tab.tab_type == 2))
            {
                action(tab);
            }
        });
    }

    private static void Ensure(int playerId, int sex)
    {
        if (_key != $"AvatarRedPoint_{playerId}_{sex}") Init(playerId, sex);
    }

    private static void Save()
    {
        PlayerPrefs.SetString(_key, string.Join(",", _seen));
    }
}
