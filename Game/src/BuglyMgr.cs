/*
 * Sets up crash reporting through BuglyAgent when BuglyMgr awakes. The reported version is the app
 * version joined to the third part of AppConst.WkVersion. BuglyBridge lets other code attach a
 * user id to reports.
 */
using UnityEngine;

public static class BuglyBridge
{
    /// <summary>
    /// Logs an error instead of throwing when no BuglyMgr has awoken yet.
    /// </summary>
    public static void SetUserID(int userId)
    {
        if (BuglyMgr.inst == null)
        {
            Debugger.LogError("BuglyMgr.inst is null");
        }
        else
            BuglyMgr.inst.SetUserID(userId);
    }
}

public class BuglyMgr : MonoBehaviour
{
    // AppID for iOS.
    const string APP_ID_IOS = "YOUR_BUGLY_IOS_APP_ID";

    // AppID for Android.
    const string APP_ID_ANDROID = "YOUR_BUGLY_ANDROID_APP_ID";

    public static BuglyMgr inst;
    void Awake()
    {
        inst = this;
        var versions = AppConst.WkVersion.Split('.');
        // Example: app version 2.0 and WkVersion 1.2.35 give 2.0_35. WkVersion needs at least
        // three dot-separated parts.
        string version = Application.version + "_" + versions[2];
        _Init(version);
    }

    public void _Init(string version)
    {
        BuglyAgent.ConfigDebugMode(true); // 由于发布过程中需关闭调试模式，因此可参考延时开启SDK的InitWithAppId接口，防止关闭SDK异常
        BuglyAgent.ConfigDefault(null, version, null, 0); // 设置https上传、渠道号和应用版本号

        BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogError); // 设置Unity Console日志的上报级别，仅对Unity debug版本有效
        BuglyAgent.ConfigAutoQuitApplication(false); // 关闭Bugly异常捕获后的自动退出功能，上报完成后由用户自行处理退出

        BuglyAgent.RegisterLogCallback(null); // 关闭崩溃信息中Unity Console的AssertionException消息

        // 初始化SDK接口调用
        BuglyAgent.InitWithAppId(APP_ID_ANDROID);

        // 开启Unity异常捕获的接口调用
        BuglyAgent.EnableExceptionHandler();

		// 设置LogSeverity级别
        BuglyAgent.PrintLog(LogSeverity.LogInfo, "Init the bugly sdk");

        Debugger.Log("Init the bugly sdk");
    }

    public void SetUserID(int userId)
    {
        // The numeric id is passed to the agent as a decimal string.
        BuglyAgent.SetUserId(userId.ToString());
    }
}
