/*
 * Downloads files over HTTP into local folders; each client keeps its own queue and all clients
 * share one static pool of background MThreads. DownLoadFileAsync queues an MDownLoadInfo, sets
 * the speed limit and receive buffer, and registers the client through DoTask, which also starts
 * another thread while the pool is below its cap. Each thread calls OnRun, which picks an idle
 * client round-robin under msLock; that client's Run takes one queued file and hands it to
 * Load3WFile. Load3WFile sends a HEAD request for the size, then a ranged GET from what is already
 * on disk, appends chunks through BinFile with throttling, and finally raises
 * DownLoadFileCompleted with status 0 or 1. DoW3Load skips the queue and threads and writes the
 * whole file through ResourceManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
/// <summary>
/// 下载器
/// </summary>
/// 
public class MWebClient
{
    /// <summary>
    /// Shared by all clients; threads are not tied to a client, and each serves whichever idle
    /// client OnRun finds next.
    /// </summary>
    private static List<MThread> msThreadPool = new List<MThread>();
    public bool useSysThreadPool = false;

    static int msThreadIndex = 0;
    public static List<MWebClient> msClientLst = new List<MWebClient>();
    public static int msDealIndex = 0;
    public static object msLock = new object();
    /// <summary>
    /// 10 MiB is the most bytes read before a one-second pause, and 1 MiB is the receive buffer
    /// size.
    /// </summary>
    public static int ms_MaxSpeed = (1024 * 1024 * 10);
    public static int ms_MaxBuffSize = 1024 * 1024;
    private object lock0 = new object();

    int m_MaxCnt;
    int m_LoadCnt;
    public bool m_isDone = true;
    public bool m_isDead = false;
    List<MDownLoadInfo> m_DownList = new List<MDownLoadInfo>();
    /// <summary>
    /// Status 0 means the received size matched and 1 means failure; the third argument is the
    /// exception message after repeated failure, otherwise empty.
    /// </summary>
    public Action<string, int, string> DownLoadFileCompleted = null;//item1 是下载文件名字，item 2 是下载状态
    public Action DownLoadTick;

    BinFile m_ReadFile = null;
    /// <summary>
    /// m_SpeedLmt is the number of bytes allowed between one-second pauses. m_SpeedSet holds a
    /// pending new limit, which the read loop copies in and then resets to 0; 0 means no change.
    /// </summary>
    int m_SpeedLmt = 0;
    int m_SpeedSet = 0;
    bool isOnLoad = false;
    /// <summary>
    /// Set and cleared under msLock so that at most one pool thread runs a client at a time.
    /// </summary>
    bool m_isRunning = false;
    /// <summary>
    /// Includes bytes already on disk when a download resumes, so progress and speed count them
    /// too.
    /// </summary>
    public int m_LoadedSize = 0;
    bool m_isStop = false;
    byte[] m_RecvBuff = null;
    bool m_isException = false;
    int m_ErrCnt = 0;

    //这两个变量，是为了计算下载速度的。
    long m_BeginTime = 0;
    long mLastDownLoadTm = 0;

    public static void DoTask(MWebClient w3)
    {
        if (w3 == null) return;

        lock (msLock)
        {
            if (!msClientLst.Contains(w3))
                msClientLst.Add(w3);
        }

        // Cap on pool threads: 5, or 2 when AppConst.IsImport. Each call adds at most one thread,
        // so three calls with an empty pool start three threads; once the cap is reached, no more
        // are added.
        int thrdCnt = 5;
        
        if(AppConst.IsImport)
        {
            thrdCnt = 2;
        }

        if (msThreadPool.Count < thrdCnt)
        {
            MThread td = new MThread();
            td.Start();

            msThreadPool.Add(td);
        }
    }

    public static void CloseAllThread()
    {
        if (msThreadPool != null)
        {
            foreach (MThread td in msThreadPool)
            {
                if (td != null)
                    td.Stop();
            }
        }

        // Registered clients stay in msClientLst; a later DoTask starts threads again.
        msThreadPool.Clear();
    }


    public static void OnRun(int ID)
    {
        {
            int dealIndex = 0;
            MWebClient worker = null;

            lock (msLock)
            {
                // Null or idle clients are removed while searching, so an empty list leaves worker
                // null. Clients already being run by another thread are skipped.
                int tried = 0;
                while (worker == null && msClientLst.Count > 0 && tried++ < msClientLst.Count)
                {
                    if (msDealIndex >= msClientLst.Count)
                        msDealIndex = 0;

                    dealIndex = msDealIndex++;

                    if (msClientLst[dealIndex] == null || (msClientLst[dealIndex] != null && msClientLst[dealIndex].IsDead()))
                    {
                        msClientLst.RemoveAt(dealIndex);
                    }
                    else if (!msClientLst[dealIndex].m_isRunning)
                    {
                        worker = msClientLst[dealIndex];
                        worker.m_isRunning = true;
                    }
                }
            }

            // Run happens outside msLock so other threads can pick other clients meanwhile.
            // finally clears m_isRunning even when Run throws, and the exception then reaches
            // MThread, which swallows it.
            if (worker != null)
            {
                try
                {
                    worker.Run(ID);
                }
                finally
                {
                    lock (msLock)
                    {
                        worker.m_isRunning = false;
                    }
                }
            }
        }
    }

    void AddLoadFile(MDownLoadInfo F)
    {
        lock (lock0)
        {
            for (int ii = 0; ii < m_DownList.Count; ii++)
            {
                // A second file with the same output name is ignored even if its URL differs; the
                // first queued entry stays.
                if (m_DownList[ii]._outPutFileName == F._outPutFileName)
                {
                    return;
                }
            }

            m_DownList.Add(F);
        }
    }

    public void DownLoadFileAsyncByW3(string Url, string FileName, string OutPath, int SpeedLmt, bool useW3)
    {
        if (useW3)
        {
            DoW3Load(Url, FileName, OutPath);
        }
        else
        {
            DownLoadFileAsync(Url, FileName, OutPath, SpeedLmt);
        }
    }

    public void DownLoadFileAsync(string Url, string FileName, string OutPath, int SpeedLmt = 0)
    {
        MDownLoadInfo DwnF = new MDownLoadInfo();
        DwnF.mz_DownLoadUrl = Url;
        DwnF.mz_FileName = FileName;
        DwnF.mz_HashName = "";
        if(string.IsNullOrEmpty(DwnF.mz_FileName))
        {
            // With no file name, the URL's string hash becomes the output name.
            DwnF.mz_HashName = Url.GetHashCode().ToString();
        }

        DwnF.mz_OutPath = OutPath;
        AddLoadFile(DwnF);
        // Each call resets the limit to ms_MaxSpeed. A positive SpeedLmt is in KiB, so 512 queues
        // 524,288 bytes between pauses, capped at ms_MaxSpeed; the new limit takes effect when the
        // read loop next starts a chunk.
        m_SpeedLmt = ms_MaxSpeed;
        m_SpeedSet = 0;

        m_ErrCnt = 0;

        if (SpeedLmt > 0)
        {
            m_SpeedSet = SpeedLmt * 1024;
            if (m_SpeedSet > ms_MaxSpeed) m_SpeedSet = ms_MaxSpeed;
        }

        // The buffer is allocated once per client and reused across downloads unless Clear drops
        // it.
        if (m_RecvBuff == null)
        {
            m_RecvBuff = new byte[ms_MaxBuffSize];
        }

        Load();
    }

    void Load()
    {
        MWebClient.DoTask(this);
    }

    /// <summary>
    /// 获取秒级别的Tick
    /// </summary>
    /// <returns></returns>
    static int GetTickScend()
    {
        // A tick is 100 ns, so dividing by 1,000,000 counts tenths of a second, and % 36000 keeps
        // the result in 0..35999, one hour's worth.
        int nowTick_Scend = (int)(DateTime.Now.Ticks / 1000 / 1000 % 36000);

        return nowTick_Scend;
    }

    void Run(object obj)
    {
        try
        {
            // One call handles at most one queued file; OnRun must pick this client again for the
            // next one.
            if (m_DownList.Count > 0)
            {
                MDownLoadInfo F = null;

                m_ErrCnt = 0;
                lock (lock0)
                {
                    if (m_DownList.Count > 0)
                    {
                        F = m_DownList[0];
                        m_DownList.RemoveAt(0);
                    }                    
                }

                // A thrown exception sets m_isException and repeats the loop; the second one
                // reports status 1 with its message and stops. A short download, where Load3WFile
                // returns false with m_isException set, also repeats but does not count toward
                // that limit.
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
                            if (m_ErrCnt > 1)
                            {
                                m_isException = false;
                                m_ErrCnt = 0;

                                if (DownLoadFileCompleted != null)
                                {
                                    DownLoadFileCompleted.Invoke(F._outPutFileName, 1, e.Message);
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
                }
                while (m_isException);
            }
            Thread.Sleep(1);
        }
        catch (Exception E)
        {
            throw E;
        }
    }

    bool Load3WFile(MDownLoadInfo F, bool isTry = true)
    {
        isOnLoad = true;
        m_isDone = false;
        m_LoadedSize = 0;
        m_isStop = false;
        m_isException = false;
        m_LoadCnt = 0;

        // A new load deletes any local file first; otherwise the existing file's size becomes the
        // resume point m_LoadCnt.
        if (F.isNewLoad)
        {
            DelLocalFile(F);
        }
        else
        {
            m_LoadCnt = FindLoadCnt(F);
        }
        m_LoadedSize += m_LoadCnt;

        m_BeginTime = GetTickScend();

        WebResponse w3 = null;
        System.IO.Stream objStream = null;
        try
        {
            string url = F.mz_DownLoadUrl + F.mz_FileName;
            m_MaxCnt = GetFileLength(url);
            // A length the server does not give (-1) fails, so Run retries and reports status 1.
            if (m_MaxCnt < 0)
            {
                throw new WebException("No file length: " + url);
            }

            // A file that is already complete reports status 0 without a GET; this includes a
            // zero-length file, since 0 >= 0.
            if (m_LoadCnt >= m_MaxCnt)
            {
                lock (lock0)
                {
                    if (!m_isStop && DownLoadFileCompleted != null)
                    {
                        DownLoadFileCompleted.Invoke(F._outPutFileName, 0, "");
                    }
                }
                m_isDone = true;
                m_isException = false;

                return true;
            }

            if (m_ReadFile != null)
            {
                m_ReadFile.Close();
            }
            m_ReadFile = null;

            if (m_MaxCnt > 0)
            {
                ServicePointManager.DefaultConnectionLimit = 100;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                request.Headers.Add("Accept-Encoding:gzip,deflate");
                request.Method = "GET";
                request.CachePolicy = null;
                request.Timeout = 5000;
                // Requests only the bytes after m_LoadCnt, so a resumed file is appended rather
                // than rewritten, unless the server ignores the range and sends the whole body.
                request.AddRange(m_LoadCnt);
                w3 = request.GetResponse();
                // On a non-206 answer while resuming, for example a 200 with the full body while
                // 4,000 bytes are on disk, the partial file is deleted and both counters drop by
                // those bytes, so the body is written from the start.
                if (m_LoadCnt > 0 && ((HttpWebResponse)w3).StatusCode != HttpStatusCode.PartialContent)
                {
                    DelLocalFile(F);
                    m_LoadedSize -= m_LoadCnt;
                    m_LoadCnt = 0;
                }

                objStream = w3.GetResponseStream();
                {
                    int DownCnt = 0;
                    while (true)
                    {
                        if (m_isStop)
                        {
                            break;
                        }

                        // A limit set by SetSpeed or DownLoadFileAsync is applied here, between
                        // chunks.
                        if (m_SpeedSet > 0)
                        {
                            m_SpeedLmt = m_SpeedSet;
                            m_SpeedSet = 0;
                        }

                        int cnt = objStream.Read(m_RecvBuff, 0, m_RecvBuff.Length);

                        if (cnt <= 0)
                        {
                            break;
                        }

                        // Each chunk reopens the output file in append mode through
                        // BinFile.WriteApp and closes it again.
                        if (!CreateFile(F.mz_OutPath, F._outPutFileName, m_RecvBuff, cnt))
                        {
                            break;
                        }

                        DownCnt += cnt;
                        m_LoadedSize += cnt;

                        // After m_SpeedLmt bytes the thread sleeps a second; with a 524,288-byte
                        // limit and 65,536-byte reads, it sleeps after every eighth read.
                        if (DownCnt >= m_SpeedLmt)
                        {
                            DownCnt = 0;
                            Thread.Sleep(1000);
                        }
                        if (DownLoadTick != null)
                        {
                            DownLoadTick();
                        }
                        mLastDownLoadTm = GetTickScend();
                    }


                    if (m_ReadFile != null)
                    {
                        m_ReadFile.Close();
                    }
                    m_ReadFile = null;

                    if (w3 != null)
                    {
                        w3.Close();//close request
                    }
                    w3 = null;

                    if (objStream != null)
                    {
                        objStream.Close();
                    }

                    objStream = null;

                    m_isDone = true;
                    m_isException = false;
                    // With isTry, a size mismatch on a load that was not stopped returns false
                    // with m_isException set, so Run loops again; a stopped load reports nothing.
                    if (isTry && !m_isStop && m_LoadedSize != m_MaxCnt) 
                    {
                        m_isException = true;

                        return false;
                    }

                    lock (lock0)
                    {
                        if (!m_isStop && DownLoadFileCompleted != null)
                        {
                            DownLoadFileCompleted.Invoke(F._outPutFileName, (m_LoadedSize == m_MaxCnt ? 0 : 1), "");
                        }
                    }
                    isOnLoad = false;
                }
            }
        }
        catch (Exception E)
        {
            // The streams and the file are closed and the flags set before rethrowing, so Run
            // counts the failure.
            if (m_ReadFile != null)
            {
                m_ReadFile.Close();
            }
            m_ReadFile = null;

            if (w3 != null)
            {
                w3.Close();
            }
            w3 = null;

            if (objStream != null)
            {
                objStream.Close();
            }

            m_isDone = false;
            m_isException = true;
            isOnLoad = false;
            throw E;
        }

        return true;
    }

    int FindLoadCnt(MDownLoadInfo F)
    {
        if (m_ReadFile != null)
        {
            m_ReadFile.Close();
        }
        // The resume point is the size of the partial file at mz_OutPath/_outPutFileName, or 0
        // when there is none.
        if (File.Exists(F.mz_OutPath + Path.AltDirectorySeparatorChar + F._outPutFileName))
        {
            m_ReadFile = new BinFile();
            int sz = m_ReadFile.Size(F.mz_OutPath + Path.AltDirectorySeparatorChar, F._outPutFileName);
            m_ReadFile.Close();
            return sz;
        }
        else
            return 0;
    }

    void DelLocalFile(MDownLoadInfo F)
    {
        if (m_ReadFile != null)
        {
            m_ReadFile.Close();
        }
        if (File.Exists(F.mz_OutPath + Path.AltDirectorySeparatorChar + F._outPutFileName))
        {
            File.Delete(F.mz_OutPath + Path.AltDirectorySeparatorChar + F._outPutFileName);
        }
    }

    /// <summary>
    /// HEAD request for the size. A non-200 status gives -1, as an unknown length does through
    /// ContentLength.
    /// </summary>
    int GetFileLength(string Url)
    {
        HttpWebRequest w2 = (HttpWebRequest)WebRequest.Create(Url);
        w2.Method = "HEAD";
        w2.Timeout = 5000;
        // GetResponse throws WebException for error statuses such as 404, so those reach Run as
        // failures rather than as -1.
        HttpWebResponse w3 = (HttpWebResponse)w2.GetResponse();
        if (w3.StatusCode == HttpStatusCode.OK)
        {
            int N = (int)w3.ContentLength;
            w3.Close();
            return N;
        }
        else
        {
            return -1;
        }
    }

    bool CreateFile(string zPath, string Name, byte[] bts, int Cnt)
    {
        bool bSuc = true;
        if (m_ReadFile == null)
        {
            m_ReadFile = new BinFile();
        }

        try
        {

            m_ReadFile.WriteApp(zPath + Path.AltDirectorySeparatorChar, Name, bts, Cnt);
        }
        catch (Exception E)
        {
            bSuc = false;
            throw E;
        }

        return bSuc;
    }

    public void Stop()
    {
        mLastDownLoadTm = 0;

        // The read loop checks m_isStop before each chunk, so the current file stops at the next
        // chunk boundary and its completion is not reported; queued files are dropped.
        m_isStop = true;
        lock (lock0)
        {
            m_DownList.Clear();
        }
    }

    public void SetSpeed(int Spd)
    {
        // Spd is in KiB. A negative value means ms_MaxSpeed, SetSpeed(2048) gives 2,097,152 bytes,
        // and 0 gives 0, which the read loop treats as no change.
        if (Spd < 0) Spd = ms_MaxSpeed;
        else Spd *= 1024;

        if (Spd > ms_MaxSpeed) Spd = ms_MaxSpeed;

        m_SpeedSet = Spd;
    }

    public float _DownPercent
    {
        get
        {
            // Fraction from 0 to 1 that includes resumed bytes: 250,000 of 1,000,000 gives 0.25,
            // and it stays 0 while the size is unknown.
            if (m_MaxCnt <= 0) return 0;
            else return m_LoadedSize / (float)m_MaxCnt;
        }
    }

    public int _AllSize
    {
        get { return m_MaxCnt; }
    }
    public int _LoadSize
    {
        get { return m_LoadedSize; }
    }

    /// <summary>
    /// 单位是byte
    /// </summary>
    public int _CurSpeed
    {
        get
        {
            long dTime = GetTickScend();//tenths of a second, wrapping hourly
            int curTimeStamp = (int)((dTime - m_BeginTime + 36000) % 36000 / 10);//elapsed seconds

            // For example, m_BeginTime 35990 and now 10 give (10 - 35990 + 36000) % 36000 = 20
            // tenths, which is 2 seconds; under one second, the byte count itself is returned.
            if (curTimeStamp > 0)
            {
                return _LoadSize / curTimeStamp;
            }
            else
            {
                return _LoadSize;
            }
        }
    }

    public bool IsDead()
    {
        // An idle client with an empty queue counts as dead, and OnRun drops it from msClientLst.
        if (!isOnLoad && m_DownList.Count < 1) return true;

        return false;
    }

    //操作下载的那些状态数据，都不要存储，客户外继续使用了
    public void Clear(bool isClearBuff = true)
    {
        m_LoadCnt = 0;
        m_MaxCnt = 0;
        m_isDone = true;
        m_isException = false;
        DownLoadFileCompleted = null;
        m_LoadedSize = 0;
        m_isStop = false;
        // Passing false keeps the receive buffer for reuse; the download queue itself is not
        // cleared here.
        if (isClearBuff) m_RecvBuff = null;

        m_ErrCnt = 0;
        m_BeginTime = 0;

        if (m_ReadFile != null)
        {
            m_ReadFile.Close();
        }
        m_ReadFile = null;
        DownLoadTick = null;
    }

    public void DoW3Load(string url, string fname, string outPath)
    {
        if(string.IsNullOrEmpty(fname))
        {
            fname = url.GetHashCode().ToString();
        }

        // Runs outside the queue and thread pool; ResourceManager.W3Load calls OnW3Loaded when
        // done.
        ResourceManager.instance.W3Load(url,fname, outPath, OnW3Loaded);
    }

 
    void OnW3Loaded(string url, string fname, string outPath, WWW w3)
    {
        string loadPath = outPath + "/" + fname;
        // The whole response is written to outPath/fname, replacing any existing file; status is 0
        // when w3.error is empty, else 1.
        File.WriteAllBytes(loadPath, w3.bytes);
        if (DownLoadFileCompleted != null)
        {
            DownLoadFileCompleted.Invoke(fname, string.IsNullOrEmpty(w3.error) ? 0 : 1, "");
        }
    }
}
