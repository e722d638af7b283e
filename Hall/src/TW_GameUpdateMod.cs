/*
 * Hot-updates resource files in the background. IniUpdateInfo compares the packaged file lists
 * with a resume list and queues unverified character prefab files in DownLoadMgr. StartUpdate asks
 * a version service for the remote version and hands the reply to BeginUpdate, which picks the
 * files whose names match the requested resource type, drops those already verified or already
 * shipped with the same md5, and starts at most two downloads. OnLoad frees a downloader and
 * queues its finished file, and a per-frame timer, OnTimer, checks the md5, moves the file into
 * place, rewrites the record file and starts the next one. Progress and completion go out as
 * "ResUpdate", "ResUpdateBegin" and "ResUpdateFinish" events, and ClearUpdate resets the shared
 * state.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using LitJson;


/////////////////////////////////////////////////////
// 更新模块
public class TW_GameUpdateMod : IxsaRa.ModuleBase<TW_GameUpdateMod>
{
    /// <summary>The list of the hall's files already downloaded (WolfKill's is "wkhavedownloadres").</summary>
    public const string HAVEDOWNLOAD = "havedownloadres";
    /// <summary>The report of an update's start, as StartUpdate sends it.</summary>
    public const string EVENT_ResUpdate_Start = "u3d_start";
    /// <summary>
    /// Both constants hold the same string "game_loading", so a receiver cannot tell them apart by
    /// value.
    /// </summary>
    public const string EVENT_ResUpdate_DaDian_Indent = "game_loading";
    public const string EVENT_ResUpdate_DaDian_Part = "game_loading";
    /// <summary>
    /// 下载器1
    /// </summary>
    MMW3 w3_1 = new MMW3();
    /// <summary>
    /// 下载器2
    /// </summary>
    MMW3 w3_2 = new MMW3();

    /// <summary>
    /// Pool of the two downloaders filled by Init. A downloader counts as idle when its
    /// mzCurDownLoadFileName is "", which GetW3, SetW3Idle and the finish check in OnTimer all rely
    /// on, so at most two files download at once.
    /// </summary>
    List<MMW3> w3_lst = new List<MMW3>();

    /// <summary>
    /// 热更检查Timer
    /// </summary>
    GmTimer mTimer;

    /// <summary>
    /// 需要更新文件集合
    /// </summary>
    Dictionary<string, DownloadFile> m_NeedDloadFileDic = new Dictionary<string, DownloadFile>();

    /// <summary>
    /// 需要更新文件列表
    /// </summary>
    List<string> m_NeedDloadFile = new List<string>();

    /// <summary>
    /// 记录已经完全下载的文件，作为下载索引
    /// </summary>
    Dictionary<string, DownloadFile> haveDloadFile = new Dictionary<string, DownloadFile>();

    /// <summary>
    /// 需要下载的总大小
    /// </summary>
    public int allSize = 0;

    /// <summary>
    /// 已经下载的总大小
    /// </summary>
    public int downLoadSize = 0;

    /// <summary>
    /// Name of the record file of verified downloads: the dloadFileName with ".txt" appended by
    /// BeginUpdate. WriteDloadFile writes to resourcesPath plus this name.
    /// </summary>
    string m_DloadFileName = "";

    /// <summary>
    /// Taken only in OnTimer around removing the head of downloadList, while OnLoad adds to that
    /// list under lockOO.
    /// </summary>
    object lock0 = new object();



    /// <summary>
    /// 远端版本
    /// </summary>
	private string remoteVersion = "";

    /// <summary>
    /// 资源文件名
    /// </summary>
    private string resTpName = "";

    /// <summary>
    /// 下载文件信息
    /// </summary>
    private string dloadFileName = "";

    /// <summary>
    /// 下载地址
    /// </summary>
    private string downloadURL = "";

    /// <summary>
    /// 网络检测刷新
    /// </summary>
    float netCheckDTime = 0;

    /// <summary>
    /// 当前下载值
    /// </summary>
    int curDloadSize = 0;

    /// <summary>
    /// cdn主备线路 轮询
    /// </summary>
    public List<string> cdnBackupLst = new List<string>();



    /// <summary>
    /// Request component on the persistent "WebUpdate" object, found or created by IniUpdateInfo.
    /// </summary>
    TW_WebRequest m_WebReq;

    /// <summary>
    /// BeginUpdate selects these names, compared in lower case, whatever resource type is
    /// requested.
    /// </summary>
    private List<string> otherNeedLoadfile = new List<string>()
    {
        "data_data" ,
        "assetbundle"
    };

    /// <summary>
    /// In BeginUpdate a file listed here is never downloaded if the package's file list contains
    /// it, whether or not the md5 values match.
    /// </summary>
    private List<string> IgnoredFileLst = new List<string>
    {
        "res_reswolfkill_timeline"
    };

    /// <summary>
    /// The two downloaders go into the pool before IniUpdateInfo runs, and IniUpdateInfo runs only
    /// with hot fixing enabled.
    /// </summary>
    public override void Init()
    {
        w3_lst.Add(w3_1);
        w3_lst.Add(w3_2);

        base.Init();
        if (AppConst.msHotFixOpen)
        {
            IniUpdateInfo();
        }
        Debugger.Log("TW_GameUpdateMod Init");
    }
    /// <summary>
    /// 开始后台下载资源
    /// </summary>
    public void StartBackgroudLoad()
    {
        // Runs only outside the Windows editor. The type "wolfkill" selects file names containing
        // it, and BeginUpdate appends ".txt" to "wkhavedownloadres" to name the record file.
        if (AppConst.msHotFixOpen && Application.platform != RuntimePlatform.WindowsEditor)
        {
            StartUpdate("wolfkill".ToLower(), "wkhavedownloadres");
        }
    }
    public override void Dispose()
    {
        base.Dispose();
        Debugger.Log("TW_GameUpdateMod Dispose");
    }

    /// <summary>
    /// Returns the first idle downloader, or null when both are busy; BeginUpdate starts at most
    /// two downloads, so each call there finds one.
    /// </summary>
    MMW3 GetW3()
    {
        for (int i = 0; i < w3_lst.Count; ++i)
        {
            if (w3_lst[i].mzCurDownLoadFileName == "")
            {
                return w3_lst[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Fraction of all bytes done: finished files plus the bytes both downloaders hold so far, over
    /// allSize. Example: 30 verified before the run and 70 still to fetch give allSize 100, and
    /// with 20 in flight the value is 0.5. While allSize is 0 the float division gives NaN or
    /// infinity instead of throwing.
    /// </summary>
    public float _CurPercent
    {
        get
        {
            return (downLoadSize + GetLoadSize()) / (float)allSize;
        }
    }

    // 初始化更新信息
    public void IniUpdateInfo()
    {
        // Reuses an existing "WebUpdate" object across calls; a new one is kept alive across scene
        // loads with DontDestroyOnLoad.
        GameObject go = GameObject.Find("WebUpdate");
        if (go == null)
        {
            go = new GameObject();
            go.name = "WebUpdate";
            go.transform.parent = null;
            UnityEngine.GameObject.DontDestroyOnLoad(go);
            m_WebReq = go.AddComponent<TW_WebRequest>();
        }
        else
        {
            m_WebReq = go.GetComponent<TW_WebRequest>();
        }


        // Either the "ClearResource" preference or a fgaz.txt marker in the resources folder
        // blanks the stored "wkversion", so the next step reseeds it with the packaged
        // AppConst.WkVersion. The marker is deleted, so this happens once.
        int state = PlayerPrefs.GetInt("ClearResource", 0);
        bool fgaz = File.Exists(AppConst.resourcesPath + "fgaz.txt");
        if (state == 1 || fgaz)
        {
            PlayerPrefs.SetString("wkversion", "");
            PlayerPrefs.SetInt("ClearResource", 0);
            PlayerPrefs.Save();
            if (fgaz)
            {
                File.Delete(AppConst.resourcesPath + "fgaz.txt");
            }
        }
        //本地版本信息为空，表明游戏是从母包启动，记录下包内的狼人对应的版本号
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("wkversion", "")))
        {
            PlayerPrefs.SetString("wkversion", AppConst.WkVersion);
            PlayerPrefs.Save();
            Debugger.LogError("包内狼人杀版本：" + AppConst.WkVersion);
        }

        // Both lists load from the "_001" variant. If either is missing, the error is reported and
        // DownLoadMgr.ms_UpdateFileList is left as it was, since it is cleared only after both
        // load.
        TextAsset fileListAB = ResourceManager.instance.LoadAsset<TextAsset>("filelist", "filelist", "_001");
        if (fileListAB == null)
        {
            Debugger.LogError("<Update> 无法读取本地文件列表！");
            DaDianSystem.DaDian(new { selrevio_error = "<Update Mod> 无法读取本地文件列表！" }, "selrevio_error", "selrevio_error");
            return;
        }

        TextAsset pacagefilelist = ResourceManager.instance.LoadAsset<TextAsset>("pacagefilelist", "pacagefilelist", "_001");
        if (pacagefilelist == null)
        {
            Debugger.LogError("<Update> 无法读取本地包内文件列表！");
            DaDianSystem.DaDian(new { selrevio_error = "<Update Mod> 无法读取本地包内文件列表！" }, "selrevio_error", "selrevio_error");
            return;
        }

        Dictionary<string, DownloadFile> _ResUpdateFileList = new Dictionary<string, DownloadFile>();

        // Each bundle is unloaded as soon as its text is unpacked into a dictionary.
        UpdateManager.UnpackFileList(fileListAB, _ResUpdateFileList);
        ResourceManager.instance.UnloadAssetBundle("filelist", "_001", true);

        Dictionary<string, DownloadFile> PacageResUpdateFileList = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(pacagefilelist, PacageResUpdateFileList);
        ResourceManager.instance.UnloadAssetBundle("pacagefilelist", "_001", true);
        ResourceManager.instance.UnloadUnused();

        DownLoadMgr.ms_UpdateFileList.Clear();

        if (!File.Exists(AppConst.resourcesPath))
        {
            Directory.CreateDirectory(AppConst.resourcesPath);
        }
        // Without the filelistUpdate resume file, only character prefab files are tracked, each
        // with an empty md5, which the final loop treats as needing download.
        if (!File.Exists(AppConst.resourcesPath + "filelistUpdate"))
        {
            foreach (KeyValuePair<string, DownloadFile> item in _ResUpdateFileList)
            {
                if (item.Value.name.Contains("reshall_prefab_character"))
                {
                    DownloadFile df = new DownloadFile(item.Value.name, 0, "", 0);
                    DownLoadMgr.ms_UpdateFileList.Add(item.Value.name, df);
                }
            }

            // A tracked file whose md5 in the current list equals the package's takes that md5, so
            // it is not queued.
            foreach (KeyValuePair<string, DownloadFile> item in PacageResUpdateFileList)
            {
                if (_ResUpdateFileList.ContainsKey(item.Key))
                {
                    if (_ResUpdateFileList[item.Key].md5.Equals(item.Value.md5))
                    {
                        if (DownLoadMgr.ms_UpdateFileList.ContainsKey(item.Key))
                            DownLoadMgr.ms_UpdateFileList[item.Key].md5 = item.Value.md5;
                    }
                }
            }
            DownLoadMgr.ResetUpdateFile();
        }
        else
        {
            /*
             *操作未完成续传列表，检查哪些文件没有下载完，需要重新下载
             */
            using (FileStream fs = File.Open(AppConst.resourcesPath + "filelistUpdate", FileMode.Open))
            {
                // The resume file holds records split by '|', with fields split by ','; the first
                // field is the file name and the second its md5. Example: "a,m1|b,|" yields a with
                // md5 "m1" and b with an empty md5, and the trailing empty record is skipped. Only
                // names present in the current file list are kept.
                TextReader tr = new StreamReader(fs);
                string context = tr.ReadToEnd();
                fs.Close();
                string[] arr = context.Split('|');
                if (arr != null && arr.Length > 0)
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        string str = arr[i];
                        if (!string.IsNullOrEmpty(str))
                        {
                            string[] a = str.Split(',');
                            if (a != null && a.Length > 0)
                            {
                                string na = a[0];
                                if (!string.IsNullOrEmpty(na))
                                {
                                    if (_ResUpdateFileList.ContainsKey(na))
                                    {
                                        DownloadFile file = new DownloadFile(a[0], 0, a[1], 0);
                                        DownLoadMgr.ms_UpdateFileList.Add(a[0], file);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /*
             *检查续传文件的md5和远端提供的文件md5是否一致，不一致说明版本变了，需重新下载
             */
            foreach (KeyValuePair<string, DownloadFile> file in _ResUpdateFileList)
            {
                // A resumed entry whose md5 is set but differs from the current list is blanked so
                // it downloads again, and for character prefabs the stale file on disk is deleted.
                // Entries that are already blank stay blank.
                if (DownLoadMgr.ms_UpdateFileList.ContainsKey(file.Key))
                {
                    if (!string.IsNullOrEmpty(DownLoadMgr.ms_UpdateFileList[file.Key].md5) && !DownLoadMgr.ms_UpdateFileList[file.Key].md5.Equals(file.Value.md5))
                    {
                        DownLoadMgr.ms_UpdateFileList[file.Key].md5 = "";
                        if (file.Value.name.Contains("reshall_prefab_character"))
                        {
                            string filepath = AppConst.resourcesPath + file.Value.name;
                            if (File.Exists(filepath))
                            {
                                File.Delete(filepath);
                            }
                        }
                    }
                }
                else
                {
                    // Character prefabs missing from the resume file are added blank so they are
                    // fetched too.
                    if (file.Value.name.Contains("reshall_prefab_character"))
                    {
                        DownloadFile df = new DownloadFile(file.Key, 0, "", 0);
                        DownLoadMgr.ms_UpdateFileList.Add(file.Key, df);  //续传文件缺少某个版本资源
                    }
                }
            }

            // Same package check as the fresh-start branch: a matching md5 marks the entry as
            // present.
            foreach (KeyValuePair<string, DownloadFile> item in PacageResUpdateFileList)
            {
                if (_ResUpdateFileList.ContainsKey(item.Key))
                {
                    if (_ResUpdateFileList[item.Key].md5.Equals(item.Value.md5))
                    {
                        if (DownLoadMgr.ms_UpdateFileList.ContainsKey(item.Key))
                            DownLoadMgr.ms_UpdateFileList[item.Key].md5 = item.Value.md5;
                    }
                }
            }

            DownLoadMgr.ResetUpdateFile();
        }
        // Every entry still without an md5 is queued in DownLoadMgr, taking its size and md5 from
        // the current file list entry of the same name.
        foreach (KeyValuePair<string, DownloadFile> file in DownLoadMgr.ms_UpdateFileList)
        {
            if (string.IsNullOrEmpty(file.Value.md5))
            {
                DownLoadInfo info = new DownLoadInfo();
                info.mz_FileName = file.Value.name;
                info.size = _ResUpdateFileList[file.Value.name].size;
                info.md5 = _ResUpdateFileList[file.Value.name].md5;
                DownLoadMgr.Get().AddLoadFile(file.Value.name, info, false);
            }
        }
    }

    private void GetRanCdnUrl()
    {
        // The suffixes mirror the version request: "-import" for the import build and "-test" for
        // the dev build.
        string import = AppConst.IsImport ? "-import" : "";
        string dev = AppConst.IS_DEV ? "-test" : "";
        if (cdnBackupLst.Count < 1)
        {
            InitCdnUrl();
        }
        // Takes hosts in order and removes each one used; once all four are used, the list is
        // refilled and the rotation starts again with the first. Example: with platformName
        // "android", import on and dev off, the first call gives the first host plus
        // "android-import/".
        string url = cdnBackupLst[0];
        cdnBackupLst.RemoveAt(0);
        AppConst.downloadURL = url + AppConst.platformName + import + dev + "/";
    }

    private void InitCdnUrl()
    {
        cdnBackupLst.Clear();
        cdnBackupLst.Add("https://cdn-test.example/");
        cdnBackupLst.Add("https://cdn.example/");
        cdnBackupLst.Add("https://cdn-1.example/");
        cdnBackupLst.Add("https://cdn-2.example/");
    }

    public void StartUpdate(string resTName, string DloadFileName, int LimitSpeed = 0)
    {
        Debugger.Log($"----TW_GameUpdateMod::StartUpdate resTName={resTName}, DloadFileName={DloadFileName}, LimitSpeed={LimitSpeed}");
        // The speed limit is stored before the running check, so a repeated call during an update
        // still changes the limit used by later downloads in that run.
        mLimitSpeed = LimitSpeed;
        if (mIsUpdateIng)
        {
            Debug.Log("update is running!!!!!");
            return;
        }
        // Restarting the host rotation here means the first md5 failure of this run switches to
        // the first host in the list.
        InitCdnUrl();
        resTpName = resTName.ToLower();
        //添加内部版和外部版的识别
        dloadFileName = DloadFileName;
        string import = AppConst.IsImport ? "-import" : "";
        // The pre-release flag replaces "-import" with "-pre" in the platform sent to the version
        // service.
        if (AppConst.IS_PRE)
        {
            import = "-pre";
        }
        string urlPppWk = AppConst.webVersionHost + string.Format("platform={0}&type={1}&version={2}", AppConst.platformName + import, "hall", AppConst.AppVersion);
        Debugger.LogError("urlPppWk===" + urlPppWk);
        // An empty reply switches AppConst.webVersionHost to the backup host, which stays in use
        // for later calls, and retries once. An empty second reply reaches BeginUpdate, which logs
        // and stops.
        Selrevio.HttpRequestUtil.AsyncGet(urlPppWk, "", (string s) =>
        {
            if (string.IsNullOrEmpty(s))
            {
                AppConst.webVersionHost = "https://api-backup.example/platform/gameVersion?";
                urlPppWk = AppConst.webVersionHost + string.Format("platform={0}&type={1}&version={2}", AppConst.platformName + import, "hall", AppConst.AppVersion);
                Debugger.LogError("urlPppWk===" + urlPppWk);
                Selrevio.HttpRequestUtil.AsyncGet(urlPppWk, "", ((string a) =>
                {
                    BeginUpdate(a);
                }), null, true);
                return;
            }
            BeginUpdate(s);
        }, null, true);
    }

    /// <summary>
    /// 开始版本更新
    /// </summary>
    private void BeginUpdate(string ver)
    {
        if (string.IsNullOrEmpty(ver))
        {
            Debugger.LogError("版本信息获取失败,内容为空！！！");
            return;
        }

        // The third dot-separated part of the version is the resource version. Example: "1.0.52"
        // sets ms_resVer to 52 and downloadURL to AppConst.downloadURL plus "52/".
        JsonData jd = JsonMapper.ToObject(ver);
        Debugger.LogError(jd.ToJson());
        remoteVersion = (string)jd["data"]["version"];
        AppConst.ms_resVer = Convert.ToInt32(((string)jd["data"]["version"]).Split('.')[2]);
        downloadURL = AppConst.downloadURL + AppConst.ms_resVer.ToString() + "/";
        Debugger.LogError("downloadURL=" + downloadURL);
        if (string.IsNullOrEmpty(remoteVersion))
        {
            return;
        }

        // With a game adapter present, the update reports finished with 0, and nothing is
        // downloaded or recorded.
        if (ILCodeMain._gameAdapter != null)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ResUpdateFinish", 0);
            return;
        }


        Debugger.LogError("远端版本=" + remoteVersion);

        PlayerPrefs.SetString("wkRemoteVersion", remoteVersion);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ResUpdateBegin", remoteVersion);

        // StartUpdate resets dloadFileName on each call, so the suffix is added once per run:
        // "wkhavedownloadres" becomes "wkhavedownloadres.txt".
        dloadFileName += ".txt";
        m_DloadFileName = dloadFileName;

        m_NeedDloadFileDic.Clear();

        TextAsset fileListAB = ResourceManager.instance.LoadAsset<TextAsset>("filelist", "filelist", "_001");
        if (fileListAB == null)
        {
            Debugger.LogError("<Update> 无法读取本地文件列表！");
            DaDianSystem.DaDian(new { selrevio_error = "<UpdateMod> 无法读取本地包内文件列表！" }, "selrevio_error", "selrevio_error");
            return;
        }

        TextAsset pacagefilelist = ResourceManager.instance.LoadAsset<TextAsset>("pacagefilelist", "pacagefilelist", "_001");
        if (pacagefilelist == null)
        {
            Debugger.LogError("<Update> 无法读取本地包内文件列表！");
            DaDianSystem.DaDian(new { selrevio_error = "<UpdateMod> 无法读取本地包内文件列表！" }, "selrevio_error", "selrevio_error");
            return;
        }

        Dictionary<string, DownloadFile> file = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(fileListAB, file);
        ResourceManager.instance.UnloadAssetBundle("filelist", "_001", true);

        Dictionary<string, DownloadFile> PacagefileStr = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(pacagefilelist, PacagefileStr);
        ResourceManager.instance.UnloadAssetBundle("pacagefilelist", "_001", true);
        ResourceManager.instance.UnloadUnused();

        // 得到需要下载的文件列表
        foreach (KeyValuePair<string, DownloadFile> iter in file)
        {
            // Example: with resTpName "wolfkill", "res_reswolfkill_timeline" is selected by the
            // substring test, and "data_data" and "assetbundle" come from the fixed list.
            if (otherNeedLoadfile.Contains(iter.Key.ToLower()))
            {
                m_NeedDloadFileDic.Add(iter.Key, iter.Value);
                m_NeedDloadFile.Add(iter.Key);
            }
            else
            {
                if (iter.Key.ToLower().Contains(resTpName))
                {
                    m_NeedDloadFileDic.Add(iter.Key, iter.Value);
                    m_NeedDloadFile.Add(iter.Key);
                }
            }
        }

        // 获得下载文件信息
        string tackPath = AppConst.resourcesPath + m_DloadFileName;

        //得到已经下载完的文件列表
        haveDloadFile.Clear();
        // A record left by an earlier run is kept only if the file is still needed, its md5
        // matches the current list and the file sits in the resources folder. Such a file counts
        // toward downLoadSize and leaves the work lists.
        if (File.Exists(tackPath))
        {
            StreamReader sr = new StreamReader(tackPath);
            string text = sr.ReadToEnd();
            sr.Close();
            if (!string.IsNullOrEmpty(text))
            {
                UpdateManager.UnpackFileList(text.Split('\n'), haveDloadFile);
            }
            List<string> needCleanLst = new List<string>();
            foreach (KeyValuePair<string, DownloadFile> iter in haveDloadFile)
            {
                needCleanLst.Add(iter.Key);
                if (m_NeedDloadFileDic.ContainsKey(iter.Key))
                {
                    if (iter.Value.md5.Equals(m_NeedDloadFileDic[iter.Key].md5) && File.Exists(AppConst.resourcesPath + iter.Value.name))
                    {
                        downLoadSize += iter.Value.size;
                        m_NeedDloadFileDic.Remove(iter.Key);
                        m_NeedDloadFile.Remove(iter.Key);
                        needCleanLst.Remove(iter.Key);
                    }
                }
                else
                {
                    //确保res_reswolfkill_timeline文件存在
                    if (IgnoredFileLst.Contains(iter.Key))
                    {
                        if (File.Exists(AppConst.resourcesPath + iter.Value.name))
                        {
                            m_NeedDloadFileDic.Remove(iter.Key);
                            m_NeedDloadFile.Remove(iter.Key);
                        }
                    }
                }
            }
            // All other records are dropped, so the rewrite below keeps only verified entries.
            for (int i = 0, length = needCleanLst.Count; i < length; ++i)
            {
                haveDloadFile.Remove(needCleanLst[i]);
            }
        }

        //pacageResUpdateFileList 内置的文件列表的md5值
        foreach (KeyValuePair<string, DownloadFile> iter in PacagefileStr)
        {
            // A needed file that the package already holds with the same md5 needs no download.
            if (m_NeedDloadFileDic.ContainsKey(iter.Key))
            {
                if (m_NeedDloadFileDic[iter.Key].md5.Equals(iter.Value.md5))
                {
                    m_NeedDloadFileDic.Remove(iter.Key);
                    m_NeedDloadFile.Remove(iter.Key);
                }
                else
                {
                    if (IgnoredFileLst.Contains(iter.Key))
                    {
                        m_NeedDloadFileDic.Remove(iter.Key);
                        m_NeedDloadFile.Remove(iter.Key);
                    }
                }
            }
        }

        // allSize sums what is left plus what was verified. Example: 70 left and 30 verified give
        // 100, matching the denominator in _CurPercent.
        foreach (KeyValuePair<string, DownloadFile> iter in m_NeedDloadFileDic)
        {
            allSize += iter.Value.size;
        }

        allSize += downLoadSize;

        // Rewriting at once removes stale records from disk even if no download finishes.
        WriteDloadFile();

        downloadList.Clear();
        Debugger.LogError("m_NeedDloadFile.Count+" + m_NeedDloadFile.Count.ToString());
        // Nothing to fetch: the remote version is saved as local, and the finish event carries 0.
        if (m_NeedDloadFile.Count <= 0)
        {
            PlayerPrefs.SetString("wkversion", remoteVersion);
            PlayerPrefs.Save();
            if (mTimer != null)
            {
                TimerManager.Instance.RemoveTimer(mTimer);
                mTimer = null;
            }
            // 无需要下载的文件，游戏启动
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ResUpdateFinish", 0);
            return;
        }
        mIsUpdateIng = true;
        // 开启检查定时器
        mTimer = TimerManager.Instance.CreateTimer(TimerType.EveryFrame, true, 0.01f, OnTimer);

        // Starts one download, or two when at least two files remain. Each takes the head of
        // m_NeedDloadFile, so the list holds only files not yet started.
        if (m_NeedDloadFile.Count > 0)
        {
            int len = 1;
            if (m_NeedDloadFile.Count > 1)
            {
                len = 2;
            }

            for (int i = 0; i < len; ++i)
            {
                MMW3 w3 = GetW3();
                DownloadFile Df = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                m_NeedDloadFile.RemoveAt(0);

                // OnLoad is attached before the download starts, so this download's completion
                // reaches it.
                w3.w3.DownLoadFileCompleted = OnLoad;
                w3.mzCurDownLoadFileName = Df.name;
                // 开始下载文件
                w3.w3.DownLoadFileAsync(downloadURL, w3.mzCurDownLoadFileName, AppConst.resourcesPath + "/Download", mLimitSpeed);
            }
        }
    }

    /// <summary>
    /// Sums the in-progress byte counts of both downloaders for the progress and stall checks.
    /// </summary>
    int GetLoadSize()
    {
        int size = 0;
        for (int i = 0; i < w3_lst.Count; ++i)
        {
            size += w3_lst[i].w3._LoadSize;
        }
        return size;
    }

    /// <summary>
    /// Accumulates frame time while the total of finished plus in-flight bytes stays unchanged.
    /// Example: at 60 frames a second, about 300 frames with no new bytes make it return true once
    /// and restart the count, so it fires at most once per 5 seconds of stall; OnTimer then skips
    /// that frame.
    /// </summary>
    bool CheckNetError()
    {
        int size = downLoadSize + GetLoadSize();
        netCheckDTime += Time.deltaTime;
        if (curDloadSize != size)
        {
            curDloadSize = size;
            netCheckDTime = 0;
        }
        if (netCheckDTime >= 5) // 5秒网速没有变化 
        {
            netCheckDTime = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes an idle downloader and starts the head of the pending list on it; if the downloader's
    /// name is set, it restarts that same file.
    /// </summary>
    void ReStartDownLoad()
    {
        MMW3 w3 = GetW3();
        if (string.IsNullOrEmpty(w3.mzCurDownLoadFileName))
        {
            if (m_NeedDloadFile.Count > 0)
            {
                DownloadFile Df = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                m_NeedDloadFile.RemoveAt(0);
                w3.mzCurDownLoadFileName = Df.name;
                // 开始下载文件
                w3.w3.DownLoadFileAsync(downloadURL, w3.mzCurDownLoadFileName, AppConst.resourcesPath + "/Download", mLimitSpeed);
            }
        }
        else
        {
            w3.w3.DownLoadFileAsync(downloadURL, w3.mzCurDownLoadFileName, AppConst.resourcesPath + "/Download", mLimitSpeed);
        }
    }

    /// <summary>
    /// Frees every downloader whose current file name equals the one given.
    /// </summary>
    void SetW3Idle(string ResName)
    {
        for (int i = 0; i < w3_lst.Count; ++i)
        {
            if (w3_lst[i].mzCurDownLoadFileName == ResName)
            {
                w3_lst[i].mzCurDownLoadFileName = "";
            }
        }
    }

    object lockOO = new object();
    /// <summary>
    /// Completion callback; only the file name v is read. Under lockOO it frees the downloader and,
    /// if the file belongs to this run, queues it for OnTimer; any other name only frees the
    /// downloader.
    /// </summary>
    void OnLoad(string v, int n, string e)
    {
        lock (lockOO)
        {
            Debug.LogError(v);
            SetW3Idle(v);
            if (m_NeedDloadFileDic.ContainsKey(v))
            {
                downloadList.Add(m_NeedDloadFileDic[v]);
            }
        }
    }

    void OnTimer()
    {
        //检测网络是否中断
        if (CheckNetError())
        {
            return;
        }
        //已经下载的文件列表里有需要下载的
        if (downloadList.Count > 0)
        {
            // One completed file is handled per frame, oldest first.
            DownloadFile Df = downloadList[0];
            lock (lock0)
            {
                downloadList.RemoveAt(0);
            }

            //查看下载的文件夹是否存在这个文件了
            MMW3 w3 = GetW3();
            // GetW3 above gives an idle downloader, such as the one OnLoad freed. A file missing
            // from the Download folder is fetched again from the same host.
            string tPath = AppConst.resourcesPath + "/Download/" + Df.name;
            if (!File.Exists(tPath))
            {
                w3.mzCurDownLoadFileName = Df.name;
                w3.w3.DownLoadFileCompleted = OnLoad;
                w3.w3.DownLoadFileAsync(downloadURL, Df.name, AppConst.resourcesPath + "/Download", mLimitSpeed);
                return;
            }

            // A corrupt file is deleted, the next CDN host is chosen and downloadURL is rebuilt
            // with the same resource version, then the file is fetched again and the failure
            // reported.
            if (!Df.md5.Equals(Utils.md5file(tPath)))
            {
                File.Delete(tPath);
                GetRanCdnUrl();
                downloadURL = AppConst.downloadURL + AppConst.ms_resVer.ToString() + "/";
                Debugger.LogError("更换地址==" + downloadURL);
                w3.mzCurDownLoadFileName = Df.name;
                w3.w3.DownLoadFileCompleted = OnLoad;
                w3.w3.DownLoadFileAsync(downloadURL, Df.name, AppConst.resourcesPath + "/Download", mLimitSpeed);
                Debugger.Log("<Download> 下载文件损坏：" + Df.name);
                DaDianSystem.DaDian(new { selrevio_error = "<Download Mod> 下载文件损坏：" + Df.name }, "selrevio_error", "selrevio_error");
                return;
            }

            Debugger.Log("<Download> 下载成功：" + Df.name);

            // Keyed by name, so any earlier record of the same file is replaced.
            haveDloadFile[Df.name] = Df;
            downLoadSize += Df.size;

            string p1 = AppConst.resourcesPath + "/Download/" + Df.name;
            // File.Move throws when the target exists, so the old copy is deleted first.
            string p = AppConst.resourcesPath + Df.name;
            if (File.Exists(p))
            {
                File.Delete(p);
            }

            File.Move(p1, p);

            Debugger.Log("<Download> 拷贝完成：" + Df.name);

            // The record is rewritten after each move, so a restarted run skips files already in
            // place.
            WriteDloadFile();

            DownLoadMgr.Get().DeleteFileInfo(Df.name);
            DownLoadMgr.Get().ResetUpdateInfo(Df.name, Df.md5);

            // OnLoad frees a downloader and queues its file under lockOO, so both are read under it:
            // a file freed but not yet queued would otherwise end the update without it.
            bool allLoaded;
            lock (lockOO)
            {
                allLoaded = downloadList.Count == 0 && w3_lst.TrueForAll(x => x.mzCurDownLoadFileName == "");
            }
            // The next pending file goes to the same downloader after Clear resets it; allLoaded
            // only matters once nothing is pending.
            if (m_NeedDloadFile.Count > 0)
            {
                Df = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                w3.mzCurDownLoadFileName = Df.name;
                m_NeedDloadFile.RemoveAt(0);

                w3.w3.Clear();
                w3.w3.DownLoadFileCompleted = OnLoad;
                w3.w3.DownLoadFileAsync(downloadURL, Df.name, AppConst.resourcesPath + "/Download", mLimitSpeed);
            }
            else if (allLoaded)
            {
                // The remote version becomes local only after every file has been moved into
                // place.
                PlayerPrefs.SetString("wkversion", remoteVersion);
                PlayerPrefs.Save();
                if (mTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(mTimer);
                    mTimer = null;
                }
                WriteDloadFile();
                mIsUpdateIng = false;
                // 1 here tells listeners that files were downloaded, unlike the 0 sent when
                // nothing was needed.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ResUpdateFinish", 1);
                return;
            }
        }
        // The returns above skip the progress event on frames that start a re-download or finish
        // the update.
        UpdateProgress();
    }

    //写出已经下载完的文件列表
    void WriteDloadFile()
    {
        // The Download folder is created here because BeginUpdate calls this before any download
        // writes into it.
        if (!Directory.Exists(AppConst.resourcesPath + "/Download/"))
        {
            Directory.CreateDirectory(AppConst.resourcesPath + "/Download/");
        }

        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, DownloadFile> iter in haveDloadFile)
        {
            // Each verified entry becomes one line of GetStr text, joined by '\n' with the
            // trailing one trimmed, the layout BeginUpdate splits back into records.
            sb.Append(iter.Value.GetStr());
            sb.Append('\n');
        }

        string str = sb.ToString().TrimEnd('\n');
        File.WriteAllText(AppConst.resourcesPath + m_DloadFileName, str);
    }
    /// <summary>
    /// 取消下载
    /// </summary>
    public void Stop()
    {
        // The 512 limit is stored for later downloads in every build; downloads are cancelled and
        // the state reset only in the import build.
        mLimitSpeed = 512;
        if (!AppConst.IsImport)
        {
            return;
        }
        for (int i = 0; i < w3_lst.Count; ++i)
        {
            if (w3_lst[i] != null)
            {
                w3_lst[i].Clear();
            }
        }

        ClearUpdate();
    }

    /// <summary>
    /// 显示更新进度
    /// </summary>
    void UpdateProgress()
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ResUpdate", _CurPercent);
    }

    /// <summary>
    /// Stops the timer, clears both downloaders and resets every per-run field so StartUpdate can
    /// begin again. haveDloadFile is left for BeginUpdate to clear.
    /// </summary>
    public void ClearUpdate()
    {
        if (mTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mTimer);
            mTimer = null;
        }

        for (int i = 0; i < w3_lst.Count; ++i)
        {
            if (w3_lst[i] != null)
            {
                w3_lst[i].Clear();
            }
        }

        m_NeedDloadFileDic.Clear();
        m_NeedDloadFile.Clear();
        downloadList.Clear();
        allSize = 0;
        downLoadSize = 0;

        m_DloadFileName = "";

        remoteVersion = "";
        resTpName = "";
        dloadFileName = "";
        downloadURL = "";
        netCheckDTime = 0;
        curDloadSize = 0;
        mIsUpdateIng = false;

    }
    /// <summary>
    /// Passed to every DownLoadFileAsync call; StartUpdate sets it, and Stop sets it to 512.
    /// </summary>
    int mLimitSpeed = 0;
    /// <summary>
    /// Set when BeginUpdate starts downloads and cleared on finish or by ClearUpdate; StartUpdate
    /// refuses to begin while it is true.
    /// </summary>
    public bool mIsUpdateIng = false;
    /// <summary>
    /// Files that OnLoad reported finished, waiting for OnTimer to check and move them.
    /// </summary>
    List<DownloadFile> downloadList = new List<DownloadFile>();
}
