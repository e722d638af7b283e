/*
 * Downloads files over HTTP on a background thread, resuming from whatever part is already on
 * disk. In MWebClientModify, DownLoadFileAsync queues a request by file name and Load starts a
 * thread-pool worker if none is alive. Run takes entries in order and passes each to Load3WFile,
 * which sizes the remote file with a HEAD request, asks for the missing byte range, and appends
 * chunks through BinFile while throttling. Results go to DownLoadFileCompleted on the worker
 * thread, with code 0 for success and 1 after repeated failures. MWebClientSystem instead hands a
 * single download to System.Net.WebClient and reports through a callback of the same shape.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;

//多线程下载
public class MWebClientModify
{

    /// <summary>
    /// Upper bound in bytes per second: 10 × 1024 × 1024 = 10485760. Limits given in KB are
    /// multiplied by 1024 and capped at this value.
    /// </summary>
    public static int ms_MaxSpeed = 1024 * 1024 * 10;             //Byte
    /// <summary>
    /// Size of the shared receive buffer, 32768 bytes; each Read fills at most this much before the
    /// chunk is appended to the file.
    /// </summary>
    public static int ms_MaxBuffSize = 4 * 1024 * 8;               // 32K
    /// <summary>
    /// Guards m_DownList and the success callbacks between callers and the worker thread.
    /// </summary>
    private object lock0 = new object();

    private int m_MaxCnt;
    private int m_LoadCnt;
    private BinFile m_ReadFile;
    public bool m_isDone = true;
    private int m_SpeedLmt;
    /// <summary>
    /// Carries a new limit in bytes to the worker, which moves it into m_SpeedLmt at its next read
    /// and sets this back to 0.
    /// </summary>
    private int m_SpeedSet;
    private bool m_isStop;
    /// <summary>
    /// True while no worker runs; Load queues a new worker only in this state, and Run sets it
    /// again when it exits after idling.
    /// </summary>
    private bool m_isDead = true;
    /// <summary>
    /// Receives the file name, a result code (0 done, 1 failed) and an error message.
    /// </summary>
    public Action<string, int, string> DownLoadFileCompleted;
    private List<MDownLoadInfo> m_DownList = new List<MDownLoadInfo>();
    /// <summary>
    /// Starts at the bytes already on disk and grows with each chunk, so progress and speed include
    /// the resumed part.
    /// </summary>
    public int m_LoadedSize;
    private byte[] m_RecvBuff;
    private bool m_isException;
    private int m_ErrCnt;
    private long m_BeginTime;


    /// <summary>
    /// A request whose file name is still waiting in the queue is ignored; once the worker has
    /// taken that entry off, the same name can be queued again.
    /// </summary>
    private void AddLoadFile(MDownLoadInfo F)
    {
        lock (lock0)
        {
            for (int i = 0; i < m_DownList.Count; i++)
            {
                if (m_DownList[i].mz_FileName == F.mz_FileName)
                {
                    return;
                }
            }
            m_DownList.Add(F);
        }
    }

    /// <summary>
    /// SpeedLmt is in KB per second; 0 or less keeps the 10485760-byte maximum. For example, 200
    /// gives 204800 bytes, while 20000 gives 20480000 and is capped to 10485760.
    /// </summary>
    public void DownLoadFileAsync(string Url, string FileName, string OutPath, int SpeedLmt = 0)
    {
        MDownLoadInfo m_Down = new MDownLoadInfo();
        m_Down.mz_DownLoadUrl = Url;
        m_Down.mz_FileName = FileName;
        m_Down.mz_OutPath = OutPath;
        AddLoadFile(m_Down);

        m_SpeedLmt = ms_MaxSpeed;
        m_SpeedSet = 0;
        m_ErrCnt = 0;
        if (SpeedLmt > 0)
        {
            m_SpeedSet = SpeedLmt * 1024;
            if (m_SpeedSet > ms_MaxSpeed) m_SpeedSet = ms_MaxSpeed;
        }
        // The buffer is made once and reused for every file; Clear(true) drops it, and the next
        // call here makes a new one.
        if (m_RecvBuff == null)
        {
            m_RecvBuff = new byte[ms_MaxBuffSize];
        }

        Load();

    }


    private void Load()
    {
        // If a worker is alive it picks the new entry up from the queue, so no second worker is
        // queued.
        if (m_isDead)
        {
            m_isDead = false;
            m_isStop = false;
            m_ErrCnt = 0;
            ThreadPool.QueueUserWorkItem(Run);
        }
    }

    private void Run(object obj)
    {
        // Time is kept in whole seconds: Ticks are 100 ns units, so dividing by 10000 gives
        // milliseconds and dividing again by 1000 gives seconds.
        int tmp = (int)(DateTime.Now.Ticks / 10000 / 1000);
        while (true)
        {
            // Drains the queue one file at a time; tmp is reset on each take, so the idle timer
            // counts from the last file taken.
            while (m_DownList.Count > 0)
            {
                tmp = (int)(DateTime.Now.Ticks / 10000 / 1000);
                MDownLoadInfo F = null;
                lock (lock0)
                {
                    // Checked again inside the lock because Stop can clear the list between the
                    // outer test and here.
                    if (m_DownList.Count > 0)
                    {
                        F = m_DownList[0];
                        m_DownList.RemoveAt(0);
                    }
                }
                // Retries the same file while the last attempt left m_isException set; a null
                // entry ends the loop.
                do
                {
                    if (F != null)
                    {
                        try
                        {
                            Load3WFile(F);
                        }
                        catch (Exception e)
                        {
                            m_isException = true;
                            m_ErrCnt++;
                            // A failure inside Load3WFile's try block adds one there and one here,
                            // so the count reaches 3 on the second such attempt. The file is then
                            // reported with code 1 and dropped, and the count is reset for the
                            // next file.
                            if (m_ErrCnt >= 3)
                            {
                                m_isException = false;
                                m_ErrCnt = 0;
                                if (DownLoadFileCompleted != null)
                                {
                                    DownLoadFileCompleted(F.mz_FileName, 1, e.Message);
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                    Thread.Sleep(1);
                } while (m_isException);

            }
            // With the queue empty the worker polls every millisecond. Once 5 seconds have passed
            // since it last took a file, it marks itself dead and returns, and the next
            // DownLoadFileAsync starts a new worker.
            Thread.Sleep(1);
            int ticks = (int)(DateTime.Now.Ticks / 10000 / 1000);
            if (Mathf.Abs(ticks - tmp) >= 5.0f) //5秒死就关闭
            {
                m_isDead = true;
                return;
            }
        }
    }




    private bool Load3WFile(MDownLoadInfo F)
    {
        // Per-file state is reset at each attempt, so the counters describe only the file being
        // fetched.
        m_isDone = false;
        m_LoadedSize = 0;
        m_isStop = false;
        m_isException = false;
        // Progress starts at the resumed bytes: for example, 3000000 bytes on disk of a
        // 10000000-byte file show 0.3 before any read.
        m_LoadCnt = FindLoadCnt(F);
        m_LoadedSize += m_LoadCnt;
        m_BeginTime = DateTime.Now.Ticks / 10000;

        System.Net.WebResponse F_ReadFromObj = null;
        System.IO.Stream F_StrmFromObj = null;
        try
        {
            string _sURL = F.mz_DownLoadUrl;
            m_MaxCnt = GetFileLength(_sURL);
            // A length the server does not give (-1) fails, so Run retries and reports code 1.
            if (m_MaxCnt < 0)
            {
                throw new System.Net.WebException("No file length: " + _sURL);
            }

            // Nothing is requested when the local file is at least as long as the remote one.
            if (m_LoadCnt >= m_MaxCnt)
            {
                lock (lock0)
                {
                    if (!m_isStop && DownLoadFileCompleted != null)
                    {
                        DownLoadFileCompleted(F.mz_FileName, 0, "");
                    }
                }
                m_isDone = true;
                m_isException = false;
                return true;
            }
            // Closes any handle left from FindLoadCnt or an earlier file, so appends start with a
            // fresh BinFile created by CreateFile.
            if (m_ReadFile != null)
            {
                m_ReadFile.Close();
            }

            m_ReadFile = null;
            if (m_MaxCnt > 0)
            {
                System.Net.HttpWebRequest F_ReadFromObj_req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_sURL);
                F_ReadFromObj_req.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
                F_ReadFromObj_req.Headers.Add("Accept-Encoding:gzip,deflate");
                F_ReadFromObj_req.Method = "GET";
                F_ReadFromObj_req.AllowAutoRedirect = false;
                F_ReadFromObj_req.CachePolicy = null;

                // Asks for bytes from m_LoadCnt to the end, so a 10000-byte file with 4000 bytes
                // on disk requests bytes 4000 onward.
                F_ReadFromObj_req.AddRange(m_LoadCnt);
                F_ReadFromObj = (System.Net.HttpWebResponse)F_ReadFromObj_req.GetResponse();
                // A server that ignores the range sends the whole file instead of 206 Partial
                // Content. The partial local file is then deleted and the counters go back to 0,
                // so the full body is written from the start.
                if (m_LoadCnt > 0 && ((System.Net.HttpWebResponse)F_ReadFromObj).StatusCode != System.Net.HttpStatusCode.PartialContent)
                {
                    System.IO.File.Delete(F.mz_OutPath + System.IO.Path.AltDirectorySeparatorChar + F.mz_FileName);
                    m_LoadedSize -= m_LoadCnt;
                    m_LoadCnt = 0;
                }
                F_StrmFromObj = F_ReadFromObj.GetResponseStream();
                int _iCnt = 0;
                while (true)
                {

                    // Checked before every read, so a stopped transfer ends after the chunk in
                    // progress, and its success callback is skipped below.
                    if (m_isStop)
                    {
                        break;
                    }
                    // Picks up a limit set by SetSpeed or DownLoadFileAsync while the transfer
                    // runs.
                    if (m_SpeedSet > 0)
                    {
                        m_SpeedLmt = m_SpeedSet;
                        m_SpeedSet = 0;
                    }

                    // Reads up to 32768 bytes; 0 means the body has ended.
                    int _iReadCnt = F_StrmFromObj.Read(m_RecvBuff, 0, m_RecvBuff.Length);
                    if (_iReadCnt <= 0)
                    {
                        break;
                    }
                    if (!CreateFile(F.mz_OutPath, F.mz_FileName, m_RecvBuff, _iReadCnt))
                    {
                        break;
                    }
                    _iCnt += _iReadCnt;
                    m_LoadedSize += _iReadCnt;
                    // After m_SpeedLmt bytes the thread sleeps one second. With a 204800-byte
                    // limit and full 32768-byte reads, the seventh read brings _iCnt to 229376 and
                    // triggers the pause.
                    if (_iCnt >= m_SpeedLmt)
                    {
                        _iCnt = 0;
                        System.Threading.Thread.Sleep(1000);
                    }

                }
                // The file, response and stream are released before reporting, so the file handle
                // is closed when the callback runs.
                if (m_ReadFile != null)
                {
                    m_ReadFile.Close();
                }
                m_ReadFile = null;
                if (F_ReadFromObj != null)
                {
                    F_ReadFromObj.Close();
                }
                F_ReadFromObj = null;
                if (F_StrmFromObj != null)
                {
                    F_StrmFromObj.Close();
                }
                F_StrmFromObj = null;
                // The callback runs under lock0 on the worker thread, not Unity's main thread, so
                // handlers that touch Unity objects need to pass that work to the main thread.
                lock (lock0)
                {
                    if (!m_isStop && DownLoadFileCompleted != null)
                    {
                        DownLoadFileCompleted(F.mz_FileName, 0, "");
                    }
                }
                m_isDone = true;
                m_isException = false;
            }
        }
        catch (Exception e)
        {
            // Closes whatever was opened, marks the attempt failed and rethrows, so Run chooses
            // between a retry and reporting code 1.
            if (m_ReadFile != null)
            {
                m_ReadFile.Close();
            }
            m_ReadFile = null;
            if (F_ReadFromObj != null)
            {
                F_ReadFromObj.Close();
            }
            F_ReadFromObj = null;
            if (F_StrmFromObj != null)
            {
                F_StrmFromObj.Close();
            }
            m_isDone = false;
            m_isException = true;
            m_ErrCnt++;
            throw e;
        }
        return true;
    }

    /// <summary>
    /// Gives the resume offset: the size BinFile.Size reports for an existing output file, or 0
    /// when the file does not exist.
    /// </summary>
    private int FindLoadCnt(MDownLoadInfo F)
    {
        if (m_ReadFile != null)
        {
            m_ReadFile.Close();
        }
        int _iCnt = 0;
        if (System.IO.File.Exists(F.mz_OutPath + System.IO.Path.AltDirectorySeparatorChar + F.mz_FileName))
        {
            m_ReadFile = new BinFile();
            _iCnt = m_ReadFile.Size(F.mz_OutPath + System.IO.Path.AltDirectorySeparatorChar, F.mz_FileName);
            m_ReadFile.Close();
            return _iCnt;
        }
        return 0;
    }

    /// <summary>
    /// HEAD request with a 5-second timeout. A non-200 status returns -1, as ContentLength is when
    /// the server sends none.
    /// </summary>
    private int GetFileLength(string Url)
    {
        System.Net.HttpWebRequest F_ReadFromObj_req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
        F_ReadFromObj_req.Method = "HEAD";
        F_ReadFromObj_req.Timeout = 5000;
        System.Net.HttpWebResponse F_ReadFromObj = (System.Net.HttpWebResponse)F_ReadFromObj_req.GetResponse();

        if ((int)F_ReadFromObj.StatusCode == 200)
        {
            int _AllSize = (int)F_ReadFromObj.ContentLength;
            F_ReadFromObj.Close();
            return _AllSize;
        }
        return -1;
    }

    /// <summary>
    /// Appends Cnt bytes from the buffer to the output file. The BinFile is created on first use
    /// and kept for later chunks; a write error propagates to Load3WFile's catch and from there to
    /// Run's retry.
    /// </summary>
    private bool CreateFile(String zPath, String Name, byte[] bts, int Cnt)
    {
        bool isOK = true;
        if (m_ReadFile == null)
        {
            m_ReadFile = new BinFile();
        }
        try
        {
            m_ReadFile.WriteApp(zPath + System.IO.Path.AltDirectorySeparatorChar, Name, bts, Cnt);
        }
        catch (Exception e)
        {
            isOK = false;
            throw e;
        }
        return isOK;
    }


    /// <summary>
    /// Ends the current transfer at its next read check and empties the queue; files still queued
    /// are dropped without a callback.
    /// </summary>
    public void Stop()
    {
        m_isStop = true;
        lock (lock0)
        {
            m_DownList.Clear();
        }
    }

    /// <summary>
    /// Spd is in KB per second, and a negative value means the maximum. The value takes effect at
    /// the worker's next read; for example, 512 gives 524288 bytes.
    /// </summary>
    public void SetSpeed(int Spd)
    {
        if (Spd < 0) Spd = ms_MaxSpeed;
        else Spd = Spd * 1024;
        if (Spd > ms_MaxSpeed) Spd = ms_MaxSpeed;
        m_SpeedSet = Spd;
    }

    /// <summary>
    /// Fraction of the remote length, normally 0 to 1; it is 0 until a length is known.
    /// </summary>
    public float _DownPercent
    {
        get
        {
            if (m_MaxCnt <= 0) return 0;
            return (float)m_LoadedSize / m_MaxCnt;
        }
    }

    public int _AllSize
    {
        get
        {
            return m_MaxCnt;
        }
    }

    public int _LoadSize
    {
        get
        {
            return m_LoadedSize;
        }
    }

    /// <summary>
    /// Average bytes per whole second since the file started, counting resumed bytes. For example,
    /// 3000000 bytes after 2.7 s gives sed = 2 and a result of 1500000; under one second it returns
    /// the raw byte count.
    /// </summary>
    public int _CurSpeed
    {
        get
        {
            long ms = DateTime.Now.Ticks / 10000;
            int sed = (int)(Math.Abs(ms - m_BeginTime) / 1000);
            if (sed > 0)
            {
                return _LoadSize / sed;
            }
            else
            {
                return _LoadSize;
            }
        }
    }
    /// <summary>
    /// 请求结束后，可进行资源释放
    /// </summary>
    public void Clear(bool isClearBuff = true)
    {
        // Also removes DownLoadFileCompleted, so it must be set again before reuse; pass false to
        // keep the receive buffer.
        m_LoadCnt = 0;
        m_MaxCnt = 0;
        m_isDone = true;
        m_isException = false;
        DownLoadFileCompleted = null;
        m_LoadedSize = 0;
        m_isStop = false;
        if (isClearBuff) m_RecvBuff = null;
        m_ErrCnt = 0;
        m_BeginTime = 0;
        if (m_ReadFile != null)
        {
            m_ReadFile.Close();
        }
        m_ReadFile = null;
    }
}

//多线程下载,多文件
public class MWebClientSystem
{
    public Action<string, int, string> DownLoadFileCompleted;
    public string mDUrl = "";
    public string mOutPutPath = "";
    public string mFileName = "";
    private System.Net.WebClient mCurClient;

    /// <summary>
    /// A new call disposes the previous client first. An empty FileName is replaced by the Url's
    /// hash code. The path is OutPath without trailing slashes plus '/' plus the name, so 'data/'
    /// and 'a.bin' give 'data/a.bin'.
    /// </summary>
    public void DownLoadFileAsync(string Url, string FileName, string OutPath)
    {
        mDUrl = Url;
        mOutPutPath = OutPath;
        mFileName = FileName;
        if (string.IsNullOrEmpty(FileName))
        {
            mFileName = Url.GetHashCode().ToString();
        }
        mOutPutPath = mOutPutPath.TrimEnd('/');
        mOutPutPath += "/" + mFileName;

        //首先把之前的指定为空类，方便重用
        if (mCurClient != null)
        {
            mCurClient.Dispose();
            mCurClient = null;
        }
        using (System.Net.WebClient client = mCurClient = new System.Net.WebClient())
        {
            mCurClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadCompleted);
            mCurClient.DownloadFileAsync(new Uri(mDUrl), mOutPutPath);
        }
    }

    private void DownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        if (DownLoadFileCompleted != null)
        {
            // Reports with the file name; a failed or cancelled download gives code 1.
            if (e.Error != null || e.Cancelled)
            {
                DownLoadFileCompleted(mFileName, 1, e.Error != null ? e.Error.Message : "Cancelled");
            }
            else
            {
                DownLoadFileCompleted(mFileName, 0, "");
            }
        }
    }

    public void Clear()
    {
    }

}
