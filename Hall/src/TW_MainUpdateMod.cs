/*
 * Downloads hall resource files from a CDN, checks each by MD5 and moves it into the resources
 * folder, reporting progress and results through LE_Event_Mgr events. StartUpdate first rebuilds
 * the DownLoadMgr update list with IniUpdateInfo, then asks the version service for the remote
 * version and hands the reply to BeginUpdate, which decides whether to update and builds the set
 * of files to fetch. A timer then calls OnTimer, which takes the files that the web client's
 * completion callback OnLoad has queued, checks them and starts the next download. A record file
 * of finished files is rewritten after each success, so a later run can skip what was already
 * fetched. ClearUpdate resets the shared state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;


public class TW_MainUpdateMod : IxsaRa.ModuleBase<TW_MainUpdateMod>
{
    /// <summary>
    /// Event names dispatched through LE_Event_Mgr: ResUpdate carries the progress fraction,
    /// ResUpdateFinish carries true when nothing is left to fetch, and ResUpdateQuit carries 0 when
    /// BeginUpdateInner declines.
    /// </summary>
    public static readonly string EVENT_ResUpdate = "DlgMainUpdate_EVENT_ResUpdate";
    public static readonly string EVENT_ResUpdateFinish = "DlgMainUpdate_EVENT_ResUpdateFinish";
    public static readonly string EVENT_ResUpdateQuit = "DlgMainUpdate_EVENT_ResUpdateQuit";

    /// <summary>
    /// Raised once an update is accepted, with text such as "57-&gt;60" (old and new third version
    /// component) or only the new one.
    /// </summary>
    public static readonly string EVENT_ResUpdateBegin = "DlgMainUpdate_EVENT_ResUpdateBegin";
    /// <summary>
    /// Web client for the single file in flight; set to null when the update ends and recreated by
    /// BeginUpdateInner if missing.
    /// </summary>
    private MWebClient w3 = new MWebClient();
    private GmTimer mTimer;

    /// <summary>
    /// Every file still to fetch or being fetched, keyed by name; entries stay here after they
    /// leave the queue below, so OnLoad can still find the finished one.
    /// </summary>
    private Dictionary<string, DownloadFile> m_NeedDloadFileDic = new Dictionary<string, DownloadFile>();
    /// <summary>
    /// Queue of names not yet started; the front entry is removed as its download begins.
    /// </summary>
    private List<string> m_NeedDloadFile = new List<string>();
    /// <summary>
    /// Files verified as downloaded, written to the record file by WriteDloadFile.
    /// </summary>
    private Dictionary<string, DownloadFile> haveDloadFile = new Dictionary<string, DownloadFile>();


    /// <summary>
    /// Total bytes of the update, including bytes already on disk from earlier runs; both totals
    /// are added to across calls until ClearUpdate zeroes them.
    /// </summary>
    public int allSize = 0;
    /// <summary>
    /// Bytes of files fully fetched and verified, or already present according to the record file.
    /// </summary>
    public int downLoadSize = 0;
    /// <summary>
    /// Record file name, dloadFileName plus ".txt", relative to AppConst.resourcesPath.
    /// </summary>
    private string m_DloadFileName = "";
    /// <summary>
    /// Full version string from the server reply; an empty value stops the update.
    /// </summary>
    [HideInInspector]
    private string remoteVersion = ""; 
    private string resTpName = "";
    private string dloadFileName = "";
    private string downloadURL;
    [HideInInspector]
    private object lock0 = new object();
    private TW_WebRequest m_WebReq;

    /// <summary>
    /// Fraction done, counting the partial bytes of the file in flight; e.g. 30 finished plus 10 in
    /// flight out of 100 gives 0.4.
    /// </summary>
    public float _CurPercent
    {
        get { return (float)(downLoadSize + w3._LoadSize) / (float)allSize; }
    }
    /// <summary>
    /// Rebuilds DownLoadMgr.ms_UpdateFileList, the name-to-md5 state of the character prefab
    /// bundles, then queues every entry whose md5 is empty with DownLoadMgr. An empty md5 means the
    /// file is not known to be current; a file whose md5 in filelist matches the one in
    /// pacagefilelist is treated as current, so packaged copies are not fetched.
    /// </summary>
    public void IniUpdateInfo()
    {
        // Step1读取本地文件列表
        TextAsset textFileAsset = ResourceManager.instance.LoadAsset<TextAsset>("filelist", "filelist", "_001");
        if (textFileAsset == null)
        {
            Debugger.LogError("<Update> 无法读取本地文件列表！");
            DaDianSystem.DaDian(new { type = "u3d_error", msg = "<MainUpdateMod> 无法读取本地文件列表！" }, "game_loading", "game_loading", "");
            return;
        }
        TextAsset textFileAsset2 = ResourceManager.instance.LoadAsset<TextAsset>("pacagefilelist", "pacagefilelist", "_001");
        if (textFileAsset2 == null)
        {
            Debugger.LogError("<Update> 无法读取本地包内文件列表！");
            DaDianSystem.DaDian(new { type = "u3d_error", msg = "<MainUpdateMod> 无法读取本地包内文件列表！" }, "game_loading", "game_loading", "");

            return;
        }
        // Both lists map file name to DownloadFile; each bundle is unloaded once parsed.
        Dictionary<string, DownloadFile> localVersionFileLst = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(textFileAsset, localVersionFileLst);
        ResourceManager.instance.UnloadAssetBundle("filelist", "_001", true);

        Dictionary<string, DownloadFile> localVersionFileLst1 = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(textFileAsset2, localVersionFileLst1);
        ResourceManager.instance.UnloadAssetBundle("pacagefilelist", "_001", true);

        ResourceManager.instance.UnloadUnused();
        DownLoadMgr.ms_UpdateFileList.Clear();
        // Step2检查本地未完成下载的文件
        if (!File.Exists(AppConst.resourcesPath))
        {
            Directory.CreateDirectory(AppConst.resourcesPath);
        }

        // With no saved state, every character prefab file starts with an empty md5.
        if (!File.Exists(AppConst.resourcesPath + "filelistUpdate"))
        {
            foreach (KeyValuePair<string, DownloadFile> de in localVersionFileLst)
            {
                if (de.Value.name.Contains("reshall_prefab_character"))
                {
                    DownloadFile temp = new DownloadFile(de.Value.name, 0, "", 0);
                    DownLoadMgr.ms_UpdateFileList.Add(de.Value.name, temp);
                }
            }

            // Files whose filelist md5 equals the packaged md5 get that md5 back, marking them
            // present.
            foreach (var item in localVersionFileLst1)
            {
                if (localVersionFileLst.ContainsKey(item.Key) && localVersionFileLst[item.Key].md5.Equals(item.Value.md5) && DownLoadMgr.ms_UpdateFileList.ContainsKey(item.Key))
                {
                    DownLoadMgr.ms_UpdateFileList[item.Key].md5 = item.Value.md5;
                }
            }
            DownLoadMgr.ResetUpdateFile();

        }
        else
        {
            // The saved state is "name,md5" records separated by "|"; each non-empty record needs
            // both parts and a name may appear once, because Add throws otherwise.
            var stream = File.Open(AppConst.resourcesPath + "filelistUpdate", FileMode.Open);
            var str = new StreamReader(stream).ReadToEnd();
            stream.Close();
            var list = str.Split('|');
            if (list != null)
            {
                for (int i = 0; i < list.Length; i++)
                {
                    if (!string.IsNullOrEmpty(list[i]))
                    {
                        var ss = list[i].Split(',');
                        DownloadFile temp = new DownloadFile(ss[0], 0, ss[1], 0);
                        DownLoadMgr.ms_UpdateFileList.Add(ss[0], temp);
                    }
                }
            }
            foreach (KeyValuePair<string, DownloadFile> de in localVersionFileLst)
            {
                if (DownLoadMgr.ms_UpdateFileList.ContainsKey(de.Key))
                {
                    // A recorded md5 that differs from the current filelist means the file is
                    // stale: its md5 is blanked and a character prefab copy on disk is deleted so
                    // it is fetched again. Entries recorded with an empty md5 stay pending.
                    if (!string.IsNullOrEmpty(DownLoadMgr.ms_UpdateFileList[de.Key].md5) && !DownLoadMgr.ms_UpdateFileList[de.Key].md5.Equals(de.Value.md5))
                    {
                        DownLoadMgr.ms_UpdateFileList[de.Key].md5 = "";
                        if (de.Value.name.Contains("reshall_prefab_character"))
                        {
                            string hfile = AppConst.resourcesPath + de.Value.name;
                            if (File.Exists(hfile))
                            {
                                File.Delete(hfile);
                            }
                        }
                    }
                }
                else
                {
                    // Character prefab files that are new in filelist are added as pending.
                    if (de.Value.name.Contains("reshall_prefab_character"))
                    {
                        DownloadFile temp = new DownloadFile(de.Key, 0, "", 0);
                        DownLoadMgr.ms_UpdateFileList.Add(de.Key, temp);
                    }
                }
            }

            foreach (var item in localVersionFileLst1)
            {
                if (localVersionFileLst.ContainsKey(item.Key) && localVersionFileLst[item.Key].md5.Equals(item.Value.md5) && DownLoadMgr.ms_UpdateFileList.ContainsKey(item.Key))
                {
                    DownLoadMgr.ms_UpdateFileList[item.Key].md5 = item.Value.md5;
                }
            }
            DownLoadMgr.ResetUpdateFile();
        }


        // Queues each pending file with the size and md5 taken from filelist by its name.
        foreach (KeyValuePair<string, DownloadFile> dd in DownLoadMgr.ms_UpdateFileList)
        {
            if (string.IsNullOrEmpty(dd.Value.md5))
            {
                var bb = new DownLoadInfo();
                bb.mz_FileName = dd.Value.name;
                bb.size = localVersionFileLst[dd.Value.name].size;
                bb.md5 = localVersionFileLst[dd.Value.name].md5;
                DownLoadMgr.Get().AddLoadFile(dd.Value.name, bb, false);
            }
        }
    }

    /// <summary>
    /// Backup CDN hosts, consumed from the front by GetRanCdnUrl.
    /// </summary>
    public List<string> cdnBackupLst = new List<string>();

    /// <summary>
    /// Switches AppConst.downloadURL to the next host in cdnBackupLst, taking hosts in list order
    /// and refilling the list when it runs out, so repeated calls cycle through all four. The path
    /// is host + platformName, then "-import" when importing and "-test" in dev, then "/". Callers
    /// must rebuild downloadURL afterwards, as OnTimer does.
    /// </summary>
    private void GetRanCdnUrl()
    {
		string t = AppConst.IsImport ? "-import" : "";
		string _dev = AppConst.IS_DEV ? "-test" : "";
        if (cdnBackupLst.Count < 1) {
            InitCdnUrl();
        }
        string currentCdnUrl = cdnBackupLst[0];
        cdnBackupLst.RemoveAt(0);

        AppConst.downloadURL = currentCdnUrl + AppConst.platformName + t + _dev + "/";
	}

    /// <summary>
    /// Resets the rotation so the next host taken is the first of the four.
    /// </summary>
    private void InitCdnUrl() { 
        cdnBackupLst.Clear();
        cdnBackupLst.Add("https://u3d-onlinetest.cdn.example/");
        cdnBackupLst.Add("https://u3d-online.cdn.example/");
        cdnBackupLst.Add("https://u3d-online-1.cdn.example/");
        cdnBackupLst.Add("https://u3d-online-2.cdn.example/");
    }
    /// <summary>
    /// Entry point: resTName selects files whose lowercased name contains it, DloadFileName names
    /// the record file, and LimitSpeed is passed to every download. A call while an update runs
    /// returns before any version request is made.
    /// </summary>
    public void StartUpdate(string resTName, string DloadFileName, int LimitSpeed = 0)
    {
        DaDianSystem.DaDian(new { type = "u3d_start" }, "game_loading", "game_loading", "");
        IniUpdateInfo();
        this.mLimitSpeed = LimitSpeed;
        if (mIsUpdateIng)
        {
            Debug.Log("update is running!!!!!");
            return;
        }

        InitCdnUrl();

        resTpName = resTName.ToLower();
        dloadFileName = DloadFileName;
        string importPath = "";
        if (AppConst.IsImport)
            importPath = "-import";
        // Query for this platform, type "hall" and app version; the JSON reply is handled by
        // BeginUpdate.
        var url = AppConst.webVersionHost + string.Format("platform={0}&type={1}&version={2}", AppConst.platformName + importPath, "hall", AppConst.AppVersion);
        Debugger.LogError("urlPppWk===" + url);
        Selrevio.HttpRequestUtil.AsyncGet(url, "", s =>
        {
            // An empty reply switches webVersionHost to a backup host for this and later calls and
            // retries once; the retry's reply goes to BeginUpdate even if empty, where it leads to
            // the quit event.
            if (string.IsNullOrEmpty(s)) {
                AppConst.webVersionHost = "https://game-api-backup.api.example/platform/gameVersion?";
                url = AppConst.webVersionHost + string.Format("platform={0}&type={1}&version={2}", AppConst.platformName + importPath, "hall", AppConst.AppVersion);
                Debugger.LogError("urlPppWk===" + url);
                Selrevio.HttpRequestUtil.AsyncGet(url, "", a =>
                {
                    BeginUpdate(a);
                }, null, true, false);

                return;
            }
            BeginUpdate(s);
        }, null, true, false);
    }


    /// <summary>
    /// Files always needed whatever resTpName is; matched exactly against lowercased names.
    /// </summary>
    [HideInInspector]
    private List<string> otherNeedLoadfile = new List<string>() { "data_data", "assetbundle", "filelist", "pacagefilelist", "res_font_common", "res_font_selrevio", "res_shader", "res_shader_dep" };
    /// <summary>
    /// Regex patterns of files left out of this update; the leading ^ matches names that start with
    /// the prefix.
    /// </summary>
    private List<string> IgnoredFileLst = new List<string>() { "^res_reshall_prefab_character_" };
    /// <summary>
    /// True when fileName matches any pattern, stopping at the first match.
    /// </summary>
    bool IgnoredFileLstContains(string fileName){
        bool result = false;
        for (int i = 0; i < IgnoredFileLst.Count; ++i){
            if (System.Text.RegularExpressions.Regex.IsMatch(fileName, IgnoredFileLst[i])){
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Reads the twUpdate flag from text like "a:1,twUpdate:true": pairs are split on commas, key
    /// and value on colons, and the first twUpdate whose value parses as a bool gives the result. A
    /// missing key, an unparsable value such as "twUpdate:yes", an empty string or an exception all
    /// give false.
    /// </summary>
    static public bool CheckTWUpdate(string str) {
        bool TWUpdate = false;
        try
        {
            string subject = str;
            if (!string.IsNullOrEmpty(subject))
            {
                string[] substrings = subject.Split(',');
                foreach (var substring in substrings)
                {
                    string[] subs = substring.Split(':');
                    if (subs.Length >= 2 && subs[0] == "twUpdate")
                    {
                        bool outBool;
                        if (bool.TryParse(subs[1], out outBool))
                        {
                            TWUpdate = outBool;
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception e) {
            TWUpdate = false;
            Debug.LogError(string.Format("TW_MainUpdateMod::BeginUpdate check update faild {0}, selrevio3DVersionData={1} ", e, str));
        }

        return TWUpdate;
    }
    /// <summary>
    /// Runs BeginUpdateInner and dispatches EVENT_ResUpdateQuit with 0 whenever it returns false.
    /// </summary>
    private void BeginUpdate(string ver)
    {
        if (!BeginUpdateInner(ver)) {
            Debugger.LogError("TW_MainUpdateMod::BeginUpdate update quit ver=" + ver);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TW_MainUpdateMod.EVENT_ResUpdateQuit, 0);
        }
    }

    /// <summary>
    /// Returns false, without downloading, for an empty reply, a disabled twUpdate flag, an empty
    /// version, a set ILCodeMain._gameAdapter or a missing local file list; otherwise builds the
    /// download set, starts the first file and returns true. The third dot-separated part of
    /// data.version becomes AppConst.ms_resVer and the folder of the download URL; e.g. "1.0.60"
    /// gives AppConst.downloadURL + "60/".
    /// </summary>
    private bool BeginUpdateInner(string ver)
    {
        if (string.IsNullOrEmpty(ver))
        {
            Debugger.LogError("版本信息获取失败,内容为空！！！");
            return false;
        }

        if (w3 == null)
            w3 = new MWebClient();
        var jj = LitJson.JsonMapper.ToObject(ver);
        Debugger.LogError(jj.ToJson());
        remoteVersion = (string)jj["data"]["version"];

        var t = AppConst.IsImport;
        var _dev = AppConst.IS_DEV;
        string[] ss = ((string)jj["data"]["version"]).Split(new char[] { '.' });

        bool twUpdate = false;
        try
        {
            twUpdate = CheckTWUpdate((string)jj["data"]["selrevio3DVersionData"]);
        }
        catch (Exception e)
        {
            twUpdate = false;
            Debug.LogError(string.Format("TW_MainUpdateMod::BeginUpdate check update faild {0}, ver={1} ", e, ver));
        }

        if (twUpdate)
        {
            AppConst.ms_resVer = System.Convert.ToInt32(ss[2]);
            downloadURL = AppConst.downloadURL + AppConst.ms_resVer.ToString() + "/";
            Debugger.LogError("downloadURL=" + downloadURL);
            if (string.IsNullOrEmpty(remoteVersion))
            {
                return false;
            }
        }
        else
        {
            Debugger.LogError("TW_MainUpdateMod::BeginUpdate 解析tuwan3DVersionData字段 未开启更新 ver=" + ver);
            return false;
        }

        // The locally stored version, used only for the text of the begin event.
        string mz_version = PlayerPrefs.GetString("wkversion", "");

        Debugger.Log("----TW_MainUpdateMod::BeginUpdate version diff curWkVersion:" + mz_version + "  remoteVersion:" + remoteVersion);
        if (ILCodeMain._gameAdapter != null)
        {
            return false;
        }

        Debugger.LogError("远端版本="+AppConst.ms_resVer.ToString());

        string updateInfo = string.Empty;
        // E.g. stored "1.0.57" with resVer 60 gives "57->60"; a stored value with fewer than three
        // parts falls back to "60".
        if (string.IsNullOrEmpty(mz_version))
        {
            updateInfo = AppConst.ms_resVer.ToString();
        }
        else
        {
            try
            {
                updateInfo =  $"{mz_version.Split(new char[]{'.'})[2]}->{AppConst.ms_resVer}";
            }catch(System.Exception)
            {
                updateInfo = AppConst.ms_resVer.ToString ();
            }
        }

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(EVENT_ResUpdateBegin, updateInfo);

        dloadFileName = dloadFileName + ".txt";
        m_DloadFileName = dloadFileName;
        m_NeedDloadFileDic.Clear();

        // Step1读取本地文件列表
        TextAsset textFileAsset = ResourceManager.instance.LoadAsset<TextAsset>("filelist", "filelist", "_001");
        if (textFileAsset == null)
        {
            Debugger.LogError("<Update> 无法读取本地文件列表！");
            DaDianSystem.DaDian(new { type = "u3d_error", msg = "<MainUpdateMod> 无法读取本地包内文件列表！" }, "game_loading", "game_loading", "");
            return false;
        }

        TextAsset textFileAsset2 = ResourceManager.instance.LoadAsset<TextAsset>("pacagefilelist", "pacagefilelist", "_001");
        if (textFileAsset2 == null)
        {
            Debugger.LogError("<Update> 无法读取本地包内文件列表！");
            DaDianSystem.DaDian(new { type = "u3d_error", msg = "<MainUpdateMod> 无法读取本地包内文件列表！" }, "game_loading", "game_loading", "");
            return false;
        }

        Dictionary<string, DownloadFile> localVersionFileLst = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(textFileAsset, localVersionFileLst);
        ResourceManager.instance.UnloadAssetBundle("filelist", "_001", true);

        Dictionary<string, DownloadFile> localVersionFileLst1 = new Dictionary<string, DownloadFile>();
        UpdateManager.UnpackFileList(textFileAsset2, localVersionFileLst1);
        ResourceManager.instance.UnloadAssetBundle("pacagefilelist", "_001", true);

        ResourceManager.instance.UnloadUnused();

        // Needed set: the common files in otherNeedLoadfile plus every file whose lowercased name
        // contains resTpName.
        foreach (var item in localVersionFileLst)
        {
            if (otherNeedLoadfile.Contains(item.Key.ToLower())){
                m_NeedDloadFileDic.Add(item.Key, item.Value);
                m_NeedDloadFile.Add(item.Key);
            }
            else if (item.Key.ToLower().Contains(resTpName))
            {
                m_NeedDloadFileDic.Add(item.Key, item.Value);
                m_NeedDloadFile.Add(item.Key);
            }
        }
        // Step2检查本地未完成下载的文件
        string dFile = AppConst.resourcesPath + m_DloadFileName;
        haveDloadFile.Clear();
        if (File.Exists(dFile))
        {
            StreamReader sr = new StreamReader(dFile);
            string content = sr.ReadToEnd();
            sr.Close();
            if (!string.IsNullOrEmpty(content))
            {
                UpdateManager.UnpackFileList(content.Split('\n'), haveDloadFile);
            }
            // iter1 collects record entries that failed the check; they are dropped from
            // haveDloadFile afterwards, so the rewritten record keeps only verified files.
            List<string> iter1 = new List<string>();
            foreach (KeyValuePair<string, DownloadFile> de in haveDloadFile)
            {
                iter1.Add(de.Key);
                if (m_NeedDloadFileDic.ContainsKey(de.Key))
                {
                    if (de.Value.md5.Equals(m_NeedDloadFileDic[de.Key].md5) && File.Exists(AppConst.resourcesPath + de.Value.name))
                    {
                        downLoadSize += de.Value.size;
                        m_NeedDloadFileDic.Remove(de.Key);
                        m_NeedDloadFile.Remove(de.Key);
                        iter1.Remove(de.Key);
                    }
                }
                else{
                    if (IgnoredFileLstContains(de.Key))
                    {
                        if (File.Exists(AppConst.resourcesPath + de.Value.name)){
                            m_NeedDloadFileDic.Remove(de.Key);
                            m_NeedDloadFile.Remove(de.Key);
                        }
                    }
                }

            }

            for (int i = 0; i < iter1.Count; i++)
            {
                haveDloadFile.Remove(iter1[i]);
            }
        }

        // A needed file whose md5 equals the packaged one ships with the app and is not fetched;
        // files matching an ignore pattern are dropped too.
        foreach (var item in localVersionFileLst1)
        {
            if (m_NeedDloadFileDic.ContainsKey(item.Key))
            {
                if (m_NeedDloadFileDic[item.Key].md5.Equals(item.Value.md5))
                {
                    m_NeedDloadFileDic.Remove(item.Key);
                    m_NeedDloadFile.Remove(item.Key);
                }
                else if (IgnoredFileLstContains(item.Key))
                {
                    m_NeedDloadFileDic.Remove(item.Key);
                    m_NeedDloadFile.Remove(item.Key);
                }
            }
        }
        // Walks backwards so RemoveAt does not shift entries not yet visited.
        for (int i = m_NeedDloadFile.Count - 1; i >= 0; i--){
            var key = m_NeedDloadFile[i];
            if (IgnoredFileLstContains(key)){
                m_NeedDloadFile.RemoveAt(i);
                m_NeedDloadFileDic.Remove(key);
                Debugger.Log("----TW_MainUpdateMod::BeginUpdate vIgnoredFileLstContains " + key);
            }
        }

        // allSize adds the bytes still to fetch to those already present; e.g. 70 pending and 30
        // on disk make 100.
        foreach (var item in m_NeedDloadFileDic)
        {
            allSize += item.Value.size;
        }
        allSize += downLoadSize;
        // Rewrites the record with only the verified entries.
        WriteDloadFile();

        downloadList.Clear();
        Debugger.LogError("m_NeedDloadFile.Count+" + m_NeedDloadFile.Count.ToString());
        // Nothing to fetch: finishes at once with EVENT_ResUpdateFinish.
        if (m_NeedDloadFile.Count <= 0)
        {
            w3 = null;
            if (mTimer != null)
            {
                TimerManager.Instance.RemoveTimer(mTimer);
                mTimer = null;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(EVENT_ResUpdateFinish, true);
        }
        else
        {
            
            mIsUpdateIng = true;
            // The timer drives OnTimer, which polls for finished downloads, stalls and progress.
            mTimer = TimerManager.Instance.CreateTimer(TimerType.FrameShotNoFrame, true, 0.01f, OnTimer);

            // OnLoad runs when the web client finishes a file.
            w3.DownLoadFileCompleted = OnLoad;

            // Starts the first queued file into the Download folder under resourcesPath; later
            // files are started by OnTimer.
            if (string.IsNullOrEmpty(mzCurDownLoadFileName))
            {
                if (m_NeedDloadFile.Count > 0)
                {
                    DownloadFile c = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                    m_NeedDloadFile.RemoveAt(0);
                    mzCurDownLoadFileName = c.name;
                    w3.DownLoadFileAsync(downloadURL, mzCurDownLoadFileName, AppConst.resourcesPath + "/Download", mLimitSpeed);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Seconds since the combined byte count last changed.
    /// </summary>
    private float netCheckDTime = 0;
    /// <summary>
    /// Byte count seen at the last change.
    /// </summary>
    private int curDloadSize = 0;

    /// <summary>
    /// True after 5 seconds in which downLoadSize plus the in-flight bytes have not changed; the
    /// clock resets on any change and after reporting a stall.
    /// </summary>
    bool CheckNetError()
    {
        int CurSize = downLoadSize + w3._LoadSize;
        netCheckDTime += Time.deltaTime;
        if (curDloadSize != CurSize)
        {
            curDloadSize = CurSize;
            netCheckDTime = 0;
        }
        if (netCheckDTime >= 5)
        {
            netCheckDTime = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Re-requests the current file after a stall, or starts the next queued one if none is in
    /// flight.
    /// </summary>
    void ReStartDownLoad()
    {
        if (string.IsNullOrEmpty(mzCurDownLoadFileName))
        {
            if (m_NeedDloadFile.Count > 0)
            {
                DownloadFile c = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                m_NeedDloadFile.RemoveAt(0);
                mzCurDownLoadFileName = c.name;
                w3.DownLoadFileAsync(downloadURL, mzCurDownLoadFileName, AppConst.resourcesPath + "/Download", mLimitSpeed);
            }
        }
        else
        {
            w3.DownLoadFileAsync(downloadURL, mzCurDownLoadFileName, AppConst.resourcesPath + "/Download", mLimitSpeed);
        }
    }


    /// <summary>
    /// Finished downloads waiting for OnTimer; filled by OnLoad under a lock.
    /// </summary>
    private List<DownloadFile> downloadList = new List<DownloadFile>();

    /// <summary>
    /// Completion callback: v is the file name, and names not in m_NeedDloadFileDic are ignored.
    /// The file itself is checked later in OnTimer.
    /// </summary>
    private void OnLoad(string v, int n, string e)
    {
        lock (downloadList)
        {
            if (m_NeedDloadFileDic.ContainsKey(v))
            {
                downloadList.Add(m_NeedDloadFileDic[v]);
            }
        }
    }
   
    /// <summary>
    /// Name of the file in flight; empty when none.
    /// </summary>
    private string mzCurDownLoadFileName = "";

    /// <summary>
    /// Per tick: handles a stall, then at most one finished file, then reports progress. The early
    /// return paths skip the progress event for that tick.
    /// </summary>
    void OnTimer()
    {
        if (CheckNetError())
        {
            ReStartDownLoad();
            return;
        }
        if (downloadList.Count > 0)
        {
            DownloadFile del = downloadList[0];
            lock (lock0)
            {
                downloadList.RemoveAt(0);
            }
            string finishFileLocation = AppConst.resourcesPath + "/Download/" + del.name;
            // A reported file missing from the Download folder is requested again.
            if (!File.Exists(finishFileLocation))
            {
                mzCurDownLoadFileName = del.name;
                w3.DownLoadFileAsync(downloadURL, del.name, AppConst.resourcesPath + "/Download", mLimitSpeed);
                return;
            }
            else
            {
                string targetFileLocation = "";
                string md5 = Utils.md5file(finishFileLocation);
                // An md5 mismatch deletes the copy, moves to the next CDN host and fetches the
                // same file from there.
                if (!del.md5.Equals(md5))
                {
                   
                    Debug.LogError($"----UpdateManager md5 faild\n downloadFile.md5={del.md5}, downloadFile.size={del.size}, downloadFile.name={del.name}, finishedFile.md5={md5}, finishedFile.size={Utils.FileSize(finishFileLocation)} finishedFile.name={finishFileLocation}");

                    File.Delete(finishFileLocation);
                    GetRanCdnUrl();
                    downloadURL = AppConst.downloadURL + AppConst.ms_resVer.ToString() + "/";
                    Debugger.LogError("更换地址==" + downloadURL);
                    w3.DownLoadFileAsync(downloadURL, del.name, AppConst.resourcesPath + "/Download", mLimitSpeed);
                    Debugger.Log("<Download> 下载文件损坏：" + del.name);
                    DaDianSystem.DaDian(new { type = "u3d_error", msg = "<MainUpdateMod> 下载文件损坏！" }, "game_loading", "game_loading", "");
                    return;
                }
                else
                {
                    // On success the file is recorded and counted, moved over any older copy in
                    // resourcesPath, the record is rewritten, and DownLoadMgr is given the new
                    // md5.
                    Debugger.Log("<Download> 下载成功：" + del.name);
                    haveDloadFile[del.name] = del;
                    downLoadSize += del.size;
                    string fileLocation = AppConst.resourcesPath + "/Download/" + del.name;
                    targetFileLocation = AppConst.resourcesPath + del.name;
                    if (File.Exists(targetFileLocation))
                    {
                        File.Delete(targetFileLocation);
                    }
                    File.Move(fileLocation, targetFileLocation);
                    Debugger.Log("<Download> 拷贝完成："+del.name);
                    WriteDloadFile();
                    DownLoadMgr.Get().DeleteFileInfo(del.name);
                    DownLoadMgr.Get().ResetUpdateInfo(del.name,del.md5);

                    // Starts the next queued file, resetting the client and rewiring OnLoad first.
                    if (m_NeedDloadFile.Count > 0)
                    {
                        DownloadFile c = m_NeedDloadFileDic[m_NeedDloadFile[0]];
                        mzCurDownLoadFileName = c.name;
                        m_NeedDloadFile.RemoveAt(0);
                        w3.Clear(false);
                        w3.DownLoadFileCompleted = OnLoad;
                        w3.DownLoadFileAsync(downloadURL, c.name, AppConst.resourcesPath + "/Download", mLimitSpeed);
                    }
                    else
                    {
                        // Last file done: releases the client and timer, saves the record, clears
                        // the flags and reports finish.
                        w3.Clear(true);
                        w3 = null;
                        if (mTimer != null)
                        {
                            TimerManager.Instance.RemoveTimer(mTimer);
                            mTimer = null;
                        }
                        WriteDloadFile();
                        mIsUpdateIng = false;
                        mzCurDownLoadFileName = "";

                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(EVENT_ResUpdateFinish, true);
                        return;
                    }
                }
            }
        }
        UpdateProgress();
    }
    
    /// <summary>
    /// Writes haveDloadFile as one GetStr line per file, without a trailing newline, to
    /// resourcesPath + m_DloadFileName; the Download folder is created here if missing.
    /// </summary>
    private void WriteDloadFile()
    {
        if (!Directory.Exists(AppConst.resourcesPath + "/Download/"))
        {
            Directory.CreateDirectory(AppConst.resourcesPath + "/Download/");
        }
        var sb = new System.Text.StringBuilder();
        foreach (var item in haveDloadFile)
        {
            sb.Append(item.Value.GetStr());
            sb.Append('\n');
        }

        var ss = sb.ToString().TrimEnd('\n');
        File.WriteAllText(AppConst.resourcesPath + m_DloadFileName, ss);
    }
    /// <summary>
    /// Speed limit passed to each download; 0 unless set by StartUpdate or Stop.
    /// </summary>
    private int mLimitSpeed = 0;
    public bool mIsUpdateIng = false;
    /// <summary>
    /// Always sets the speed limit to 512 for later downloads; only in import mode does it also
    /// stop the client and reset all update state.
    /// </summary>
    public void Stop()
    {
        mLimitSpeed = 512;
        if (!AppConst.IsImport)
            return;

        if (w3 != null)
        {
            w3.Stop();
        }
        ClearUpdate();
    }
    /// <summary>
    /// Sends _CurPercent with EVENT_ResUpdate.
    /// </summary>
    private void UpdateProgress()
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(EVENT_ResUpdate, _CurPercent);
    }
    
    /// <summary>
    /// Stops the timer, releases the web client and resets counters, queues and names, so a new
    /// StartUpdate starts fresh; haveDloadFile is cleared by BeginUpdateInner instead.
    /// </summary>
    public void ClearUpdate()
    {
        if (mTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mTimer);
            mTimer = null;
        }
        if (w3 != null)
        {
            w3.Clear(true);
        }
        w3 = null;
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
        mzCurDownLoadFileName = "";
        mIsUpdateIng = false;
    }

    public override void Init()
    {
        base.Init();
        Debugger.Log("TW_MainUpdateMod Init");

    }
    public override void Dispose()
    {
        base.Dispose();
        Debugger.Log("TW_MainUpdateMod Dispose");
    }
}
