/*
 * Result values for file operations. Each holds a FileCode as an int code and a success flag that
 * is true only for FileCode.Success. The generic form also carries the data that was read.
 */
using System.Collections.Concurrent;
using UnityEngine;



namespace S.Utility
{
    public struct FileArgs : IArgs
    {
        public bool success { get; }
        public int code { get; }

        public FileArgs(FileCode fileCode)
        {
            // The enum's hash code is stored as code, and FileSystem.ArgsToFileCode casts it back
            // to a FileCode.
            code = fileCode.GetHashCode();
            success = fileCode == FileCode.Success;
        }
    }

    public class FileArgs<T> : IArgs<T>, IArgs
    {
        public bool success { get; }
        public int code { get; }
        public T data { get; }

        public FileArgs(FileCode fileCode, T data)
        {
            code = fileCode.GetHashCode();
            success = fileCode == FileCode.Success;
            this.data = data;
        }

        public override string ToString()
        {
            return $"{success} code:{code} data:{data}";
        }
    }
}
