/*
 * Queues resource files for download one at a time, checks each against its MD5 and moves it into
 * the resources folder. OnLoadOK, which the web client calls when a transfer ends, only records
 * the outcome under a lock. Tick must be called repeatedly: each call checks one finished file,
 * starts the next transfer and, once both the pending and error lists are empty, runs m_OkAct
 * once. Files in m_DownLoadList are started before any in m_ErrorList, so failed files are retried
 * after the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Per-file entry kept in DownLoadMgr's m_Dic; size feeds the total and finished byte counts, and
/// md5 is compared with the hash of the downloaded copy.
/// </summary>
public class DownLoadInfo
{
    public string mz_FileName;
    public int size;
    public string md5;
    public bool m_isOnLoad = false;
    public bool m_isFast = false;
    public bool m_isLoadOk = false;
    public string resVer;
}


public class DownLoadMgr
{
    private static DownLoadMgr ins;
    public bool m_isStart = false;
    public int m_DownLoadSpeed = 10240;
    /// <summary>
    /// Maps a name to its entry; an entry stays from AddLoadFile until its file has been verified
    /// and moved, and then DeleteFileInfo removes it.
    /// </summary>
    private Dictionary<string, DownLoadInfo> m_Dic = new Dictionary<string, DownLoadInfo>();
    /// <summary>
    /// Pending names; the head is the next file DownLoadFile starts.
    /// </summary>
    private List<string> m_DownLoadList = new List<string>();
    /// <summary>
    /// Names whose transfer reported success but whose hash is not yet checked; OnLoadOK adds to it
    /// and Tick drains it one per call, both under lock0.
    /// </summary>
    private List<string> m_LoadOKList = new List<string>();
    /// <summary>
    /// Names whose transfer failed or whose hash failed too often; DownLoadFile starts them only
    /// when m_DownLoadList is empty.
    /// </summary>
    private List<string> m_ErrorList = new List<string>();

    private MWebClient m_Loader = new MWebClient();
    private long m_AllSize;
    private long m_DloadSize;
    public string mz_OutPutPath = AppConst.resourcesPath + "TmpDload/";   //下载路径
    /// <summary>
    /// Name of the transfer in flight; empty means none, and Tick and Begin start a new transfer
    /// only then.
    /// </summary>
    private string mz_OnDownLoadFileName = "";
    public Action m_OkAct;
    private int m_CurSpeed;
    private object lock0 = new object();
    /// <summary>
    /// Counts hash mismatches; it is reset to zero only when a file is moved to m_ErrorList.
    /// </summary>
    private int singleFileErrCnt = 0;

    public bool m_isStop = true;
    /// <summary>
    /// Created on first access and shared afterwards.
    /// </summary>
    public static DownLoadMgr _ins
    {
        get
        {
            if (ins == null)
            {
                ins = new DownLoadMgr();
            }
            return ins;
        }
    }

    public static DownLoadMgr Get()
    {
        return _ins;
    }

    /// <summary>
    /// Server folder for the current resource version, always ending in a slash.
    /// </summary>
    public string mz_DownLoadUrl
    {
        get
        {
            return AppConst.downloadURL + AppConst.ms_resVer + "/";
        }
    }
    /// <summary>
    /// 查询文件是否在列表中
    /// </summary>
    /// <param name="fNane"></param>
    /// <returns></returns>
    public bool FileIsInDownload(string fNane)
    {
        // True from AddLoadFile until the file is verified and moved, because DeleteFileInfo then
        // removes the entry.
        return m_Dic.ContainsKey(fNane);
    }
    /// <summary>
    /// 下载完成的先删掉
    /// </summary>
    /// <param name="name"></param>
    public void DeleteFileInfo(string name)
    {
        if (m_Dic.ContainsKey(name)) m_Dic.Remove(name);
    }
    /// <summary>
    /// 添加下载文件
    /// </summary>
    /// <param name="Name"></param>
    /// <param name="Df"></param>
    /// <param name="isOk"></param>
    /// <returns></returns>
    public DownLoadInfo AddLoadFile(string Name, DownLoadInfo Df, bool isOk = false)
    {
        // A name already present keeps its first entry and isOk, and its size is not added to
        // m_AllSize again, so repeated calls do not inflate the progress total.
        if (!m_Dic.ContainsKey(Name))
        {
            m_Dic[Name] = Df;
            m_Dic[Name].m_isLoadOk = isOk;
            m_AllSize += Df.size;
        }
        return m_Dic[Name];
    }
    /// <summary>
    /// 是否有下载
    /// </summary>
    /// <returns></returns>
    public bool IsHaveDownLoadFiles()
    {
        // Only the pending list counts; names in m_ErrorList do not.
        if (m_DownLoadList == null) return false;
        return m_DownLoadList.Count > 0;
    }

    public void Tick()
    {
        // Nothing to do when no file is pending, failed or waiting for its check.
        if (m_DownLoadList == null || (m_DownLoadList.Count < 1 && m_ErrorList.Count < 1 && m_LoadOKList.Count < 1)) return;
        string id = "";
        lock (lock0)
        {
            // Only one finished transfer is checked per call.
            if (m_LoadOKList.Count > 0)
            {
                id = m_LoadOKList[0];
                m_LoadOKList.RemoveAt(0);
            }
            DownLoadInfo df = null;
            if (id != "") df = m_Dic[id];

            if (df != null && !df.m_isLoadOk)
            {
                string tmpPath = mz_OutPutPath + df.mz_FileName;
                // Without the temporary file, the name has already been taken off m_LoadOKList, so
                // it is not checked again and this call starts no new transfer.
                if (!File.Exists(tmpPath))
                {
                    return;
                }
                //MD5检查
                bool isHaveErr = true;
                try
                {
                    // isHaveErr is true when the hashes match and false otherwise.
                    isHaveErr = df.md5.Equals(md5File(tmpPath));
                }
                catch (Exception ex)
                {
                    isHaveErr = false;
                    throw ex;
                }
                if (!isHaveErr)
                {
                    File.Delete(tmpPath);
                    // The post-increment lets counts 0, 1 and 2 pass. The first three mismatches
                    // restart a transfer from the head of the queues. The fourth moves the name to
                    // the end of m_ErrorList and clears the in-flight name so Tick picks the next
                    // file.
                    if (singleFileErrCnt++ < 3)
                    {
                        DownLoadFile();
                    }
                    else
                    {
                        m_DownLoadList.Remove(id);
                        m_ErrorList.Remove(id);
                        m_ErrorList.Add(id);
                        mz_OnDownLoadFileName = "";
                        singleFileErrCnt = 0;
                    }
                }
                else
                {
                    // On a match, the file's bytes join m_DloadSize. Any older copy at the target
                    // is deleted first because File.Move throws when the destination exists. The
                    // update file list then records the new md5.
                    df.m_isLoadOk = true;
                    m_DownLoadList.Remove(id);
                    m_ErrorList.Remove(id);
                    m_DloadSize += df.size;
                    if (File.Exists(AppConst.resourcesPath + id)) File.Delete(AppConst.resourcesPath + id);
                    File.Move(tmpPath, AppConst.resourcesPath + id);
                    DeleteFileInfo(id);
                    ResetUpdateInfo(id, df.md5);
                    DownLoadFile();
                }
            }
            // Covers a transfer that ended, with OnLoadOK clearing the name, while nothing above
            // started a new one.
            if (mz_OnDownLoadFileName == "" && (m_DownLoadList.Count > 0 || m_ErrorList.Count > 0))
            {
                DownLoadFile();
            }
            // All files are done or given up: stop, clear the loader and run m_OkAct once, nulling
            // it so later Ticks do not repeat it.
            if (m_DownLoadList.Count <= 0 && m_ErrorList.Count <= 0)
            {
                m_isStop = true;
                m_Loader.Clear(true);
                if (m_OkAct != null)
                {
                    m_OkAct();
                    m_OkAct = null;
                }
            }
        }
    }

    /// <summary>
    /// 下载起始
    /// </summary>
    private void DownLoadFile()
    {
        // Takes the head of m_DownLoadList, else of m_ErrorList; when both are empty the in-flight
        // name stays empty and nothing starts. The result comes back through OnLoadOK.
        if (!Directory.Exists(mz_OutPutPath)) Directory.CreateDirectory(mz_OutPutPath);
        m_isStop = false;
        mz_OnDownLoadFileName = "";
        if (m_DownLoadList.Count > 0)
        {
            mz_OnDownLoadFileName = m_DownLoadList[0];
        }
        else if (m_ErrorList.Count > 0)
        {
            mz_OnDownLoadFileName = m_ErrorList[0];
        }
        if (mz_OnDownLoadFileName != "")
        {
            m_Dic[mz_OnDownLoadFileName].m_isOnLoad = true;
            m_Loader.DownLoadFileCompleted = OnLoadOK;
            m_Loader.DownLoadFileAsync(mz_DownLoadUrl, mz_OnDownLoadFileName, mz_OutPutPath, 10240);
        }
    }

    /// <summary>
    /// Moves a name to the front of m_DownLoadList, pulling it out of m_ErrorList if it is there.
    /// Only the first call per file does this, since m_isFast stays set. The name must be in m_Dic
    /// or the indexer throws KeyNotFoundException. A transfer already in flight is not interrupted.
    /// </summary>
    public void SetFileFast(string Name)
    {
        if (!m_Dic[Name].m_isFast)
        {
            m_Dic[Name].m_isFast = true;
            m_ErrorList.Remove(Name);
            m_DownLoadList.Remove(Name);
            m_DownLoadList.Insert(0, Name);
        }
    }

    public void SetSpeed(int Spd)
    {
        if (m_Loader != null)
        {
            // Zero or negative speeds are ignored.
            if (Spd > 0)
            {
                m_Loader.SetSpeed(Spd);
            }
        }
    }

    /// <summary>
    /// 开始或继续下载
    /// </summary>
    public void Begin()
    {
        m_isStop = false;
        if (m_Loader != null)
        {
            // Starts a transfer only when none is in flight, so calling Begin twice does not start
            // a second one.
            if (mz_OnDownLoadFileName == "") DownLoadFile();
        }
    }

    public void Stop()
    {
        m_isStop = true;
        if (m_Loader != null)
        {
            m_Loader.Stop();
            // Clearing the name lets Begin or Tick restart from the head of the queues.
            mz_OnDownLoadFileName = "";
        }
    }

    public void OnLoadOK(string Name, int State, string Err)
    {
        // State 0 is success: the name is only queued here and Tick checks it later. Any other
        // state moves the name to the end of m_ErrorList.
        if (State == 0)
        {
            lock (lock0)
            {
                m_LoadOKList.Add(Name);
                mz_OnDownLoadFileName = "";
            }
        }
        else
        {
            lock (lock0)
            {
                m_DownLoadList.Remove(Name);
                m_ErrorList.Remove(Name);
                m_ErrorList.Add(Name);
                mz_OnDownLoadFileName = "";
            }
        }
    }

    /// <summary>
    /// 获取MD5
    /// </summary>
    /// <param name="f"></param>
    /// <returns></returns>
    public static string md5File(string f)
    {
        try
        {
            string result = "";
            using (FileStream fs = new FileStream(f, FileMode.Open, FileAccess.Read))
            {
                // Reads the whole file into memory and returns the hash as lowercase hex, 32
                // characters for MD5's 16 bytes.
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                byte[] hashBytes = md5.ComputeHash(bytes);
                StringBuilder strBuild = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    strBuild.Append(hashBytes[i].ToString("x2"));
                }
                result = strBuild.ToString();
            }
            return result;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public long DownLoadSize
    {
        get
        {
            // Bytes of verified files plus the bytes of the current transfer so far.
            return m_DloadSize + m_Loader.m_LoadedSize;
        }
    }

    public float DownLoadPer
    {
        get
        {
            // Fraction from 0 to 1; for example, 150 verified bytes plus 50 in flight out of 400
            // gives 0.5. With m_AllSize at 0 the double division yields NaN, or infinity if bytes
            // were loaded.
            return (float)((m_DloadSize + m_Loader.m_LoadedSize) / (double)m_AllSize);
        }
    }

    public int DownLoadSpeed
    {
        get
        {
            // Keeps the last positive reading, so a momentary zero from the loader does not show
            // as zero.
            if (m_Loader._CurSpeed > 0) m_CurSpeed = m_Loader._CurSpeed;
            return m_CurSpeed;
        }
    }
    /// <summary>
    /// 下载成功后重新更新
    /// </summary>
    public static Dictionary<string, DownloadFile> ms_UpdateFileList = new Dictionary<string, DownloadFile>();
    /// <summary>
    /// Rewrites filelistUpdate as name,md5| records; for example, two entries give "a,x|b,y|".
    /// </summary>
    public static void ResetUpdateFile()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("");
        foreach (var item in ms_UpdateFileList)
        {
            sb.Append(item.Value.name);
            sb.Append(",");
            sb.Append(item.Value.md5);
            sb.Append("|");
        }
        File.WriteAllText(AppConst.resourcesPath + "filelistUpdate", sb.ToString());
    }
    public void ResetUpdateInfo(string name, string md5)
    {
        // Names not already in the list are ignored, and the file is not rewritten.
        if (ms_UpdateFileList.ContainsKey(name))
        {
            ms_UpdateFileList[name].md5 = md5;
            ResetUpdateFile();
        }
    }
}
