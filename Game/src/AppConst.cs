/*
    框架三大管理器的配置表
*/
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class AppConst
{
    /// <summary>
    /// Init resets this to EGameType.None each time it runs.
    /// </summary>
    public static EGameType gameType;
    public const int douYinAppConvertAppId = 0; //抖音转化上报项目Id

    /// <summary>
    /// Init fills this with the numeric value of Unity's Application.platform.
    /// </summary>
    public static int runPlatform;
    public static bool IsDeviceInfoInited;
    public static int RemoteVersion;

    /// <summary>
    /// Init sets this from app.txt's PlatID (default 1), then forces it to 1 when user.txt's
    /// SDKON_OFF is anything other than "1".
    /// </summary>
    public static int platID = 0;
    /// <summary>
    /// Starts from app.txt's HallDevModel, true only for 1, and may be overridden by the
    /// HallDevMode player preference. When true, Init swaps in the test version and WolfKill hosts
    /// and adds "-test" to downloadURL.
    /// </summary>
    public static bool IS_DEV = false;

    /// <summary>
    /// Set only by Init's mode switch. HallDevMode 1 or 2 clears it and 3 sets it for non-import
    /// builds; import builds get true only from HallDevModeServer 2 and otherwise keep the earlier
    /// value.
    /// </summary>
    public static bool IS_PRE = false;

    /// <summary>
    /// Read first in Init, because the mode switch, the "-import" download suffix and AppVersion
    /// all depend on it.
    /// </summary>
    public static bool IsImport = false;

    public static bool IsArraign = false; //是否是公审局
    
    [System.Obsolete("----没有实际使用，也不要使用")]
    public static string currenrVersion = "";
    
    [System.Obsolete("----没有实际使用，也不要使用")]
    public static string realVersion = "";
    public static int devModel = 1;
    public static bool autoDestroyUI = false;
    /// <summary>
    /// updateHost is the base of downloadURL. updateHost_bk holds backup hosts: GetRandCdnPath
    /// splits it on ';', while UseDefaultUpdateHost copies it whole into updateHost.
    /// </summary>
    public static string updateHost = "",updateHost_bk = "";
    /// <summary>
    /// In dev mode, Init overwrites both version hosts with app.txt's VersionHostTest.
    /// </summary>
    public static string webVersionHost = "";
    public static string webVersionHost2 = "";

    /// <summary>
    /// Used as AppVersion instead of Application.version when IsImport is set.
    /// </summary>
    public static string ImportAppVersion = "";
    public static string AppVersion = "";

    public static string webServerListHost = "";
    /// <summary>
    /// Init reads LoginHost and LoginPort only while these are still empty, so a value set before
    /// Init takes precedence over app.txt.
    /// </summary>
    public static string loginHost = "";
    public static string loginPort = "";
    public static string codeURL = "";
    public static bool loginOverride = false;
    public static bool EnableLog = false;

    /// <summary>
    /// isHideFuncButton tests names against this text by substring, not by exact match.
    /// </summary>
    public static string hideFuncStr = "";

    public static int targetFrame = 30;
    public static int Server = 0;

    public static bool isDebugSDK = true;
    public static bool isQuickStartGame = true; //快速开始
    public static bool isDevGame = true;
    public static bool isJumpRommid = false;

    public static bool isSelectWolfServer = false;
    private static bool _isShowMatchBtn = false;
    /// <summary>
    /// Computed on every read, so a later change to IS_DEV changes the result without running Init
    /// again.
    /// </summary>
    public static bool isShowMatchBtn { get { return _isShowMatchBtn && IS_DEV; } }
    public static bool isLowMemMode = false; //是否是低内存模式运行 true-开启 false-关闭

    public static bool EnableGrabWebRequest = false;//启用Http抓包

    public static bool isUseWolfPlatform = true;
    /// <summary>
    /// Init replaces this default with app.txt's WolfKillHost, or with WolfKillHostTest in dev
    /// mode; both reads use an empty default.
    /// </summary>
    public static string wolfservertmpUrl = "ws://192.168.1.30:16002/gate";
    public static int wolfservertmpSid = 0;
    public static bool ms_isFenBao = false;
    public static bool isABSuffix = false;
    /// <summary>
    /// Read in Init from version.txt's Resource_Version, which defaults to 0.
    /// </summary>
    public static int ms_resVer = 0;
    public static int ms_PackVer = 0;

    public static bool ms_isInsideWofkill = false;
    public static bool isHuaWei = false;
    /// <summary>
    /// Read in Init from version.txt's Wk_Version, which defaults to "0".
    /// </summary>
    public static string WkVersion = "";

    public static bool msHotFixOpen = false;
    public static bool ms_isInsideAllButCharacter = true;

    /// <summary>
    /// Init overwrites this default with app.txt's daDianUrl, which has an empty default.
    /// </summary>
    public static string msDaDianUrl = "https://report.game.example";

    public static bool msIsUIDealCatche = false; // 客户端 游戏界面缓存UI 资源处理（包括动画片段 预设体）

    public static bool msImportTotal = false; //是否是合包
    public static int resourceMode = 0; // 0-就无条件走AB 1-使用AB 2-不使用AB

    public static bool isOpenGuest = false; //游客登录开关

    public static string ms_FileIndexName = "";


    //------------------------Setting-------------------------
    public static int lngType = 1;//0-英文 1-中文
    public static int qualityLevel = 3;//画质等级
    public static int qualityResolution = 1;//分辨率
    public static int qualityFraps = 0;//帧率 30帧

    public static int qualityScence = 2;//画面模式
    public static int fxQuality = 0;//特效质量 0高 1低

    public static int graphicShader = 2;//材质光影 0低 1游戏 2高
    public static bool graphicHDR = true;//开启HDR

    //------------------------Server配置-------------------------
    public static int msgCacheLimit;//消息缓存池上限-FindGame
    public static int audioClipLimit;//声音剪辑池上限-FindGame

    public static int connectTimeOut;//连接服务器超时时间

    public static int designWidth = 750;//设计分辨率
    public static int designHeight = 1334;
    /// <summary>app.txt's ApiHost: where the web API calls go instead of the servers they name (empty: as named).</summary>
    public static string apiHost = "";
    /// <summary>app.txt's WolfKillDebugHost: where the WolfKill debug view's room requests go.</summary>
    public static string wolfKillDebugHost = "";
    /// <summary>The main update dialog's prefab.</summary>
    public const string MAIN_UI_DLG_MAINUPDATE_NAME = "DlgMainUpdate";

    //屏幕偏移量
    public static float offsetY = 0;
    /// <summary>
    /// Captured from Screen when the class's static fields are initialized, so it does not follow
    /// later resolution or orientation changes unless it is reassigned.
    /// </summary>
    public static int screenHeight = Screen.height;//可用高度
    public static int screenWidth = Screen.width;//可用宽度
    //文件路径
    public static string configPath = Application.persistentDataPath + "/Config/";
    /// <summary>
    /// Paths under persistentDataPath are writable at run time, while those under
    /// streamingAssetsPath point into data bundled with the build.
    /// </summary>
    public static string logPath = Application.persistentDataPath + "/Log/";
    public static string packageDataPath = Application.streamingAssetsPath + "/Data/";

    public static bool isOpenUnityInput = false;
    /// <summary>
    /// 包内资源路径
    ///切换资源路径为一级
    /// </summary>
    public static string packagePath = Application.streamingAssetsPath + "/";
    public static string resPath = "/assets/";
    // packageABPath----是存放ab文件压缩包的地方
    public static string packageABPath = Application.streamingAssetsPath + "/assetbundle/";

    //--------------------------SDK-------------------------------
    public static int platform = 24;                        // 平台标识
    public static string shanYanAppKey = "SHANYAN_APP_KEY";                 //闪验平台 apkKey
    //--UMeng
    public static string umsocialKey = "UMENG_APP_KEY";    // 微信的umsocial
    public static string qqAppId = "QQ_APP_ID";                      // qq的AppId
    public static string qqAppSecret = "QQ_APP_SECRET";            // qq的appKey
    public static string wechatAppId = "WECHAT_APP_ID";          //微信wechat
    public static string wechatAppSecret = "WECHAT_APP_SECRET";      //wechat
    public static string universalLink = "https://link.game.example/app/";    //唤起apk的意图Url
    

    public static string appleID = "APPLE_APP_ID";   //苹果下载地址应用ID

    /// <summary>
    /// 按每个用户区分的本地目录
    /// </summary>
    public static string resourcesPath = Application.persistentDataPath + "/Resources/";

    public static string tempPath = Application.persistentDataPath + "/UseAbInfo/";

    /// <summary>
    /// Middle part of downloadURL; together with the "-import" and "-test" suffixes, it names the
    /// per-platform download folder.
    /// </summary>
    public static string platformName = "android";
    public static string downloadURL = "";
    public static string umengcode = "";
    public static string ClientMac = "";
    public static string DeviceModel = "";
    public static string DeviceNum = "";
    public static string DeviceType = "";
    public static string DeviceVersion = "";

    public static bool EnableUWA = false;

    public static readonly string PROJECT_NAME_SELREVIO = "Selrevio";
    public static readonly string PROJECT_NAME_LANGRENSHA = "Langrensha";
    public static string ProjectName = "";

    /// <summary>
    /// One entry is taken per GetRandCdnPath call, and the list is refilled from updateHost_bk when
    /// it is empty.
    /// </summary>
    public static List<string> bkCdnLst = new List<string>();

    public static string ServerVersionFull=string.Empty;//登录完成服务器返回的游戏版本号

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        // Init must run before the other fields are relied on. It reads app.txt from
        // StreamingAssets, version.txt, and then user.txt under configPath, overwriting the field
        // defaults it touches.
        gameType = EGameType.None;
        var configHandler = new ConfigHandler();
        configHandler.OpenFromStreamingAssets("app.txt");
        // Each value is read as text; appending "" turns a null into an empty string. bool.Parse
        // and int.Parse throw on text that is not a boolean or integer, so a malformed entry stops
        // Init partway.
        IsImport = bool.Parse(configHandler.ReadValue("Import", "false") + "");

        platID = int.Parse(configHandler.ReadValue("PlatID", "1") + "");
        devModel = int.Parse(configHandler.ReadValue("DevModel", "1") + "");
        EnableGrabWebRequest = bool.Parse(configHandler.ReadValue("EnableGrabWebRequest", "false") + "");

        int hallDevModel = int.Parse(configHandler.ReadValue("HallDevModel", "0") + "");
        ImportAppVersion = configHandler.ReadValue("ImportAppVersion", "") + "";

        IS_DEV = hallDevModel == 1;

        // The saved preference overrides app.txt. For example, HallDevModel 1 with HallDevMode 3
        // in a non-import build ends with IS_DEV false and IS_PRE true. A value of 0 or any
        // unknown value leaves the app.txt choice.
        int devModeType = PlayerPrefs.GetInt("HallDevMode", 0);
        //正常为0，测试为1，线上为2，预发为3
        //连导入包的：测试为1,其余的为假且预发暂时取消
        //1 -- 是  2 -- 否
        int devModeTypeSwitch = PlayerPrefs.GetInt("HallDevModeServer", 0);
        if (devModeType == 1)
        {
            IS_DEV = true;
            if (!IsImport) IS_PRE = false;
        }
        else if (devModeType == 2)
        {
            IS_DEV = false;
            if (!IsImport) IS_PRE = false;
        }
        else if (devModeType == 3)
        {
            IS_DEV = false;
            if (!IsImport) IS_PRE = true;
        }

        // Import builds take IS_PRE only from HallDevModeServer, where 2 sets it and any other
        // value changes nothing.
        if (IsImport)
        {
            if (devModeTypeSwitch == 2)
            {
                IS_PRE = true;
            }
        }

        EnableLog = bool.Parse(configHandler.ReadValue("EnableLog", "false"));
        autoDestroyUI = bool.Parse(configHandler.ReadValue("AutoDestroyUI", "false") + "");
        webVersionHost = configHandler.ReadValue("VersionHost", "") + "";
        webVersionHost2 = configHandler.ReadValue("VersionHost2", "") + "";
        var webVersionTmpUrl = configHandler.ReadValue("VersionHostTest", "") + "";
        webServerListHost = configHandler.ReadValue("ServerListHost", "") + "";
        updateHost = configHandler.ReadValue("UpdateHost", "") + "";
        updateHost_bk = configHandler.ReadValue("UpdateHostBackup", "") + "";

        if (loginHost == "")
            loginHost = configHandler.ReadValue("LoginHost", "") + "";
        if (loginPort == "")
            loginPort = configHandler.ReadValue("LoginPort", "") + "";

        codeURL = configHandler.ReadValue("CodeURL", "") + "";
        apiHost = configHandler.ReadValue("ApiHost", "") + "";
        wolfKillDebugHost = configHandler.ReadValue("WolfKillDebugHost", "") + "";

        // Both default to 0 when absent, which replaces lngType's field initializer of 1.
        resourceMode = int.Parse(configHandler.ReadValue("ResourceMode", "0") + "");
        lngType = int.Parse(configHandler.ReadValue("Language", "0") + "");

        // When app.txt gives no value, the pool limits default to 50 messages and 10 clips, and
        // the timeout defaults to 3.
        msgCacheLimit = int.Parse(configHandler.ReadValue("MsgCacheLimit", "50") + "");
        audioClipLimit = int.Parse(configHandler.ReadValue("AudioClipLimit", "10") + "");

        connectTimeOut = int.Parse(configHandler.ReadValue("ConnectTimeOut", "3") + "");

        isQuickStartGame = bool.Parse(configHandler.ReadValue("isQuickStartGame", "true") + "");
        isOpenGuest = bool.Parse(configHandler.ReadValue("isOpenGuest", "true") + "");
        IsArraign = bool.Parse(configHandler.ReadValue("isArraign", "true") + "");

        umengcode = configHandler.ReadValue("UmengCode", "0") + "";

        //部门相关
        isSelectWolfServer = bool.Parse(configHandler.ReadValue("isSelectWolfServer", "false") + "");
        ms_isFenBao = bool.Parse(configHandler.ReadValue("isFenBao", "false") + "");
        isABSuffix = bool.Parse(configHandler.ReadValue("isABSuffix", "false") + "");
        ms_isInsideAllButCharacter = bool.Parse(configHandler.ReadValue("isInsideHallButCharacter", "true") + "");
        isDebugSDK = bool.Parse(configHandler.ReadValue("DebugSDK", "false") + "");
        ms_isInsideWofkill = bool.Parse(configHandler.ReadValue("isInsideWofkill", "false") + "");
        isHuaWei = bool.Parse(configHandler.ReadValue("isHuaWei", "false") + "");

        #region 华为大厅检查划水项目进入域名
        // Runs after isHuaWei is read, so a matching umengcode wins over the isHuaWei key.
        if (umengcode == "2201") //华为
        {
            isHuaWei = true;
        }
        #endregion

        runPlatform = (int)Application.platform;

        // Both WolfKill hosts are read here, but the test one is applied only further down, after
        // IS_DEV is final.
        wolfservertmpUrl = configHandler.ReadValue("WolfKillHost", "") + "";
        string wolfwolfservertmpUrl = configHandler.ReadValue("WolfKillHostTest", "") + "";
        msHotFixOpen = bool.Parse(configHandler.ReadValue("hotFixOpen", "false") + "");
        //版本资源号----所有客户端都取宿主APP静态集成的
        var configHandler2 = new ConfigHandler();

        //添加hotupdate AB包支持
        configHandler2.OpenFromStreamingAssets("version.txt");

        // version.txt is read through a second handler so that configHandler keeps app.txt for the
        // reads that follow; the second handler is cleared once done.
        ms_resVer = int.Parse(configHandler2.ReadValue("Resource_Version", "0") + "");
        WkVersion = configHandler2.ReadValue("Wk_Version", "0") + "";

        msDaDianUrl = configHandler.ReadValue("daDianUrl", "") + "";


        //是否显示匹配按钮--当isShowMatchBtn=true 且 IS_DEV=true时，会显示匹配按钮
        _isShowMatchBtn = bool.Parse(configHandler.ReadValue("isShowMatchBtn", "false") + "");
        //添加新导入包识别字段
        msImportTotal = bool.Parse(configHandler.ReadValue("ImportTotal", "true") + "");

        // Runs after every host read, so the test hosts replace the live ones; both version hosts
        // take VersionHostTest even when it is empty.
        if (IS_DEV)
        {
            webVersionHost = webVersionTmpUrl;
            webVersionHost2 = webVersionTmpUrl;
            wolfservertmpUrl = wolfwolfservertmpUrl;
        }

        configHandler2.Clear();

        EnableUWA = bool.Parse(configHandler.ReadValue("EnableUWA", "false") + "");

        Debugger.Log("<AppConst> ！！！！！！！！！测试！！！！！！！！！");
        // configHandler is replaced here, so every app.txt value must be read above this point.
        configHandler = new ConfigHandler();
        configHandler.Open(configPath + "user.txt");
        // A missing SDKON_OFF reads as "1" and keeps platID; any other value forces platID to 1.
        if (!(configHandler.ReadValue("SDKON_OFF", "1") + "").Equals("1"))
        {
            Debugger.Log("<AppConst> 不使用sdk！");
            platID = 1;
        }

        var gamestr = IsImport ? "-import" : "";
        // Example: with updateHost "H/", an import dev build on android gives
        // "H/android-import-test/". RandDownLoadUrl rebuilds the same shape from a backup host.
        var devStr = IS_DEV ? "-test" : ""; downloadURL = updateHost + platformName + gamestr + devStr + "/";

        AppVersion = IsImport ? ImportAppVersion : Application.version;
    }

    public static void RandDownLoadUrl()
    {
        var gamestr = IsImport ? "-import" : "";
        var devStr = IS_DEV ? "-test" : "";
        
        // Takes the next backup host and falls back to updateHost when there is none, so the
        // suffix part of downloadURL stays the same.
        var tmpUpdateHost = GetRandCdnPath();
        if (string.IsNullOrEmpty(tmpUpdateHost)) tmpUpdateHost = updateHost;
        downloadURL = tmpUpdateHost + platformName + gamestr + devStr + "/";
    }

    /// <summary>
    /// Picks one host from a comma-separated list, cleans it and makes it updateHost with a
    /// trailing slash. downloadURL is left as it was until it is rebuilt.
    /// </summary>
    public static void ReSetUpdateHost(string IpStr)
    {
        Debugger.Log("cdn.." + IpStr);
        var ipNums = IpStr.Split(',');
        int tmpVal = 0;

        // String.Split never returns null. A list with no comma yields one item, so index 0 is
        // used; otherwise Random.Range can pick any index, because its integer upper bound is
        // exclusive.
        if(ipNums != null && ipNums.Length > 1)
        {
            tmpVal = Random.Range(0, ipNums.Length);
        }

        updateHost = ipNums[tmpVal];

        var tmpStr = updateHost;
        // The input is JSON-array text. For example, ["h1","h2"] splits into ["h1" and "h2"], and
        // stripping brackets, double quotes and backslash-slash pairs turns either part into a
        // bare host before the slash is added.
        tmpStr = tmpStr.Replace("[", "");
        tmpStr = tmpStr.Replace("]", "");
        tmpStr = tmpStr.Replace("\"", "");
        tmpStr = tmpStr.Replace(@"\/", "");
        updateHost = tmpStr + "/";
        Debugger.Log("use..cdn.." + updateHost);
    }

    public static void UseDefaultUpdateHost()
    {
        // downloadURL is left unchanged; only later concatenations see the new host.
        updateHost = updateHost_bk;
        Debugger.LogWarning("use..cdn..backup.." + updateHost_bk);
    }

    /// <summary>
    /// Holds the parameters for entering a game. It stays null until the property below is read or
    /// assigned.
    /// </summary>
    static JsonData gameParamInfo = null;
    /// <summary>
    /// The first read builds a default set of keys. Assigning replaces the whole object; assigning
    /// null makes the next read rebuild the defaults.
    /// </summary>
    public static JsonData _gameParamInfo
    {
        get
        {
            if (gameParamInfo == null)
            {
                gameParamInfo = new JsonData();
                gameParamInfo["roomId"] = 0;//加入房间
                gameParamInfo["roomType"] = 0;
                gameParamInfo["gameArea"] = "";
                gameParamInfo["roleNum"] = 0;
                gameParamInfo["roomSeatNum"] = 0;
                gameParamInfo["cid"] = 0;
                gameParamInfo["typeId"] = "";
                gameParamInfo["chanelName"] = "";
                gameParamInfo["subchannel"] = "";
                gameParamInfo["curGameID"] = 0;
                gameParamInfo["wolf_open_eiji_switch"] = 0;
                gameParamInfo["backToMidPage"] = 0;
                gameParamInfo["entrance_type"] = 0;
                gameParamInfo["deskType"] = 0;
                gameParamInfo["gameid"] = 0;
                gameParamInfo["pcid"] = 0;
                gameParamInfo["examine"] = 0;
                gameParamInfo["routeType"] = "";
                gameParamInfo["routeParams"] = "";
                gameParamInfo["loadingTime"] = "";
            }
            return gameParamInfo;
        }
        set
        {
            gameParamInfo = value;
        }
    }

    /// <summary>
    /// 清空进游戏参数（炸了重启时用）
    /// </summary>
    public static void ClearGameParam()
    {
        // Writes through the field, so _gameParamInfo must have been read or assigned first. These
        // keys and defaults must stay in step with the getter's list.
        gameParamInfo["roomId"] = 0;//加入房间
        gameParamInfo["roomType"] = 0;
        gameParamInfo["gameArea"] = "";
        gameParamInfo["roleNum"] = 0;
        gameParamInfo["roomSeatNum"] = 0;
        gameParamInfo["cid"] = 0;
        gameParamInfo["typeId"] = "";
        gameParamInfo["chanelName"] = "";
        gameParamInfo["subchannel"] = "";
        gameParamInfo["curGameID"] = 0;
        gameParamInfo["wolf_open_eiji_switch"] = 0;
        gameParamInfo["backToMidPage"] = 0;
        gameParamInfo["entrance_type"] = 0;
        gameParamInfo["deskType"] = 0;
        gameParamInfo["gameid"] = 0;
        gameParamInfo["pcid"] = 0;
        gameParamInfo["examine"] = 0;
        gameParamInfo["routeType"] = "";
        gameParamInfo["routeParams"] = "";
        gameParamInfo["loadingTime"] = "";
    }

    public static void CopyToClipboard(string Info)
    {
        GUIUtility.systemCopyBuffer = Info;
    }

    public static void OpenUrl(string Path)
    {
        Application.OpenURL(Path);
    }

    public static bool isHideFuncButton(string F)
    {
        // Substring match: a name found anywhere in hideFuncStr counts, and an empty name always
        // returns true.
        if (hideFuncStr.Contains(F)) return true;
        return false;
    }

    /// <summary>
    /// Each transform helper does nothing when tr is null. The plain variants set world-space
    /// values; the Local variants set values relative to the parent.
    /// </summary>
    public static void SetPosition(Transform tr, float x, float y, float z)
    {
        if (tr != null)
        {
            tr.position = new Vector3(x, y, z);
        }
    }

    public static void SetLocalPosition(Transform tr, float x, float y, float z)
    {
        if (tr != null)
        {
            tr.localPosition = new Vector3(x, y, z);
        }
    }

    public static void SetAngles(Transform tr, float x, float y, float z)
    {
        if (tr != null)
        {
            tr.eulerAngles = new Vector3(x, y, z);
        }
    }

    public static void SetLocalAngles(Transform tr, float x, float y, float z)
    {
        if (tr != null)
        {
            tr.localEulerAngles = new Vector3(x, y, z);
        }
    }

    public static void SetRotation(Transform tr, float x, float y, float z)
    {
        if (tr != null)
        {
            tr.rotation = Quaternion.Euler(x, y, z);
        }
    }

    public static void SetLoaclRotation(Transform tr, float x, float y, float z)
    {
        if (tr != null)
        {
            tr.localRotation = Quaternion.Euler(x, y, z);
        }
    }

    public static void SetLocalScal(Transform tr, float x, float y, float z)
    {
        if (tr != null)
        {
            tr.localScale = new Vector3(x, y, z);
        }
    }

    public static void SetStretchZero(Transform tr)
    {
        if (tr != null)
        {
            // Zero offsets make the RectTransform fill exactly the area between its anchors.
            RectTransform rt = tr.GetComponent<RectTransform>();
            rt.offsetMin = new Vector2(0, 0);  //必须在Start后面赋值
            rt.offsetMax = new Vector2(0, 0);
        }
    }

    public static string GetServerURL()
    {
        if (Server == 0)
        {
            return "ws://gate.game.example/ws";
        }
        else if (Server == 1)
        {
            return "ws://gate-test.game.example/ws";
        }
        else if (Server == 2)
        {
            return "ws://172.18.1.133:18502/ws";
        }

        // Any Server value other than 0, 1 or 2 gives an empty URL.
        return "";
    }

    /// <summary>
    /// Hands out backup hosts in list order: it pops the head of bkCdnLst and refills the list from
    /// updateHost_bk once it is empty. Example: "A;B;" gives A, then B, then A again; an empty
    /// updateHost_bk gives "".
    /// </summary>
    public static string GetRandCdnPath()
    {
        var retStr = "";
        if(bkCdnLst != null && bkCdnLst.Count > 0)
        {
            retStr = bkCdnLst[0];
            bkCdnLst.RemoveAt(0);
        }
        else
        {
            bkCdnLst = new List<string>();

            if(!string.IsNullOrEmpty(updateHost_bk))
            {
                var tmpCdn = updateHost_bk.Split(';');
                if(tmpCdn != null && tmpCdn.Length > 0)
                {
                    for(int i = 0;i < tmpCdn.Length; ++i)
                    {
                        // Empty parts, such as the one after a trailing ';', are skipped.
                        if(tmpCdn[i] != "")
                        {
                            bkCdnLst.Add(tmpCdn[i]);
                        }
                    }
                }
            }

            if (bkCdnLst != null && bkCdnLst.Count > 0)
            {
                retStr = bkCdnLst[0];
                bkCdnLst.RemoveAt(0);
            }
        }

        return retStr;
    }
}
