/*
 * Keeps a daily error log file under the persistent data path and can upload it with user
 * feedback. Init creates the folder and the day's file. For pack versions up to 528 it also hooks
 * Unity's log callback, so errors, exceptions and asserts are appended there. SubmitQuestion sends
 * a feedback request built from device and version details, and uploads the day's file alongside
 * it. Repair lowers the stored resource version by one, blanks the saved wkversion and stops the
 * game.
 */
using System;
using System.IO;
using System.Text;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using UnityEngine;
using WolfKill;
public partial class WK_ErrorLogMod : ModuleBase<WK_ErrorLogMod>
{
    private string logFilePath;
    private string logFilePathTxt;

    private bool isSuccessLoad;

    public override void Init()
    {
        base.Init();
        logFilePath = Application.persistentDataPath + "/UnityError" + "/";
        if (!Directory.Exists(logFilePath))
        {
            Directory.CreateDirectory(logFilePath);
        }

        // The name is fixed at Init, so entries logged after midnight still go to the file named
        // for the day Init ran.
        logFilePathTxt = Path.Combine(logFilePath, $"error_log_{DateTime.Now:yyyyMMdd}.txt");

        if (!File.Exists(logFilePathTxt))
        {
            // Disposing the stream returned by File.Create releases the handle so later appends
            // can open the file.
            File.Create(logFilePathTxt).Dispose();
        }

        // Above 528 the file still exists, but nothing is written to it here.
        if (AppConst.ms_PackVer > 528)
        {
            return;
        }

        Application.logMessageReceived += HandleLog;
    }

    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        switch (type)
        {
            case LogType.Error:
            case LogType.Exception:
            case LogType.Assert:
                // Entries whose stack trace mentions either name are dropped.
                if (stackTrace.Contains("Sirenix") || stackTrace.Contains("EasyWebCam"))
                {
                    return;
                }

                string currentLog = $"[{DateTime.Now:HH:mm:ss}] {type}\n" +
                                    $"Message: {logString}\n" +
                                    $"StackTrace: {stackTrace}\n\n";
                // Each entry opens, appends to and closes the file.
                File.AppendAllText(logFilePathTxt, currentLog);
                break;
            default:
                break;
        }
    }

    #region 上传错误日志
    public void UploadTodayError()
    {
        var OSSDirPath = string.Format("UnityError/{0}", Selrevio.Const.Store.userData.uid);
        // Uploads to a folder per user id; the completion callback does nothing.
        AliyunFileUploader.UploadFile(logFilePathTxt, OSSDirPath, null, (url) =>
        {

        }, false);
    }
    #endregion

    public void Repair()
    {
        ConfigHandler mConfigHanNew = new ConfigHandler();
        mConfigHanNew.Open(AppConst.configPath + "version.txt");
        int ResourceVersion = int.Parse(mConfigHanNew.ReadValue("Resource_Version", "0").ToString());
        // Writes one less than the stored value; a missing key reads as "0" and becomes -1.
        mConfigHanNew.WriteValue("Resource_Version", ResourceVersion - 1, false);
        PlayerPrefs.SetString("wkversion", "");
        PlayerPrefs.Save();
        WolfKillGame.Instance.StopGame();
    }

    public void UploadAllError()
    {
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public void SubmitQuestion(int type, string desc)
    {
        var p = RoomMod.Inst.RoomID;
        var v = AppConst.DeviceModel;
        var r = AppConst.platform.ToString();
        var plat = Application.version;
        var code = AppConst.ms_PackVer.ToString();
        var localVer = PlayerPrefs.GetString("wkversion", "");
        // desc is URL-escaped, and null becomes empty. The eight values fill the template in the
        // order listed.
        string url = string.Format(LE_API_WolfKill.ProblemSubmit, p, type, Uri.EscapeDataString(desc ?? string.Empty), v, r, plat, code, localVer);




        Debugger.LogError("SubmitQuestion===" + url);
        // The upload starts before the request and is not awaited.
        UploadTodayError();
        HttpRequestUtil.AsyncGet(url, "",
        (string json) =>
        {
            // An empty reply is ignored; a toast appears only when error is 0.
            if (string.IsNullOrEmpty(json))
            {
                return;

            }
            var data = JsonConvert.DeserializeObject<WKCommonRootResponse>(json);
            if (data != null)
            {
                if (data.error == 0)
                {
                    CommonUIUtils.ShowToast("\u53cd\u9988\u6210\u529f");
                }
            }
        }, showMask: true);
    }
}
