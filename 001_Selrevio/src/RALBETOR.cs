using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using Selrevio;
using Selrevio.Const;
using Selrevio.JsonData;

public static class RALBETOR
{
    private static string LastUrl;
    private static bool _hasNativePhoto = false;
    private static bool isHuawei_Permission_ing = false;
    private static int curHuawei_ReqPermissionTag = -9999;
    /// <summary>
    /// Keys 1 to 5 are the permission kinds named in the comments below. On Huawei, Photo treats a
    /// false entry as not granted and shows the tip first.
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
    /// IsOpenSDK always returns true, so the impl is always the Android one; the wrappers still
    /// null-check it.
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
        return true;
    }

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public static void Init()
    {
        // The impl sends the INIT message first; the AndroidListener is then handed to native.
        if (null != s_RALBETORImpl)
        {

            s_RALBETORImpl.Init();
            AndroidListener _androidListener = new AndroidListener();
            RALBETORNative_Android.UnityToAndroidClass(_androidListener);
        }

        Debugger.Log("SDK 初始化开始 ***************************");
        // The flag is set before the request, so device info is asked for once per process even if
        // Init runs again.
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
        // In guest mode native login is never started.
        if (AppConst.isOpenGuest)
        {
            return;
        }
        if (null != s_RALBETORImpl)
        {
            s_RALBETORImpl.Login();
        }
    }

    /// <summary>
    /// _payPoint must convert to int. On Android a non-numeric string throws before anything is
    /// sent, and null becomes 0.
    /// </summary>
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
    /// <summary>
    /// Sends the raw string without going through the impl or its null check.
    /// </summary>
    public static void ToAndroid(string data)
    {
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
            
            _hasNativePhoto = false;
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

            if (AppConst.isHuaWei)
            {
                // Type 1 checks key 2 (external storage read); any other type checks key 4 (album
                // read/write).
                var perMissionKey = type == 1 ? 2 : 4;

                if (PermissionDic.ContainsKey(perMissionKey))
                {
                    if (!PermissionDic[perMissionKey])
                    {
                        // The picker opens only when the tip callback returns the same key; the
                        // method returns without reaching the picker call below.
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
        // An empty url is ignored and does not replace LastUrl.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        // Only the url is kept, so OpenLastWebView reopens with an empty title and popType 0.
        LastUrl = url;

        //检测当前的pthread键值余量
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("OpenWebView");

        Debugger.LogError(url);
        
        if (null != s_RALBETORImpl)
        {
            // Cameras are switched off for every popType except POP_NO; this class never turns
            // them back on.
            if (popType != (int)WebviewPopuptype.POP_NO)
            {
                // 关闭C#摄像机
                CameraManager.Inst.EnableAllCamera(false);
            }
            s_RALBETORImpl.OpenWebView(url, title, popType);
        }
    }

    public static void OpenLastWebView()
    {
        if (string.IsNullOrEmpty(LastUrl))
        {
            return;
        }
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
            // Logged only when there is no impl.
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
            // picUrl goes through HttpMgr.ReplacePath before it reaches native.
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
            svgaPath = HttpMgr.ReplacePath(svgaPath);

            // svgaPath is always rewritten, but attrStr only when it is non-empty.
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
        // GetString returns an empty string for a missing key, so the prompt shows until the
        // "Privacy" key holds a value. This class never writes that key.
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
            // On Huawei a change request (state 2) is first sent as a query (state 1). The tag is
            // kept so ReceivePermissionState can match the reply. Only one request is tracked, so
            // a second one replaces the first tag.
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
        // Replies for other tags, or on non-Huawei devices, are ignored.
        if (!AppConst.isHuaWei || data.tag != curHuawei_ReqPermissionTag)
        {
            return;
        }


        Debug.Log("reveive permission " + data.auth.ToString());

        isHuawei_Permission_ing = false;
        // The tag is reset to the -9999 sentinel, so a duplicate reply for the same tag is
        // ignored.
        curHuawei_ReqPermissionTag = -9999;

        // auth 0 shows the tip. Its callback, OpenPerssion, then sends the change request (state
        // 2) for the tag it gets back.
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
        RecvMsg msg = new RecvMsg();
        msg.ID = (int)MsgType.PERMISSION_TIP;

        NetResponse _netResponse = new NetResponse();

        var data = new PermissionTipData() { tag = tag, tip = tip, callback = callback, useType = useType };
        _netResponse.data = data;
        msg.m_Data = _netResponse;


        // The list is cleared first, so it holds only this message when DoMsg is invoked.
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(msg);

        ILCodeHelper.Get().DoFunc("DoMsg");

    }

    public static void OpenPerssion(int tag)
    {
        // Sends state 2 (change) for the tag directly, with no Huawei query step first.
        s_RALBETORImpl.PermissionAuth(tag, 2);
    }


    /// <summary>
    /// 状态栏调用
    /// </summary>
    /// <param name="isHideBar">1是隐藏状态栏Bar，2是显示Bar</param>
    /// <param name="statusBarTextColor">1是全局状态栏暗文，2是全局状态栏亮文</param>
    public static void StateBar(int isHideBar, int statusBarTextColor)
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
        RecvMsg msg = new RecvMsg();
        // Same route as OpenPerssionTip but with PERMISSION_TIP02. tag and useType are left at
        // their defaults.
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
            // 1 in dev builds, 0 otherwise; sent as env in the INIT message.
            return AppConst.IS_DEV ? 1 : 0;
        }
    }

    public static string GetUserProtocolUrl()
    {
        return "https://h5.example/tuwanapp_user_pool";
    }
    
    public static string GetPrivacyProtocolUrl()
    {
        // The platform is appended as a query parameter. The user protocol, privacy and youth
        // links are also passed to native in Init.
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
