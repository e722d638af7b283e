/*
 * Routes game requests for login, payment, photos, web views, sharing, animation playback,
 * permissions and the status bar through the static RALBETOR facade to one platform implementation
 * created in its static constructor; most forwarding calls do nothing when that implementation is
 * null. Init has to run before any callback can arrive, because it registers the AndroidListener
 * proxy through which native code sends JSON envelopes to RALBETORListener. DoMessage sends each
 * message to one of four places by type: AMessageEvent, AppConst and Boot for device info, a
 * one-slot payment queue drained by Update, or ILParams for the "DoMsg" handler.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using Selrevio;
using Selrevio.Const;

public static class RALBETOR
{
    /// <summary>
    /// Last non-empty URL given to OpenWebView; OpenLastWebView replays it and does nothing while
    /// it is still null.
    /// </summary>
    private static string LastUrl;
    /// <summary>
    /// Photo sets this true just before a direct native request, and DoMessage clears it when a
    /// PHOTO message comes back.
    /// </summary>
    private static bool _hasNativePhoto = false;
    private static bool isHuawei_Permission_ing = false;
    /// <summary>
    /// Tag of the one isHuaWei permission query waiting for its reply, with -9999 meaning none;
    /// isHuawei_Permission_ing is raised and lowered together with it. A newer change request
    /// overwrites the tag, so only the reply to the latest query is acted on.
    /// </summary>
    private static int curHuawei_ReqPermissionTag = -9999;
    /// <summary>
    /// Granted flags keyed by permission tag, all false at start. On isHuaWei builds Photo checks
    /// tag 2 when type is 1 and tag 4 for any other type, and shows the permission prompt instead
    /// of the picker while that flag is false.
    /// </summary>
    public static Dictionary<int, bool> PermissionDic = new Dictionary<int, bool>()
        {
            {1,false},//开启相机权限
            {2,false},//允许手机读取外部存储
            {3,false},//允许定位权限
            {4,false},//开启相册读写权限
            {5,false}//开启往外部存储写入权限
        };
    /// <summary>
    /// Runs once, before first use of any RALBETOR member; it is the only place s_RALBETORImpl is
    /// assigned, so the implementation stays fixed for the life of the process.
    /// </summary>
    static RALBETOR()
    {

        if (s_RALBETORImpl == null && IsOpenSDK())
        {

            //暂时先强制使用Android
            s_RALBETORImpl = new RALBETORImpl_Android();

        }
    }

    private static RALBETORImpl s_RALBETORImpl;
    public static string AppName = "raltatra";
    public static bool isOpenLog = true; //打印日志开关 

    /// <summary>
    /// 是否需要走路由SDK+业务闭环SDK 的判断函数 
    /// 因为目前支持双SDK 并行，某些业务方可能只是用SDK的某些API 接口所以此函数做统一判断处理 
    /// </summary>
    /// <returns></returns>
    public static bool IsOpenSDK()
    {
        // Constant true, so the static constructor always creates RALBETORImpl_Android.
        return true;
    }

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public static void Init()
    {
        if (null != s_RALBETORImpl)
        {

            // The implementation is initialized before the AndroidListener proxy is handed to the
            // Java side, and only that registration lets native code call back into Unity.
            s_RALBETORImpl.Init();
            AndroidListener _androidListener = new AndroidListener();
            RALBETORNative_Android.UnityToAndroidClass(_androidListener);
        }

        Debugger.Log("SDK 初始化开始 ***************************");
        // AppConst.IsDeviceInfoInited limits the device-info request to one per process even if
        // Init runs again. The flag is set before the request, so a repeat call made while waiting
        // for the reply sends nothing. DoMessage expects the reply as an SDKType.DEVICE_INFO
        // message.
        if (!AppConst.IsDeviceInfoInited)
        {
            AppConst.IsDeviceInfoInited = true;
            GetDadianDeviceInfo();
        }
    }

    /// <summary>
    /// 更新相关信息，
    /// </summary>
    public static void Track(string trackInfo, int isAsync = 1)
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.Track(trackInfo, isAsync);
        }
    }

    /// <summary>
    /// 登录
    /// </summary>
    public static void Login()
    {
        // Guest mode returns before anything is sent, so no native login happens while
        // AppConst.isOpenGuest is set.
        if (AppConst.isOpenGuest)
        {
            return;
        }
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.Login();
        }
    }

    public static void Pay(object _payPoint, int type = 1, int typeId = 2003, string extrends = "")
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.Pay(_payPoint, type, typeId, extrends);
        }
    }

    public static void AgoraEnableAudio(bool mute)
    {
    }


    public static void ToIos(string data)
    {

    }
    public static void ToAndroid(string data)
    {
        // Skips s_RALBETORImpl and sends the string straight to the static Java bridge method.
        RALBETORNative_Android.UnityToAndroid(data);
    }


    /// <summary>
    /// 当前调用的是否是系统的相册相机，
    /// </summary>
    public static bool hasNativePhoto
    {
        get
        {
            return _hasNativePhoto;
        }
        set
        {
            
            _hasNativePhoto = value;
        }
    }

    /// <summary>
    /// 获取手机拍摄图片
    /// </summary>
    /// <param name="type">选取方式 1.相册选取 2.拍照</param>
    public static void Photo(int type = 1, bool needLocalPath = true, bool isAllowVideo = false, bool isAllowCrop = false, string tip = "", bool isAllowImage = true, int imageCount = 1, int useType = 0)
    {
        if (null != s_RALBETORImpl)
        {

            // On isHuaWei builds, when the flag for the chosen tag is false, the request is
            // deferred. OpenPerssionTip shows the prompt, and its callback makes the photo call
            // only if it reports that same tag. The method then returns without setting
            // hasNativePhoto.
            if (AppConst.isHuaWei)
            {
                var perMissionKey = type == 1 ? 2 : 4;

                if (PermissionDic.ContainsKey(perMissionKey))
                {
                    if (!PermissionDic[perMissionKey])
                    {
                        OpenPerssionTip(perMissionKey, tip, (int tag) =>
                        {
                            if (tag == perMissionKey)
                            {
                                s_RALBETORImpl.Photo(type, needLocalPath, isAllowVideo, isAllowCrop, isAllowImage, imageCount);
                            }
                        }, useType);
                        return;
                    }
                }
            }

            // Only this direct path sets hasNativePhoto. tip and useType are used only by the
            // prompt and never reach the native photo call.
            hasNativePhoto = true;
            s_RALBETORImpl.Photo(type, needLocalPath, isAllowVideo, isAllowCrop, isAllowImage, imageCount);
        }
    }

    /// <summary>
    /// Webview 调用接口(本地Web调用) 第二弹窗页面打开接口
    /// </summary>
    /// <param name="url"></param>
    /// <param name="title"></param>
    public static void OpenWebView(string url, string title = "", int popType = 0)
    {
        // Null or empty URLs return early and leave LastUrl as it was. A valid URL is stored
        // before the implementation check, so OpenLastWebView can replay it even if this call
        // forwarded nothing.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        LastUrl = url;

        //检测当前的pthread键值余量
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("OpenWebView");

        Debugger.LogError(url);
        
        if (null != s_RALBETORImpl)
        {
            // Any popType other than WebviewPopuptype.POP_NO switches off every game camera
            // through CameraManager before the native view opens.
            if (popType != (int)WebviewPopuptype.POP_NO)
            {
                // 关闭C#摄像机
                CameraManager.Inst.EnableAllCamera(false);
            }
            s_RALBETORImpl.OpenWebView(url, title, popType);
        }
    }

    /// <summary>The game's names of the web view's pop types: full screen (POP_FULL) or half.</summary>
    public static class WebDisplayMode
    {
        public const int WEBDISPLAYMODE_WEBFULL = 1;
        public const int WEBDISPLAYMODE_WEBHALF = 2;
    }

    public static void OpenLastWebView()
    {
        if (string.IsNullOrEmpty(LastUrl))
        {
            return;
        }
        // Only the URL is stored, so the reopened view gets the default empty title and popType 0,
        // not the title and pop type of the first call.
        OpenWebView(LastUrl);
    }


    /// <summary>
    /// 用于settings.json,远程修改设置，调用native，关闭webview
    /// </summary>
    public static void CloseWebView()
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.CloseWebView();
        }
    }

    /// <summary>
    /// 用于settings.json,远程修改设置，获取wifi状态
    /// </summary>
    public static void GetNetState()
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.GetNetState();
        }
    }

    public static void OpenYouth(int haveSwitch, int havePassword, int force = 0)
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.OpenYouth(haveSwitch, havePassword, force);
        }
        else
        {
            // With no implementation the request is only logged at error level and nothing is
            // sent.
            Debugger.LogError("需要实名认证");
        }
    }

    /// <summary>
    /// 分享到QQ
    /// </summary>
    /// <param name="title"></param>
    /// <param name="url"></param>
    /// <param name="desc"></param>
    /// <param name="picUrl"></param>
    public static void ShareWithQQ(string title, string url, string desc, string picUrl)
    {
        if (null != s_RALBETORImpl)
        {
            // Only the picture path is rewritten with HttpMgr.ReplacePath; title, url and desc go
            // through unchanged. ShareWithWX and ShareWithWXFriend repeat these steps and differ
            // only in the ShareType.
            picUrl = HttpMgr.ReplacePath(picUrl);
            s_RALBETORImpl.Share((int)ShareType.QQ, title, url, desc, picUrl);
        }
    }

    /// <summary>
    /// 分享到微信
    /// </summary>
    /// <param name="title"></param>
    /// <param name="url"></param>
    /// <param name="desc"></param>
    /// <param name="picUrl"></param>
    public static void ShareWithWX(string title, string url, string desc, string picUrl)
    {
        if (null != s_RALBETORImpl)
        {
            picUrl = HttpMgr.ReplacePath(picUrl);
            s_RALBETORImpl.Share((int)ShareType.WX, title, url, desc, picUrl);
        }
    }

    /// <summary>
    /// 分享到微信朋友圈
    /// </summary>
    /// <param name="title"></param>
    /// <param name="url"></param>
    /// <param name="desc"></param>
    /// <param name="picUrl"></param>
    public static void ShareWithWXFriend(string title, string url, string desc, string picUrl)
    {
        if (null != s_RALBETORImpl)
        {
            picUrl = HttpMgr.ReplacePath(picUrl);
            s_RALBETORImpl.Share((int)ShareType.WXFriend, title, url, desc, picUrl);
        }
    }
    public static void PlaySvga(string svgaPath, string icon, string pos, string attrStr = "", bool isFullSvga = true, int tag = 0, bool isFit = false, string videoAppUrl = "", int videoType = 0, int videoSound = 0)
    {
        if (null != s_RALBETORImpl)
        {
            // svgaPath is always rewritten with HttpMgr.ReplacePath, but attrStr goes through
            // ReplacePathStr only when it is non-empty. icon, pos and videoAppUrl are passed
            // through unchanged.
            svgaPath = HttpMgr.ReplacePath(svgaPath);

            if (!string.IsNullOrEmpty(attrStr))
            {
                attrStr = HttpMgr.ReplacePathStr(attrStr);
            }
            s_RALBETORImpl.PlaySvga(svgaPath, icon, pos, attrStr, isFullSvga, tag, isFit, videoAppUrl, videoType, videoSound);
        }
    }
    public static void CloseSvga()
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.CloseSvga();
        }
    }

    public static void Privacy()
    {
        // PlayerPrefs.GetString returns an empty string for an absent key, so the native privacy
        // prompt is requested only while "Privacy" is absent or empty. This method never writes
        // that key.
        var lastPrivacyValue = UnityEngine.PlayerPrefs.GetString("Privacy");
        if (string.IsNullOrEmpty(lastPrivacyValue))
        {
            if (null != s_RALBETORImpl)
            {
                s_RALBETORImpl.Privacy();
            }
        }
    }

    /// <summary>
    /// 权限检测接口
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="state"> 1 查 2改</param>
    /// <param name="callback"></param>
    /// （华为特殊处理:
    //1-需要授权的权限操作，首先调用查询接口
    //2-如果没有权限，等待回传查询结果的时候，弹出授权认证框，授权认证里设置框调用设置接口
    public static void PermissionAuth(int tag, int state = 1, Action callback = null)
    {

        if (null != s_RALBETORImpl)
        {
            // On isHuaWei builds a change request (state 2) is never sent directly. The tag is
            // remembered and a query (state 1) goes out instead. ReceivePermissionState handles
            // the reply, and if auth is 0 it opens a prompt whose callback, OpenPerssion, sends
            // state 2. Queries, and every request on other builds, are forwarded with tag and
            // state unchanged.
            if (AppConst.isHuaWei && state == 2)
            {
                isHuawei_Permission_ing = true;
                curHuawei_ReqPermissionTag = tag;

                s_RALBETORImpl.PermissionAuth(tag, 1);
                return;
            }

            s_RALBETORImpl.PermissionAuth(tag, state);
        }
    }



    //收到权限查询回调
    public static void ReceivePermissionState(SDKBackData data)
    {
        // Acts only on isHuaWei builds and only on the reply for the pending tag; any other reply
        // returns here. DoMessage still forwards the same message to DoMsg after this returns.
        if (!AppConst.isHuaWei || data.tag != curHuawei_ReqPermissionTag)
        {
            return;
        }


        Debug.Log("reveive permission " + data.auth.ToString());

        isHuawei_Permission_ing = false;
        // The pending tag is reset before any prompt, so a second reply with the same tag is
        // ignored.
        curHuawei_ReqPermissionTag = -9999;

        // Only auth 0 opens the prompt, with an empty tip and OpenPerssion as the callback. Any
        // other auth value ends the flow with no further call.
        if (data.auth == 0)
        {
            OpenPerssionTip(data.tag, "", OpenPerssion);
        }
    }

    /// <summary>
    /// 开启权限确认提示
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="tip"></param>
    /// <param name="callback"></param>
    /// <param name="useType"> 0.开启前台外的权限检测，1.开启应用内前台权限检测</param>

    public static void OpenPerssionTip(int tag, string tip, Action<int> callback, int useType = 0)
    {
        // Builds a RecvMsg of MsgType.PERMISSION_TIP whose NetResponse data is a PermissionTipData
        // holding tag, tip, callback and useType. It is sent along the same DoMsg path as SDK
        // messages, so the callback is invoked by the DoMsg handler and not here.
        RecvMsg msg = new RecvMsg();
        msg.ID = (int)MsgType.PERMISSION_TIP;

        NetResponse _netResponse = new NetResponse();

        var data = new PermissionTipData() { tag = tag, tip = tip, callback = callback, useType = useType };
        _netResponse.data = data;
        msg.m_Data = _netResponse;


        // ILParams.ms_SysParamList is a shared list, cleared and filled right before DoFunc, so
        // the handler sees only this message.
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(msg);

        ILCodeHelper.Get().DoFunc("DoMsg");

    }

    public static void OpenPerssion(int tag)
    {
        // Sends state 2 straight to the implementation. Going around PermissionAuth keeps the
        // isHuaWei branch from turning it back into a query.
        s_RALBETORImpl.PermissionAuth(tag, 2);
    }


    /// <summary>
    /// 状态栏调用
    /// </summary>
    /// <param name="isHideBar">1是隐藏状态栏Bar，2是显示Bar</param>
    /// <param name="statusBarTextColor">1是全局状态栏暗文，2是全局状态栏亮文</param>
    public static void StateBar(int isHideBar, int statusBarTextColor = -1)
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.StateBar(isHideBar, statusBarTextColor);
        }
    }

    /// <summary>
    /// 输入的最大字符限制为150个字
    /// </summary>
    /// <param name="data"></param>
    public static void NativeInput(object data)
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.NativeInput(data);
        }
    }

    /// <summary>
    /// 获取埋点设备信息
    /// </summary>
    public static void GetDadianDeviceInfo()
    {

        if (null != s_RALBETORImpl)
        {
            // DoMessage expects the reply as an SDKType.DEVICE_INFO message. With no
            // implementation nothing is requested, so that handling, including Boot.instance.Init,
            // does not run from here.
            s_RALBETORImpl.GetDadianDeviceInfo();
        }
    }

    /// <summary>
    /// 保存图片到相册
    /// </summary>
    /// <param name="localPath">需要保存的本地本心资源路径</param> 
    public static void SaveImageToAlbum(string localPath)
    {

        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.SaveImageToAlbum(localPath);
        }
    }

    public static void PostPerssionTip(string tip, Action<int> callback)
    {
        // Same path as OpenPerssionTip but with MsgType.PERMISSION_TIP02, and only tip and
        // callback are set in the PermissionTipData.
        RecvMsg msg = new RecvMsg();
        msg.ID = (int)MsgType.PERMISSION_TIP02;

        NetResponse _netResponse = new NetResponse();

        var data = new PermissionTipData() { tip = tip, callback = callback };
        _netResponse.data = data;
        msg.m_Data = _netResponse;


        ILParams.Clear();
        ILParams.ms_SysParamList.Add(msg);
        ILCodeHelper.Get().DoFunc("DoMsg");
    }

    public static void GetAndroidData(int dataType)
    {
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.GetAndroidData(dataType);
        }
    }

    public static int NetEnv
    {
        get
        {
            // 1 when AppConst.IS_DEV is set, otherwise 0.
            return AppConst.IS_DEV ? 1 : 0;
        }
    }

    public static string GetUserProtocolUrl()
    {
        return "https://h5.example/tuwanapp_user_pool";
    }
    
    public static string GetPrivacyProtocolUrl()
    {
        // The privacy, youth, help, push-setting and logout getters append AppConst.platform as
        // the platform query value; the user, customer-service and nobility getters return a fixed
        // string.
        return string.Format("https://h5.example/tuwanrules2?platform={0}", AppConst.platform);
    }
    
    public static string GetYouthProtocolUrl()
    {
        return string.Format("https://h5.example/childxieyi?platform={0}", AppConst.platform);
    }

    public static string GetHelpUrl()
    {
        return string.Format("https://h5.example/ddkhhelp?platform={0}", AppConst.platform);
    }
    
    public static string GetPersonalPushUrl()
    {
        return string.Format("https://h5.example/indiset?platform={0}", AppConst.platform);
    }

    public static string GetLogoutUrl()
    {
        return string.Format("https://h5.example/cancelaccount?platform={0}", AppConst.platform);
    }

    public static string GetCustomServiceUrl()
    {
        return "https://h5.example/events/qiyuservicetw";
    }

    /// <summary>
    /// 爵位称号
    /// </summary>
    public static string GetNobilityTitleUrl()
    {
        return "https://h5.example/levelm";
    }
}


/// <summary>
/// SDK返回消息
/// </summary>
public class SDKBackMessage
{
    /// <summary>
    /// 类型
    /// </summary>
    [JsonProperty(PropertyName = "backType")]
    public int Type { get; set; }
    /// <summary>
    /// 返回码
    /// </summary>
    [JsonProperty(PropertyName = "code")]
    public int Code { get; set; }
    /// <summary>
    /// 数据
    /// </summary>
    [JsonProperty(PropertyName = "data")]
    public object Data { get; set; }

}

/// <summary>
/// 媒体数据
/// </summary>
public class MediaData {
    /// <summary>
    /// 类型
    /// </summary>
    [JsonProperty(PropertyName = "mediaType")]
    public int mediaType { get; set; }

    /// <summary>
    /// 相片链接
    /// </summary>
    [JsonProperty(PropertyName = "url")]
    public string url { get; set; }

    /// <summary>
    /// 路径
    /// </summary>
    [JsonProperty(PropertyName = "path")]
    public string path { get; set; }

    /// <summary>
    /// 宽度
    /// </summary>
    [JsonProperty(PropertyName = "width")]
    public int width { get; set; }

    /// <summary>
    /// 高度
    /// </summary>
    [JsonProperty(PropertyName = "height")]
    public int height { get; set; }

    /// <summary>
    /// 后缀名
    /// </summary>
    [JsonProperty(PropertyName = "fileExtension")]
    public string fileExtension { get; set; }

    /// <summary>
    /// 文件大小
    /// </summary>
    [JsonProperty(PropertyName = "fileSize")]
    public string fileSize { get; set; }

    /// <summary>
    /// MD5
    /// </summary>
    [JsonProperty(PropertyName = "md5")]
    public string md5 { get; set; }

}

/// <summary>
/// SDK返回的数据类型
/// </summary>
public class SDKBackData
{
    /// <summary>
    /// 类型
    /// </summary>
    [JsonProperty(PropertyName = "login_type")]
    public string login_type { get; set; }

    /// <summary>
    /// 0 ：登陆成功 1 ：登陆失败
    /// </summary>
    [JsonProperty(PropertyName = "code")]
    public int code { get; set; }

    /// <summary>
    /// Json 字符串 不一定有
    ///   对应 渠道登陆消息结构
    ///   channel_id  = "", //三方业务平台的UID
    ///   token       = "", //三方平台的token
    ///   nickname    = "", //三方平台的昵称
    ///   gender      = "", //三方平台的性别
    ///   avatar      = ""  //三方平台的头像地址
    /// </summary>
    [JsonProperty(PropertyName = "extend")]
    public string extend { get; set; }

    /// <summary>
    /// jason字符串 不一定有(文件传输结果)
    /// </summary>
    [JsonProperty(PropertyName = "result")]
    public string result { get; set; }

    /// <summary>
    /// 录音储存路径 不一定有
    /// </summary>
    [JsonProperty(PropertyName = "path")]
    public string path { get; set; }

    /// <summary>
    /// 消息 不一定有
    /// </summary>
    [JsonProperty(PropertyName = "message")]
    public string message { get; set; }

    /// <summary>
    /// 录音链接
    /// </summary>
    [JsonProperty(PropertyName = "url")]
    public string url { get; set; }

    /// <summary>
    /// 后缀名
    /// </summary>
    [JsonProperty(PropertyName = "fileExtension")]
    public string fileExtension { get; set; }

    /// <summary>
    /// 录音长度
    /// </summary>
    [JsonProperty(PropertyName = "fileSize")]
    public string fileSize{ get; set; }

    /// <summary>
    /// 高度
    /// </summary>
    [JsonProperty(PropertyName = "height")]
    public int height{ get; set; }

    /// <summary>
    /// 宽度
    /// </summary>
    [JsonProperty(PropertyName = "width")]
    public int width{ get; set; }

    /// <summary>
    /// 上传文件成功后的唯一码
    /// </summary>
    [JsonProperty(PropertyName = "md5")]
    public string md5{ get; set; }

    /// <summary>
    /// 媒体类型
    /// </summary>
    [JsonProperty(PropertyName = "mediaType")]
    public string mediaType { get; set; }

    ///<summary>
    /// 麦序位置：
    ///0 卫士1麦
    ///1 卫士2麦
    ///2 卫士3麦
    ///3 群众1麦
    ///4 群众2麦
    ///5 群众3麦
    ///6 群众4麦
    ///7 群众5麦
    ///8 群众6麦
    ///9 群众7麦
    ///10 群众8麦
    ///11 群众9麦
    ///12 群众10麦
    /// </summary>
    [JsonProperty(PropertyName = "pos")]
    public string pos { get; set; }

    ///<summary>
    /// 图标
    /// </summary>
    [JsonProperty(PropertyName = "icon")]
    public string icon { get; set; }

    ///<summary>
    /// 标签
    /// </summary>
    [JsonProperty(PropertyName = "tag")]
    public int tag { get; set; }

    ///<summary>
    /// 权限
    /// 0 常规语音
    ///场上玩家
    /// 0高级权限(可以直接上麦)1普通权限
    //场下玩家：
    //0高级权限(可以直接上麦)1普通权限
    /// </summary>
    [JsonProperty(PropertyName = "auth")]
    public int auth { get; set; }

    ///<summary>
    /// 是否新用户(1新2老)
    /// 4 群真玩家
    /// </summary>
    [JsonProperty(PropertyName = "newUser")]
    public int newUser { get; set; }

    /// <summary>
    /// 设备号
    /// </summary>
    [JsonProperty(PropertyName = "device_num")]
    public string device_num { get; set; }

    /// <summary>
    /// 设备类型
    /// </summary>
    [JsonProperty(PropertyName = "device_type")]
    public string device_type { get; set; }

    /// <summary>
    /// 设备型号
    /// </summary>
    [JsonProperty(PropertyName = "device_model")]
    public string device_model { get; set; }

    /// <summary>
    /// 设备系统版本
    /// </summary>
    [JsonProperty(PropertyName = "device_version")]
    public string device_version { get; set; }

    /// <summary>
    /// 设备MAC码
    /// </summary>
    [JsonProperty(PropertyName = "client_mac")]
    public string client_mac { get; set; }

    /// <summary>
    /// 账户余额
    /// </summary>
    [JsonProperty(PropertyName = "money")]
    public string money { get; set; }

    /// <summary>
    /// 类型 0:饿饿网站1：麦序
    /// </summary>
    [JsonProperty(PropertyName = "subType")]
    public int subType { get; set; }

    /// <summary>
    /// 加入或退出房间时返回用户uid
    /// </summary>
    [JsonProperty(PropertyName = "uid")]
    public int uid { get; set; }

    /// <summary>
    /// 加入频道回调字段，返回描述字符串，没有的话返回NULL
    /// </summary>
    [JsonProperty(PropertyName = "channelName")]
    public string channelName { get; set; }

    /// <summary>
    /// 加入频道回调字段，返回int类型可以忽略
    /// </summary>
    [JsonProperty(PropertyName = "elapsed")]
    public int elapsed { get; set; }

    /// <summary>
    /// 相片链接,文件结果链接列表
    /// </summary>
    [JsonProperty(PropertyName = "pathArray")]
    public List<MediaData> mediaList { get; set; }
}

/// <summary>
/// 充值活动充值额外发送字段
/// </summary>
public class ActivityRecharge
{
    /// <summary>
    /// 价格 单位分
    /// </summary>
    [JsonProperty(PropertyName = "price")]
    public int Price { get; set; }

    /// <summary>
    /// 充值谷歌ID
    /// </summary>
    [JsonProperty(PropertyName = "typeid")]
    public int Typeid { get; set; }
}

/// <summary>
/// 充值活动充值额外发送字段
/// </summary>
public class IosRecharge:ActivityRecharge
{
    /// <summary>
    /// 请求irapay时发送的type
    /// </summary>
    [JsonProperty(PropertyName = "type")]
    public int Type { get; private set; }

    /// <summary>
    /// 请求时发送的code
    /// </summary>
    [JsonProperty(PropertyName = "code")]
    public int Code { get; private set; }
}

/// <summary>
/// SDK消息建立监听
/// </summary>
public sealed class RALBETORListener : Singleton<RALBETORListener>
{
    /// <summary>
    /// One-slot queue for a web-view payment message between DoMessage and Update, where ID -1 with
    /// null Data means empty. A second payment that arrives before Update runs overwrites the
    /// first.
    /// </summary>
    private static RecvMsg payMsg = new RecvMsg() { ID = -1,Data = null};

    void Awake()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Reaching this through Instance also creates the listener GameObject whose Update
        // dispatches queued payments.
        RALBETOR.Init();
    }

    /// <summary>
    /// 接收SDK向游戏发送消息，注册监听消息回调
    /// </summary>
    public void RegisterCallback()
    {
    }
    
    /// <summary>
    /// 游戏接收消息
    /// </summary>
    /// <param name="type">消息类型ID</param>
    /// <param name="data">消息传输数据</param>
	static void DoMessage(int type, string data)
	{
        Debugger.Log($@"收到SDK消息：{type}:{data}");
        // SDKType members are compared by GetHashCode, which for an int-based enum equals its
        // numeric value. Text-input and network-state messages go to AMessageEvent as raw strings
        // and never reach DoMsg.
        if (type == SDKType.INPUTFIELD.GetHashCode() || type == SDKType.GETNETSTATE.GetHashCode())
        {
            AMessageEvent.DoMessageStr(type, data);
            return;
        }

        // Device info is used up here and never reaches DoMsg. Its fields are copied into
        // AppConst, the client MAC is also saved to PlayerPrefs, a "launch" event is sent, and
        // then Boot.instance.Init is called.
        if (type == SDKType.DEVICE_INFO.GetHashCode())
        {
            SDKBackData backData = JsonConvert.DeserializeObject<SDKBackData>(data);
            AppConst.ClientMac = backData.client_mac;
            PlayerPrefs.SetString("ClientMac", AppConst.ClientMac);
            AppConst.DeviceNum = backData.device_num;
            AppConst.DeviceModel = backData.device_model;
            AppConst.DeviceType = backData.device_type;
            AppConst.DeviceVersion = backData.device_version;
            
            DaDianSystem.DaDian(new DaDianEvent<string>("launch"), "", "", "");
            
            Boot.instance.Init();

            return;
        }

        // Web-view recharge messages are not sent now; they wait in payMsg until the next Update.
        if (IsWebViewPay(type, data))
        {
            Debugger.Log("收到SDK网页支付消息");
            payMsg.ID = type;
            payMsg.Data = data;
            return;
        }

        // Permission replies and photo results get extra handling first, but unlike the branches
        // above they still go on to the DoMsg dispatch below.
        if(type == SDKType.PERMISSION.GetHashCode())
        {
            SDKBackData sdkBackData = JsonConvert.DeserializeObject<SDKBackData>(data);
            RALBETOR.ReceivePermissionState(sdkBackData);
        }
        else if(type == SDKType.PHOTO.GetHashCode())//原生拍照回调
        {
            RALBETOR.hasNativePhoto = false;
        }

        //SDK回调
        RecvMsg msg = new RecvMsg();
        // Each message that gets this far is wrapped in a new RecvMsg holding the raw JSON string
        // as Data.
        msg.ID = type;
        msg.Data = data;
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(msg);
        ILCodeHelper.Get().DoFunc("DoMsg");
    }

    /// <summary>
    /// 接收原生消息
    /// </summary>
    /// <param name="data">json格式数据</param>
    public void ReceviceNativeData(string data)
    {
        // backType becomes the message type. The data field, typed object, is read by
        // Newtonsoft.Json as a JToken and turned back into text by ToString. A string value
        // arrives as the bare string and an object as its JSON text, so
        // {"backType":7,"data":{"code":1}} becomes DoMessage(7, JSON text of {"code":1}).
        SDKBackMessage msg = JsonConvert.DeserializeObject<SDKBackMessage>(data);

        DoMessage(msg.Type, msg.Data.ToString());
    }

    /// <summary>
    /// 判断是否是网页支付
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    static bool IsWebViewPay(int type, string data)
    {
        // Only WEBVIEW messages are parsed. The payload's code field is cast to WebviewRetuenType,
        // and only RECHARGE or RECHARGE_ACTIVITY counts as a payment.
        if (type == SDKType.WEBVIEW.GetHashCode())
        {
            WebviewRetuenType retuenType = WebviewRetuenType.CLOSE;
            SDKBackData backData = JsonConvert.DeserializeObject<SDKBackData>(data);
            retuenType = (WebviewRetuenType)backData.code;
            if (retuenType == WebviewRetuenType.RECHARGE || retuenType == WebviewRetuenType.RECHARGE_ACTIVITY)
            {
                Debugger.Log("是网页支付");
                return true;
            }
        }
        return false;

    }
    private void Update()
    {
        // Runs every frame. A pending payment is dispatched through DoMsg and then reset to ID -1
        // and null Data. Because the same static RecvMsg is reused, a handler that keeps a
        // reference to it sees those fields cleared once DoFunc returns.
        if(payMsg != null && payMsg.ID != -1 && !string.IsNullOrEmpty(payMsg.Data))
        {
            Debugger.Log("唤醒支付界面");
            ILParams.Clear();
            ILParams.ms_SysParamList.Add(payMsg);
            ILCodeHelper.Get().DoFunc("DoMsg");
            payMsg.ID = -1;
            payMsg.Data = null;
        }
    }
}

/// <summary>
/// 监听代理
/// </summary>
public class AndroidListener : AndroidJavaProxy
{
    /// <summary>
    /// The base call names the Java interface this proxy implements. AndroidJavaProxy matches calls
    /// by method name, so unitySendMessage has to keep that exact spelling.
    /// </summary>
    public AndroidListener() : base("com.taole.gamesdk.IAndroidCallUnity")
    {

    }

    /// <summary>
    /// 回调函数
    /// </summary>
    /// <param name="data"></param>
    public void unitySendMessage(string data)
    {
        // Each native callback goes through the listener singleton, and Instance creates it if it
        // does not exist yet.
        RALBETORListener.Instance.ReceviceNativeData(data);
    }
}

internal static class RALBETORNative_Android
{
    static AndroidJavaClass s_JavaClass= null;

    static AndroidJavaClass s_JavaWebClass = null;


    /// <summary>
    /// Both Java class handles are created once, on first use of this class. The first sends JSON
    /// from Unity to native code; the second registers the callback proxy.
    /// </summary>
    static RALBETORNative_Android()
    {
        s_JavaClass = new AndroidJavaClass("com.taole.gamesdk.GameSdkBridge");
        s_JavaWebClass = new AndroidJavaClass("com.taole.gamesdk.AndroidCallUnity");
    }
    internal static void UnityToAndroid(string json)
    {
        s_JavaClass.CallStatic("unityToAndroid", json);
    }

    /// <summary>
    /// 注册回调方法
    /// </summary>
    /// <param name="json"></param>
    internal static void UnityToAndroidClass(AndroidListener json)
    {
        Debugger.LogError("初始化安卓回调");
        // After this call the Java side holds the AndroidListener proxy and sends messages through
        // its unitySendMessage.
        s_JavaWebClass.CallStatic("setAndroidCallUnityObject", json);
    }
}
