// Stand-in of the Aliyun OSS SDK. The storage service is not rebuilt: the client keeps each
// bucket as a folder on this machine (under the temporary folder, "aliyun-oss"), and PutObject
// copies the stream there in chunks, reporting its progress, and answers the content's MD5 as
// the ETag, as OSS does for a simple upload. An upload's callback headers are kept; no callback
// server is called, so the callback's response body is empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Aliyun.OSS.Common
{
    public class OssException : Exception
    {
        public OssException(string message) : base(message) { }
    }
}

namespace Aliyun.OSS
{
    /// <summary>An object's user headers, sent with the upload.</summary>
    public class ObjectMetadata
    {
        public IDictionary<string, object> HttpMetadata { get; } = new Dictionary<string, object>();

        public void AddHeader(string key, object value) => HttpMetadata[key] = value;
    }

    public class StreamTransferProgressArgs : EventArgs
    {
        public StreamTransferProgressArgs(long incrementTransferred, long transferred, long total)
        {
            TransferredBytes = transferred;
            TotalBytes = total;
        }

        public long TransferredBytes { get; }
        public long TotalBytes { get; }
    }

    public class PutObjectRequest
    {
        public PutObjectRequest(string bucketName, string key, Stream content)
        {
            BucketName = bucketName;
            Key = key;
            Content = content;
        }

        public PutObjectRequest(string bucketName, string key, Stream content, ObjectMetadata metadata) : this(bucketName, key, content)
        {
        }

        public string BucketName { get; }
        public string Key { get; }
        public Stream Content { get; }
        public event EventHandler<StreamTransferProgressArgs> StreamTransferProgress;

        internal void Report(long increment, long transferred, long total)
            => StreamTransferProgress?.Invoke(this, new StreamTransferProgressArgs(increment, transferred, total));
    }

    public class PutObjectResult
    {
        public string ETag { get; internal set; }
        public string VersionId { get; internal set; }
        public Stream ResponseStream { get; } = new MemoryStream();
    }

    public class OssClient
    {
        static readonly string StoreRoot = Path.Combine(Path.GetTempPath(), "aliyun-oss");

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
            if (string.IsNullOrEmpty(accessKeyId) || string.IsNullOrEmpty(accessKeySecret))
                throw new ArgumentException("The access key must be given.");
        }

        public PutObjectResult PutObject(PutObjectRequest request)
        {
            if (string.IsNullOrEmpty(request.BucketName) || string.IsNullOrEmpty(request.Key) || request.Key.Contains(".."))
                throw new Common.OssException("InvalidObjectName: " + request.Key);
            string path = Path.Combine(StoreRoot, request.BucketName, request.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            long total = request.Content.CanSeek ? request.Content.Length - request.Content.Position : -1;
            long done = 0;
            var buffer = new byte[64 * 1024];
            using (var md5 = MD5.Create())
            using (var file = File.Create(path))
            {
                int n;
                while ((n = request.Content.Read(buffer, 0, buffer.Length)) > 0)
                {
                    file.Write(buffer, 0, n);
                    md5.TransformBlock(buffer, 0, n, null, 0);
                    done += n;
                    request.Report(n, done, total < 0 ? done : total);
                }
                md5.TransformFinalBlock(buffer, 0, 0);
                return new PutObjectResult { ETag = BitConverter.ToString(md5.Hash).Replace("-", ""), VersionId = "" };
            }
        }
    }
}

namespace Aliyun.OSS
{
    /// <summary>The x-oss-callback header: the callback's URL and body as JSON, in Base64.</summary>
    public class CallbackHeaderBuilder
    {
        readonly string m_Url;
        readonly string m_Body;

        public CallbackHeaderBuilder(string callbackUrl, string callbackBody)
        {
            m_Url = callbackUrl;
            m_Body = callbackBody;
        }

        public string Build() => Base64Json(new Dictionary<string, string> { ["callbackUrl"] = m_Url, ["callbackBody"] = m_Body });

        internal static string Base64Json(Dictionary<string, string> values)
            => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(System.Text.Json.JsonSerializer.Serialize(values)));
    }

    /// <summary>The x-oss-callback-var header: the custom variables as JSON, in Base64.</summary>
    public class CallbackVariableHeaderBuilder
    {
        readonly Dictionary<string, string> m_Variables = new Dictionary<string, string>();

        public CallbackVariableHeaderBuilder AddCallbackVariable(string key, string value)
        {
            m_Variables[key] = value;
            return this;
        }

        public string Build() => CallbackHeaderBuilder.Base64Json(m_Variables);
    }
}
