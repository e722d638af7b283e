/*
 * Uploads a local file to an Aliyun OSS bucket on a background thread and reports progress and the
 * result through callbacks. UploadFile first checks that credentials exist and have not expired,
 * and if needed awaits Init. Init sends at most one HTTP token request at a time and polls until
 * SecurityTokenCallBack sets the shared init flag. The parsed AliyunConfig is kept in static
 * state, and an OssClient built from it is reused while the same config object stays current.
 * PutObjectWithProcessByThread packs its arguments into a list for a new thread, where
 * PutObjectWithProcess streams the file with an upload-callback header and reports the object key
 * or null.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Selrevio;

public class AliYunOssSquareFileUploader
{
    /// <summary>
    /// Set by SecurityTokenCallBack once a token reply has been handled, on success or failure;
    /// Init clears it and then waits on it.
    /// </summary>
    static bool init = false;
    /// <summary>
    /// Last token reply whose StatusCode was "200"; it stays null until such a reply arrives, and a
    /// failed refresh leaves the previous one in place.
    /// </summary>
    static AliyunConfig config;
    /// <summary>
    /// Built from clientConfig; UploadFile compares clientConfig with config by reference to decide
    /// whether a new client is needed.
    /// </summary>
    static OssClient client;
    static AliyunConfig clientConfig;
    
    /// <summary>
    /// Clears init, then polls every 20 ms. Any token response, whatever its StatusCode, or one
    /// that fails to parse, sets init and ends the wait.
    /// </summary>
    public static async Task Init()
    {
        init = false;
        // A second Init while a request is pending sends nothing and just waits on the same flag,
        // so every caller resumes on the same reply.
        if (!_isRequest)
        {
            _isRequest = true;
            HttpRequestUtil.AsyncGet(Config.GetSecurityToken, "", SecurityTokenCallBack);
        }

        // This is the only exit from the wait, and only SecurityTokenCallBack sets init to true.
        while (init == false)
        {
            await Task.Delay(20);
        }

        Debugger.Log("Init finished");
    }

    /// <summary>
    /// Handler for the token request. It parses the reply into AliyunConfig, and on success makes
    /// it the current config and copies BucketName into Config.bucket for other code.
    /// </summary>
    private async static void SecurityTokenCallBack(string json)
    {
        Debugger.Log("AliYunOssSquareFileUploader Init = " + json);
        try
        {
            AliyunConfig token = JsonConvert.DeserializeObject<AliyunConfig>(json);
            // StatusCode is compared as the string "200". Any other value keeps the previous
            // config but still ends the wait.
            if (token.StatusCode != "200")
            {
                Debugger.LogWarning("Init error = " + json);
                init = true;
            }
            else
            {
                config = token;
                Config.bucket = config.BucketName;
                Debugger.Log("Init success " + config.EndPoint);
                init = true;
            }
        }
        catch (Exception e)
        {
            Debugger.LogException(e);
            init = true;
        }

        // Cleared only after the reply is handled, so the next Init sends a fresh request instead
        // of waiting on a finished one.
        _isRequest = false;
    }
    
    /// <summary>
    /// Guards against overlapping token requests; Init sets it and the callback clears it.
    /// </summary>
    static bool _isRequest;

    /// <summary>
    /// 上传视频
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="folderName">文件夹名称</param>
    /// <param name="processAction">进度条回调 传值范围（0~1）</param>
    public static async void UploadFile(string filePath, string folderName, System.Action<float> processAction,
        System.Action<string> resultAction, AttachmentMediaData attachmentMediaData)
    {
        // Every upload without valid credentials waits for a token first, and so does one whose
        // credentials have expired.
        if (!init || config == null || config.Expiration.ToUniversalTime() <= DateTime.UtcNow)
            await Init();

        Debugger.Log("UploadFile start");
        // Only a null config stops the upload here, so an expired config left by a failed refresh
        // is still passed to the client.
        if (config == null)
        {
            Debugger.LogWarning("UploadFile no credentials");
            resultAction?.Invoke(null);
            return;
        }
        // Rebuilt whenever a later Init has replaced config, otherwise reused.
        if (client == null || clientConfig != config)
        {
            Debugger.Log(config.AccessKeyId);
            client = new OssClient(config.EndPoint, config.AccessKeyId, config.AccessKeySecret, config.SecurityToken);
            clientConfig = config;
        }

        try
        {
            // A null or empty folder falls back to a fixed default prefix.
            if (String.IsNullOrEmpty(folderName))
                folderName = "unitySelrevio";
            // The key is folder/yyyyMM/ticks_name in UTC. For example, folder "a" and path "
            // dir/v.mp4 " in month 3 give "a/<year>03/<ticks>_v.mp4"; the trim removes the spaces,
            // and the tick prefix keeps repeated file names apart.
            string fileName = Path.GetFileName(filePath.Trim());
            fileName =
                $"{folderName}/{System.DateTime.UtcNow.Year}{System.DateTime.UtcNow.Month.ToString("D2")}/{System.DateTime.UtcNow.Ticks}_{fileName}";
            // This returns as soon as the thread starts; resultAction is invoked later from the
            // worker thread.
            PutObjectWithProcessByThread((float process) =>
                {
                    Debugger.Log("上传进度为:" + process);
                    processAction?.Invoke(process);
                }, filePath, fileName,
                resultAction, attachmentMediaData
            );
        }
        catch (Exception e)
        {
            // This covers only failures while building the key or starting the thread. Upload
            // errors are caught on the worker thread.
            Debugger.LogError(e.Message);
            resultAction?.Invoke(null);
        }
    }

    /// <summary>
    /// Starts a dedicated thread for the blocking PutObject call. The arguments travel as a
    /// List&lt;object&gt; whose order must match the index casts in PutObjectWithProcess. The
    /// thread itself is included so the worker can reach it in its finally block.
    /// </summary>
    public static void PutObjectWithProcessByThread(Action<float> processAction, string filePath, string fileName,
        System.Action<string> resultAction, AttachmentMediaData attachmentMediaData)
    {
        Thread thread = new Thread(new ParameterizedThreadStart(PutObjectWithProcess));
        List<object> list = new List<object>
        {
            processAction,
            filePath,
            fileName,
            thread,
            resultAction,
            attachmentMediaData
        };
        thread.Start(list);
    }

    private static void PutObjectWithProcess(object o)
    {
        // Indices 0 to 5 follow the order in which PutObjectWithProcessByThread built the list;
        // changing that order breaks these casts.
        var list = (List<object>)o;
        var processAction = (Action<float>)list[0];
        var filePath = (string)list[1];
        var fileName = (string)list[2];
        var t = (Thread)list[3];
        var resultAction = (System.Action<string>)list[4];
        var attachmentMediaData = (AttachmentMediaData)list[5];
        // Form-style body that OSS passes to the callback endpoint. It is built from the
        // attachment fields, the object key and the current user's uid from the shared store.
        var callbackBody =
            $"BizId={attachmentMediaData.BizId}&width={attachmentMediaData.width}&high={attachmentMediaData.high}&fileName={fileName}&positionNum={attachmentMediaData.positionNum}" +
            $"&fileType={attachmentMediaData.fileType}&userId={Selrevio.Const.Store.userData.uid}&fileSize={attachmentMediaData.fileSize}";
        try
        {
            // The callback headers ride on the object metadata, so OSS calls the given endpoint
            // with callbackBody after it stores the object.
            var callbackMetadata = BuildCallbackMetadata("http://sts-server-test.example/upload/callback",
                callbackBody);
            //读文件
            using (var file = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                // The bucket is read from the shared static config here, not captured when
                // UploadFile ran.
                var putObjectRequest = new PutObjectRequest(config.BucketName, fileName, file, callbackMetadata);

                putObjectRequest.StreamTransferProgress += (obj, args) =>
                {
                    // The integer percent is computed first and then turned into a fraction. For
                    // example, 250 of 1000 bytes gives 25 and then 0.25, so progress moves in
                    // steps of 0.01.
                    var process = (args.TransferredBytes * 100 / args.TotalBytes) / 100f;
                    processAction?.Invoke(process);
                };
                Debugger.Log(putObjectRequest + " == " + putObjectRequest.Key);
                // A blocking call on the shared static client, which a later UploadFile may have
                // replaced with one for newer credentials.
                var putObjectResult = client.PutObject(putObjectRequest);
                Debugger.Log(putObjectResult.ETag + " == " + putObjectResult.VersionId + " == " + putObjectResult);


                Debugger.Log("带有进度本地文件上传成功 " + putObjectResult);
                // Passes the object key, not a URL, on success. Failures are logged and
                // resultAction receives null.
                resultAction?.Invoke(putObjectRequest.Key);
            }
        }
        catch (OssException ex)
        {
            Debugger.LogException(ex);
            resultAction?.Invoke(null);
        }
        catch (Exception ex)
        {
            Debugger.LogException(ex);
            resultAction?.Invoke(null);
        }
        finally
        {
            t.Abort();
        }
    }

    //回调
    private static ObjectMetadata BuildCallbackMetadata(string callbackUrl, string callbackBody)
    {
        // Builds the x-oss-callback header from the URL and body, plus an x-oss-callback-var
        // header that carries two custom variables, and returns both as request metadata.
        var callbackHeaderBuilder = new CallbackHeaderBuilder(callbackUrl,
            callbackBody);
        var callback = callbackHeaderBuilder.Build();
        var cvBuilder = new CallbackVariableHeaderBuilder();
        cvBuilder.AddCallbackVariable("x:var1", "x:value1").AddCallbackVariable("x:var2",
            "x:value2");
        var callbackVar = cvBuilder.Build();
        var objectMetadata = new ObjectMetadata();
        objectMetadata.AddHeader("x-oss-callback", callback);
        objectMetadata.AddHeader("x-oss-callback-var", callbackVar);
        return objectMetadata;
    }

    /// <summary>
    /// Reads a single chunk of at most 4 KB from the put response stream and decodes it with the
    /// platform default encoding. A longer body is cut at whatever that first Read returned.
    /// </summary>
    private static string GetCallbackResponse(PutObjectResult putObjectResult)
    {
        var buffers = new byte[4 * 1024];
        string responseString = null;
        using (var stream = putObjectResult.ResponseStream)
        {
            var bytesRead = stream.Read(buffers, 0, buffers.Length);
            responseString = Encoding.Default.GetString(buffers, 0, bytesRead);
        }

        return responseString;
    }

    /// <summary>
    /// Returns the MD5 of the UTF-8 bytes as lowercase hex, two characters per byte and 32 in all.
    /// </summary>
    private static string GetMD5Hash(string input)
    {
        using (MD5 md5Hash = MD5.Create())
        {
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            return sBuilder.ToString();
        }
    }

    /// <summary>
    /// Holds the bucket copied from the last accepted token and the token endpoint, whose host
    /// suffix depends on AppConst.IS_DEV.
    /// </summary>
    public class Config
    {
        public static string bucket;
        /// <summary>
        /// suffix must stay declared above GetSecurityToken. Static initializers run in textual
        /// order, so moving it below would build the endpoint with a null suffix.
        /// </summary>
        private static string suffix = AppConst.IS_DEV ? "-test" : "-selrevio";
        public static string GetSecurityToken =  $"https://sts-server{suffix}.example/upload/getOssToken?format=json";
    }

    /// <summary>
    /// Values sent in the upload callback body; duration is not part of that body.
    /// </summary>
    public class AttachmentMediaData
    {
        public string BizId;
        public long duration;
        public int width;
        public int high;
        public int positionNum;
        public int fileType;
        public long fileSize;
    }

    /// <summary>
    /// An envelope shape with an error code, a message and a nested config. The token callback
    /// parses the reply directly into AliyunConfig instead.
    /// </summary>
    public class AliyunResponse
    {
        [JsonProperty("error")]
        public int error { get; set; }
        
        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
        
        [JsonProperty("data")]
        public AliyunConfig data { get; set; }
    }
    
    public class AliyunConfig // 获取KEY
    {
        /// <summary>
        /// StatusCode is a string, and only "200" is accepted. UploadFile compares Expiration in
        /// UTC to decide when to fetch a new token.
        /// </summary>
        [JsonProperty("StatusCode")]
        public string StatusCode { get; set; }
        [JsonProperty("AccessKeyId")]
        public string AccessKeyId { get; set; }
        [JsonProperty("AccessKeySecret")]
        public string AccessKeySecret { get; set; }
        [JsonProperty("SecurityToken")]
        public string SecurityToken { get; set; }
        [JsonProperty("Expiration")]
        public DateTime Expiration { get; set; }
        [JsonProperty("EndPoint")]
        public string EndPoint { get; set; }
        [JsonProperty("BucketName")]
        public string BucketName { get; set; }
    }
}
