/*
 * Pairs a loaded asset bundle with its dependency names and module names; RecordModule adds a name
 * once and returns true only if it was new.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleInfo
{
    public AssetBundle assetBundle;
    public string[] dependencies;
    public List<string> moduleList;

    public AssetBundleInfo()
    {
        moduleList = new List<string>();
    }

    public bool RecordModule(string moduleName)
    {
        bool hasModule = moduleList.Contains(moduleName);
        if(!hasModule)
        {
            moduleList.Add(moduleName);
        }
        return !hasModule;
    }
}
