using System;
using System.Threading;
using System.Threading.Tasks;

namespace S.Utility
{
    /// <summary>
    /// Result codes of the file system; FileArgs carries one as its code.
    /// </summary>
    public enum FileCode
    {
        Success = 0,
        NotFile,
        Cancel,
        Timeout,
        WriteNull,
        FileToBig,
    }

    /// <summary>
    /// The outcome of a file operation: success is true only for FileCode.Success.
    /// </summary>
    public interface IArgs
    {
        bool success { get; }
        int code { get; }
    }

    public interface IArgs<T> : IArgs
    {
        T data { get; }
    }

    /// <summary>
    /// Turns bytes into their stored form on write (Encry) and back on read (Decry).
    /// </summary>
    public interface IFileEncry
    {
        byte[] Encry(byte[] bytes);
        byte[] Decry(byte[] bytes);
    }

    /// <summary>
    /// A queued read or write; the worker hands it to the reader or the writer by IsReadMode.
    /// </summary>
    public interface FileOperation
    {
        bool IsReadMode();
    }

    public interface IProcessOperation
    {
        void ProcessOperation(FileOperation op);
    }

    public interface IFileReader : IProcessOperation
    {
        IArgs<byte[]> ReadBytes(string path, IFileEncry fileEncry = null);
        IArgs<string> ReadText(string path, IFileEncry fileEncry = null);
        Task<IArgs<byte[]>> ReadBytesAsync(string path, IFileEncry fileEncry = null, CancellationToken cancelToken = default);
        Task<IArgs<string>> ReadTextAsync(string path, IFileEncry fileEncry = null, CancellationToken cancelToken = default);
        void ReadBytesCallBack(string path, Action<IArgs<byte[]>> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default);
        void ReadTextCallBack(string path, Action<IArgs<string>> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default);
    }

    public interface IFileWriter : IProcessOperation
    {
        IArgs WriteBytes(string path, byte[] bytes, IFileEncry fileEncry = null);
        IArgs WriteText(string path, string text, IFileEncry fileEncry = null);
        Task<IArgs> WriteBytesAsync(string path, byte[] bytes, IFileEncry fileEncry = null, CancellationToken cancelToken = default);
        Task<IArgs> WriteTextAsync(string path, string text, IFileEncry fileEncry = null, CancellationToken cancelToken = default);
        void WriteBytesCallBack(string path, byte[] bytes, Action<IArgs> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default);
        void WriteTextCallBack(string path, string text, Action<IArgs> callBack, IFileEncry fileEncry = null, CancellationToken cancelToken = default);
    }
}
