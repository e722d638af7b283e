// Stand-in of Best HTTP's HTTPRequest and HTTPResponse: a request is sent with HttpClient, and its
// callback runs on the main thread (through the engine's synchronization context) with the state
// it ended in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch, Merge, Options, Connect }

    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseCookies = false }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, List<string>> m_Headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        readonly SynchronizationContext m_Context;
        CancellationTokenSource m_Cancel;

        public Uri Uri { get; }
        public HTTPMethods MethodType { get; set; }
        public bool IsKeepAlive { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public HTTPRequestStates State { get; private set; } = HTTPRequestStates.Initial;
        public object Tag { get; set; }
        /// <summary>
        /// Kept but never applied here: the whole exchange is bounded only by Timeout, while Best
        /// HTTP gives up connecting once ConnectTimeout has passed.
        /// </summary>
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        /// <summary>
        /// Fixed at 60 seconds in this stub, while Best HTTP lets callers set the request's
        /// timeout.
        /// </summary>
        public TimeSpan Timeout { get; } = TimeSpan.FromSeconds(60);
        /// <summary>
        /// Has no setter here, so it stays null and a POST or PUT goes out with an empty body; in
        /// Best HTTP, callers set RawData to the body they send.
        /// </summary>
        public byte[] RawData { get; }
        public HTTPResponse Response { get; private set; }
        public List<Cookies.Cookie> Cookies { get; } = new List<Cookies.Cookie>();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, true, callback) { }

        public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, true, null) { }

        public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            IsKeepAlive = isKeepAlive;
            Callback = callback;
            m_Context = SynchronizationContext.Current;
        }

        public void AddHeader(string name, string value)
        {
            if (!m_Headers.TryGetValue(name, out List<string> values)) m_Headers[name] = values = new List<string>();
            values.Add(value);
        }

        public void SetHeader(string name, string value) => m_Headers[name] = new List<string> { value };

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            m_Cancel = new CancellationTokenSource();
            _ = Run(m_Cancel.Token);
            return this;
        }

        async Task Run(CancellationToken abort)
        {
            State = HTTPRequestStates.Processing;
            HTTPRequestStates end;
            try
            {
                using var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
                string contentType = null;
                foreach (var header in m_Headers)
                {
                    if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = header.Value[0];
                    else message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                if (Cookies.Count > 0)
                {
                    var cookie = new StringBuilder();
                    foreach (var c in Cookies) cookie.Append(cookie.Length > 0 ? "; " : "").Append(c.Name).Append('=').Append(c.Value);
                    message.Headers.TryAddWithoutValidation("Cookie", cookie.ToString());
                }
                if (RawData != null || MethodType == HTTPMethods.Post || MethodType == HTTPMethods.Put)
                {
                    message.Content = new ByteArrayContent(RawData ?? new byte[0]);
                    if (contentType != null) message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
                using var timeout = CancellationTokenSource.CreateLinkedTokenSource(abort);
                timeout.CancelAfter(Timeout);
                using HttpResponseMessage reply = await s_Client.SendAsync(message, timeout.Token);
                byte[] data = await reply.Content.ReadAsByteArrayAsync(timeout.Token);
                Response = new HTTPResponse((int)reply.StatusCode, reply.ReasonPhrase, data);
                end = HTTPRequestStates.Finished;
            }
            catch (OperationCanceledException)
            {
                end = abort.IsCancellationRequested ? HTTPRequestStates.Aborted : HTTPRequestStates.TimedOut;
            }
            catch (HttpRequestException e) when (e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut)
            {
                end = HTTPRequestStates.ConnectionTimedOut;
            }
            catch (Exception)
            {
                end = HTTPRequestStates.Error;
            }
            Finish(end);
        }

        void Finish(HTTPRequestStates end)
        {
            void Done()
            {
                State = end;
                try { Callback?.Invoke(this, Response); }
                catch (Exception e) { Debug.LogException(e); }
            }
            if (m_Context != null) m_Context.Post(_ => Done(), null);
            else Done();
        }
    }

    public class HTTPResponse
    {
        public byte[] Data { get; }
        public string DataAsText => Data == null ? null : Encoding.UTF8.GetString(Data);

        /// <summary>
        /// The status code and message are dropped here, while Best HTTP's response exposes them as
        /// StatusCode and Message, together with IsSuccess.
        /// </summary>
        public HTTPResponse(int statusCode, string message, byte[] data)
        {
            Data = data;
        }

        /// <summary>The body as a texture; an image that can't be read gives a blank one.</summary>
        public Texture2D DataAsTexture2D
        {
            get
            {
                var texture = new Texture2D(1, 1);
                if (Data != null) texture.LoadImage(Data);
                return texture;
            }
        }
    }
}

namespace BestHTTP.Cookies
{
    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Path { get; set; }
        public string Domain { get; set; }

        public Cookie(string name, string value, string path, string domain)
        {
            Name = name;
            Value = value;
            Path = path;
            Domain = domain;
        }
    }
}

namespace BestHTTP.Connections
{
    /// <summary>The kinds of connection Best HTTP keeps; named by callers' usings.</summary>
    public enum HTTPConnectionStates { Initial, Processing, Redirected, WaitForProtocolShutdown, Recycle, Free, Closed, ClosedResendRequest }
}
