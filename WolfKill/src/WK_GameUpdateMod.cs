/*
 * Downloads resource bundles that differ from the ones packaged with the app, in one or two
 * phases, and reports progress and completion as LE_Event_Mgr events. StartUpdate fetches the
 * remote version JSON. BeginUpdate then builds the queues by comparing the local filelist with the
 * packaged list and with the record of files already fetched, and starts the first download. A
 * repeating timer drives OnTimer, which checks each finished file's MD5, moves it into place,
 * saves the record and starts the next file. Files go one at a time through the MMW3 worker in
 * w3_lst, which counts as idle while its file name field is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DG.Tweening;
using Game;
using LitJson;
using IxsaRa;
using UnityEngine;
using UnityEngine.Rendering;

#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414

public class WK_GameUpdateMod : ModuleBase<WK_GameUpdateMod>
{

    /// <summary>
    /// Init adds this worker to w3_lst. It is the only worker, so GetW3 and GetLoadSize see just
    /// this one.
    /// </summary>
    MMW3 w3_1 = new MMW3();
    List<MMW3> w3_lst = new List<MMW3>();



    /// <summary>
    /// allSize is the total size of every entry left in m_NeedDloadFileDic. downLoadSize is the
    /// bytes of files already finished, including ones recorded in an earlier run. Both only grow
    /// until ClearUpdate sets them to zero.
    /// </summary>
    public int allSize;
    public int downLoadSize;
    private GmTimer mTimer;

    /// <summary>
    /// Maps a bundle name to its DownloadFile entry for every file still to be fetched in this run.
    /// The name lists below hold keys into it.
    /// </summary>
    private Dictionary<string, DownloadFile> m_NeedDloadFileDic = new Dictionary<string, DownloadFile>();

    /// <summary>
    /// m_NeedBackDloadFile holds the back-download phase and m_PreDloadFile holds the silent
    /// pre-download phase. m_NeedDloadFile is the phase now running, and its first entry is the
    /// next file started. haveDloadFile mirrors the on-disk record that WriteDloadFile writes.
    /// </summary>
    private List<string> m_NeedBackDloadFile = new List<string>();
    private List<string> m_PreDloadFile = new List<string>();
    private List<string> m_NeedDloadFile = new List<string>();
    private Dictionary<string, DownloadFile> haveDloadFile = new Dictionary<string, DownloadFile>();
    public override void Init()
    {
        w3_lst.Add(w3_1);
        base.Init();
        
        IniUpdateInfo();
        if (AppConst.msHotFixOpen)
        {
            StartUpdate("", "wkhavedownloadres");
        }
    }


    public override void Dispose()
    {
        Stop();
        base.Dispose();
        Debugger.Log("TW_GameUpdateMod Dispose");
    }

  


    MMW3 GetW3()
    {
        for (int i = 0; i < w3_lst.Count; i++)
        {
            if (w3_lst[i].mzCurDownLoadFileName == "")
                return w3_lst[i];
        }
        return null;
    }


   

    private string m_DloadFileName = "";
    private object lock0 = new object();


    private string remoteVersion = "";
    private string dloadFileName = "";
    private string downloadURL;

    private float netCheckDTime = 0;
    private int curDloadSize = 0;
    /// <summary>
    /// Progress from 0 to 1 that counts the bytes the worker is fetching right now. An allSize of 0
    /// is treated as 1 so the division can't fail. Example: allSize 200, downLoadSize 50 and 30
    /// bytes in flight give 80/200 = 0.4.
    /// </summary>
    public float _CurPercent
    {
        get
        {
            var allSize1 = allSize;
            if (allSize1 <= 0)
            {
                allSize1 = 1;
            }

            var downLoadsize1 = downLoadSize;
            if (downLoadsize1 < 0)
            {
                downLoadsize1 = 0;
            }
            return (downLoadsize1 + GetLoadSize()) / (float)(allSize1);
        }
    }


    private TW_WebRequest m_WebReq;

    public List<string> cdnBackupLst = new List<string>();



    bool IsWkCheckOK = true;
    bool IsNeedWkCheck;

    public void CloseWebRequest()
    {
        if (m_WebReq != null)
        {
            m_WebReq.CloseWebRequest();
        }
    }

    private int mLimitSpeed = 1024;

    /// <summary>
    /// Reuses the persistent "WebUpdate" object if one exists. Otherwise it creates that object,
    /// keeps it across scene loads and attaches the TW_WebRequest that StartUpdate uses.
    /// </summary>
    public void IniUpdateInfo()
    {
        GameObject googlePlayPanelObj = GameObject.Find("WebUpdate");

        if (googlePlayPanelObj == null)
        {
            googlePlayPanelObj = new GameObject();
            googlePlayPanelObj.name = "WebUpdate";
            googlePlayPanelObj.transform.parent = null;
            UnityEngine.Object.DontDestroyOnLoad(googlePlayPanelObj);
            m_WebReq = googlePlayPanelObj.AddComponent<TW_WebRequest>();
        }
        else
        {
            m_WebReq = googlePlayPanelObj.GetComponent<TW_WebRequest>();
        }
    }
    /// <summary>
    /// Moves to the next CDN base. It takes the head of cdnBackupLst and refills the list once all
    /// bases are used. It then appends the platform name, "-import" and "-test" suffixes and a
    /// slash. Repeated calls therefore cycle through the bases in list order.
    /// </summary>
    void GetRanCdnUrl()
    {
        var exStr = AppConst.IsImport ? "-import" : "";
        var srcStr = AppConst.IS_DEV ? "-test" : "";

        if (cdnBackupLst.Count<1)
        {
            InitCdnUrl();
        }
        var url = (cdnBackupLst[0]);
        cdnBackupLst.RemoveAt(0);
        AppConst.downloadURL = url + AppConst.platformName + exStr + srcStr + "/";
    }

    void InitCdnUrl()
    {
        cdnBackupLst.Clear();
        
        cdnBackupLst.Add("https://cdn-test.example/");

        cdnBackupLst.Add("https://cdn.example/");
        cdnBackupLst.Add("https://cdn-1.example/");
        cdnBackupLst.Add("https://cdn-2.example/");
    }


    /// <summary>
    /// Kicks off a run. dloadFileName names the record of fetched files, and ".txt" is added to it
    /// later in BeginUpdate. The resTName argument is not read.
    /// </summary>
    public void StartUpdate( string resTName, string DloadFileName)
    {
        IsWkCheckOK = true;
        InitCdnUrl();
        dloadFileName = DloadFileName;
        //请求服务器提供的版本信息
        List<string> vesionUrls = new List<string>();


        if (AppConst.IS_DEV)
        {
            var exStr = AppConst.IsImport ? "-import" : "";
            string url = AppConst.webVersionHost + string.Format("platform={0}&type={1}&version={2}", AppConst.platformName + exStr, "hall", AppConst.AppVersion);
            vesionUrls.Add(url);
        }
        else
        {
            var exStr = AppConst.IsImport ? "-import" : "";
            string url1 = AppConst.webVersionHost + string.Format("platform={0}&type={1}&version={2}",
                AppConst.platformName + exStr, "hall", AppConst.AppVersion);
            // This overwrites the global host. After the first non-dev call, url1 in later calls
            // is built from the backup host too.
            AppConst.webVersionHost =
                "https://api-backup.example/platform/gameVersion?";
            string url2 = AppConst.webVersionHost + string.Format("platform={0}&type={1}&version={2}",
                AppConst.platformName + exStr, "hall", AppConst.AppVersion);
            // The two hosts are listed in alternating order, twice. This whole list is handed to
            // WebGet.
            vesionUrls.Add(url1);
            vesionUrls.Add(url2);
            vesionUrls.Add(url1);
            vesionUrls.Add(url2);
        }

        m_WebReq.WebGet(vesionUrls, (s) =>
        {
            // An empty reply ends the run here with an error event. No queue is built and no timer
            // is started.
            if (string.IsNullOrEmpty(s))
            {
                string exLog=string.Format("<Update Mod> 版本号获取失败！！！！{0}", "https://api.example+https://api-backup.example");
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(
                    "OnILCodeMainException",
                    new LP_Normal<string, string>("selrevio_error", exLog));
                return;
            }

            BeginUpdate(s);
        });
    }

    /// <summary>
    /// Parses the version reply, builds the download queues and starts the first download. It needs
    /// m_WebReq, ResourceManager and the filelist bundles to be available.
    /// </summary>
    private void BeginUpdate(string ver)
    {
        if (string.IsNullOrEmpty(ver))
        {
            Debugger.LogError("版本信息获取失败,内容为空！！！");
            return;
        }

        JsonData jsonData = JsonMapper.ToObject(ver);
        Debugger.LogError(jsonData.ToJson());
        remoteVersion = (string)jsonData["data"]["version"];
        // The resource version is the third dot-separated part of the version string. For example,
        // "1.0.35" gives ms_resVer 35 and downloadURL = AppConst.downloadURL + "35/".
        AppConst.ms_resVer = Convert.ToInt32(((string)jsonData["data"]["version"]).Split('.')[2]);
        downloadURL = AppConst.downloadURL + AppConst.ms_resVer.ToString()+"/";
        if (string.IsNullOrEmpty(remoteVersion))
        {
            return;
        }

        isUsePreDownLoad = false;
        // If this flag file exists, the run first fetches the pre-download set into PreDownload/
        // and only then does the back-download phase.
        if (File.Exists(AppConst.resourcesPath + "_update_need_silent_dwond.txt"))
        {
            isUsePreDownLoad= true;
        }

        dloadFileName += ".txt";

        m_DloadFileName = dloadFileName;

        m_NeedDloadFileDic.Clear();
        //需要更新的文件列表
        TextAsset mm = ResourceManager.instance.LoadAsset<TextAsset>("filelist", "filelist", "_001");
        if (mm == null)
        {
            Debugger.LogError("<Update> 无法读取本地文件列表！");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(
                "OnILCodeMainException",
                new LP_Normal<string, string>("selrevio_error", "<TW_GameUpdateMod> 无法读取本地包内文件列表！"));
            return;
        }

        TextAsset pacagedfileList = ResourceManager.instance.LoadAsset<TextAsset>("pacagefilelist", "pacagefilelist", "_001");
        if (pacagedfileList == null)
        {
            Debugger.LogError("<Update> 无法读取本地包内文件列表！");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(
                "OnILCodeMainException",
                new LP_Normal<string, string>("selrevio_error", "<TW_GameUpdateMod> 无法读取本地包内文件列表！"));
            return;
        }

        var localResourceFileDic = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(mm, localResourceFileDic);
        ResourceManager.instance.UnloadAssetBundle("filelist", "_001");

        var pacagedfileDic = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(pacagedfileList, pacagedfileDic);
        ResourceManager.instance.UnloadAssetBundle("pacagefilelist", "_001");
        ResourceManager.instance.UnloadUnused(null);
        
        m_PreDloadFile.Clear();
        m_NeedBackDloadFile.Clear();
        m_NeedDloadFileDic.Clear();
        // A file goes to the back phase if its name contains any entry of
        // NeedBackDownLoadFileTypeLst. In pre mode, a file also goes to the pre phase if it is in
        // otherNeedLoadfile or its lowercased name contains one of the two fixed substrings. The
        // Remove before each Add keeps m_PreDloadFile free of duplicates.
        foreach (var item in localResourceFileDic)
        {
            for (int i = 0; i < ConstDefine.NeedBackDownLoadFileTypeLst.Count; i++)
            {
                if (item.Key.Contains(ConstDefine.NeedBackDownLoadFileTypeLst[i]))
                {
                    m_NeedDloadFileDic[item.Key] = item.Value;
                    m_NeedBackDloadFile.Add(item.Key);
                    break;
                }
            }

            if (isUsePreDownLoad)
            {
                if ( ConstDefine.otherNeedLoadfile.Contains(item.Key.ToLower()))
                {
                    m_NeedDloadFileDic[item.Key] = item.Value;
                    m_PreDloadFile.Remove(item.Key);
                    m_PreDloadFile.Add(item.Key);
                }
                else if (item.Key.ToLower().Contains("res_reshall_icon_sync"))
                {
                    m_NeedDloadFileDic[item.Key] = item.Value;
                    m_PreDloadFile.Remove(item.Key);
                    m_PreDloadFile.Add(item.Key);
                }
                else if (item.Key.ToLower().Contains("wolfkill".ToLower()))
                {
                    m_NeedDloadFileDic[item.Key] = item.Value;
                    m_PreDloadFile.Remove(item.Key);
                    m_PreDloadFile.Add(item.Key);
                }
            }
        }

        // The back phase runs the list from its last entry to its first.
        m_NeedBackDloadFile.Reverse();
        // A file that matches both phases is taken out of the pre phase, so it is fetched only
        // once, in the back phase.
        if (isUsePreDownLoad)
        {
            foreach (var item in m_NeedDloadFileDic)
            {
                for (int i = 0; i < ConstDefine.NeedBackDownLoadFileTypeLst.Count; i++)
                {
                    if (item.Key.Contains(ConstDefine.NeedBackDownLoadFileTypeLst[i]))
                    {
                        m_PreDloadFile.Remove(item.Key);
                        break;
                    }
                }
            }
        }


        //读取已经下载的文件信息
        string haveDFile = AppConst.resourcesPath + m_DloadFileName;

        haveDloadFile.Clear();
        if (File.Exists(haveDFile))
        {
            var sr = new System.IO.StreamReader(haveDFile);
            string v = sr.ReadToEnd();
            sr.Close();
            if (!string.IsNullOrEmpty(v))
            {
                UpdateManager.UnpackFileList(v.Split('\n'), haveDloadFile);
            }

            Debug.LogError("!!!!!!!!!haveDloadFile cnt =" + haveDloadFile.Count.ToString());
            foreach (var item in haveDloadFile)
            {
                // A file recorded with the same MD5 is counted as already done. It leaves the
                // queues but stays in m_NeedDloadFileDic, so allSize includes it and the progress
                // bar starts above zero.
                if (m_NeedDloadFileDic.ContainsKey(item.Key) && item.Value.md5.Equals(m_NeedDloadFileDic[item.Key].md5))
                {
                    downLoadSize += item.Value.size;
                    m_NeedBackDloadFile.Remove(item.Key);
                    m_PreDloadFile.Remove(item.Key);
                }
            }
        }


        //比较文件变更
        foreach (var item in pacagedfileDic)
        {
            // A file whose MD5 matches the packaged copy, or that is listed in IgnoredFileLst, is
            // dropped from the dictionary and from both phases. Its size is then not part of
            // allSize.
            if (m_NeedDloadFileDic.ContainsKey(item.Key))
            {
                if (m_NeedDloadFileDic[item.Key].md5.Equals(item.Value.md5))
                {
                    m_NeedDloadFileDic.Remove(item.Key);
                    m_NeedBackDloadFile.Remove(item.Key);
                    m_PreDloadFile.Remove(item.Key);
                }
                else if (ConstDefine.IgnoredFileLst.Contains(item.Key))
                {
                    m_NeedDloadFileDic.Remove(item.Key);
                    m_NeedBackDloadFile.Remove(item.Key);
                    m_PreDloadFile.Remove(item.Key);
                }
            }
        }

        foreach (var item in m_NeedDloadFileDic)
        {
            allSize += item.Value.size;
        }
        downloadList.Clear();

        var nCnt = m_NeedBackDloadFile.Count + m_PreDloadFile.Count;
        Debugger.LogError("!!!!!!!!!!!!!!!!需要下载的文件数=" + nCnt.ToString());
        // With nothing to fetch, the remote version is stored right away and BackResUpdateFinish
        // is sent with 3, the same value OnTimer sends at the end.
        if (nCnt <= 0)
        {
            UnityEngine.PlayerPrefs.SetString("wkversion", remoteVersion);
            PlayerPrefs.Save();
            if (mTimer != null)
            {
                TimerManager.Instance.RemoveTimer(mTimer);
                mTimer = null;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(
                "BackResUpdateFinish", 3);
            return;
        }

        //检查文件路径是否可用
        if (!Directory.Exists(AppConst.resourcesPath + "/Download/"))
        {
            Directory.CreateDirectory(AppConst.resourcesPath + "/Download/");
        }

        // The timer fires every 0.01 s in real time. Each tick calls OnTimer, which checks
        // finished downloads and sends progress.
        mTimer = TimerManager.Instance.CreateTimer(TimerType.RealTimer, true, 0.01f, OnTimer);

        m_NeedDloadFile.Clear();
        // Only one phase is moved into m_NeedDloadFile. If the pre list is not empty, the back
        // list waits until OnTimer finishes the pre phase.
        if (m_PreDloadFile.Count > 0)
        {
            for (int i = 0; i < m_PreDloadFile.Count; i++)
            {
                 m_NeedDloadFile.Add(m_PreDloadFile[i]);
            }
            m_PreDloadFile.Clear();
        }
        else if (m_NeedBackDloadFile.Count > 0)
        {
            for (int i = 0; i < m_NeedBackDloadFile.Count; i++)
            {
                m_NeedDloadFile.Add( m_NeedBackDloadFile[i]);
            }
            m_NeedBackDloadFile.Clear();
        }

        if (m_NeedDloadFile.Count > 0)
        {
            MMW3 free = GetW3();
            if (free != null)
            {
                DownloadFile item = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                free.w3.DownLoadFileCompleted = OnLoad;
                
                free.mzCurDownLoadFileName = item.name;
                
                free.w3.DownLoadFileAsync(downloadURL, free.mzCurDownLoadFileName, AppConst.resourcesPath + "/Download",mLimitSpeed);
            }
        }
    }

  

    /// <summary>
    /// Sums the bytes the worker has fetched for its current file. It feeds both _CurPercent and
    /// the stall check.
    /// </summary>
    private int GetLoadSize()
    {
        int rSize=0;
        for (int i = 0; i < w3_lst.Count; i++)
        {
            rSize+=w3_lst[i].w3._LoadSize;
                
        }
        return rSize;
    }

    /// <summary>
    /// Returns true once the total of finished plus in-flight bytes has not changed for 5 s, then
    /// restarts the count. Any change resets the count to 0. A stall only makes OnTimer skip that
    /// tick.
    /// </summary>
    bool CheckNetError()
    {
        var tDloadSize = downLoadSize+GetLoadSize();
        netCheckDTime += Time.deltaTime;
        if (curDloadSize != tDloadSize)
        {
            curDloadSize = tDloadSize;
            netCheckDTime = 0;
        }

        if (netCheckDTime >= 5.0f)
        {
            netCheckDTime = 0;
            return true;
        }
        return false;
    }
    void SetW3Idle(string ResName)
    {
        for (int i = 0; i < w3_lst.Count; i++)
        {
            if (w3_lst[i].mzCurDownLoadFileName == ResName)
            {
                w3_lst[i].mzCurDownLoadFileName = "";
            }
        }
    }

    object lockOO = new object();

    List<DownloadFile> downloadList = new List<DownloadFile>();

    /// <summary>
    /// Completion callback from the worker. It frees the worker and queues the entry for OnTimer to
    /// check. The n and e arguments are not read, so a failed download is also queued and then
    /// handled by OnTimer's file-missing branch.
    /// </summary>
    void OnLoad(string v, int n, string e)
    {
        lock (lockOO)
        {
            SetW3Idle(v);
            if (m_NeedDloadFileDic.ContainsKey(v))
            {
                downloadList.Add(m_NeedDloadFileDic[v]);
            }
        }
    }


   

    void OnTimer()
    {
        // On a stall this tick does nothing, not even a progress event.
        if (CheckNetError())
        {
            return;
        }

       

        if (downloadList.Count > 0)
        {
            //开始下载
            DownloadFile item = downloadList[0];
            lock (lock0)
            {
                downloadList.RemoveAt(0);
            }

            MMW3 free = GetW3();

            string lst_file = AppConst.resourcesPath + "/Download/" + item.name;
            // If no file was written, the same file is requested again from the current URL.
            if (!File.Exists(lst_file))
            {
                free.mzCurDownLoadFileName = item.name;
                free.w3.DownLoadFileCompleted = OnLoad;

                free.w3.DownLoadFileAsync(downloadURL, item.name, AppConst.resourcesPath + "/Download", mLimitSpeed);
                return;
            }
            else
            {
                //校验MD5
                if (!item.md5.Equals(Utils.md5file(lst_file)))
                {
                    File.Delete(lst_file);
                    GetRanCdnUrl();
                    downloadURL = AppConst.downloadURL+AppConst.ms_resVer.ToString()+"/";
                    Debugger.LogError("更换地址=="+downloadURL);
                    free.mzCurDownLoadFileName = item.name;
                    free.w3.DownLoadFileCompleted = OnLoad;

                    free.w3.DownLoadFileAsync(downloadURL, item.name, AppConst.resourcesPath + "/Download",
                        mLimitSpeed);
                    Debugger.Log("<Download> 下载文件损坏：" + item.name);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent(
                        "OnILCodeMainException",
                        new LP_Normal<string, string>("selrevio_error", "<TW_GameUpdateMod> 下载文件损坏：" + item.name));
                    return;
                }
                else
                {
                    Debugger.Log("<Download> 下载成功：" + item.name);
                    // The record is updated in memory and saved by WriteDloadFile below. If the
                    // app restarts, BeginUpdate then skips this file.
                    haveDloadFile[item.name] = item;
                    
                    downLoadSize += item.size;
                    var nFile = AppConst.resourcesPath + "/Download/" + item.name;
                    var dFile = AppConst.resourcesPath + item.name;
                    // In normal mode the file replaces the live copy under resourcesPath. In pre
                    // mode it goes to PreDownload/ instead.
                    if (!isUsePreDownLoad)
                    {
                        if (File.Exists(dFile))
                        {
                            File.Delete(dFile);
                        }
                        File.Move(nFile, dFile);
                    }
                    else
                    {
                        if (!Directory.Exists(AppConst.resourcesPath + "/PreDownload"))
                        {
                            Directory.CreateDirectory(AppConst.resourcesPath + "/PreDownload");
                        }
                        var dFile2 = AppConst.resourcesPath + "/PreDownload/"+ item.name;
                        File.Move(nFile, dFile2);
                    }
                   
                    Debugger.Log("<Download> 拷贝完成：" + item.name);
                    WriteDloadFile();
                   
                    DownLoadMgr.Get().DeleteFileInfo(item.name); 
                    DownLoadMgr.Get().ResetUpdateInfo(item.name,item.md5);

                    // Files run one after another. The next one is started only after the current
                    // one has passed the MD5 check and been moved.
                    m_NeedDloadFile.Remove(item.name);
                    if (m_NeedDloadFile.Count > 0)
                    {
                        item = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                        free.w3.Clear();
                        free.mzCurDownLoadFileName = item.name;
                        free.w3.DownLoadFileCompleted = OnLoad;
                        free.w3.DownLoadFileAsync(downloadURL, item.name, AppConst.resourcesPath + "/Download",
                            mLimitSpeed);
                    }
                    else
                    {
                        // At the end of the pre phase the flag file is deleted and _preok.txt is
                        // written, so the next run uses normal mode. Any back-phase files are then
                        // queued and started, and isUsePreDownLoad is already false so they go
                        // straight into resourcesPath.
                        if (isUsePreDownLoad)
                        {
                            isUsePreDownLoad = false;
                            UnityEngine.PlayerPrefs.SetString("wkversion", remoteVersion);
                            PlayerPrefs.Save();
                            File.WriteAllText(AppConst.resourcesPath + "/PreDownload/_preok.txt", "0");
                          
                            File.Delete(AppConst.resourcesPath + "/_update_need_silent_dwond.txt");
                            if (m_NeedBackDloadFile.Count>0)
                            {
                                for (int i = 0; i < m_NeedBackDloadFile.Count; i++)
                                {
                                    m_NeedDloadFile.Add(m_NeedBackDloadFile[i]);
                                }
                                m_NeedBackDloadFile.Clear();
                                item = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                                free.w3.Clear();
                                free.mzCurDownLoadFileName = item.name;
                                free.w3.DownLoadFileCompleted = OnLoad;
                                free.w3.DownLoadFileAsync(downloadURL, item.name, AppConst.resourcesPath + "/Download",
                                    mLimitSpeed);
                                return;
                            }
                        }
                        // The last file is done. The timer stops, the record is saved once more
                        // and the finish event is sent.
                        if (mTimer != null)
                        {
                            TimerManager.Instance.RemoveTimer(mTimer);
                            mTimer = null;
                        }

                        WriteDloadFile();
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(
                            "BackResUpdateFinish", 3);
                        return;
                    }
                }
            }
        }
        // Reached on ticks with nothing to check, and after a good file when more files remain.
        UpdateProgress();
    }


    /// <summary>
    /// Overwrites the record file at resourcesPath + m_DloadFileName. It writes one GetStr line per
    /// entry with the last newline trimmed, which is the layout BeginUpdate reads back with
    /// Split('\n').
    /// </summary>
    void WriteDloadFile()
    {
        if (!Directory.Exists(AppConst.resourcesPath + "/Download/"))
        {
            Directory.CreateDirectory(AppConst.resourcesPath + "/Download/");
        }

        var sz = new StringBuilder();

        foreach (var item in haveDloadFile)
        {
            sz.Append(item.Value.GetStr());
            sz.Append('\n');
        }

        var retStr = sz.ToString().TrimEnd('\n');
        File.WriteAllText(AppConst.resourcesPath + m_DloadFileName, retStr);
    }        

 

    //强制停止下载服务
    public void Stop()
    {
        for (int i = 0; i < w3_lst.Count; i++)
        {
            if (w3_lst[i] != null)
                w3_lst[i].Clear();
        }
        ClearUpdate();
    }

  

    void UpdateProgress()
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(
            "BackResUpdate", new[] { _CurPercent,allSize});
    }

    /// <summary>
    /// Stops the timer and worker and resets the queues, counters and names so StartUpdate can run
    /// again. haveDloadFile and isUsePreDownLoad are left unchanged, and BeginUpdate resets both.
    /// </summary>
    public void ClearUpdate()
    {
        if (mTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mTimer);
            mTimer = null;
        }
        for (int i = 0; i < w3_lst.Count; i++)
        {
            if (w3_lst[i] != null)
                w3_lst[i].Clear();
        }
        m_NeedDloadFileDic.Clear();
        m_NeedBackDloadFile.Clear();
        m_PreDloadFile.Clear();
        m_NeedDloadFile.Clear();
        downloadList.Clear();
        allSize = 0;
        downLoadSize = 0;
        m_DloadFileName = "";
        remoteVersion = "";
        dloadFileName = "";
        downloadURL = "";
        netCheckDTime = 0;
        curDloadSize = 0;
    }



    
    /// <summary>
    /// 检测资源加载的依赖库是否有被标记为热更状态，如果有则不进行加载，防止读取文件失败
    /// </summary>
    /// <returns></returns>
    public bool CheckResAbOnLoad(string assetName, int type = 2)
    {
        // resourceMode 0 skips the check and allows every load.
        if (AppConst.resourceMode == 0)
            return true;
        string name;
        string abName;
        ResourceManager.instance.GetMapInfo(assetName, type, out name,out abName,false);
        if (string.IsNullOrEmpty(abName))
        {
            return false;
        }

        // Both the running phase and the waiting back phase count as still downloading.
        if (m_NeedDloadFile.Contains(abName)||m_NeedBackDloadFile.Contains(abName))
        {
            return false;
        }
        // Dependencies are only checked when the bundle is already in _loadedAssetBundles. A
        // bundle that is not loaded passes on its own name alone.
        if (ResourceManager.instance._loadedAssetBundles.TryGetValue(abName, out AssetBundleInfo abi))
        {
            var dependencies = abi.dependencies;
            if (dependencies != null)
            {
                for (int i = 0; i < dependencies.Length; i++)
                {
                    var abName2 = dependencies[i];
                    if (m_NeedDloadFile.Contains(abName2) || m_NeedBackDloadFile.Contains(abName2))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }






    GmTimer avatarTimer;

    /// <summary>
    /// Set in BeginUpdate from the flag file and cleared when the pre phase ends. It decides where
    /// finished files are moved.
    /// </summary>
    bool isUsePreDownLoad = false;
}
