// Not an engine type: how the engine's web requests reach their data here. A file path or a
// file:// URL is read from the file system; http and https go through HttpClient. Completion
// is handed back to the main thread through the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal sealed class WebResult
    {
        public byte[] data;
        public string error;
        public long responseCode;
    }

    internal static class WebTransport
    {
        static readonly HttpClient s_Client = new HttpClient();

        internal static bool IsFile(string url, out string path)
        {
            path = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(url.Substring("file://".Length));
                if (path.StartsWith("/") && path.Length > 2 && path[2] == ':') path = path.Substring(1);
                return true;
            }
            return !(url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }

        internal static WebResult ReadFile(string path)
        {
            var r = new WebResult();
            try
            {
                r.data = File.ReadAllBytes(path);
                r.responseCode = 200;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                r.error = "Cannot connect to destination host";
                r.responseCode = 0;
            }
            return r;
        }

        internal static async Task<WebResult> Send(string url, string method, byte[] body, string contentType, Dictionary<string, string> headers, int timeoutSeconds)
        {
            if (IsFile(url, out string path))
            {
                if (method == "PUT" && body != null)
                {
                    var w = new WebResult();
                    try { File.WriteAllBytes(path, body); w.responseCode = 200; }
                    catch (Exception e) { w.error = e.Message; }
                    return w;
                }
                return ReadFile(path);
            }
            var r = new WebResult();
            using (var cts = new CancellationTokenSource(timeoutSeconds > 0 ? TimeSpan.FromSeconds(timeoutSeconds) : Timeout.InfiniteTimeSpan))
            {
                try
                {
                    var request = new HttpRequestMessage(new HttpMethod(method ?? "GET"), url);
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        if (!string.IsNullOrEmpty(contentType))
                            request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    if (headers != null)
                    {
                        foreach (var kv in headers)
                        {
                            if (!request.Headers.TryAddWithoutValidation(kv.Key, kv.Value))
                            {
                                if (request.Content == null) request.Content = new ByteArrayContent(new byte[0]);
                                request.Content.Headers.Remove(kv.Key);
                                request.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                            }
                        }
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request, cts.Token).ConfigureAwait(false))
                    {
                        r.responseCode = (long)response.StatusCode;
                        r.data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode) r.error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (OperationCanceledException)
                {
                    r.error = "Request timeout";
                }
                catch (Exception e)
                {
                    r.error = "Cannot connect to destination host";
                    Debug.LogWarning("web request " + url + ": " + e.Message);
                }
            }
            return r;
        }
    }
}
