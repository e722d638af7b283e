/*
 * Downloads images by URL through a pool of up to ten web clients and hands each caller a local
 * file path. AddNewLoadTask queues work. Each Update assigns queued tasks to idle clients, then
 * drains the done and failed lists that client callbacks fill under lock0, then times out tasks
 * that run too long. StandardSaveFile moves a finished file to a GIF or texture location,
 * optionally reduces it to a thumbnail, and the callback receives that path; failures and timeouts
 * pass an empty string.
 */
using System.IO;
using Cysharp.Threading.Tasks;
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

public struct DownloadResult
{
    public string url;
    public int fileType;
    public string localPath;

    /// <summary>
    /// Counts as success only when the callback delivered a non-empty path. Timeouts, a third
    /// failure and save errors deliver an empty string, and rejected file types deliver null.
    /// </summary>
    public bool IsSuccess()
    {
        return !string.IsNullOrEmpty(localPath);
    }
}

public class TextureLoader : MonoBehaviour
{
    public static TextureLoader Inst;
    /// <summary>
    /// Maps each pooled client to the URL it is downloading; an empty string marks the client as
    /// idle.
    /// </summary>
    private Dictionary<MWebClient, string> workerStore = new Dictionary<MWebClient, string>();
    /// <summary>
    /// Holds clients abandoned by a timeout, keyed by URL. They are kept out of the pool so that a
    /// fresh client can take their slot while their late completion is still pending.
    /// </summary>
    private Dictionary<string, MWebClient> hardWorkerStore = new Dictionary<string, MWebClient>();
    
    private List<TextureLoadTask> taskList = new List<TextureLoadTask>();
    /// <summary>
    /// Holds tasks that have been dispatched and have not yet succeeded, failed three times or
    /// timed out.
    /// </summary>
    private Dictionary<string, TextureLoadTask> loadingTaskStore = new Dictionary<string, TextureLoadTask>();
    /// <summary>
    /// Holds tasks that were given up on; a late success for one of these is still saved and
    /// reported.
    /// </summary>
    private Dictionary<string, TextureLoadTask> failedTaskStore = new Dictionary<string, TextureLoadTask>();
    private List<TextureLoadTask> timeOutList = new List<TextureLoadTask>();
    
    private List<string> doneList = new List<string>();
    private List<TextureLoadTask> failedList = new List<TextureLoadTask>();
    /// <summary>
    /// Counts failures per URL; the count is cleared when that URL completes.
    /// </summary>
    private Dictionary<string, int> failedMap = new Dictionary<string, int>();
    private int workerCount;
    object lock0 = new object();

    /// <summary>
    /// taskState 0 is normal. State 1 marks a task that was queued before a page change, and
    /// GetNextTask dispatches it only after all state-0 tasks. loadTime is the number of seconds
    /// since dispatch.
    /// </summary>
    public class TextureLoadTask
    {
        public string url;
        public string fileName;
        public string targetPath;
        public string destinationPath;
        public bool isThumbnail;
        public int fileType;
        public Action<string, int, string> onLoaded;
        public int taskState;
        public float loadTime;
    }

    private FilePathName _filePathName;
    private string DefaultTempLoadPath;

    public const string PageChange4TextureLoader = "UI_PageChange4TextureLoader";

    private void Awake()
    {
        Inst = this;
        workerCount = 10;
        _filePathName = FilePathName.Instance;
        directoryPath = _filePathName.GetSaveDirectory(false, "", true);
        DefaultTempLoadPath = _filePathName.GetSaveDirectory(true, "TextureTempLoad", true);
    }
    
    /// <summary>
    /// Cancels nothing: queued tasks only lose their place to newer ones, and requesting the same
    /// URL again restores state 0.
    /// </summary>
    private void OnPageChange()
    {
        Debugger.Log($"清理图片下载任务列表 = {taskList.Count}");
        for (int i = 0; i < taskList.Count; i++)
        {
            taskList[i].taskState = 1;
        }
    }

    public void CleanLoadList()
    {
        OnPageChange();
    }

    private string directoryPath;

    /// <summary>
    /// The number of seconds a dispatched task may run before Update gives up on it, measured by
    /// summing Time.deltaTime.
    /// </summary>
    const int OutTime = 5;

    void Update()
    {
        try
        {
            // 添加图片任务
            while (taskList.Count > 0)
            {
                MWebClient worker;
                // Dispatch continues until the queue is empty or all ten clients are busy.
                if (GetIdleWorker(out worker))
                {
                    var temp = GetNextTask();
                    if (temp == null)
                    {
                        continue;
                    }

                    //防止重复下载的情况，不应该会有同一时间添加同样下载任务
                    loadingTaskStore.TryAdd(temp.url, temp);
                    workerStore[worker] = temp.url;
                    // The callback only records the outcome under lock0; Update acts on it on a
                    // later frame.
                    worker.DownLoadFileCompleted = delegate(string Name, int State, string Err)
                    {
                        lock (lock0)
                        {
                            if (State == 0)
                            {
                                doneList.Add(temp.url);
                            }
                            else
                            {
                                Debug.LogWarning("图片下载失败 " + temp.url + " = " + Name +  " = " + Err);
                                failedList.Add(temp);
                            }
                        }
                    };
                    // Reset at every dispatch so that a retried task gets a full five seconds
                    // again.
                    temp.loadTime = 0;
                    bool needSecureGet = false;
                    if (AppConst.IsImport)
                        needSecureGet = true;
                    worker.DownLoadFileAsyncByW3(temp.url, temp.fileName, temp.targetPath, 0, needSecureGet);
                }
                else
                {
                    break;
                }
            }

            // 处理下载完成
            if (doneList.Count > 0)
            {
                // Ticks divided by 10000 gives milliseconds. Once more than 10 ms have been spent
                // saving, the remaining completions wait for the next frame.
                long st = System.DateTime.Now.Ticks / 10000;
                while (doneList.Count > 0)
                {
                    string doneUrl = doneList[0];
                    lock (lock0)
                    {
                        doneList.RemoveAt(0);
                    }
                    
                    TryMakeWorkerIdle(doneUrl);
                    //防止重复下载调用回调时任务已被转移的情况
                    TextureLoadTask doneTask = null;
                    if(loadingTaskStore.ContainsKey(doneUrl))
                    {
                        doneTask = loadingTaskStore[doneUrl];
                        ProcessTaskDone(doneTask);
                        loadingTaskStore.Remove(doneUrl);
                    }
                    else if (failedTaskStore.ContainsKey(doneUrl))
                    {
                        // A task that timed out or failed three times was moved here, but its
                        // download can still arrive. It is then saved, and its callback runs a
                        // second time, this time with a path.
                        doneTask = failedTaskStore[doneUrl];
                        ProcessTaskDone(doneTask);
                        failedTaskStore.Remove(doneUrl);
                        Debugger.Log($"标记失败的任务下载完成 {doneUrl}, failedTaskStore count = {failedTaskStore.Count}");
                    }
                    else
                    {
                        Debugger.LogWarning("不存在目标任务 " + doneUrl + "，不应该存在此状态");
                    }
                    if (failedMap.ContainsKey(doneUrl))
                    {
                        failedMap.Remove(doneUrl);
                    }

                    // 预防长时间卡帧
                    if (DateTime.Now.Ticks / 10000 - st > 10)
                    {
                        break;
                    }
                }
            }

            // 处理下载失败
            if (failedList.Count > 0)
            {
                // Each failure frees the client and counts the attempt. The first and second
                // failures (counts 1 and 2) requeue the task; the third reports an empty path and
                // moves the task to failedTaskStore. A requeued task keeps its loadingTaskStore
                // entry, because TryAdd on dispatch does not replace it.
                while (failedList.Count > 0)
                {
                    TextureLoadTask temp = failedList[0];
                    lock (lock0)
                    {
                        failedList.RemoveAt(0);
                    }
                    
                    //下载失败重试
                    TryMakeWorkerIdle(temp.url);
                    if (failedMap.ContainsKey(temp.url))
                    {
                        failedMap[temp.url]++;
                    }
                    else
                    {
                        failedMap.Add(temp.url, 1);
                    }
					
                    if(failedMap[temp.url] < 3)
                    {
                        taskList.Add(temp);
                    }
                    else
                    {
                        Debugger.LogWarning(temp.url + " 三次尝试下载失败");
                        if (loadingTaskStore.ContainsKey(temp.url))
                            InvokeCallback(loadingTaskStore[temp.url], string.Empty);
                        loadingTaskStore.Remove(temp.url);
                        failedTaskStore.TryAdd(temp.url, temp);
                    }
                }
            }

            //客户端主动判超时
            if (loadingTaskStore.Count > 0)
            {
                // Timed-out entries are gathered in timeOutList and removed after the loop,
                // because the dictionary cannot change while it is being enumerated. Each
                // timed-out client moves to hardWorkerStore so that the pool can create a
                // replacement.
                foreach (var task in loadingTaskStore)
                {
                    if (task.Value != null)
                    {
                        task.Value.loadTime += Time.deltaTime;
                        if (task.Value.loadTime > OutTime)
                        {
                            TryMakeWorkerIdle(task.Key, true);
                            InvokeCallback(task.Value, string.Empty);
                            timeOutList.Add(task.Value);
                        }
                    }
                }
                
                if (timeOutList.Count > 0)
                {
                    for (int i = 0; i < timeOutList.Count; i++)
                    {
                        loadingTaskStore.Remove(timeOutList[i].url);
                        failedTaskStore.TryAdd(timeOutList[i].url, timeOutList[i]);
                    }
                    timeOutList.Clear();
                }
            }
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message + "\n" + e.StackTrace + "\n请检查图片下载任务是否有异常，或者图片下载工具是否有异常");
            // Rethrows after logging, so the exception still propagates out of Update and the
            // remaining steps of this frame are skipped.
            throw;
        }
    }

    /// <summary>
    /// A callback that throws is logged and swallowed, so it cannot break Update's loops.
    /// </summary>
    private void InvokeCallback(TextureLoadTask task, string path)
    {
        try
        {
            task.onLoaded?.Invoke(task.url, task.fileType, path);
        }
        catch (Exception e)
        {
            Debugger.LogWarning(e);
        }
    }

    private void ProcessTaskDone(TextureLoadTask task)
    {
        // If saving throws, the failure is logged and the callback receives an empty path.
        try
        {
            StandardSaveFile(task);
            InvokeCallback(task, task.destinationPath);
        }
        catch (Exception e)
        {
            Debugger.LogWarning(e.Message);
            InvokeCallback(task, string.Empty);
        }
    }
    
    /// <summary>
    ///  添加新的图片加载任务
    /// </summary>
    public void AddNewLoadTask(string url, bool isThumbnail, Action<string, int, string> loadCallback)
    {
        // A URL that is already queued gains the extra callback and returns to the normal state. A
        // URL that is downloading just gains the callback. Any other URL, including one in
        // failedTaskStore, starts a new task.
        foreach (var t in taskList)
        {
            if (t.url == url)
            {
                t.onLoaded += loadCallback;
                t.taskState = 0;
                return;
            }
        }

        if (loadingTaskStore.ContainsKey(url))
        {
            loadingTaskStore[url].onLoaded += loadCallback;
        }
        else
        {
            var t = new TextureLoadTask
            {
                url = url,
                fileName = "",
                targetPath = DefaultTempLoadPath,
                isThumbnail = isThumbnail,
                onLoaded = loadCallback,
                taskState = 0,
                loadTime = 0
            };
            taskList.Add(t);
        }
    }
    
    public async UniTask<DownloadResult> AddNewLoadTaskAsync(string url, bool isThumbnail)
    {
        UniTaskCompletionSource<DownloadResult> source = new UniTaskCompletionSource<DownloadResult>();
        // TrySetResult keeps only the first outcome. A timed-out task reports an empty path first,
        // so a later successful save does not change the awaited result.
        AddNewLoadTask(url, isThumbnail, (a, fileType, localPath) =>
        {
            source.TrySetResult(new DownloadResult()
            {
                url = a,
                fileType = fileType,
                localPath = localPath
            });
        });
        return await source.Task;
    }

    /// <summary>
    /// 获取空闲加载器
    /// </summary>
    bool GetIdleWorker(out MWebClient worker)
    {
        worker = null;
        // An idle client is reused if there is one; otherwise a new client is created while the
        // pool holds fewer than workerCount. The caller marks the client busy by storing the URL.
        if (workerStore.Count == 0)
        {
            worker = new MWebClient();
            workerStore.Add(worker, string.Empty);

            return true;
        }

        foreach (var p in workerStore)
        {
            if (string.IsNullOrEmpty(p.Value))
            {
                worker = p.Key;
                return true;
            }
        }

        if (workerStore.Count < workerCount)
        {
            worker = new MWebClient();
            workerStore.Add(worker, string.Empty);
            
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 获取下一个任务
    /// </summary>
    TextureLoadTask GetNextTask()
    {
        if (taskList == null || taskList.Count == 0) return null;
        TextureLoadTask task = null;
        // Null entries are removed first. The earliest state-0 task is preferred; if there is
        // none, the earliest task of any state is taken. The result is null only when the list
        // ends up empty.
        for (int i = taskList.Count - 1; i >= 0; i--)
        {
            if (taskList[i] == null)
            {
                taskList.RemoveAt(i);
            }
        }

        for (int i = 0; i < taskList.Count; i++)
        {
            if (taskList[i].taskState == 0)
            {
                task = taskList[i];
                taskList.RemoveAt(i);
                return task;
            }
        }

        for (int i = 0; i < taskList.Count; i++)
        {
            task = taskList[i];
            taskList.RemoveAt(i);
            return task;
        }

        return task;
    }

    void TryMakeWorkerIdle(string url, bool createNew = false)
    {
        MWebClient worker = null;
        foreach (var kv in workerStore)
        {
            if (kv.Value == url)
            {
                worker = kv.Key;
                break;
            }
        }

        // With createNew, the client leaves the pool and is remembered by URL. When that URL later
        // completes or fails, no pooled client is found, and the remembered entry is dropped
        // instead.
        if (worker != null)
        {
            workerStore[worker] = string.Empty;
            if (createNew)
            {
                hardWorkerStore.TryAdd(url, worker);
                workerStore.Remove(worker);
            }
        }
        else
        {
            if (hardWorkerStore.ContainsKey(url))
            {
                hardWorkerStore.Remove(url);
                Debugger.LogWarning($"还剩余超时任务：{hardWorkerStore.Count} - {url}");
            }
            else
            {
                Debugger.LogWarning("没找到目标worker " + url);
            }
        }
    }

    void StandardCleanFile(TextureLoadTask temp)
    {
        // Saving and cleaning use the same temporary file: the URL's string hash code, under the
        // task's targetPath.
        var md5 = temp.url.GetHashCode().ToString();
        var fullName = Path.Combine(temp.targetPath, md5);
        if (!File.Exists(fullName))
        {
            Debugger.LogWarning("文件不存在 " + fullName);
        }
        else
        {
            File.Delete(fullName);
        }
    }
    void StandardSaveFile(TextureLoadTask temp)
    {
        var md5 = temp.url.GetHashCode().ToString();
        var fullName = Path.Combine(temp.targetPath, md5);
        if (!File.Exists(fullName))
        {
            Debugger.LogWarning("文件不存在 " + fullName);
        }
        else
        {
            temp.destinationPath = fullName;
            // GIFs go to the GIF location with fileType 1. Files reported as WEBP or as unknown
            // are deleted, and the callback receives null. Anything else is treated as a texture
            // with fileType 0. If the destination already exists, the temporary file is not moved
            // and the existing copy is reported.
            var fileType = FilePathName.GetFileType(fullName);
            string path;
            byte[] bytes = null;
            switch (fileType)
            {
                case "GIF":
                    temp.destinationPath = _filePathName.GetDownloadedGifSaveFullPath("", temp.url);
                        path = Path.GetDirectoryName(temp.destinationPath);
                    if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    if (!File.Exists(temp.destinationPath))
                    {
                        File.Move(fullName, temp.destinationPath);
                    }

                    temp.fileType = 1;
                    _filePathName.FileDic.TryAdd(md5, temp.fileType);
                    break;
                case "Unknown file type":
                case "WEBP":
                    File.Delete(fullName);
                    temp.destinationPath = null;
                    Debugger.LogWarning("图片下载文件保存 url = " + temp.url + " ; fileType = " + fileType);
                    break;
                default:
                    temp.fileType = 0;
                    temp.destinationPath = _filePathName.GetDownloadedTextureSaveFullPath("", temp.url);

                    if (!File.Exists(temp.destinationPath))
                    {
                        path = Path.GetDirectoryName(temp.destinationPath);
                        if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        File.Move(fullName, temp.destinationPath);
                    }
                
                    _filePathName.FileDic.TryAdd(md5, temp.fileType);

                    // The thumbnail is decoded from the saved texture, scaled to fit 270 by 270
                    // and written as a PNG to the thumbnail location. That location then becomes
                    // the path reported to the caller.
                    if (temp.isThumbnail)
                    {
                        string path1 = temp.destinationPath;
                        temp.destinationPath = _filePathName.GetDownloadedTextureSaveFullPath("thumbnail", temp.url);
                        bytes = _filePathName.ReadFileToBytes(path1);
                        // destinationPath already points at the thumbnail location here, so an
                        // early return reports that path even though no thumbnail was written.
                        if (bytes == null)
                        {
                            return;
                        }
                        var texture2d = new Texture2D(1, 1);
                        texture2d.name = "texture2d_load";
                        texture2d.LoadImage(bytes);
                        int tempW = 270;
                        int tempH = 270;

                        ScaleToFitLimitWH(texture2d.width, texture2d.height, tempW, tempH, out var tempDW, out var tempDH);
                        int w = (int)tempDW;
                        int h = (int)tempDH;
                        var compressed = CompressTexture(texture2d, w, h);
                        UnityEngine.Object.DestroyImmediate(texture2d);
                        texture2d = compressed;
                        if (!File.Exists(temp.destinationPath))
                        {
                            path = Path.GetDirectoryName(temp.destinationPath);
                            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            _filePathName.FileStreamTo(temp.destinationPath, texture2d.EncodeToPNG());
                        }

                        UnityEngine.Object.DestroyImmediate(texture2d);
                    }
                    break;
            }

            if (fileType == "Unknown file type"
                || fileType.StartsWith("Error"))
            {
                Debug.LogWarning("fileType = " + fileType + ", " + temp.url);
            }
        }
    }
    
    public static void ScaleToFitLimitWH(int texturedW, int texturedH, int maxW, int maxH, out float w, out float h)
    {
        // Rates are capped at 1, so images only shrink, and the smaller rate keeps the aspect
        // ratio. Example: 540×270 into 270×270 gives rates 0.5 and 1, so the result is 270×135;
        // 200×100 gives rates 1 and 1 and is returned unchanged.
        float rateW = Mathf.Min(1f, maxW * 1f / texturedW);
        float rateH = Mathf.Min(1f, maxH * 1f / texturedH);
        double precision = 0.0001;
        if (rateW == 1f && Math.Abs(rateH - 1) < precision)
        {
            w = texturedW;
            h = texturedH;
        }
        else
        {
            w = texturedW * Mathf.Min(rateW, rateH);
            h = texturedH * Mathf.Min(rateW, rateH);
        }
    }


    private Texture2D CompressTexture(Texture2D source, int width, int height)
    {
        Texture2D temp = new Texture2D(width, height);
        temp.name = "texture2d_Compress";
        for (int y = 0; y < temp.height; y ++)
        {
            for (int x = 0; x < temp.width; x ++)
            {
                // Nearest-neighbour sampling: each target pixel reads the source pixel at the same
                // relative position. For example, target x 1 of 270 from a 540-wide source reads
                // floor(1/270*540) = 2.
                int sourceX = Mathf.FloorToInt((float)x / (float)width * source.width);
                int sourceY = Mathf.FloorToInt((float)y / (float)height * source.height);
                Color color = source.GetPixel(sourceX, sourceY);
                temp.SetPixel(x, y, color);
            }
        }

        temp.Apply();
        return temp;
    }
}
