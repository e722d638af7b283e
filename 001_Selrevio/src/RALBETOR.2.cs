using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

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
    /// Holds at most one pending web-payment message; ID -1 means nothing is pending. A second
    /// payment message that arrives before the next Update overwrites the first.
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
        // For an enum, GetHashCode returns the underlying int value, so this compares the raw
        // message type. These two types go only to AMessageEvent and never reach the scripted
        // DoMsg handler.
        if (type == SDKType.INPUTFIELD.GetHashCode() || type == SDKType.GETNETSTATE.GetHashCode())
        {
            AMessageEvent.DoMessageStr(type, data);
            return;
        }

        // Device info is handled here and not forwarded. The device fields are set before the
        // launch event and Boot.Init, so both can read them. If this message is received again,
        // the launch event is logged again and Boot.Init runs again.
        if (type == SDKType.DEVICE_INFO.GetHashCode())
        {
            SDKBackData backData = JsonConvert.DeserializeObject<SDKBackData>(data);
            AppConst.ClientMac = backData.client_mac;
            // Only the MAC is saved to PlayerPrefs. The other device fields are kept in memory
            // only.
            PlayerPrefs.SetString("ClientMac", AppConst.ClientMac);
            AppConst.DeviceNum = backData.device_num;
            AppConst.DeviceModel = backData.device_model;
            AppConst.DeviceType = backData.device_type;
            AppConst.DeviceVersion = backData.device_version;
            
            DaDianSystem.DaDian(new DaDianEvent<string>("launch"), "", "", "");
            
            Boot.instance.Init();

            return;
        }

        // This check comes before the permission and photo branches. A web-payment message is
        // stored here and sent to DoMsg from Update, not during this call.
        if (IsWebViewPay(type, data))
        {
            Debugger.Log("收到SDK网页支付消息");
            payMsg.ID = type;
            payMsg.Data = data;
            return;
        }

        if(type == SDKType.PERMISSION.GetHashCode())
        {
            SDKBackData sdkBackData = JsonConvert.DeserializeObject<SDKBackData>(data);
            RALBETOR.ReceivePermissionState(sdkBackData);
        }
        else if(type == SDKType.PHOTO.GetHashCode())//原生拍照回调
        {
            // The photo message still falls through to DoMsg after this flag is cleared.
            RALBETOR.hasNativePhoto = false;
        }

        //SDK回调
        RecvMsg msg = new RecvMsg();
        msg.ID = type;
        msg.Data = data;
        // The shared parameter list is cleared first so that DoMsg receives only this message.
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
        SDKBackMessage msg = JsonConvert.DeserializeObject<SDKBackMessage>(data);

        // Data is deserialized as object, so ToString gives the JSON text of an object, or the raw
        // text of a string value. If "data" is missing, Data is null and this call throws.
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
        if (type == SDKType.WEBVIEW.GetHashCode())
        {
            // The initial CLOSE is always replaced by the cast of code. Any code that is neither
            // RECHARGE nor RECHARGE_ACTIVITY, including values outside the enum, returns false.
            // That message then continues to the normal handling.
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
        // payMsg is never set to null. An ID of -1 or empty Data means there is nothing to send.
        if(payMsg != null && payMsg.ID != -1 && !string.IsNullOrEmpty(payMsg.Data))
        {
            Debugger.Log("唤醒支付界面");
            ILParams.Clear();
            ILParams.ms_SysParamList.Add(payMsg);
            ILCodeHelper.Get().DoFunc("DoMsg");
            // The message is reset after sending so it is passed to DoMsg only once.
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
    /// This interface name must match the callback interface in the native SDK. Java calls
    /// unitySendMessage by name, so that method must keep its exact spelling.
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
        RALBETORListener.Instance.ReceviceNativeData(data);
    }
}

internal static class RALBETORNative_Android
{
    static AndroidJavaClass s_JavaClass= null;

    static AndroidJavaClass s_JavaWebClass = null;


    /// <summary>
    /// Runs on first use of this class. Both Java class names must exist in the Android SDK.
    /// </summary>
    static RALBETORNative_Android()
    {
        s_JavaClass = new AndroidJavaClass("com.taole.gamesdk.GameSdkBridge");
        s_JavaWebClass = new AndroidJavaClass("com.taole.gamesdk.AndroidCallUnity");
    }
    internal static void UnityToAndroid(string json)
    {
        // The whole request is passed as a single JSON string to the static Java method
        // unityToAndroid.
        s_JavaClass.CallStatic("unityToAndroid", json);
    }

    /// <summary>
    /// 注册回调方法
    /// </summary>
    /// <param name="json"></param>
    internal static void UnityToAndroidClass(AndroidListener json)
    {
        Debugger.LogError("初始化安卓回调");
        // Hands the proxy to Java. Native messages only reach ReceviceNativeData after this call.
        s_JavaWebClass.CallStatic("setAndroidCallUnityObject", json);
    }
}
