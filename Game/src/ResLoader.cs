/*
 * Loads one asset through ResourceManager and hands it to a callback, keyed by integer asset type.
 * Sprites, textures and other objects are passed on directly. Prefabs are instantiated either
 * fresh or through a static pool of PoolObj keyed by asset name and shared by every loader. Clear
 * undoes a load: pooled instances go back to their pool and others are destroyed. Non-pooled loads
 * release their module reference there, while pooled ones release it when UnloadPool or
 * UnloadPoolAll clears the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class ResLoader
{
    public string mz_AssetName;
    public string mz_AssetNameDef;

    public string mz_ModelName;
    public int m_Type = 0;

    protected bool m_isLoadOK = false;
    /// <summary>
    /// Lets subclasses such as SceneResLoader set fields themselves; isFromPool stays false.
    /// </summary>
    protected ResLoader()
    {
    }

    public ResLoader(AssetType assetType, string assetName, string moduleName, Action<UnityEngine.Object> f, bool isInPool=true,string defName = "")
    {
        m_Type = (int)assetType;
        mz_AssetName = assetName;
        mz_ModelName = moduleName;
        m_Func = f;
        isFromPool = isInPool;
        m_isLoadOK = false;
        mz_AssetNameDef = defName;
    }

    private Action<UnityEngine.Object> m_Func;
    private GameObject m_Go;
    public static GameObject ms_PoolRoot;


    private static Dictionary<string/*mz_AssetName*/, PoolObj> m_PrefabDic = new Dictionary<string, PoolObj>();
    public ResLoader m_DefLoader;
    private bool isFromPool = false;

    public virtual bool DoLoad()
    {
        try
        {
            // The shared error and wait flags are reset before LoadAsset so they describe only
            // this call; each callback runs only when no error was flagged.
            ResourceManager.ms_isLoadAbError = false; ResourceManager.ms_isLoadAbWait = false;
            if (m_Type == (int)AssetType.Sprite)
            {
                Sprite IMG = ResourceManager.instance.LoadAsset<Sprite>(mz_AssetName, m_Type, mz_ModelName);
                if (!ResourceManager.ms_isLoadAbError && m_Func != null)
                {
                    m_Func(IMG);
                }
            }
            else if (m_Type == (int)AssetType.Texture)
            {
                Texture2D TX = ResourceManager.instance.LoadAsset<Texture2D>(mz_AssetName, m_Type, mz_ModelName);
                if (!ResourceManager.ms_isLoadAbError && m_Func != null)
                {
                    m_Func(TX);
                }
            }
            else if (m_Type == (int)AssetType.Prefab)
            {
                // The first pooled request for an asset name creates its pool, loads the prefab
                // once and seeds one instance. Later requests skip LoadAsset and pop from the
                // pool.
                if (isFromPool)
                {
                    if (!m_PrefabDic.ContainsKey(mz_AssetName))
                    {
                        m_PrefabDic[mz_AssetName] = new PoolObj();
                        m_PrefabDic[mz_AssetName].mz_ModName = mz_ModelName;
                        GameObject GO = ResourceManager.instance.LoadAsset<GameObject>(mz_AssetName, m_Type, mz_ModelName);
                        if (!ResourceManager.ms_isLoadAbError && m_Func != null && GO != null)
                        {
                            m_PrefabDic[mz_AssetName].PushObj(GameObject.Instantiate(GO));
                        }
                    }
                    if (m_Func != null)
                    {
                        m_Go = m_PrefabDic[mz_AssetName].PopObj();
                        m_Func(m_Go);

                    }
                }
                else
                {
                    GameObject GO = ResourceManager.instance.LoadAsset<GameObject>(mz_AssetName, m_Type, mz_ModelName);
                    // With nothing loaded, no instance is made and no callback runs; the return
                    // value then depends only on the error flag.
                    if (GO == null)
                    {
                        if (ResourceManager.ms_isLoadAbWait)
                        {
                            mz_AssetNameDef = "";
                        }
                    }
                    else if (!ResourceManager.ms_isLoadAbError && m_Func != null)
                    {
                        m_Go = GameObject.Instantiate(GO);
                        // Once the real instance exists, the loader held in m_DefLoader is cleared
                        // and dropped before the callback.
                        if (m_DefLoader != null)
                        {
                            m_DefLoader.Clear();
                            m_DefLoader = null;
                        }
                        m_Func(m_Go);
                    }
                }
            }
            else
            {
                UnityEngine.Object OBJ = ResourceManager.instance.LoadAsset<UnityEngine.Object>(mz_AssetName, m_Type, mz_ModelName);
                if (!ResourceManager.ms_isLoadAbError && m_Func != null)
                {
                    m_Func(OBJ);
                }
            }
            // True unless ResourceManager flagged a bundle error during this call.
            m_isLoadOK = (!ResourceManager.ms_isLoadAbError);
            return m_isLoadOK;
        }
        catch (Exception e)
        {
            Debugger.LogError("mz_AssetName=" + mz_AssetName + " e=" + e.ToString());
            throw;
        }
    }

    /// <summary>
    /// Order matters: the pool lookup and module release use mz_AssetName and mz_ModelName, so they
    /// run before the fields are reset.
    /// </summary>
    public virtual void Clear()
    {
        if (m_DefLoader != null)
        {
            m_DefLoader.Clear();
        }
        if (m_Go != null)
        {
            if (isFromPool)
            {
                m_PrefabDic[mz_AssetName].PushObj(m_Go);
            }
            else
            {
                GameObject.Destroy(m_Go);
            }
            m_Go = null;
        }
        // Pooled loads skip this step; their module reference is released by PoolObj.Clear.
        if (m_isLoadOK && mz_ModelName != "" && !isFromPool)
        {
            ResourceManager.instance.DelModuleRef(mz_ModelName);
        }

        m_Type = 0;
        mz_AssetName = "";
        m_isLoadOK = false;

        isFromPool = false;
        mz_ModelName = "";
        m_Func = null;
        m_DefLoader = null;
    }

    //外部调用完全释放池中所有模块
    public static void UnloadPool(string mdName)
    {
        // Keys are collected first and removed after the loop because a Dictionary cannot change
        // while it is being enumerated.
        List<string> tmpList = new List<string>();
        foreach (var poolObj in m_PrefabDic)
        {
            if (poolObj.Value.mz_ModName == mdName)
            {
                poolObj.Value.Clear();
                tmpList.Add(poolObj.Key);
            }
        }
        for (int i = 0; i < tmpList.Count; i++)
        {
            m_PrefabDic.Remove(tmpList[i]);
        }
        tmpList.Clear();
    }

    //外部调用完全释放池中所有模块
    public static void UnloadPoolAll()
    {
        foreach (var poolObj in m_PrefabDic)
        {
            poolObj.Value.Clear();
        }
        m_PrefabDic.Clear();
    }
}
