// Stand-in of UnityEngine.WWW and WWWForm: a file path or file:// URL is read at once; http and
// https go through HttpClient. A coroutine that yields the WWW waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mime)> m_Fields = new List<(string, byte[], string, string)>();
        readonly string m_Boundary = "----unity" + Guid.NewGuid().ToString("N");

        bool Multipart => m_Fields.Exists(f => f.fileName != null);

        public void AddField(string fieldName, string value) => m_Fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, string value, Encoding e) => m_Fields.Add((fieldName, e.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => AddBinaryData(fieldName, contents, fileName, "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) => m_Fields.Add((fieldName, contents, fileName ?? "file.dat", mimeType));

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            { "Content-Type", Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded" },
        };

        public byte[] data
        {
            get
            {
                if (!Multipart)
                {
                    var parts = new List<string>();
                    foreach (var f in m_Fields) parts.Add(Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)));
                    return Encoding.UTF8.GetBytes(string.Join("&", parts));
                }
                using (var ms = new MemoryStream())
                {
                    foreach (var f in m_Fields)
                    {
                        var head = new StringBuilder();
                        head.Append("--").Append(m_Boundary).Append("\r\n");
                        head.Append("Content-Disposition: form-data; name=\"").Append(f.name).Append('"');
                        if (f.fileName != null) head.Append("; filename=\"").Append(f.fileName).Append('"');
                        head.Append("\r\n");
                        if (f.mime != null) head.Append("Content-Type: ").Append(f.mime).Append("\r\n");
                        head.Append("\r\n");
                        byte[] h = Encoding.UTF8.GetBytes(head.ToString());
                        ms.Write(h, 0, h.Length);
                        ms.Write(f.data, 0, f.data.Length);
                        ms.Write(Encoding.UTF8.GetBytes("\r\n"), 0, 2);
                    }
                    byte[] end = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
                    ms.Write(end, 0, end.Length);
                    return ms.ToArray();
                }
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        WebResult m_Result;
        readonly Task<WebResult> m_Task;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (WebTransport.IsFile(url, out string path) && postData == null)
            {
                m_Result = WebTransport.ReadFile(path);
                return;
            }
            string contentType = null;
            if (headers != null) headers.TryGetValue("Content-Type", out contentType);
            m_Task = WebTransport.Send(url, postData != null ? "POST" : "GET", postData, contentType, headers, 0);
        }

        WebResult Result
        {
            get
            {
                if (m_Result == null && m_Task != null && m_Task.IsCompleted) m_Result = m_Task.Result;
                return m_Result;
            }
        }

        public string url { get; }
        public bool isDone => Result != null;
        public float progress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;
        public int bytesDownloaded => Result?.data?.Length ?? 0;
        public string error => Result?.error;
        public byte[] bytes => Result?.data;
        public string text => Result?.data == null ? "" : Encoding.UTF8.GetString(Result.data);
        public Dictionary<string, string> responseHeaders => Result?.headers ?? new Dictionary<string, string>();
        public ThreadPriority threadPriority { get; set; }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (bytes != null) t.LoadImage(bytes);
                return t;
            }
        }

        public Texture2D textureNonReadable => texture;

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (bytes != null) tex.LoadImage(bytes);
        }

        public override bool keepWaiting => !isDone;

        public void Dispose() { }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");
    }
}
