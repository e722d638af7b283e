/*
 * Loads a scene in steps across repeated DoLoad calls and reports once the load is done. When
 * AppConst.resourceMode is not 0, one call loads the scene's asset bundle through ResourceManager
 * and a later call starts SceneManager.LoadSceneAsync. DoLoad returns false until that operation
 * is done, then calls the callback with null and returns true. Clear releases the module reference
 * and unloads additive scenes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneResLoader : ResLoader
{
    private AssetBundle _assetBundle;
    private readonly LoadSceneMode _loadSceneMode;
    private AsyncOperation _asyncOperation;
    private Action<UnityEngine.Object> _loadedAct;

    public SceneResLoader(AssetType assetType, string assetName, string moduleName,
        Action<UnityEngine.Object> onSceneLoaded = null, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
    {
        m_Type = (int)assetType;
        mz_AssetName = assetName;
        mz_ModelName = moduleName;
        _loadSceneMode = loadSceneMode;
        _loadedAct = onSceneLoaded;
        m_isLoadOK = false;
    }

    public override bool DoLoad()
    {
        try
        {
            if (AppConst.resourceMode != 0)
            {
                // If LoadAssetBundle returns null, the next call tries the bundle again before any
                // scene load starts.
                if (_assetBundle == null)
                {
                    ResourceManager.instance.GetMapInfo(mz_AssetName, (int)AssetType.Scene, out string _, out string abName);
                    _assetBundle = ResourceManager.instance.LoadAssetBundle(abName, mz_ModelName, mz_AssetName);
                }
                else
                {
                    if (_asyncOperation == null)
                    {
                        _asyncOperation = SceneManager.LoadSceneAsync(mz_AssetName, _loadSceneMode);
                    }
                }
            }

            if (_asyncOperation != null && _asyncOperation.isDone)
            {
                // Runs on each DoLoad call made after the operation is done, always with null.
                _loadedAct?.Invoke(null);
                m_isLoadOK = true;
                return true;
            }

            return false;
        }
        catch (Exception e)
        {
            Debugger.LogError("mz_AssetName=" + mz_AssetName + " e=" + e.ToString());
            throw;
        }
    }

    public override void Clear()
    {
        if (m_isLoadOK && mz_ModelName != "")
        {
            ResourceManager.instance.DelModuleRef(mz_ModelName);
        }

        m_Type = 0;
        // Additive scenes are unloaded by name, which is why this runs before mz_AssetName is
        // cleared.
        if (_loadSceneMode == LoadSceneMode.Additive)
        {
            SceneManager.UnloadSceneAsync(mz_AssetName);
        }

        mz_AssetName = "";
        m_isLoadOK = false;

        mz_ModelName = "";
        _loadedAct = null;
        _asyncOperation = null;
        _assetBundle = null;
    }
}
