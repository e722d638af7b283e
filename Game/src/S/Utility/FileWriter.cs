/*
 * Writes files either synchronously on the caller's thread or by queuing a WriteOperation to
 * FileSystem's worker threads and awaiting its TaskCompletionSource. Both forms delete an existing
 * file first or create its missing parent directory, and can encrypt the whole payload before
 * writing. The queued form takes the same per-path SemaphoreSlim that FileReader uses, so queued
 * reads and writes of one path string run one at a time, and it writes in chunkSize pieces. Init
 * must supply the FileSystem before any async write.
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
    /// 文件写入器
    /// </summary>
    public class FileWriter : IFileWriter, IProcessOperation
    {
        /// <summary>
        /// Sets how many bytes each WriteAsync call writes in a queued write; asyncBufferSize sets
        /// the FileStream buffer size separately.
        /// </summary>
        public int chunkSize = 81920;
        protected FileSystem fileSystem { get; private set; }

        public IFileWriter Init(FileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            return this;
        }


        /// <summary>
        /// 检查文件夹是否存在，不存在则创建
        /// </summary>
        private void CheckDirOrCreate(string path)
        {
            string dirPath = Path.GetDirectoryName(path);
            if (!Directory.Exists(dirPath))
            {
                // CreateDirectory also builds every missing intermediate folder on the way to the
                // file.
                Directory.CreateDirectory(dirPath);
            }
        }


        /// <summary>
        /// 同步写入字节
        /// </summary>
        public IArgs WriteBytes(string path, byte[] bytes, IFileEncry fileEncry = null)
        {
            // Encryption happens before the file is touched, so an encryptor that throws leaves
            // any old file in place.
            if (fileEncry != null)
            {
                bytes = fileEncry.Encry(bytes);
            }

            // The directory is checked only when the file did not already exist.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            else
            {
                CheckDirOrCreate(path);
            }

            File.WriteAllBytes(path, bytes);

            return new FileArgs(FileCode.Success);
        }

        /// <summary>
        /// 同步写入文字
        /// </summary>
        public IArgs WriteText(string path, string text, IFileEncry fileEncry = null)
        {
            // Without an encryptor, WriteAllText writes UTF-8 with no BOM. With one, the text
            // becomes UTF-8 bytes and goes through WriteBytes, so both match the decoding in
            // ReadText.
            if (fileEncry == null)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                else
                {
                    CheckDirOrCreate(path);
                }

                File.WriteAllText(path, text);

                return new FileArgs(FileCode.Success);
            }

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
            return WriteBytes(path, bytes, fileEncry);
        }


        /// <summary>
        /// 异步写入字节
        /// </summary>
        public async Task<IArgs> WriteBytesAsync(string path, byte[] bytes, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            // Each async write gets its own operation. Unlike reads, writes to the same path are
            // not merged; each one waits for the path lock on a worker.
            var op = new WriteOperation()
            {
                path                  = path,
                fileEncry             = fileEncry,
                cancellationToken     = cancelToken,
                completionSource      = new TaskCompletionSource<IArgs>(),
                bytes                 = bytes,
            };

            fileSystem.AddOperation(op);
         
            // The task completes when OnProcessOp sets a result, or faults with the exception it
            // caught.
            return await op.completionSource.Task;
        }

        /// <summary>
        /// 异步写入文字
        /// </summary>
        public async Task<IArgs> WriteTextAsync(string path, string text, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            // Only text is set, so OnProcessOp encodes it as UTF-8 on the worker side.
            var op = new WriteOperation()
            {
                path                       = path,
                fileEncry                  = fileEncry,
                cancellationToken          = cancelToken,
                completionSource           = new TaskCompletionSource<IArgs>(),
                text                       = text,
            };

            fileSystem.AddOperation(op);
         
            return await op.completionSource.Task;
        }




        /// <summary>
        /// 异步回调写入字节
        /// </summary>
        public async void WriteBytesCallBack(string path, byte[] bytes, Action<IArgs> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            // Because this method is async void, the callback runs after the await resumes on the
            // captured context, if there is one, and an exception from the write is not returned
            // to the caller.
            var args = await WriteBytesAsync(path, bytes, fileEncry, cancelToken);
            
            callBack?.Invoke(args);
        }


        /// <summary>
        /// 异步回调写入文字
        /// </summary>
        public async void WriteTextCallBack(string path, string text, Action<IArgs> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default)
        {
            var args = await WriteTextAsync(path, text, fileEncry, cancelToken);
            
            callBack?.Invoke(args);
        }
        
        /// <summary>
        /// Runs the write for one queued op. Because the method is async void, the worker thread
        /// continues once the first await yields.
        /// </summary>
        protected virtual async void OnProcessOp(WriteOperation op)
        {
            if (string.IsNullOrEmpty(op.path))
            {
                op.completionSource?.TrySetResult(new FileArgs(FileCode.NotFile));
                return;
            }

            // This is the same lock object that FileReader takes for this path string.
            var fileLock = fileSystem.GetFileLock(op.path);
            bool lockTaken = false;

            // 使用 ConcurrentDictionary 并锁住文件路径，确保当前操作不会和其他任务冲突

            try
            {
                // Waits at most 10000 ms for the path lock. If the token is cancelled during the
                // wait, OperationCanceledException is thrown and handled in the catch block.
                lockTaken = await fileLock.WaitAsync(10000, op.cancellationToken);

                if (!lockTaken)
                {
                    if (op.cancellationToken.IsCancellationRequested)
                    {
                        op.completionSource?.TrySetResult(new FileArgs(FileCode.Cancel));
                    }
                    else
                    {
                        op.completionSource?.TrySetResult(new FileArgs(FileCode.Timeout));
                    }

                    Debug.LogError("FileWriter ProcessOp Error:等待解锁超时或取消");
                    return;
                }

                // Cancellation is checked again once the lock is held. The steps after this do not
                // look at the token, since WriteAsync is called without it.
                if (op.cancellationToken.IsCancellationRequested)
                {
                    op.completionSource?.TrySetResult(new FileArgs(FileCode.Cancel));
                    return;
                }

                var bytes = op.bytes;

                // Bytes take priority over text. Null or empty text with no bytes ends as
                // WriteNull, while an empty byte array produces an empty file.
                if (bytes == null && !string.IsNullOrEmpty(op.text))
                {
                    bytes = System.Text.Encoding.UTF8.GetBytes(op.text);
                }

                if (bytes == null)
                {
                    op.completionSource?.TrySetResult(new FileArgs(FileCode.WriteNull));
                    Debug.Log("FileWriter OnProcessOp 失败，写入数据不可未空");
                    return;
                }

                // The delete must come first because FileMode.CreateNew throws IOException if the
                // file still exists.
                if (File.Exists(op.path))
                {
                    File.Delete(op.path);
                }
                else
                {
                    CheckDirOrCreate(op.path);
                }

                // Encryption works on the whole payload, and the encrypted length is what gets
                // written.
                if (op.fileEncry != null)
                {
                    bytes = op.fileEncry.Encry(bytes);
                }

                //使用高效的异步写入
                int offset = 0;
                int count = bytes.Length;

                using (var fileStream = new FileStream(op.path,
                                 FileMode.CreateNew,
                                 FileAccess.Write,
                                 FileShare.None, fileSystem.asyncBufferSize, true))
                {
                    // Example: 200000 bytes with chunkSize 81920 are written as 81920, 81920, then
                    // 36160.
                    while (count > 0)
                    {
                        // 使用连续的块大小来写入文件
                        int bytesToWrite = Mathf.Min(count, chunkSize);
                        await fileStream.WriteAsync(bytes, offset, bytesToWrite);

                        offset += bytesToWrite;
                        count -= bytesToWrite;
                    }
                }

                // The result is set after the using block, so the stream has been flushed and
                // closed by the time the caller resumes.
                op.completionSource.TrySetResult(new FileArgs(FileCode.Success));
                bytes = null;
            }
            catch (Exception e)
            {
                // The exception is passed to the awaiting task, which rethrows it in
                // WriteBytesAsync or WriteTextAsync and in their callers.
                op.completionSource?.SetException(e);
                Debug.LogError($"FileWriter ProcessOp Error:{e}");
            }
            finally
            {
                if (lockTaken)
                {
                    // The lock is released only if the wait succeeded, since releasing a
                    // SemaphoreSlim(1,1) that was not taken would throw SemaphoreFullException.
                    fileLock.Release();
                }
            }
        }


        /// <summary>
        /// FileWorker calls this for ops whose IsReadMode returns false.
        /// </summary>
        void IProcessOperation.ProcessOperation(FileOperation op)
        {
            OnProcessOp(op as WriteOperation);
        }
        
        /// <summary>
        /// A queued write: either bytes or text is filled, and completionSource carries the result
        /// back to the awaiting method.
        /// </summary>
        protected class WriteOperation : FileOperation
        {
            public  string                                     path  { get; set; }
            public IFileEncry                                  fileEncry { get; set; }
            public CancellationToken                           cancellationToken { get; set; }
            public TaskCompletionSource<IArgs>                 completionSource;
            public byte[]                                      bytes;
            public string                                      text;
            public bool IsReadMode()
            {
                return false;
            }
        }
        
    }
}
