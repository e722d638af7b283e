/*
 * Reads files either directly on the calling thread or by queuing a ReadOperation onto the
 * FileSystem worker threads. The async methods register each operation in a static per-path
 * dictionary, hand it to FileSystem.AddOperation, and await a TaskCompletionSource. A worker later
 * calls ProcessOperation, which takes the per-path SemaphoreSlim from FileSystem, streams the file
 * in asyncBufferSize chunks, optionally decrypts, and completes the byte and/or text source. Init
 * must be called with a FileSystem before any async read, because queuing and locking both go
 * through it. The callback variants only await the async methods and then invoke the delegate.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace S.Utility
{
    /// <summary>
    /// 文件读取器
    /// </summary>
    public class FileReader : IFileReader, IProcessOperation
    {
        /// <summary>
        /// Static, so it is shared by every FileReader instance. It is keyed by path and holds the
        /// operation queued or running for that path, so a later async read of the same path can
        /// await it instead of queuing another.
        /// </summary>
        protected static ConcurrentDictionary<string, ReadOperation>       activeOpDict = new ConcurrentDictionary<string, ReadOperation>();
        /// <summary>
        /// Set by Init and null until then, so ReadBytesAsync, ReadTextAsync and OnProcessOp depend
        /// on Init having run.
        /// </summary>
        protected         FileSystem                                       fileSystem { get; private set; }

        /// <summary>
        /// Returns this so that construction and wiring can be chained, as FileSystem.Awake does.
        /// </summary>
        public IFileReader Init(FileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            return this;
        }

        /// <summary>
        /// 同步读取字节
        /// </summary>
        public virtual IArgs<byte[]> ReadBytes(string path, IFileEncry fileEncry = null)
        {
            // A missing file gives a NotFile result with null data rather than an exception; other
            // IO errors from ReadAllBytes propagate to the caller.
            if (!File.Exists(path))
            {
                return new FileArgs<byte[]>(FileCode.NotFile, null);
            }

            byte[] fileBytes;
            fileBytes = File.ReadAllBytes(path);

            if (fileEncry != null)
            {
                // Decryption works on the whole file in memory, after the full read.
                fileBytes = fileEncry.Decry(fileBytes);
            }

            return new FileArgs<byte[]>(FileCode.Success, fileBytes);
        }

        /// <summary>
        /// 同步读取文字
        /// </summary>
        public virtual IArgs<string> ReadText(string path, IFileEncry fileEncry = null)
        {
            if (!File.Exists(path))
            {
                return new FileArgs<string>(FileCode.NotFile, null);
            }

            // Without a decryptor File.ReadAllText is used, which detects a byte order mark; the
            // decrypted path below always decodes as UTF-8.
            if (fileEncry == null)
            {
                return new FileArgs<string>(FileCode.Success, File.ReadAllText(path));
            }

            byte[] bytes;
            bytes = File.ReadAllBytes(path);
            bytes = fileEncry.Decry(bytes);

            string text = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            return new FileArgs<string>(FileCode.Success, text);
        }

        /// <summary>
        /// 异步读取字节
        /// </summary>
        public virtual async Task<IArgs<byte[]>> ReadBytesAsync(string path, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            // A null or empty path fails at once, before the shared dictionary or the queue is
            // touched.
            if (string.IsNullOrEmpty(path))
            {
                return new FileArgs<byte[]>(FileCode.NotFile, null);
            }

            //先检查是否已经有相同路径的文件正在处理中

            ReadOperation op;
            // A stored null entry is removed, so the check below treats the path as free.
            if (activeOpDict.TryGetValue(path, out op))
            {
                if (op == null)
                    activeOpDict.TryRemove(path, out op);
            }

            // A new operation is built when nothing is registered for the path, or when the
            // registered one came from ReadTextAsync and has no byte source. In that second case
            // TryAdd returns false because the key exists, so the new op is queued but not
            // registered. A caller that joins an existing op awaits it, so its own fileEncry and
            // cancelToken are not used.
            if (op == null || op.binaryCompletionSource == null)
            {
                op = new ReadOperation()
                {
                    path              = path,
                    binaryCompletionSource = new TaskCompletionSource<IArgs<byte[]>>(),
                    fileEncry         = fileEncry,
                    cancellationToken = cancelToken
                };


                // 注册当前操作
                activeOpDict.TryAdd(path, op);

                fileSystem.AddOperation(op);
            }
            else
            {
                // Only an op that already has a binary source is joined here.
                if (op.binaryCompletionSource == null)
                    op.binaryCompletionSource = new TaskCompletionSource<IArgs<byte[]>>();
            }

            // Removing the entry once the result arrives lets the next read of this path queue
            // fresh work.
            var args = await op.binaryCompletionSource.Task;
            activeOpDict.TryRemove(path, out op);
            return args;
        }

        /// <summary>
        /// 异步读取文字
        /// </summary>
        public virtual async Task<IArgs<string>> ReadTextAsync(string path, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            if (string.IsNullOrEmpty(path))
            {
                return new FileArgs<string>(FileCode.NotFile, null);
            }

            //先检查是否已经有相同路径的文件正在处理中

            ReadOperation op;
            if (activeOpDict.TryGetValue(path, out op))
            {
                if (op == null)
                    activeOpDict.TryRemove(path, out op);
            }

            // Mirrors ReadBytesAsync: an op registered by a byte read has no text source, so a
            // text read of the same path queues its own operation.
            if (op == null || op.textCompletionSource == null)
            {
                op = new ReadOperation()
                {
                    path              = path,
                    textCompletionSource = new TaskCompletionSource<IArgs<string>>(),
                    fileEncry         = fileEncry,
                    cancellationToken = cancelToken
                };


                // 注册当前操作
                activeOpDict.TryAdd(path, op);   
                    
                fileSystem.AddOperation(op);
            }
            else
            {
                if (op.textCompletionSource == null)
                {
                    op.textCompletionSource = new TaskCompletionSource<IArgs<string>>();
                }
            }

            // The text result is awaited, and the dictionary entry is then removed in the same way
            // as in ReadBytesAsync.
            var args = await op.textCompletionSource.Task;    
                
            activeOpDict.TryRemove(path, out op);
            return args;
        }

        //异步回调读取字节
        public virtual async void ReadBytesCallBack(string path, Action<IArgs<byte[]>> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            // Because this method is async void, the callback runs after the await resumes on the
            // captured synchronization context, if there is one, and an exception from the read is
            // not returned to the caller.
            var result = await ReadBytesAsync(path, fileEncry, cancelToken);

            callBack?.Invoke(result);
        }

        //异步回调读取文字
        public virtual async void ReadTextCallBack(string path, Action<IArgs<string>> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            var result = await ReadTextAsync(path, fileEncry, cancelToken);

            callBack?.Invoke(result);
        }
        
        /// <summary>
        /// A worker thread hands over the op here. Because the method is async void, the worker's
        /// ProcessOperation call returns at the first await and the worker moves on while this read
        /// continues. Each exit path below completes whichever sources the op has.
        /// </summary>
        protected virtual async void OnProcessOp(ReadOperation op)
        {
            // For an op queued with no path, both sources complete as NotFile.
            if (string.IsNullOrEmpty(op.path))
            {
                op.binaryCompletionSource?.TrySetResult(new FileArgs<byte[]>(FileCode.NotFile, null));
                op.textCompletionSource?.TrySetResult(new FileArgs<string>(FileCode.NotFile, null));
                return;
            }

            // FileWriter takes the same lock through FileSystem.GetFileLock, so queued reads and
            // writes of one path string run one at a time.
            var fileLock = fileSystem.GetFileLock(op.path);
            bool lockTaken = false;
                
            byte[] fileBytes = null;

            try
            {
                // Waits at most 10000 ms for the path lock; false means the wait ran out. If the
                // token is cancelled during the wait, OperationCanceledException is thrown and
                // handled in the catch block.
                lockTaken = await fileLock.WaitAsync(10000, op.cancellationToken);
                        
                if (!lockTaken)
                {
                    if (op.cancellationToken.IsCancellationRequested)
                    {
                        op.textCompletionSource?.TrySetResult(new FileArgs<string>(FileCode.Cancel, null));
                        op.binaryCompletionSource?.TrySetResult(new FileArgs<byte[]>(FileCode.Cancel, null));    
                    }
                    else
                    {
                        op.textCompletionSource?.TrySetResult(new FileArgs<string>(FileCode.Timeout, null));
                        op.binaryCompletionSource?.TrySetResult(new FileArgs<byte[]>(FileCode.Timeout, null));    
                    }
                
                    Debug.LogError("FileReader ProcessOp Error:等待解锁超时");
                    return;
                }

                // Cancellation is checked again once the lock is held, since the op may have
                // waited both in the queue and for the lock.
                if (op.cancellationToken.IsCancellationRequested)
                {
                    op.textCompletionSource?.TrySetResult(new FileArgs<string>(FileCode.Cancel, null));
                    op.binaryCompletionSource?.TrySetResult(new FileArgs<byte[]>(FileCode.Cancel, null));
                    return;
                }
                    
                // The existence check runs under the lock, so a queued write to the same path has
                // finished first.
                if (!File.Exists(op.path))
                {
                    op.binaryCompletionSource?.TrySetResult(new FileArgs<byte[]>(FileCode.NotFile, null));
                    op.textCompletionSource?.TrySetResult(new FileArgs<string>(FileCode.NotFile, null));
                    return;
                }
                      
                //读取
                int bytesRead = 0;
                long fileLength;
                // The stream is opened for async IO (the final true argument) with FileShare.Read,
                // so other readers can still open the file while it is open here, but writers
                // cannot.
                using (var fileStream = new FileStream(op.path, 
                    FileMode.Open, 
                    FileAccess.Read, 
                    FileShare.Read, fileSystem.asyncBufferSize, true))
                {
                    fileLength = fileStream.Length;
                    // Array lengths are ints, so a file longer than int.MaxValue is not read here
                    // and is reported as FileToBig below.
                    if (fileLength <= int.MaxValue)
                    {
                        fileBytes = new byte[fileLength];
                        
                        // ReadAsync may return fewer bytes than requested, so the loop advances by
                        // readCount. Example: a 10000-byte file with asyncBufferSize 4096 is read
                        // as 4096, 4096, then 1808.
                        while (bytesRead < fileLength)
                        {
                            // Cancelling mid-read stops the loop, and the result is reported as
                            // Cancel below, after the stream is closed.
                            if (op.cancellationToken.IsCancellationRequested)
                                break;
                            
                            // 计算本次实际要读取的字节数
                            int bytesToRead = Mathf.Min((int)fileLength - bytesRead, fileSystem.asyncBufferSize);
                            
                            // 异步读取指定数量的字节
                            var readCount = await fileStream.ReadAsync(fileBytes, bytesRead, bytesToRead);
                            
                            // A zero count means the stream ended before fileLength bytes arrived;
                            // the loop stops and the rest of the array stays zero.
                            bytesRead += readCount;
                            
                            // 检查是否读到文件末尾
                            if (readCount == 0)
                                break;
                        }
                    }
                }

                if (op.cancellationToken.IsCancellationRequested)
                {
                    op.textCompletionSource?.TrySetResult(new FileArgs<string>(FileCode.Cancel, null));
                    op.binaryCompletionSource?.TrySetResult(new FileArgs<byte[]>(FileCode.Cancel, null));
                    return;
                }
                        
                // This check comes after the using block, so the stream is already closed;
                // fileBytes is still null in this case.
                if (fileLength > int.MaxValue)
                {
                    op.binaryCompletionSource?.TrySetResult(new FileArgs<byte[]>(FileCode.FileToBig, null));
                    op.textCompletionSource?.TrySetResult(new FileArgs<string>(FileCode.FileToBig, null));
                    return;
                }
                            
                // Decryption runs on the whole buffer, and its output is what both sources
                // receive.
                if (op.fileEncry != null && fileBytes != null)
                {
                    fileBytes = op.fileEncry.Decry(fileBytes);
                }
                        
                if (op.binaryCompletionSource != null)
                {
                    op.binaryCompletionSource.TrySetResult(new FileArgs<byte[]>(FileCode.Success, fileBytes));
                }

                // One disk read serves both kinds of waiter. The text is decoded as UTF-8 with
                // GetString, which does not strip a BOM, unlike the synchronous ReadText without a
                // decryptor.
                if (op.textCompletionSource != null)
                {
                    string text = System.Text.Encoding.UTF8.GetString(fileBytes, 0, fileBytes.Length);
                    op.textCompletionSource.TrySetResult(new FileArgs<string>(FileCode.Success, text));
                }
            }
            catch(Exception e)
            {
                // The exception is passed to the awaiting tasks, so the await in ReadBytesAsync or
                // ReadTextAsync rethrows it.
                fileBytes = null;
                op.binaryCompletionSource?.SetException(e);
                op.textCompletionSource?.SetException(e);
                        
                Debug.Log($"FileReader ProcessOp Error:{e}");
            }
            finally
            {
                // The lock is released only if the wait succeeded; releasing a SemaphoreSlim(1,1)
                // that was not taken would throw SemaphoreFullException.
                if (lockTaken)
                {
                    fileLock.Release();
                }
            }
        }


        /// <summary>
        /// FileSystem's worker thread calls this explicit interface entry for ops whose IsReadMode
        /// returns true.
        /// </summary>
        void IProcessOperation.ProcessOperation(FileOperation op)
        {
            OnProcessOp(op as ReadOperation);
        }
        
        /// <summary>
        /// One pending read per path. The completion source that is set depends on which async
        /// read method created it.
        /// </summary>
        protected class ReadOperation : FileOperation
        {
            public string                                 path  { get; set; }
            public IFileEncry                             fileEncry { get; set; }
            public CancellationToken                      cancellationToken { get; set; }
            /// <summary>
            /// The async read method that creates the op sets one of these two source fields. A
            /// null source means no caller is waiting for that form.
            /// </summary>
            public TaskCompletionSource<IArgs<byte[]>>    binaryCompletionSource;
            public TaskCompletionSource<IArgs<string>> textCompletionSource;

            /// <summary>
            /// FileSystem.FileWorker routes on this value; true sends the op to the reader.
            /// </summary>
            public bool IsReadMode()
            {
                return true;
            }
        }
        
    }
}
