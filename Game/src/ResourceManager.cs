/*
 * Loads Unity AssetBundles for the game and tracks which named modules use each bundle, so a
 * bundle can be unloaded once no module needs it. Resource keys pass through a localization table
 * and per-type map tables, all built in OnInit, to reach an asset path and a bundle name.
 * LoadAsset then opens the bundle from the resources path or the package path, loads its manifest
 * dependencies under the same module, and pulls the asset out. Queued ResLoader requests from
 * CreateLoader are drained in Update, which also ticks the download manager and counts down
 * bundles in m_UnUseDic before unloading them. Module reference counts in _refCountDic drive
 * OnModuleDestroy, which schedules bundles that no module lists for a delayed unload; OnInit must
 * run before any name lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System;
using LitJson;
using UnityEngine.Networking;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class ResourceManager: MonoBehaviour
{
    /// <summary>
    /// Only the presence of a key is checked, and the stored value is always 0; each bundle name is
    /// appended to the editor load log once.
    /// </summary>
    public Dictionary<string, byte> editorLoadMap = new Dictionary<string, byte>(); //过滤重复加载

    #region publicData
    public static ResourceManager instance;
    /// <summary>
    /// Bundle name to frames left before Update unloads it; set to 30 when the last module releases
    /// a bundle, and removed if the bundle is requested again before it reaches zero.
    /// </summary>
    public Dictionary<string, int> m_UnUseDic = new Dictionary<string, int>();    //待卸载ab及剩余帧数
    /// <summary>
    /// Key to per-language names: table column 0 is the key and columns 1..N-1 become array indices
    /// 0..N-2, read by GetResName at index lngType minus 1.
    /// </summary>
    public Dictionary<string, string[]> _localizationResNames;  //加载表
    /// <summary>
    /// Each map entry is localized key to [path, bundle name], taken from table columns 1 and 2;
    /// GetMapInfo reads index 0 as the path and index 1 as the bundle name.
    /// </summary>
    public Dictionary<string, string[]> _resmap_sprite;         //sprite对应表
    public Dictionary<string, string[]> _resmap_prefab;         //prefab对应表
    public Dictionary<string, string[]> _resmap_object;         //obj对应表
    public Dictionary<string, string[]> _resmap_scene;          //scene对应表

    /// <summary>
    /// 设置不用加密的ab资源
    /// </summary>
    public static string[] ignoreArray = { "video_","filelist", "map_","pacagefilelist"};

    /// <summary>
    /// Set when a bundle open fails or is deferred for a pending download; no code in this class
    /// sets it back to false.
    /// </summary>
    public static bool ms_isLoadAbError = false ;
    /// <summary>
    /// True only while the latest uncached load was deferred for a pending download; the next
    /// uncached load that finds no download pending resets it to false.
    /// </summary>
    public static bool ms_isLoadAbWait = false;

    #endregion
    #region privateData
    /// <summary>
    /// Pending loaders: CreateLoader appends, DoLoadOne takes from the list and puts back loaders
    /// whose DoLoad returned false.
    /// </summary>
    public List<ResLoader> m_WillLoadList = new List<ResLoader>();
    public AssetBundleManifest _assetBundleManifest = null;    //Manifest文件
    /// <summary>
    /// Keys are lowercase, because LoadAssetBundle lowercases names before every lookup and insert.
    /// </summary>
    public Dictionary<string, AssetBundleInfo> _loadedAssetBundles = new Dictionary<string, AssetBundleInfo>();  //已加载的assetbundle
    /// <summary>
    /// Module name to the bundles that recorded that module; OnModuleDestroy walks this list to
    /// release the module's bundles.
    /// </summary>
    public Dictionary<string, List<AssetBundleInfo>> _moduleDic = new Dictionary<string, List<AssetBundleInfo>>();  //模块对应的assetbundle列表
    /// <summary>
    /// Counts registered loads per module: each LoadAssetBundle call with isReg true adds one,
    /// dependency loads add nothing, and DelModuleRef subtracts.
    /// </summary>
    public Dictionary<string, int> _refCountDic = new Dictionary<string, int>();                             //模块引用计数
    /// <summary>
    /// Bundle names that were missing under the resources path and fell back to the package path;
    /// only written in this class.
    /// </summary>
    public Dictionary<string, int> _PacageFileDic = new Dictionary<string, int>();//包内文件检查
    /// <summary>
    /// Bundle names confirmed present under the resources path (value 1); a listed name skips the
    /// download check and the existence test and always loads from resourcesPath.
    /// </summary>
    public Dictionary<string, int> m_AbFileCheckOnDisk = new Dictionary<string, int>();

    //-----预加载------
    public static Dictionary<string, ResLoader> ms_PreAssetDic = new Dictionary<string, ResLoader>();
    public static List<ResLoader> ms_PreLoaderLst = new List<ResLoader>();
    #endregion
    #region 通用接口

    private void Awake()
    {
        // Static handle used by the static preload helpers and by PlayVideo; each Awake overwrites
        // it with the newest component.
        instance = this;
    }

    /// <summary>
    /// 初始化默认语言地区
    /// </summary>
    public void OnInit()
    {
        // In resourceMode 0 no bundles are used, so the manifest is skipped, but the lookup tables
        // below are still built.
        if (AppConst.resourceMode != 0)
        {
            //文件不存在时，从磁盘检查列表中移除
            if (!File.Exists(AppConst.resourcesPath + "assetbundle"))
            {
                if (m_AbFileCheckOnDisk.ContainsKey("assetbundle"))
                {
                    m_AbFileCheckOnDisk.Remove("assetbundle");
                }

            }
            if (!File.Exists(AppConst.resourcesPath + "data_data"))
            {
                if (m_AbFileCheckOnDisk.ContainsKey("data_data"))
                {
                    m_AbFileCheckOnDisk.Remove("data_data");
                }

            }

            // This registers a reference for module "manifest", which UnloadUnusedModule never
            // releases; _assetBundleManifest is still null here, so LoadDependencies returns at
            // once for this call.
            _assetBundleManifest = LoadAsset<AssetBundleManifest>("assetbundle", "AssetBundleManifest", "manifest");
        }
        //初始化本地化名字对应表
        _localizationResNames = new Dictionary<string, string[]>();
        // Example: a record with four fields "k,a,b,c" maps "k" to [a,b,c]. Dictionary.Add throws
        // on a repeated key, so each key in the table must be unique, and so must the keys of the
        // map tables below.
        TableHandler tempHandler = new TableHandler();
        tempHandler.OpenFromData("localizationResConfig");
        for (int i = 0; i < tempHandler.GetRecordsNum(); i++)
        {
            string[] tempStrs = new string[tempHandler.GetFieldsNum() - 1];
            for (int j = 1; j < tempHandler.GetFieldsNum(); j++)
            {
                tempStrs[j - 1] = tempHandler.GetValue(i, j);
            }
            _localizationResNames.Add(tempHandler.GetValue(i, 0), tempStrs);
        }

        //_resmap_sprite里存的本地化之后的名字
        //代码中的名字转化为资源名字的对应表
        //读取
        //sprite
        _resmap_sprite = new Dictionary<string, string[]>();
        // Each resmap table is read the same way with a fresh TableHandler; its keys are the
        // localized names that GetResName returns, not the raw keys callers pass.
        TableHandler resHandler = new TableHandler();
        resHandler.OpenFromData("resmap_sprite");
        for (int i = 0; i < resHandler.GetRecordsNum(); i++)
        {
            string[] tempString = new string[2];
            tempString[0] = resHandler.GetValue(i, 1);
            tempString[1] = resHandler.GetValue(i, 2);
            _resmap_sprite.Add(resHandler.GetValue(i, 0), tempString);
        }

        //prefab
        _resmap_prefab = new Dictionary<string, string[]>();
        resHandler = new TableHandler();
        resHandler.OpenFromData("resmap_prefab");
        for (int i = 0; i < resHandler.GetRecordsNum(); i++)
        {
            string[] tempString = new string[2];
            tempString[0] = resHandler.GetValue(i, 1);
            tempString[1] = resHandler.GetValue(i, 2);
            _resmap_prefab.Add(resHandler.GetValue(i, 0), tempString);
        }

        //obj
        _resmap_object = new Dictionary<string, string[]>();
        resHandler = new TableHandler();
        resHandler.OpenFromData("resmap_obj");
        for (int i = 0; i < resHandler.GetRecordsNum(); i++)
        {
            string[] tempString = new string[2];
            tempString[0] = resHandler.GetValue(i, 1);
            tempString[1] = resHandler.GetValue(i, 2);
            _resmap_object.Add(resHandler.GetValue(i, 0), tempString);
        }
        //scene
        _resmap_scene = new Dictionary<string, string[]>();
        resHandler = new TableHandler();
        resHandler.OpenFromData("resmap_scene");
        for (int i = 0; i < resHandler.GetRecordsNum(); i++)
        {
            string[] tempString = new string[2];
            tempString[0] = resHandler.GetValue(i, 1);
            tempString[1] = resHandler.GetValue(i, 2);
            _resmap_scene.Add(resHandler.GetValue(i, 0), tempString);
        }

    }

    /// <summary>
    /// 释放unity的不再使用的ab资源（注：释放方式为ab.unload（false),它会从AB包中释放，但仍存在内存中）
    /// </summary>
    private void OnDestroy()
    {
        // Unload(false) releases the bundle data but keeps assets already loaded from it;
        // UnloadUnusedAssets then frees those no longer referenced.
        try
        {
            //释放加载的ab资源
            foreach (KeyValuePair<string, AssetBundleInfo> kvp in _loadedAssetBundles)
            {
                kvp.Value.assetBundle.Unload(false);
            }

            _loadedAssetBundles.Clear();
            // After destruction the table is null, so this instance cannot load bundles again.
            _loadedAssetBundles = null;
            _moduleDic.Clear();
            _refCountDic.Clear();

            Resources.UnloadUnusedAssets();

            Debugger.Log("<ResourceManager> OnDestroy!");
        }
        catch (Exception e)
        {
            Debugger.Log(e.ToString());
        }
    }

    /// <summary>
    /// 卸载释放内存（注：load的时候会把该资源和它引用的资源都会记录在AssetBundleInfo 的moduleList中，当cd模块时，moduleList就移除该模块一个记录，
    /// 当moduleList中所有的记录都没有时，就把该ab加入待卸载列表，延迟卸载）
    /// </summary>
    /// <param name="moduleName"></param>
    public void OnModuleDestroy(string moduleName, bool isTry = false,bool unloadAll = false)
    {
        // resourceMode 0 tracks no bundles, so there is nothing to release.
        if (AppConst.resourceMode == 0)
            return;
        List<AssetBundleInfo> abInfoList = null;
        if (_moduleDic.TryGetValue(moduleName, out abInfoList))
        {
            // A bundle is scheduled only when this module was in its module list and removing it
            // leaves the list empty; it stays loaded and cached for 30 frames, so a load in that
            // window cancels the unload.
            for (int i = abInfoList.Count - 1; i >= 0; i--)
            {
                AssetBundleInfo abinfo = abInfoList[i];
                if (abinfo != null && abinfo.moduleList != null && abinfo.moduleList.Remove(moduleName))
                {
                    if (abinfo.moduleList.Count == 0 && abinfo.assetBundle != null)
                    {
                        m_UnUseDic[abinfo.assetBundle.name] = 30;
                        Debugger.Log("<ResourceManager> 清除模块{0}，清除ab资源：{1}", LogChannel.Default, moduleName, abinfo.assetBundle.name);
                    }

                }
            }
            // Only the module's bundle list is discarded; _refCountDic is left unchanged, so
            // DelModuleRef and UnloadUnusedModule remove the count before calling this.
            _moduleDic.Remove(moduleName);
        }
    }

    public void UnloadAssetBundle(string assetBundleName, string mdName, bool force = false)
    {
        // Releases one bundle from one module: if other modules still list it, it stays loaded;
        // otherwise it joins the 30-frame delayed unload, or with force is removed and unloaded at
        // once with Unload(true), which also destroys assets loaded from it. The name is used as
        // given, not lowercased.
        if (_loadedAssetBundles.ContainsKey(assetBundleName))
        {
            AssetBundleInfo abInfo = _loadedAssetBundles[assetBundleName];
            List<AssetBundleInfo> abInfoList = _moduleDic[mdName];
            abInfoList.Remove(abInfo);
            if (abInfoList.Count == 0)
            {
                _moduleDic.Remove(mdName);
            }
            abInfo.moduleList.Remove(mdName);

            if (abInfo.moduleList.Count > 0)
            {
                return;
            }
            if (!force)
            {
                m_UnUseDic[assetBundleName] = 30;
            }
            else
            {
                _loadedAssetBundles.Remove(assetBundleName);
                abInfo.assetBundle.Unload(true);
            }
        }
        else
        {
            Debugger.LogError("<ResourceManager> 卸载{0}失败，该ab包未加载！", assetBundleName, LogChannel.Default);
        }
    }

    /// <summary>
    /// 卸载当前不用ab包（注：只能卸载没有引用的ab）
    /// </summary>
    /// <returns></returns>
    public void UnloadUnusedModule()
    {
        // Keys are copied first because entries are removed from _refCountDic inside the loop,
        // which a direct dictionary enumeration does not allow.
        List<string> tempList = new List<string>(_refCountDic.Keys);
        for (int i = 0; i < tempList.Count; i++)
        {
            string mdName = tempList[i];
            if (_refCountDic[mdName] == 0)
            {

                // These three modules stay loaded even with a zero count.
                if (!mdName.Equals("manifest") && !mdName.Equals("data") && !mdName.Equals("lua"))
                {
                    _refCountDic.Remove(mdName);
                    OnModuleDestroy(mdName);

                }
            }
        }
    }

    /// <summary>
    /// 内部的释放资源协程
    /// </summary>
    /// <param name="operation"></param>
    /// <returns></returns>
    IEnumerator CoUnloadUnused(AsyncOperation operation, Action<float> callBack, Action finishDone)
    {
        // Reports progress once per frame until the unload finishes, waits one more frame, then
        // calls finishDone without a null check, so a caller passing callBack must also pass
        // finishDone.
        while (!operation.isDone)
        {
            callBack(operation.progress);
            yield return null;
        }
        yield return null;
        finishDone();
    }

    /// <summary>
    /// 卸载未引用资源
    /// </summary>
    public void UnloadUnused(Action<float> callBack = null, Action finishDone = null)
    {
        // Bundles released here only enter the 30-frame delayed list, so they are still loaded
        // when UnloadUnusedAssets runs.
        UnloadUnusedModule();
        AsyncOperation temp = Resources.UnloadUnusedAssets();
        // With no progress callback the unload still runs, but finishDone is never called.
        if (callBack != null)
        {
            StartCoroutine(CoUnloadUnused(temp, callBack, finishDone));
        }
    }

    /// <summary>
    /// 增加模块引用计数
    /// </summary>
    public void AddModuleRef(string moduleName)
    {
        // The first reference creates the entry with count 1.
        int count;
        if (_refCountDic.TryGetValue(moduleName, out count))
        {
            _refCountDic[moduleName] = count + 1;
        }
        else
        {
            _refCountDic.Add(moduleName, 1);
        }

    }

    /// <summary>
    /// 减少模块引用计数  没有的话不做操作  当计数为0的时候 则移除该模块
    /// </summary>
    public bool DelModuleRef(string moduleName)
    {
        // A null or empty name returns false without touching any count.
        if (string.IsNullOrEmpty(moduleName))
            return false;
        int count;
        if (this._refCountDic.TryGetValue(moduleName, out count))
        {
            _refCountDic[moduleName] = count - 1;
            // At zero the entry is removed and the module's bundles are scheduled for delayed
            // unload; two AddModuleRef calls therefore need two DelModuleRef calls before release.
            if (count - 1 <= 0)
            {
                _refCountDic.Remove(moduleName);
                OnModuleDestroy(moduleName);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否有该模块的引用计数
    /// </summary>
    public bool ContainModule(string moduleName)
    {
        return _refCountDic.ContainsKey(moduleName);
    }

    /// <summary>
    /// 创建加载器
    /// </summary>
    /// <param name="tp">资源类型</param>
    /// <param name="AsName">资源名称</param>
    /// <param name="MdName">所属模块名称</param>
    /// <param name="loadedAct">加载完成后回调 object = Resources 可强转成 GameObject， Sprite， AudioClip 等</param>
    /// <param name="param">额外参数  非场景时 param[0] 为是否放入池中；场景时 param[0] 为 LoadSceneMode</param>
    /// <param name="DefName">默认名称</param>
    /// <returns></returns>
    /// <summary>The form that names only whether the loaded asset goes into the pool.</summary>
    public ResLoader CreateLoader(AssetType tp, string AsName, string MdName, Action<UnityEngine.Object> loadedAct, bool isInPool)
    {
        // The flag is wrapped in a one-element array; the general overload reads it back with
        // Boolean.TryParse on param[0].ToString(), so true becomes "True" and parses back to true.
        return CreateLoader(tp, AsName, MdName, loadedAct, new object[] { isInPool });
    }

    public ResLoader CreateLoader(AssetType tp, string AsName, string MdName, Action<UnityEngine.Object> loadedAct, object[] param = null, string DefName = "")
    {
        ResLoader loader = null;
        // Non-scene loads accept any param[0] whose ToString parses as a boolean and otherwise use
        // false; scene loads take param[0] only if it is a LoadSceneMode and otherwise use Single.
        if (tp != AssetType.Scene)
        {
            bool isinpool = false;
            if (param != null && param.Length > 0)
            {
                bool b;
                if (Boolean.TryParse(param[0].ToString(), out b))
                {
                    isinpool = b;
                }

            }
            loader = new ResLoader(tp, AsName, MdName, loadedAct, isinpool, DefName);
        }
        else
        {
            LoadSceneMode loadMode = LoadSceneMode.Single;
            if (param != null && param.Length > 0)
            {
                if (param[0] is LoadSceneMode)
                {
                    loadMode = (LoadSceneMode)param[0];
                }
            }
            loader = new SceneResLoader(tp, AsName, MdName, loadedAct, loadMode);
        }

        // Creating a loader only queues it; Update runs it through DoLoadOne, and until then the
        // returned loader can be passed to RemoveLoader.
        m_WillLoadList.Add(loader);
        return loader;
    }


    /// <summary>
    /// 移除某loader 停止加载
    /// </summary>
    /// <param name="Ld"></param>
    public void RemoveLoader(ResLoader Ld)
    {
        // Has no effect on a loader that already loaded, since DoLoadOne has taken it out of the
        // list.
        m_WillLoadList.Remove(Ld);
    }

    /// <summary>
    /// 加载AB资源
    /// </summary>
    public T LoadAsset<T>(string assetBundleName, string assetName, string moduleName) where T : UnityEngine.Object
    {

        // This is a registered load, so every call raises the module's ref count by one; assetName
        // is used only for the editor log and for dependency loads.
        AssetBundle assetBundle = LoadAssetBundle(assetBundleName, moduleName, assetName); //先加载AssetBundle（从硬盘或包内）
        if (assetBundle == null)
        {
            Debugger.LogError("LoadAsset Error_____assetBundleName:" + assetBundleName + "  assetName:" + assetName + "  moduleName:" + moduleName);
            // Null comes back both when the bundle cannot be opened, including a load deferred for
            // a download, and when the asset is missing from the bundle.
            return default(T);
        }
        T temp = assetBundle.LoadAsset<T>(assetName);   //加载AssetBundle的资源

        if (temp == null)
        {
            Debugger.LogError("<ResourceManager> 找不到Asset :" + assetName);
            return default(T);
        }
        return temp;
    }

    /// <summary>
    /// AB资源加载
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <param name="moduleName"></param>
    /// <param name="isReg"></param>
    /// <returns></returns>
    public AssetBundle LoadAssetBundle(string assetBundleName, string moduleName, string asName, bool isReg = true)
    {
        // A null or empty name returns null before any logging or ref counting.
        if (string.IsNullOrEmpty(assetBundleName))
        {
            return null;
        }
        #region Editor

        //查看是否在编辑器环境 且 有没有记录ABName  记录Ab资源名称
        if (AppConst.devModel == 1 && AppConst.resourceMode == 1)
        {
            // In devModel 1 with resourceMode 1, each distinct name is appended once as a
            // "bundle|asset" line to tempPath/ms_FileIndexName, using the platform default
            // encoding; the name is taken before lowercasing, so case variants are logged
            // separately.
            if (!editorLoadMap.ContainsKey(assetBundleName))
            {
                editorLoadMap[assetBundleName] = 0;

                BinFile fileManager = new BinFile();
                StringBuilder context = new StringBuilder();
                #region load Info
                context.Append(assetBundleName + "|");
                context.Append(asName);
                context.Append("\n");
                #endregion
                //buffer内存块
                byte[] buffer = System.Text.Encoding.Default.GetBytes(context.ToString());

                //查询执行路径 不存在则创建
                if (!System.IO.Directory.Exists(AppConst.tempPath))
                {
                    System.IO.Directory.CreateDirectory(AppConst.tempPath);
                }
                fileManager.WriteApp(AppConst.tempPath, AppConst.ms_FileIndexName, buffer, buffer.Length);
                fileManager.Close();
            }
        }

        #endregion
        #region load Ab

        //资源为0 返回
        if (AppConst.resourceMode == 0)
            return null;
        AssetBundleInfo bundleInfo;
        // From here on only the lowercase name is used, the form Unity uses for AssetBundle names.
        assetBundleName = assetBundleName.ToLower();
        // A request for a bundle waiting in the delayed-unload list cancels its unload, so the
        // loaded bundle is reused.
        if (m_UnUseDic.ContainsKey(assetBundleName))
        {
            m_UnUseDic.Remove(assetBundleName);
        }
        // Only a bundle not yet cached is opened from a file; a cached one goes straight to module
        // recording below.
        if (!_loadedAssetBundles.TryGetValue(assetBundleName, out bundleInfo))

        {
            String filePath = AppConst.resourcesPath + assetBundleName; //指定AssetBundle的路径

            // The download check and path choice run only for names not yet confirmed on disk.
            if (!m_AbFileCheckOnDisk.ContainsKey(assetBundleName))
            {
                Debugger.Log("BBBBBBBBBBBBBBBBBB:" + assetBundleName);
                if (assetBundleName == "res_reshall_prefab_character_bg_woman_role_0004")
                {
                    Debugger.Log("BBB");
                }
                // A file still queued for download is passed to SetFileFast and the call returns
                // null with both flags set, so no module is recorded and the caller can retry
                // later.
                if (DownLoadMgr._ins.FileIsInDownload(assetBundleName))
                {
                    DownLoadMgr._ins.SetFileFast(assetBundleName);

                    ms_isLoadAbError = true;
                    ms_isLoadAbWait = true;
                    return null;
                }
                ms_isLoadAbWait = false;
                //如果在这个路径下存在这个文件 就记录为1 否则从包内路径加载
                if (File.Exists(filePath))
                {
                    m_AbFileCheckOnDisk[assetBundleName] = 1;
                }
                else
                {
                    if (!_PacageFileDic.ContainsKey(assetBundleName))
                    {
                        _PacageFileDic[assetBundleName] = 1;
                    }
                    string subfix = "";
                    // With isABSuffix, only names starting with "res_" get ".bundle" in the
                    // package path: "res_ui" becomes packageABPath + "res_ui.bundle", while
                    // "map_a" stays unsuffixed.
                    if (AppConst.isABSuffix)
                    {
                        if (assetBundleName.StartsWith("res_"))
                        {
                            subfix = ".bundle";
                        }
                    }
                    filePath = AppConst.packageABPath + assetBundleName + subfix;//指定包内路径
                }
            }
            // LoadFromFile(path, crc, offset) with crc 0 skips the CRC check and starts reading 18
            // bytes into the file; names that IsEncrypt rejects are read from byte 0.
            AssetBundle bundle = null;
            //如果是需要加密的文件  则在加载bundle的时候带偏移加载
            //否则直接加载bundle文件
            if (IsEncrypt(assetBundleName))
                bundle = AssetBundle.LoadFromFile(filePath, 0, 18);
            else
                bundle = AssetBundle.LoadFromFile(filePath);
            // On failure the error flag is set, the miss is logged and reported with the bundle
            // and asset names, and nothing is cached, so a later call tries the file again.
            if (bundle == null)
            {
                ms_isLoadAbError = true;
                Debugger.LogError("<ResourceManager> 找不到Assetbundle :" + assetBundleName);
        DaDianSystem.DaDian(new
        {
            status = "ResourceManager 加载失败",
            cate = "<ResourceManager> 找不到Assetbundle :" + assetBundleName +"   asName:" + asName,
        }, "selrevio_error", "selrevio_error", "");
                _loadedAssetBundles.Remove(assetBundleName);
                return null;
            }
            // The bundle is cached before its dependencies are walked, so any later request for it
            // during that walk finds it in _loadedAssetBundles instead of opening the file again.
            bundleInfo = new AssetBundleInfo();
            _loadedAssetBundles.Add(assetBundleName, bundleInfo);
            bundleInfo.assetBundle = bundle;
            // OnModuleDestroy uses assetBundle.name as the m_UnUseDic key, so it must match the
            // lowercase cache key that Update looks up.
            bundleInfo.assetBundle.name = assetBundleName;

            Debugger.Log("<ResourceManager> 加载ab资源：" + assetBundleName + " " + filePath);
        }
        // RecordModule returns true only when this module is newly recorded on the bundle. A
        // registered load walks dependencies every time, so one still downloading earlier is
        // loaded on a later call; dependency loads walk only when newly recorded.
        if (RecordModule(bundleInfo, moduleName, isReg) || isReg)
        {
            LoadDependencies(assetBundleName, moduleName, asName);
        }
        return bundleInfo.assetBundle;


        #endregion
    }


    /// <summary>
    /// 判断ab包是否加密（名称前缀在ignoreArray中的不加密）
    /// </summary>
    /// <param name="abName"></param>
    /// <returns></returns>
    public static bool IsEncrypt(string abName)
    {
        // Example: "filelist_a" matches a prefix and returns false, while "res_ui" returns true;
        // the prefix test is case-sensitive.
        for (int i = 0; i < ignoreArray.Length; i++)
        {
            if (abName.StartsWith(ignoreArray[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// 记录模块信息
    /// </summary>
    /// <param name="abInfo"></param>
    /// <param name="moduleName"></param>
    /// <param name="isReg"></param>
    /// <returns></returns>
    private bool RecordModule(AssetBundleInfo abInfo, string moduleName, bool isReg = false)
    {
        // For registered loads the count rises on every call, even when the bundle already lists
        // the module; dependency loads pass false and never change counts.
        if (isReg)
            AddModuleRef(moduleName);
        // The module gets a list even when nothing is added to it, so OnModuleDestroy can find the
        // module afterwards.
        if (!_moduleDic.ContainsKey(moduleName))
        {
            _moduleDic.Add(moduleName, new List<AssetBundleInfo>());
        }
        // Adding to the module's list only when the bundle newly records the module keeps both
        // sides in step, so each bundle appears once per module list.
        if (abInfo.RecordModule(moduleName))
        {
            _moduleDic[moduleName].Add(abInfo);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 加载依赖资源
    /// </summary>
    /// <param name="abName"></param>
    /// <param name="moduleName"></param>
    private void LoadDependencies(string abName, string moduleName, string asName)
    {
        // Without a manifest, as while the manifest bundle itself loads in OnInit, no dependencies
        // are followed.
        if (_assetBundleManifest == null)
            return;

        AssetBundleInfo abInfo = _loadedAssetBundles[abName];
        if (abInfo == null)
        {
            Debugger.LogWarning("<ResourceManager> 加载{0}的依赖，{0}却不存在！", abName, LogChannel.Default);
            return;
        }
        // GetAllDependencies is asked once per loaded bundle and cached on its AssetBundleInfo;
        // every entry is then loaded unregistered under the same module, and each of those walks
        // its own dependencies only if newly recorded.
        string[] dependencies = abInfo.dependencies;
        if (abInfo.dependencies == null)
        {
            dependencies = _assetBundleManifest.GetAllDependencies(abName);
            abInfo.dependencies = dependencies;
        }

        for (int i = 0; i < dependencies.Length; i++)
        {
            string dependency = dependencies[i];

            LoadAssetBundle(dependency, moduleName, asName, false);
        }
    }
    //*******************资源配置文件*************************
    /// <summary>
    /// 加载资源时
    /// </summary>
    /// <param name="reskeyname"></param>
    /// <returns></returns>
    private string GetResName(string reskeyname)
    {
        // Example: with lngType 2 a listed key returns its second localized column (array index
        // 1); a key not in the table comes back unchanged. lngType must be at least 1 and no
        // larger than the number of language columns.
        string[] resInfos = null;
        if (_localizationResNames.TryGetValue(reskeyname, out resInfos))
        {
            return resInfos[AppConst.lngType - 1];
        }
        return reskeyname;
    }
    /// <summary>
    /// 加载资源时
    /// </summary>
    /// <returns></returns>
    public string GetResABNameInObj(string reskeyname)
    {
        // Resolves the localized name, then returns the bundle name (index 1) from the object map,
        // or null after an error log.
        reskeyname = GetResName(reskeyname);
        if (_resmap_object == null || !_resmap_object.ContainsKey(reskeyname))
        {
            Debugger.LogError(string.Format("<ResourceManager> 映射表中没有这个资源：{0}， 语言类型为：{1}", reskeyname, AppConst.lngType));
            return null;
        }
        return _resmap_object[reskeyname][1];
    }

    //***********************实例模板**********************

    /// <summary>
    /// 加载材质
    /// </summary>
    /// <returns></returns>
    public Material LoadMaterial(string reskeyname, string moduleName, bool isTry = false)
    {
        // Materials, fonts and LoadObject all use the object map (type 3); isTry only suppresses
        // GetMapInfo's missing-key log.
        return LoadAsset<Material>(reskeyname, 3, moduleName, isTry);
    }

    /// <summary>
    /// 加载字体
    /// </summary>
    /// <returns></returns>
    public Font LoadFont(string reskeyname, string moduleName, bool isTry = false)
    {
        return LoadAsset<Font>(reskeyname, 3, moduleName, isTry);
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="moduleName"></param>
    /// <param name="reskeyname"></param>
    /// <returns>返回的是prefab</returns>
    public T LoadObject<T>(string reskeyname, string moduleName) where T : UnityEngine.Object
    {
        T newObject = LoadAsset<T>(reskeyname, 3, moduleName, false);
        return newObject;
    }

    /// <summary>
    /// 播放视频(内置加载)
    /// </summary>
    /// <param name="moduleName"></param>
    /// <param name="reskeyname"></param>
    /// <returns></returns>
    public VideoClip PlayVideo(string reskeyname, string moduleName)
    {
        // Only loads and returns the clip through the static instance; starting playback is left
        // to the caller.
        VideoClip clip = ResourceManager.instance.LoadObject<VideoClip>(reskeyname, moduleName);
        return clip;


    }
    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="assetName"></param>
    /// <param name="type">资源类型： 1 Sprite  2 preafab 3 object</param>
    /// <param name="moduleName"></param>
    public T LoadAsset<T>(string assetName, AssetType type, string moduleName, bool isTry = false) where T : UnityEngine.Object => LoadAsset<T>(assetName, (int)type, moduleName, isTry);

    public T LoadAsset<T>(string assetName, int type, string moduleName, bool isTry = false) where T : UnityEngine.Object
    {
        // An empty module name is refused, since every bundle load must be counted against a
        // module.
        if (string.IsNullOrEmpty(moduleName))
        {
            Debugger.LogError("<ResourceManager> 模块名不能为空，请检查！资源名：" + assetName);
            return default(T);
        }
        string filePath; //资源的真实路径
        string abName;   //ab资源的名称
        // An empty path means the key is unknown or the type is outside 1..5, and null is
        // returned; in resourceMode 0 the result is also null.
        GetMapInfo(assetName, type, out filePath, out abName, isTry);
        if (string.IsNullOrEmpty(filePath))
            return default(T);
        //根据不同的资源模式进行加载
        if (AppConst.resourceMode == 0)
        {
        }
        else
        {
            // The asset is looked up inside the bundle by the key as the caller passed it, not by
            // the localized name or the mapped path.
            return LoadAsset<T>(abName, assetName, moduleName);
        }
        return null;
    }


    public void GetAllDepAbs(string abName, ref List<string> lst)
    {
        // The manifest must already be loaded. Remove then Add moves a name met again to the end,
        // so each name appears once in lst.
        string[] dependencies = _assetBundleManifest.GetAllDependencies(abName);
        if (dependencies != null && dependencies.Length > 0)
        {
            for (int i = 0; i < dependencies.Length; i++)
            {
                lst.Remove(dependencies[i]);
                lst.Add(dependencies[i]);
                GetAllDepAbs(dependencies[i], ref lst);
            }
        }
    }

    /// <summary>
    /// 下载资源之前先各种检查  使ab尽快下载
    /// </summary>
    /// <param name="assetName"></param>
    public void SetLoadAssets(string assetName)
    {
        if (AppConst.resourceMode == 0)
            return;
        string filePath; //资源的真实路径
        string abName;   //ab资源的名称
        // Only the prefab map (type 2) is consulted; an unknown key logs from GetMapInfo and
        // returns.
        GetMapInfo(assetName, 2, out filePath, out abName, false);
        if (string.IsNullOrEmpty(abName))
            return;
        List<string> lst = new List<string>();
        lst.Add(abName);
        GetAllDepAbs(abName, ref lst);
        // The bundle and each dependency still downloading are passed to SetFileFast.
        for (int i = 0; i < lst.Count; i++)
        {
            string abnm = lst[i];
            if (DownLoadMgr._ins.FileIsInDownload(abnm))
            {
                DownLoadMgr._ins.SetFileFast(abnm);
            }
        }

    }
    /// <summary>
    ///  下载资源完成后检查
    /// </summary>
    /// <param name="assetName"></param>
    /// <returns></returns>
    public bool IsAssetsOnDisk(string assetName)
    {

        // In resourceMode 0 everything ships in the package, so this reports true.
        if (AppConst.resourceMode == 0)
            return true;
        string filePath; //资源的真实路径
        string abName;   //ab资源的名称
        GetMapInfo(assetName, 2, out filePath, out abName, false);
        if (string.IsNullOrEmpty(abName))
            return false;
        AssetBundleInfo bundleInfo;
        // A loaded bundle is ready only when none of its cached dependencies is still downloading;
        // a bundle not yet loaded has no cached dependencies, so only its own file is checked.
        if (this._loadedAssetBundles.TryGetValue(abName, out bundleInfo))
        {
            string[] dependencies = bundleInfo.dependencies;
            if (dependencies != null)
            {
                for (int j = 0; j < dependencies.Length; j++)
                {
                    string dependency = dependencies[j];
                    if (DownLoadMgr._ins.FileIsInDownload(dependency))
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            if (DownLoadMgr._ins.FileIsInDownload(abName))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 查询本地化之后的资源名称是否在对应类型的映射表中
    /// </summary>
    /// <param name="assetType"></param>
    /// <param name="assetName"></param>
    /// <returns>映射表中没有该资源时返回false</returns>
    public bool IsHasAssets(AssetType assetType, string assetName)
    {

        // Types 1 and 5 share the sprite map, and any type outside 1..5 returns true.
        assetName = GetResName(assetName);
        switch ((int)assetType)
        {
            case 1:
            case 5:
                {
                    if (_resmap_sprite == null || !_resmap_sprite.ContainsKey(assetName))
                    {
                        return false;
                    }

                }
                break;
            case 2:
                {
                    if (_resmap_prefab == null || !_resmap_prefab.ContainsKey(assetName))
                    {
                        return false;
                    }


                }
                break;
            case 3:
                {
                    if (_resmap_object == null || !_resmap_object.ContainsKey(assetName))
                    {
                        return false;
                    }

                }
                break;
            case 4:
                {
                    if (_resmap_scene == null || !_resmap_scene.ContainsKey(assetName))
                    {
                        return false;
                    }

                }
                break;
            default:
                break;

        }
        return true;
    }
    /// <summary>
    /// 加载资源前  查询表对应表匹配资源名称 确认自己是否能正确加载资源
    /// </summary>
    /// <param name="assetName"></param>
    /// <param name="resType"></param>
    /// <param name="editorPath"></param>
    /// <param name="abName"></param>
    public void GetMapInfo(string assetName, int resType, out string editorPath, out string abName, bool isTry = false)
    {

        // Both outputs stay "" for a missing key or a type outside 1..5; for example, a key absent
        // from the prefab map with type 2 yields empty path and bundle name, which LoadAsset
        // treats as not found.
        assetName = GetResName(assetName);
        editorPath = "";
        abName = "";
        switch (resType)
        {
            case 1:
            case 5://动画
                {
                    if (_resmap_sprite == null || !_resmap_sprite.ContainsKey(assetName))
                    {
                        if (!isTry) Debugger.LogError(string.Format("<ResourceManager> 映射表中没有这个资源：{0}， 语言类型为：{1}", assetName, AppConst.lngType));

                    }
                    else
                    {
                        editorPath = _resmap_sprite[assetName][0];
                        abName = _resmap_sprite[assetName][1];
                    }
                }
                break;
            case 2:
                {
                    if (_resmap_prefab == null || !_resmap_prefab.ContainsKey(assetName))
                    {
                        if (!isTry) Debugger.LogError(string.Format("<ResourceManager> 映射表中没有这个资源：{0}， 语言类型为：{1}", assetName, AppConst.lngType));

                    }
                    else
                    {
                        editorPath = _resmap_prefab[assetName][0];
                        abName = _resmap_prefab[assetName][1];
                    }
                }
                break;
            case 3:
                {
                    if (_resmap_object == null || !_resmap_object.ContainsKey(assetName))
                    {
                        if (!isTry) Debugger.LogError(string.Format("<ResourceManager> 映射表中没有这个资源：{0}， 语言类型为：{1}", assetName, AppConst.lngType));

                    }
                    else
                    {
                        editorPath = _resmap_object[assetName][0];
                        abName = _resmap_object[assetName][1];
                    }
                }
                break;
            case 4:
                {
                    if (_resmap_scene == null || !_resmap_scene.ContainsKey(assetName))
                    {
                        if (!isTry) Debugger.LogError(string.Format("<ResourceManager> 映射表中没有这个资源：{0}， 语言类型为：{1}", assetName, AppConst.lngType));

                    }
                    else
                    {
                        editorPath = _resmap_scene[assetName][0];
                        abName = _resmap_scene[assetName][1];
                    }
                }
                break;
            default:
                break;
        }
    }

    //***************************************PreLoad************************
    /// <summary>
    /// 预加载指定类型的资源
    /// </summary>
    /// <param name="assetType"> AssetType.Prefab </param>
    /// <param name="assetName">加载资源的名称</param>
    /// <param name="modName">模块名称</param>
    /// <param name="isinpool"></param>
    public static void PreloadAssets(AssetType assetType, string assetName, string modName, bool isinpool = true)
    {
        // Keyed by asset name only, so a repeat preload of the same name, even with another type
        // or module, is ignored until UnLoadPreLoad clears the dictionary.
        if (!ms_PreAssetDic.ContainsKey(assetName))
        {
            // The loader has no callback; ms_PreLoaderLst tracks completion, since DoLoadOne
            // removes each loader from it after a successful DoLoad.
            ResLoader sLoader = instance.CreateLoader(assetType, assetName, modName, null, new object[] { isinpool });
            ms_PreAssetDic.Add(assetName, sLoader);
            if (ms_PreLoaderLst == null)
                ms_PreLoaderLst = new List<ResLoader>();
            ms_PreLoaderLst.Add(sLoader);
        }
    }
    /// <summary>
    /// 检查预加载是否全部完成
    /// </summary>
    /// <returns></returns>
    public static bool IsPreLoadOk()
    {
        // True when nothing is pending, including before any preload was ever queued.
        return ms_PreLoaderLst == null || !(ms_PreLoaderLst.Count > 0);
    }
    /// <summary>
    /// 取消预加载
    /// </summary>
    public static void UnLoadPreLoad()
    {
        // Empties the pending list and the name dictionary, calling Clear on each preload loader
        // first.
        if (ms_PreLoaderLst != null)
            ms_PreLoaderLst.Clear();
        foreach (KeyValuePair<string, ResLoader> item in ms_PreAssetDic)
        {
            item.Value.Clear();
        }
        ms_PreAssetDic.Clear();
    }

    //---------------------------------------------------
    /// <summary>
    /// 处理加载队列，成功加载一个后返回
    /// </summary>
    private void DoLoadOne()
    {
        // Stops after the first successful DoLoad. A loader with an empty asset name is dropped
        // without loading, and a failed one is appended back to the end for a later try.
        int index = 0;
        while (m_WillLoadList.Count > 0 && index < m_WillLoadList.Count)
        {
            ResLoader obj = m_WillLoadList[index];
            m_WillLoadList.RemoveAt(index);
            if (!string.IsNullOrEmpty(obj.mz_AssetName))
            {
                bool ok = obj.DoLoad();
                if (!ok)
                {
                    m_WillLoadList.Add(obj);
                    index++;
                }
                else
                {
                    // A finished preload loader leaves ms_PreLoaderLst, which is the list
                    // IsPreLoadOk waits on.
                    if (ms_PreLoaderLst != null && ms_PreLoaderLst.Count > 0)
                    {
                        ms_PreLoaderLst.Remove(obj);
                    }
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 每帧处理下载、加载队列和待卸载的ab
    /// </summary>
    void Update()
    {
        //资源下载或更新
        DownLoadMgr._ins.Tick();

        // At most two loads run per frame; the second runs only when the time since start is below
        // the computed period.
        float start = Time.unscaledTime;
        DoLoadOne();
        //处理loader队列
        float peroidHalfFPS = 1000.0f / AppConst.targetFrame;
        if (Time.unscaledTime - start < peroidHalfFPS)
        {
            DoLoadOne();
        }
        // Every pending counter drops by one per frame; at zero the bundle leaves both
        // dictionaries and is unloaded with Unload(true), so a 30 set elsewhere means about 30
        // frames.
        if (m_UnUseDic.Count > 0)
        {
            List<string> delete_lst = m_UnUseDic.Keys.ToList();
            if (delete_lst != null)
            {
                // The loop runs over a copy of the keys so m_UnUseDic can change inside it; i
                // advances only when an entry stays, because RemoveAt shifts the next key into
                // place.
                for (int i = 0; i < delete_lst.Count;)
                {
                    int dic_v;
                    // The prefix decrement writes the lowered value back into the dictionary
                    // before it is tested.
                    dic_v = --m_UnUseDic[delete_lst[i]];
                    if (dic_v <= 0)
                    {
                        m_UnUseDic.Remove(delete_lst[i]);
                        AssetBundleInfo abInfo;
                        if (_loadedAssetBundles.TryGetValue(delete_lst[i], out abInfo))
                        {
                            _loadedAssetBundles.Remove(delete_lst[i]);
                            abInfo.assetBundle.Unload(true);
                        }
                        delete_lst.RemoveAt(i);
                    }
                    else
                        i++;
                }
            }
        }
    }
    /// <summary>
    /// 外网加载资源:例如加载url
    /// </summary>
    /// <param name="url"></param>
    /// <param name="s"></param>
    /// <param name="s2"></param>
    /// <param name="f"></param>
    public void W3Load(string url, string s, string s2, Action<string, string, string, WWW> f)
    {
        // Runs as a coroutine: on success f receives the url, both strings and the WWW, which is
        // disposed right after f returns, so f must read its data before returning; on error only
        // a log line is written and f is not called.
        StartCoroutine(OnW3Load(url, s, s2, f));
    }

    private IEnumerator OnW3Load(string url, string s, string s2, Action<string, string, string, WWW> f)
    {
        WWW w3 = new WWW(url);

        yield return w3;
        if (string.IsNullOrEmpty(w3.error))
        {
            if (f != null)
            {
                f(url, s, s2, w3);
                w3.Dispose();
            }
        }
        else
        {
            Debugger.LogError("w3 load err+" + w3.error);
        }
    }
    #endregion
}
