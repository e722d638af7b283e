/*
 * Uploads local files to an Aliyun OSS bucket using temporary credentials that are fetched over
 * HTTP. UploadFile runs Init first when no credentials are held or they have expired. Init sends
 * the request and polls a shared flag until the callback has stored the parsed credentials in the
 * static config. UploadFile then builds or reuses a static OssClient, derives the object key and
 * hands the transfer to a new thread. On that thread, PutObjectWithProcess streams the file and
 * reports progress and the final key through the caller's callbacks, and the result callback runs
 * there too.
 */
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Selrevio;
using UnityEngine;

/// <summary>
/// Aliyun 文件上传类
/// </summary>
public class AliyunFileUploader
{
    /// <summary>
    /// Envelope of the credential response: a non-zero error marks a failed request, and data is
    /// then ignored.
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

    /// <summary>
    /// Temporary credentials. IsExpired parses Expiration, and the other three values build the
    /// OssClient.
    /// </summary>
    public class AliyunConfig
    {
        [JsonProperty("SecurityToken")]
        public string SecurityToken { get; set; }

        [JsonProperty("AccessKeyId")]
        public string AccessKeyId { get; set; }

        [JsonProperty("AccessKeySecret")]
        public string AccessKeySecret { get; set; }

        [JsonProperty("Expiration")]
        public string Expiration { get; set; }
    }

    public class Config
    {
        /// <summary>
        /// Must stay declared above GetSecurityToken, because static fields initialize in textual
        /// order and the URL reads suffix.
        /// </summary>
        private static string suffix = AppConst.IS_DEV ? "-test" : "";

        public static string GetSecurityToken = $"https://u{suffix}.upload.example/Oss/sts";
        public const string EndPoint = "https://oss-cn-qingdao.aliyuncs.com";

        public const string Bucket = "tuwanpicshare";
    }

    /// <summary>
    /// Set false when Init starts and true once its callback finishes, whether it succeeded or not.
    /// Init polls this flag.
    /// </summary>
    private static bool init;
    /// <summary>
    /// Latest credentials: null until the first success, and left unchanged when a later refresh
    /// fails.
    /// </summary>
    private static AliyunConfig config;
    private static OssClient client;
    /// <summary>
    /// The credentials the client was built with. The comparison is by reference, so a new config
    /// object from Init forces a new client.
    /// </summary>
    private static AliyunConfig clientConfig;

    /// <summary>
    /// True only when config exists, its Expiration parses (read as UTC when it has no zone) and
    /// that moment is at or before now. A missing or unparsable value counts as not expired.
    /// </summary>
    private static bool IsExpired()
    {
        DateTime expiration;
        return config != null
            && DateTime.TryParse(config.Expiration, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out expiration)
            && expiration <= DateTime.UtcNow;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <returns></returns>
    public static async Task Init()
    {
        init = false;

        HttpRequestUtil.AsyncGet(Config.GetSecurityToken, string.Empty, async (string json) =>
        {
            Debugger.Log("Init response received");
            try
            {
                // Drops the first and last characters of the body before parsing. A null body, or
                // one shorter than two characters, throws here and is logged by the catch below.
                AliyunResponse response = JsonConvert.DeserializeObject<AliyunResponse>(json.Substring(1, json.Length - 2));

                if (response.error != 0)
                {
                    Debugger.LogWarning("Init error = " + json);
                }
                else
                {
                    config = response.data;
                    Debugger.Log("Init success");
                }

                init = true;
            }
            catch (Exception e)
            {
                Debugger.LogException(e);
                // Still set on failure so the polling loop in Init ends. config then keeps its
                // previous value.
                init = true;
            }
        });

        // The request completes through a callback, so this loop yields every 20 ms until that
        // callback has set init.
        while (!init)
        {
            await Task.Delay(20);
        }

        Debugger.Log("Init finished");
    }

    /// <summary>
    /// 上传文件
    /// </summary>
    /// <param name="filePath">本地文件绝对路径</param>
    /// <param name="folderName">自定义的文件目录</param>
    /// <returns></returns>
    public static async void UploadFile(string filePath, string folderName, Action<float> processAction, Action<string> resultAction, bool staticFilePath = false)
    {
        // Credentials are fetched lazily on the first upload, and again when missing or expired.
        if (!init || config == null || IsExpired())
        {
            await Init();
        }

        Debugger.Log("UploadFile start");
        // Reached after a failed Init; the method returns without calling either callback.
        if (config == null)
        {
            Debugger.LogWarning("UploadFile no credentials");
            return;
        }
        // Rebuilt whenever new credentials have been fetched, otherwise reused.
        if (client == null || clientConfig != config)
        {
            Debugger.Log($"{config.AccessKeyId}");
            client = new OssClient(Config.EndPoint, config.AccessKeyId, config.AccessKeySecret, config.SecurityToken);
            clientConfig = config;
        }

        // Only key building and thread start are covered here. Upload failures happen on the
        // worker thread and are logged there.
        try
        {
            if (string.IsNullOrEmpty(folderName))
            {
                folderName = "unitySelrevio";
            }
            var fileName = Path.GetFileName(filePath.Trim());
            // The key is folder/name when staticFilePath is set, otherwise
            // folder/yyyyMM/ticks_name. For example, "photos" and "C:\tmp\a.png" in March give
            // photos/<year>03/<ticks>_a.png, and the ticks prefix keeps repeated uploads of one
            // name apart.
            fileName = staticFilePath ? folderName + "/" + fileName : $"{folderName}/{DateTime.UtcNow.Year}{DateTime.UtcNow.Month.ToString("D2")}/{DateTime.UtcNow.Ticks}_{fileName}";
            PutObjectWithProcessByThread((float process) =>
            {
                Debugger.Log("上传进度为:" + process.ToString());
                processAction?.Invoke(process);
            }, filePath, fileName, resultAction);
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            return;
        }
    }

    /// <summary>
    /// 带有进度的上传文件
    /// </summary>
    public static void PutObjectWithProcessByThread(Action<float> processAction, string filePath, string fileName, Action<string> resultAction)
    {
        Thread objThread = new Thread(PutObjectWithProcess);
        // Arguments travel to the thread as one list in fixed positions, and PutObjectWithProcess
        // unpacks them by index, so both sides must keep the same order. The thread object itself
        // is included so the worker can reach it.
        List<object> objs = new List<object>() { processAction, filePath, fileName, objThread, resultAction };
        objThread.Start(objs);
    }

    static void PutObjectWithProcess(System.Object o)
    {
        List<object> objs = (List<object>)o;
        Action<float> processAction = (Action<float>)objs[0];
        string filePath = (string)objs[1];
        string fileName = (string)objs[2];
        Thread objThread = (Thread)objs[3];
        Action<string> resultAction = (Action<string>)objs[4];
        try
        {
            using (var fs = File.Open(filePath, FileMode.Open))
            {
                var putObjectRequest = new PutObjectRequest(Config.Bucket, fileName, fs);
                putObjectRequest.StreamTransferProgress += (object sender, StreamTransferProgressArgs args) =>
                {
                    // Truncates to a whole percent before scaling to 0–1: 512 of 1000 bytes gives
                    // 51200/1000 = 51, then 0.51.
                    var process = (args.TransferredBytes * 100 / args.TotalBytes) / 100f;
                    processAction?.Invoke(process);
                };
                Debugger.Log($"{putObjectRequest} == {putObjectRequest.Key}");
                // Synchronous call that blocks this worker thread until the upload finishes or
                // throws.
                PutObjectResult p = client.PutObject(putObjectRequest);
                Debugger.Log(p.ETag + " == " + p.VersionId + " == " + p.ToString());
                Debugger.Log("带有进度本地文件上传成功 " + JsonConvert.SerializeObject(p));
                // The callback receives the object key, not a URL, and runs on this worker thread.
                // If an exception is thrown, it is never called.
                resultAction?.Invoke(putObjectRequest.Key);
            }
        }

        catch (OssException ex)
        {
            Debugger.LogException(ex);
        }
        catch (Exception e)
        {
            Debugger.LogException(e);
        }

        finally
        {
            objThread.Abort();
        }
    }
}
