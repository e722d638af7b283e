/*
 * Asynchronous HTTP helpers built on HttpWebRequest that return a response wrapper instead of
 * throwing. PostAsync sends its parameter object as a JSON body, and GetAsync appends a query
 * string to the URL. Both build the request through CreateRequest, await the response, and hand it
 * to HandlerResponse, which copies the status code and body text into a ResponseInfo. Any
 * exception is logged and null is returned, so callers must check for null. Only the POST path
 * copies response cookies back into the shared container.
 */
using System.IO;
using System.Net;
using System.Text;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Newtonsoft.Json;
using SimpleJSON;
using Selrevio;
using Const = Selrevio.Const;
using UnityEngine;

/// <summary>
/// Http工具类
/// </summary>
public class HotHttpUtils
{
    /// <summary>
    /// A null paramData sends an empty body. The body is always JSON text; contentType only sets
    /// the header.
    /// </summary>
    public static async UniTask<IWebResponse> PostAsync(string requestUrl, object paramData, string contentType = "application/x-www-form-urlencoded")
    {
        ResponseInfo responseInfo = null;
        try {
            string body = "";
            if (paramData != null) {
                body = JsonConvert.SerializeObject(paramData);
            }
            // ContentLength must be the UTF-8 byte count rather than the string length: a body of
            // "é" is 1 character but 2 bytes.
            byte[] payload = Encoding.UTF8.GetBytes(body);
            HttpWebRequest request = CreateRequest(requestUrl, "POST", Const.Store.SELREVIO_COOKIES);
            request.ContentType     = contentType;
            request.ContentLength   = payload.Length;
            // The whole body is written before the response is awaited.
            using (System.IO.Stream requestStream = request.GetRequestStream())//发送请求数据
            {
                requestStream.Write(payload, 0, payload.Length);
                requestStream.Close();
            }
            using (HttpWebResponse response = await request.GetResponseAsync() as HttpWebResponse) {
                responseInfo = HandlerResponse(response,Const.Store.SELREVIO_COOKIES);
            }
        } 
        catch (System.Exception ex)
        {
            // HttpWebRequest throws WebException for error status codes, so such replies also end
            // here and give null rather than a ResponseInfo.
            Debugger.LogError("Request "+requestUrl +" Error:"+ex.Message);
        }
        return responseInfo;
    }

    /// <summary>
    /// paramData is raw query text and is appended without any encoding.
    /// </summary>
    public static async UniTask<IWebResponse> GetAsync(string requestUrl,string paramData,WebHeaderCollection headers = null)
    {
        string url = FixGetUrl(requestUrl, paramData);
        ResponseInfo responseInfo = null;
        try {
            // This is a process-wide setting, so it also applies to every later request.
            ServicePointManager.DefaultConnectionLimit = int.MaxValue;  //如基于webclient 需配置该属性
            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(HttpRequestUtil.SecurityValidate);
            var request = CreateRequest(url,"GET",Const.Store.SELREVIO_COOKIES);
            request.UserAgent = "selrevioAgent";
            if (headers == null)
            {
                headers = new WebHeaderCollection();
            }
            // Caller headers are added after the ones CreateRequest preset.
            request.Headers.Add(headers);
            using (HttpWebResponse response = await request.GetResponseAsync() as HttpWebResponse) {
                responseInfo = HandlerResponse(response);
            }
        } 
        catch (System.Exception ex) {
            Debugger.LogError("Request "+requestUrl +" Error:"+ex.Message);
        }
        return responseInfo;
    }

    private static string FixGetUrl(string url, string paramData)
    {
        if (string.IsNullOrEmpty(paramData))
        {
            return url;
        }
        var appendStr = "";
        if (!url.Contains("?") && paramData != "")
        {
            appendStr = "?";
        }
        return url + appendStr + paramData;
    }

    /// <summary>
    /// Each request times out after 5000 ms and gets its cookie container from
    /// HttpRequestUtil.InitCookie for the URL's host before the other HttpRequestUtil hooks run.
    /// </summary>
    private static HttpWebRequest CreateRequest(string url, string Method, CookieContainer cc)
    {
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(new System.Uri(url));
        httpWebRequest.Method           = Method;
        httpWebRequest.Accept           = "application/json";
        httpWebRequest.Timeout          = 5000;
        httpWebRequest.AllowAutoRedirect    = true;
        httpWebRequest.KeepAlive        = true;
        httpWebRequest.CookieContainer  = HttpRequestUtil.InitCookie(cc ,new System.Uri(url).Host);
        HttpRequestUtil.PreSetHeader(httpWebRequest);
        HttpRequestUtil.AddCookie(httpWebRequest);
        HttpRequestUtil.GrabWebRequest(httpWebRequest);
        return httpWebRequest;
    }

    /// <summary>
    /// A null response yields NotFound with a null body. Cookies are copied only when a container
    /// is passed.
    /// </summary>
    private static ResponseInfo HandlerResponse(HttpWebResponse response, CookieContainer cc = null, System.Text.Encoding encoding = null)
    {
        string json = null;
        HttpStatusCode code = HttpStatusCode.NotFound;
        if (response != null) {
            code = response.StatusCode;
            if (cc != null) {
                foreach (Cookie item in response.Cookies) {
                    cc.Add(item);
                }
            }
            if (encoding == null) {
                encoding = System.Text.Encoding.UTF8;
            }
            using (Stream reponseStream = response.GetResponseStream()) {
                if (reponseStream != null) {
                    using (StreamReader reader = new StreamReader(reponseStream)) {
                        json = reader.ReadToEnd();
                    }
                }
            }
        }
        return new ResponseInfo(){httpCode = code,json = json};
    }
    
    /// <summary>
    /// 响应数据包结构
    /// </summary>
    private class ResponseInfo:IWebResponse
    {
        public HttpStatusCode httpCode { get; set; }
        public string json { get; set; }
        
        /// <summary>
        /// The cached parse result; a failed parse leaves it null, so the next call parses again.
        /// </summary>
        private JSONNode jsonNode;

        public JSONNode GetJsonNode()
        {
            try {
                if (jsonNode == null && !string.IsNullOrEmpty(json)) {
                    jsonNode = JSONNode.Parse(json);
                }
            }
            catch (System.Exception e)
            {
                Debugger.LogWarning($"ResponseInfo.GetJsonNode() Error:{e.Message}");
            }
            return jsonNode;
        }

        /// <summary>
        /// 服务器响应是否成功
        /// </summary>
        /// <returns></returns>
        public bool IsSuccess()
        {
            // Success means the server's "error" field equals 0; the HTTP status is not checked,
            // and a missing or unparsable body gives -1, which is not success.
            return GetServerCode() == 0;
        }
        
        /// <summary>
        /// 服务器响应CODE
        /// </summary>
        /// <returns></returns>
        public int GetServerCode()
        {
            var json = GetJsonNode();
            if (json == null) {
                return -1;
            }
            
            return json["error"];
        }

        /// <summary>
        /// 服务器响应消息
        /// </summary>
        /// <returns></returns>
        public string GetServerError()
        {
            var json = GetJsonNode();
            if (json == null) {
                return null;
            }
            return json["error_msg"];
        }

        /// <summary>
        /// 服务器响应结果，反序列花
        /// </summary>
        /// <returns></returns>
        public T DeserializeObject<T>()
        {
            // Deserializes the whole body, not a single field of it.
            if (string.IsNullOrEmpty(json)) {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// After this, GetJsonNode returns null and IsSuccess is false.
        /// </summary>
        public void Dispose()
        {
            jsonNode = null;
            json     = null;
        }
    }
}
