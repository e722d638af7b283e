using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Cysharp.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Selrevio.Const;

namespace Selrevio
{
    /// <summary>
    /// The client's web API calls: blocking GET and POST, POSTAsync, and AsyncGet, whose request
    /// runs on an HttpThread and whose reply comes back on the main thread. Every request carries
    /// the client's headers and the signed-in passport cookie (Store.CookieValue), and answers set
    /// their cookies into Store.SELREVIO_COOKIES.
    /// </summary>
    public static class HttpRequestUtil
    {
        private static readonly HttpThread CommonThread = new HttpThread();

        public static void AsyncGet(string requestUrl, Action<string> func = null, WebHeaderCollection headers = null)
        {
            AsyncGet(requestUrl, "", func, headers);
        }

        /// <summary>
        /// showMask is the caller's wish for a waiting mask, which the hot-update UI shows itself.
        /// </summary>
        public static void AsyncGet(string requestUrl, string paramData, Action<string> func, bool showMask)
        {
            AsyncGet(requestUrl, paramData, func, null, false, false);
        }

        /// <summary>
        /// The game's form: the mask wish, and whether a failed request also answers "".
        /// </summary>
        public static void AsyncGet(string requestUrl, string paramData, Action<string> func, bool showMask, bool isCatch)
        {
            AsyncGet(requestUrl, paramData, func, null, isCatch, false);
        }

        /// <summary>
        /// Each call gets its own HttpThread. With isCatch, a failed request also answers "".
        /// </summary>
        public static void AsyncGet(string requestUrl, string paramData, Action<string> func, WebHeaderCollection headers = null, bool isCatch = false, bool noMac = false)
        {
            new HttpThread().Start(new MhtpReqGet
            {
                requestUrl = requestUrl,
                paramData = paramData ?? "",
                Func = func,
                headers = headers,
                isCatch = isCatch,
                noMac = noMac,
            });
        }

        /// <summary>
        /// Queues the request on one thread shared by all such calls, so they run in turn.
        /// </summary>
        public static void AsyncGetByCommonThread(string requestUrl, Action<string> func)
        {
            CommonThread.Start(new MhtpReqGet { requestUrl = requestUrl, Func = func });
        }

        public static string GET(string requestUrl, string paramData = "")
        {
            string unionchar = !requestUrl.Contains("?") && paramData != "" ? "?" : "";
            HttpWebRequest webReq = CreateRequest(requestUrl + unionchar + paramData, "GET");
            return ReadResponse(webReq);
        }

        public static string POST(string requestUrl, string postData, string contentType = "application/x-www-form-urlencoded")
        {
            HttpWebRequest webReq = CreateRequest(requestUrl, "POST");
            WriteBody(webReq, postData, contentType);
            return ReadResponse(webReq);
        }

        /// <summary>
        /// The answer's text, or "" when the request fails.
        /// </summary>
        public static async UniTask<string> POSTAsync(string requestUrl, string postData = "", string contentType = "application/x-www-form-urlencoded")
        {
            try
            {
                HttpWebRequest webReq = CreateRequest(requestUrl, "POST");
                byte[] body = Encoding.UTF8.GetBytes(postData ?? "");
                webReq.ContentType = contentType;
                webReq.ContentLength = body.Length;
                using (Stream stream = await webReq.GetRequestStreamAsync())
                {
                    await stream.WriteAsync(body, 0, body.Length);
                }
                using WebResponse response = await webReq.GetResponseAsync();
                using var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                return await reader.ReadToEndAsync();
            }
            catch (Exception e)
            {
                Debugger.LogWarning(requestUrl + " => " + e.Message, LogChannel.Network);
                return "";
            }
        }

        /// <summary>
        /// Posts an object: as JSON when the content type says so, else its public fields and
        /// properties as a form.
        /// </summary>
        public static UniTask<string> POSTAsync(this string requestUrl, object postData, string contentType = "application/json")
        {
            if (contentType.Contains("json")) return POSTAsync(requestUrl, JsonConvert.SerializeObject(postData), contentType);
            var pairs = new List<string>();
            foreach (var p in JObject.FromObject(postData).Properties())
            {
                string value = p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Formatting.None);
                pairs.Add(WebUtility.UrlEncode(p.Name) + "=" + WebUtility.UrlEncode(value));
            }
            return POSTAsync(requestUrl, string.Join("&", pairs), contentType);
        }

        /// <summary>
        /// Posts a file as multipart form data under fieldName; the answer's text, or "" on failure.
        /// </summary>
        public static async UniTask<string> UploadFile(string requestUrl, string filePath, CookieContainer cookies, string fieldName, string fileName)
        {
            try
            {
                HttpWebRequest webReq = CreateRequest(requestUrl, "POST");
                webReq.CookieContainer = InitCookie(cookies, webReq.RequestUri.Host);
                AddCookie(webReq);
                string boundary = "----" + Guid.NewGuid().ToString("N");
                webReq.ContentType = "multipart/form-data; boundary=" + boundary;
                byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fieldName
                    + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                byte[] file = File.ReadAllBytes(filePath);
                using (Stream stream = await webReq.GetRequestStreamAsync())
                {
                    await stream.WriteAsync(head, 0, head.Length);
                    await stream.WriteAsync(file, 0, file.Length);
                    await stream.WriteAsync(tail, 0, tail.Length);
                }
                using WebResponse response = await webReq.GetResponseAsync();
                using var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                return await reader.ReadToEndAsync();
            }
            catch (Exception e)
            {
                Debugger.LogWarning(requestUrl + " => " + e.Message, LogChannel.Network);
                return "";
            }
        }

        /// <summary>
        /// With app.txt's ApiHost set, a call to another machine goes to that host instead, with
        /// its path and query.
        /// </summary>
        public static Uri ToApiHost(Uri uri)
        {
            if (string.IsNullOrEmpty(AppConst.apiHost) || uri.IsLoopback) return uri;
            return new Uri(AppConst.apiHost.TrimEnd('/') + uri.PathAndQuery);
        }

        private static HttpWebRequest CreateRequest(string url, string method)
        {
            HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(ToApiHost(new Uri(url)));
            webReq.Method = method;
            webReq.Proxy = null;
            webReq.Timeout = 5000;
            webReq.Accept = "application/json";
            webReq.CookieContainer = InitCookie(Store.SELREVIO_COOKIES, webReq.RequestUri.Host);
            PreSetHeader(webReq);
            AddCookie(webReq);
            GrabWebRequest(webReq);
            return webReq;
        }

        private static void WriteBody(HttpWebRequest webReq, string postData, string contentType)
        {
            byte[] body = Encoding.UTF8.GetBytes(postData ?? "");
            webReq.ContentType = contentType;
            webReq.ContentLength = body.Length;
            using Stream stream = webReq.GetRequestStream();
            stream.Write(body, 0, body.Length);
        }

        /// <summary>
        /// The answer's text, or "" (logged) when the request fails.
        /// </summary>
        private static string ReadResponse(HttpWebRequest webReq)
        {
            try
            {
                using WebResponse response = webReq.GetResponse();
                using var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                return reader.ReadToEnd();
            }
            catch (Exception e)
            {
                Debugger.LogWarning(webReq.RequestUri + " => " + e.Message, LogChannel.Network);
                return "";
            }
        }

        /// <summary>
        /// The container that a request to host keeps its cookies in.
        /// </summary>
        public static CookieContainer InitCookie(CookieContainer cookies, string host)
        {
            return cookies ?? new CookieContainer();
        }

        /// <summary>
        /// Adds the signed-in passport cookie ("name=value; ...") for the request's host.
        /// </summary>
        public static void AddCookie(HttpWebRequest webReq)
        {
            if (string.IsNullOrEmpty(Store.CookieValue) || webReq.CookieContainer == null) return;
            foreach (var entry in Store.CookieValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int at = entry.IndexOf('=');
                if (at <= 0) continue;
                webReq.CookieContainer.Add(new Cookie(entry.Substring(0, at).Trim(), entry.Substring(at + 1).Trim(), "/", webReq.RequestUri.Host));
            }
        }

        /// <summary>
        /// The client's headers: its platform, device MAC and app version.
        /// </summary>
        public static void PreSetHeader(HttpWebRequest webReq)
        {
            webReq.Headers["platform"] = AppConst.platform.ToString();
            webReq.Headers["clientmac"] = AppConst.ClientMac ?? "";
            webReq.Headers["appversion"] = AppConst.AppVersion ?? "";
        }

        /// <summary>
        /// With EnableGrabWebRequest (app.txt), logs each request and its headers for capture.
        /// </summary>
        public static void GrabWebRequest(HttpWebRequest webReq)
        {
            if (!AppConst.EnableGrabWebRequest) return;
            Debugger.Log("<HttpRequestUtil> " + webReq.Method + " " + webReq.RequestUri + "\n" + webReq.Headers, LogChannel.Network);
        }

        public static bool SecurityValidate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }
    }
}
