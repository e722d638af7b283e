// Stand-in of UnityEngine.WWW: a file path or file:// URL is read at once; http and
// https go through HttpClient. A coroutine that yields the WWW waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        WebResult m_Result;
        readonly Task<WebResult> m_Task;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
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

        public bool isDone => Result != null;
        public string error => Result?.error;
        public byte[] bytes => Result?.data;

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (bytes != null) t.LoadImage(bytes);
                return t;
            }
        }

        public override bool keepWaiting => !isDone;

        /// <summary>
        /// Dispose does nothing here, unlike Unity's WWW, where it aborts any download still
        /// running and frees the object.
        /// </summary>
        public void Dispose() { }
    }
}
