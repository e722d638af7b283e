/*
 * A Unity singleton component that owns the background worker threads and the per-path locks used
 * by FileReader and FileWriter, and forwards each public read and write call to them. Awake builds
 * the reader and writer bound to this instance and then starts threadCount background threads.
 * Each thread pulls FileOperation items from a blocking queue and dispatches them by IsReadMode.
 * The reader and writer call back into AddOperation to enqueue work and into GetFileLock to
 * serialize access to a path. Shutdown, also run from OnDestroy, stops intake, joins or aborts the
 * threads and drops the locks.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace S.Utility
{
    /// <summary>
    /// 文件系统
    /// </summary>
    public class FileSystem : MonoBehaviour
    {
        private static FileSystem _instance;
        
        public static FileSystem instance
        {
            get
            {
                // Unity's overloaded == also treats a destroyed instance as null, so the scene is
                // searched again and, failing that, a new GameObject is created. AddComponent runs
                // Awake at once, so in that case the threads start before the getter returns.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<FileSystem>();
                    if (_instance == null)
                    {
                        _instance = new GameObject("FileSystem").AddComponent<FileSystem>();
                    }

                    // DontDestroyOnLoad keeps the component, and so its worker threads, alive
                    // across scene loads.
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }

        private Thread[]                                  workerThreads;
        /// <summary>
        /// An unbounded queue shared by all worker threads. Reader and writer add to it from the
        /// caller's thread.
        /// </summary>
        private BlockingCollection<FileOperation>         blockingCollection = new BlockingCollection<FileOperation>();
        /// <summary>
        /// Holds one SemaphoreSlim(1,1) per path string, created on first use and kept until
        /// Shutdown. Paths are compared as exact strings, so two spellings of one file get separate
        /// locks.
        /// </summary>
        private ConcurrentDictionary<string, SemaphoreSlim> fileLocks = new ConcurrentDictionary<string, SemaphoreSlim>();

        /// <summary>
        /// FileReader uses this value for both the FileStream buffer and the size of each ReadAsync
        /// chunk; FileWriter uses it for its FileStream buffer.
        /// </summary>
        public int asyncBufferSize = 4096;
        
        public bool isShutdown { get; private set; }

        /// <summary>
        /// Read only in Awake, so changing it afterwards does not change the number of running
        /// threads.
        /// </summary>
        [SerializeField] int threadCount = 2;

        protected IFileReader reader { get; private set; }
        protected IFileWriter writer { get; private set; }


        protected void Awake()
        {
            workerThreads = new Thread[threadCount];
            
           
            // The reader and writer are set before any thread starts, because FileWorker reads
            // them for each operation it takes.
            SetReader(new FileReader().Init(this));
            
            SetWriter(new FileWriter().Init(this));
            
            for (int i = 0; i < threadCount; i++)
            {
                // Background threads do not keep the process alive; each one loops in FileWorker
                // until shutdown.
                Thread t = new Thread(FileWorker)
                {
                    Name = $"FileReader Worker【{i}】",
                    IsBackground = true,
                    Priority = System.Threading.ThreadPriority.BelowNormal // 根据需要设置线程优先级
                };
                workerThreads[i] = t;
                t.Start();
            }
                
            
        }
        
        /// <summary>
        /// 同步读取字节
        /// </summary>
        public IArgs<byte[]> ReadBytes(string path, IFileEncry fileEncry = null)
        {
            // These forwarding wrappers pass results, codes and exceptions straight through from
            // the current reader or writer.
            return reader.ReadBytes(path, fileEncry);
        }

        /// <summary>
        /// 异步读取字节
        /// </summary>
        public async Task<IArgs<byte[]>> ReadBytesAsync(string path, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            return await reader.ReadBytesAsync(path, fileEncry, cancelToken);
        }


        /// <summary>
        /// 同步读取文字
        /// </summary>
        public IArgs<string> ReadText(string path, IFileEncry fileEncry = null)
        {
            return reader.ReadText(path, fileEncry);
        }

        /// <summary>
        /// 异步读取文字
        /// </summary>
        public async Task<IArgs<string>> ReadTextAsync(string path, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            return await reader.ReadTextAsync(path, fileEncry, cancelToken);
        }


        /// <summary>
        /// 异步回调读取字节
        /// </summary>
        public void ReadBytesCallBack(string path, Action<IArgs<byte[]>> callBack = null, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            reader.ReadBytesCallBack(path, callBack, fileEncry, cancelToken);
        }

        /// <summary>
        /// 异步回调读取文字
        /// </summary>
        public void ReadTextCallBack(string path, Action<IArgs<string>> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            reader.ReadTextCallBack(path, callBack, fileEncry, cancelToken);
        }


        /// <summary>
        /// 同步写入字节
        /// </summary>
        public IArgs WriteBytes(string path, byte[] bytes, IFileEncry fileEncry = null)
        {
            return writer.WriteBytes(path, bytes, fileEncry);
        }

        /// <summary>
        /// 异步写入字节
        /// </summary>
        public async Task<IArgs> WriteBytesAsync(string path, byte[] bytes, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            return await writer.WriteBytesAsync(path, bytes, fileEncry, cancelToken);
        }


        /// <summary>
        /// 同步写入文字
        /// </summary>
        public IArgs WriteText(string path, string text, IFileEncry fileEncry = null)
        {
            return writer.WriteText(path, text, fileEncry);
        }

        /// <summary>
        /// 异步写入文字
        /// </summary>
        public async Task<IArgs> WriteTextAsync(string path, string text, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            return await writer.WriteTextAsync(path, text, fileEncry, cancelToken);
        }




        /// <summary>
        /// 异步回调写入字节
        /// </summary>
        public void WriteBytesCallBack(string path, byte[] bytes, Action<IArgs> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            writer.WriteBytesCallBack(path, bytes, callBack, fileEncry, cancelToken);
        }


        /// <summary>
        /// 异步回调写入文字
        /// </summary>
        public void WriteTextCallBack(string path, string text, Action<IArgs> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            writer.WriteTextCallBack(path, text, callBack, fileEncry, cancelToken);
        }

        /// <summary>
        /// Replacing the reader changes both the public read methods and the worker dispatch. A
        /// FileReader passed here still queues its async work through the FileSystem it was given
        /// in Init.
        /// </summary>
        public void SetReader(IFileReader fileReader)
        {
            reader = fileReader;
        }

        public void SetWriter(IFileWriter fileWriter)
        {
            writer = fileWriter;
        }

        /// <summary>
        /// Reverses the GetHashCode value that FileArgs stores as code.
        /// </summary>
        public FileCode ArgsToFileCode(IArgs args)
        {
            return (FileCode)args.code;
        }

        /// <summary>
        /// 关闭文件系统
        /// </summary>
        public void Shutdown()
        {
            // A second call, or a call before Awake has created the threads, does nothing.
            if (workerThreads == null || isShutdown)
                return;        
            isShutdown = true;

            //阻止添加新任务
            blockingCollection.CompleteAdding();
            
            // Each live thread gets 500 ms to leave its loop before Abort. TryTake wakes within
            // 1000 ms, or at once when adding is complete and the queue is empty.
            foreach (var t in workerThreads)
            {
                if (t.IsAlive)
                {
                    if (t.Join(500) == false)
                    {
                        t.Abort();
                    }
                }
            }
            
            blockingCollection?.Dispose();
            fileLocks?.Clear();
            
            // With workerThreads null and isShutdown set, any later call returns early.
            workerThreads = null;
        }
        
        // 添加任务到队列
        public void AddOperation(FileOperation op)
        {
            // Throws once Shutdown has run, because the collection has been completed and then
            // disposed.
            blockingCollection.Add(op);
        }


        public SemaphoreSlim GetFileLock(string path)
        {
            // Under contention GetOrAdd may run the factory more than once, but only one semaphore
            // is stored and returned for each path.
            return fileLocks.GetOrAdd(path, _ => new SemaphoreSlim(1, 1));
        }

        /// <summary>
        /// Stops the workers when the component or its GameObject is destroyed, which also happens
        /// at application exit.
        /// </summary>
        protected virtual void OnDestroy()
        {
            Shutdown();
        }


        // 工作线程的处理逻辑
        protected void FileWorker()
        {
            try
            {
                // The loop ends when Shutdown sets isShutdown or when the queue is completed and
                // empty. The 1000 ms TryTake timeout lets the flag be checked again.
                while (!isShutdown && !blockingCollection.IsCompleted)
                {
                    if (blockingCollection.TryTake(out var op, 1000))
                    {
                        // Both ProcessOperation implementations start async void work and return
                        // at their first await, so one thread can have several file operations in
                        // flight at once.
                        if (op.IsReadMode())
                        {
                            reader.ProcessOperation(op);
                        }
                        else
                        {
                            writer.ProcessOperation(op);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends this worker thread for good, while the other threads keep
                // running.
                Debug.LogError($"FileReader Error:{e}");
            }
        }
    }
}
