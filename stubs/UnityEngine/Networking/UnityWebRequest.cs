// Stand-in of UnityEngine.Networking.UnityWebRequest and its handlers: the request is really
// sent (HttpClient, or the file system for file paths) and completes on the frame loop.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public virtual byte[] data => m_Data;
        public virtual string text => m_Data == null ? "" : Encoding.UTF8.GetString(m_Data);
        internal virtual void Receive(byte[] bytes) => m_Data = bytes;
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        /// <summary>
        /// No constructor sets m_Path in this stub, so it stays null, unlike Unity, whose
        /// DownloadHandlerFile takes the target path in its constructor.
        /// </summary>
        readonly string m_Path;
        internal override void Receive(byte[] bytes)
        {
            if (bytes != null)
            {
                string dir = System.IO.Path.GetDirectoryName(m_Path);
                if (!string.IsNullOrEmpty(dir)) System.IO.Directory.CreateDirectory(dir);
                System.IO.File.WriteAllBytes(m_Path, bytes);
            }
            base.Receive(bytes);
        }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (m_Data != null) t.LoadImage(m_Data);
                return t;
            }
        }
        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data => m_Data;
        /// <summary>
        /// contentType has no setter and is never assigned here, so SendWebRequest always passes
        /// null for it, unlike Unity, where it can be set.
        /// </summary>
        public string contentType { get; }
        public virtual void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override float progress => webRequest != null && webRequest.isDone ? 1f : 0f;
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbCREATE = "CREATE";
        public const string kHttpVerbDELETE = "DELETE";

        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        UnityWebRequestAsyncOperation m_Operation;

        public UnityWebRequest() { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        /// <summary>
        /// Both dispose flags are fixed at true in this stub, unlike Unity, where they can be set
        /// to false to keep the handlers alive after Dispose.
        /// </summary>
        public bool disposeDownloadHandlerOnDispose { get; } = true;
        public bool disposeUploadHandlerOnDispose { get; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public Result result { get; private set; } = Result.InProgress;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation != null) return m_Operation;
            m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
            if (downloadHandler == null) downloadHandler = new DownloadHandlerBuffer();
            Task<WebResult> task = WebTransport.Send(url, method, uploadHandler?.data, uploadHandler?.contentType, m_Headers, timeout);
            task.ContinueWith(t => EngineLoop.Post(() => Finish(t.Result)), TaskScheduler.Default);
            return m_Operation;
        }

        void Finish(WebResult r)
        {
            if (isDone) return;
            error = r.error;
            if (r.error == null) result = Result.Success;
            else result = r.responseCode >= 400 ? Result.ProtocolError : Result.ConnectionError;
            downloadHandler?.Receive(r.data);
            isDone = true;
            m_Operation.Complete();
        }

        public void Abort()
        {
            if (isDone) return;
            error = "Request aborted";
            result = Result.ConnectionError;
            isDone = true;
            m_Operation?.Complete();
        }

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Get(Uri uri) => Get(uri.ToString());
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
    }
}
