/*
 * Loads the language table for SystemManager.Language from a JSON list of MMap entries into an
 * MTable. isInited is set before loading, so after a failed load further Init calls return at once
 * until Reload clears it. Get returns the id it is given.
 */
using System;
using System.Collections.Generic;
using LitJson;

public static class Localization
{
    public static bool isInited = false;
    static MTable m_LoaclTable;

    public static void Reload()
    {
        isInited = false;
        Init();
    }

    public static void Init()
    {
        if (isInited)
            return;
        isInited = true;
        var strInfo = "";
        strInfo = AssetLoader.LoadScriptsStr("Language", SystemManager.Language);
        Debugger.Log("加载本地化语言：" + SystemManager.Language);
        if (string.IsNullOrEmpty(strInfo)) throw new Exception("Localization file not found for language: " + SystemManager.Language);

        List<MMap> listPairs = JsonMapper.ToObject<List<MMap>>(strInfo);
        m_LoaclTable = new MTable();
        m_LoaclTable.FillData(listPairs);
    }

    public static string Get(string id, params object[] args)
    {
        return id;
    }
}
