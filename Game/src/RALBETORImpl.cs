/*
 * Routes calls for native platform services (login, payment, photo picking, web views, sharing,
 * animation playback, status bar and more) through one virtual interface. The base class gives
 * every method a body that only writes a log line. The Android subclass overrides all of them
 * except Track. Each override builds an anonymous object with an SDKType actionId and a data
 * payload, serializes it with Newtonsoft JSON, and passes the string to
 * RALBETORNative_Android.UnityToAndroid. The methods share no state and need no call order, apart
 * from Init reading its settings from RALBETOR and AppConst at the moment it runs.
 */
using System;
using System.Security.Policy;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The default implementation only logs through RALBETORLogger, so nothing is written unless logging
/// is enabled. The Android subclass overrides each method to send JSON.
/// </summary>
public class RALBETORImpl
{
    /// <summary>
    /// Only the Android Init calls back into this method, so on Android Init is the one override
    /// that also writes this log line before sending.
    /// </summary>
    public virtual void Init()
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.Init"));
    }

    public virtual void Login()
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.Login"));
    }

    /// <summary>
    /// Track has no Android override, so on Android calls end here: trackInfo and isAsync are
    /// dropped and only the log line is written.
    /// </summary>
    public virtual void Track(string trackInfo, int isAsync = 1)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.Track"));
    }

    public virtual void GetNetState()
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.GetNetState"));
    }

    public virtual void NativeInput(object data)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.NativeInput"));
    }

    /// <summary>
    /// With the defaults, the Android override sends pay_type 1, pay_user 2003 and an empty extends
    /// string.
    /// </summary>
    public virtual void Pay(object _payPoint, int type = 1, int typeId = 2003, string extrends = "")
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.Pay"));
    }

    /// <summary>
    /// The defaults ask for one image, no video and no cropping, with a local path returned.
    /// </summary>
    public virtual void Photo(int type = 1, bool needLocalPath = true, bool isAllowVideo = false, bool isAllowCrop = false,
        bool isAllowImage = true, int imageCount = 1)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.Photo"));
    }
    
    public virtual void Privacy()
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.Privacy"));
    }

    public virtual void OpenWebView(string url, string title, int popType)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.OpenWebView"));
    }

    public virtual void CloseWebView()
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.CloseWebView"));
    }

    public virtual void OpenYouth(int haveSwitch, int havePassword, int force)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.OpenYouth"));
    }

    //权限认证
    public virtual void PermissionAuth(int tag, int state)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.PermissionAuth"));
    }

    //分享
    public virtual void Share(int type, string title, string url, string desc, string picUrl)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.Share"));
    }
    
    public virtual void PlaySvga(string svgaPath, string icon, string pos, string attrStr = "", bool isFullSvga = true,
        int tag = 0, bool isFit = false, string videoAppUrl = "", int videoType = 0, int videoSound = 0)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.PlaySvga"));
    }
    
    public virtual void CloseSvga()
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.CloseSvga"));
    }

    public virtual void StateBar(int isHideBar, int statusBarTextColor)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.StateBar"));
    }

    public virtual void GetDadianDeviceInfo()
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.GetDadianDeviceInfo"));
    }

    public virtual void SaveImageToAlbum(string localPath)
    {
        RALBETORLogger.Log(string.Format("RALBETORImpl.SaveImageToAlbum"));
    }

    /// <summary>
    /// This log text has no class-name prefix, unlike every other method in this class.
    /// </summary>
    public virtual void GetAndroidData(int dataType)
    {

        RALBETORLogger.Log(string.Format("GetAndroidData"));
    }
}


/// <summary>
/// Each message is {actionId, data} serialized by Newtonsoft. Anonymous property names become JSON
/// keys exactly as spelled, so renaming one changes what native receives.
/// </summary>
public class RALBETORImpl_Android : RALBETORImpl
{
    public override void Init()
    {
        base.Init();
        // uid is sent as -1 and appid as 0 whatever the login state.
        var _inputData = new { uid = -1, logenable = RALBETOR.isOpenLog, env = RALBETOR.NetEnv, app = RALBETOR.AppName, appkey = AppConst.umengcode, platform = AppConst.platform, appName = Application.identifier , appid = 0, shanyanKey = AppConst.shanYanAppKey ,umkey = AppConst.umsocialKey, qqid = AppConst.qqAppId, qqkey = AppConst.qqAppSecret, wxid = AppConst.wechatAppId, wxkey = AppConst.wechatAppSecret ,universalLink = AppConst.universalLink, appleID = AppConst.appleID , userProUrl = RALBETOR.GetUserProtocolUrl() ,priProUrl = RALBETOR.GetPrivacyProtocolUrl(), youthProUrl = RALBETOR.GetYouthProtocolUrl()};
        // The settings object is nested under the data key, so native receives
        // {"actionId":<INIT>,"data":{"uid":-1,"logenable":...}}. The protocol URLs and RALBETOR
        // values are read fresh on each call.
        var data = new { actionId = (int)SDKType.INIT, data = _inputData };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    /// <summary>
    /// On Android this sends nothing and logs nothing.
    /// </summary>
    public override void GetNetState()
    {
    }

    public override void Login()
    {
        // Login does not call base, so nothing is logged. It sends a data object whose only field,
        // useEnviron, is an empty string.
        var _inputData = new
        {
            useEnviron = ""
        };
        var data = new { actionId = (int)SDKType.LOGIN, data = _inputData };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    /// <summary>
    /// Convert.ToInt32 on an object returns 0 for null and parses a numeric string. A value it
    /// cannot convert throws before anything is sent to native.
    /// </summary>
    public override void Pay(object _payPoint, int type = 1, int typeId = 2003, string extrends = "")
    {
        // Convert.ToInt32 rounds fractional numbers to even, so 2.5 becomes 2 and 3.5 becomes 4.
        var _inputdata = new { the_gameitem_id = Convert.ToInt32(_payPoint), pay_type = type, pay_user = typeId, extends = extrends };
        var data = new { actionId = (int)SDKType.PAY, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    /// <summary>
    /// Only this method uses the caller's object as the payload. Its public members become the JSON
    /// keys, and null is sent as "data":null.
    /// </summary>
    public override void NativeInput(object data)
    {
        // data is serialized as given, whatever its shape.
        var _inputdata = new { actionId = (int)SDKType.INPUTFIELD, data = data };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(_inputdata));
    }

    public override void Photo(int type = 1, bool needLocalPath = true, bool isAllowVideo = false, bool isAllowCrop = false,
        bool isAllowImage = true, int imageCount = 1)
    {
        // needLocalPath is already a bool, so Convert.ToBoolean returns it unchanged. type reaches
        // native under the key pickType.
        var _inputdata = new
        {
            pickType = type,
            needLocalPath = System.Convert.ToBoolean(needLocalPath),
            isAllowVideo = isAllowVideo,
            isAllowCrop = isAllowCrop,
            isAllowImage = isAllowImage,
            imageCount = imageCount
        };
        var data = new { actionId = (int)SDKType.PHOTO, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    public override void OpenWebView(string url, string title, int popType)
    {
        // gameid and version are read when the call is made, so a web view opened after these
        // values change sends the new ones.
        var m_extradata = new { gameid = AppConst.platform, version = Application.version };
        var m_header = new { extraData = m_extradata, headType = 2 };
        // The header is serialized on its own, so it reaches native as a JSON string inside the
        // JSON, e.g. "header":"{\"extraData\":{...},\"headType\":2}".
        var m_header_json = JsonConvert.SerializeObject(m_header);

        // The cookie is taken from Store.CookieValue each time. isKeepPortrait is fixed at false,
        // and popType is sent as pop.
        var data = new
        {
            loadUrl = url,
            title = title,
            cookie = Selrevio.Const.Store.CookieValue,
            pop = popType,
            header = m_header_json,
            isKeepPortrait = false
        };
        var _inputdata = new { actionId = (int)SDKType.WEBVIEW, data = data };
        var json = JsonConvert.SerializeObject(_inputdata);
        // The full JSON is written to the log through Debugger.LogError before it is handed to
        // native.
        Debugger.LogError("OpenWebView  ：" + json);
        RALBETORNative_Android.UnityToAndroid(json);
    }

    public override void CloseWebView()
    {
        // The same gameid and version pair as in OpenWebView is built here.
        var m_extradata = new { gameid = AppConst.platform, version = Application.version };
        // Here the header is only the extra data, with no extraData wrapper or headType.
        var m_header_json = JsonConvert.SerializeObject(m_extradata);

        // No loadUrl, title or pop is sent when closing; only the cookie, the header string and
        // the close flag are included.
        var data = new
        {
            cookie = Selrevio.Const.Store.CookieValue,
            header = m_header_json,
            isclose = true
        };
        // Closing reuses the WEBVIEW actionId, marked by isclose true.
        var _inputdata = new { actionId = (int)SDKType.WEBVIEW, data = data };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(_inputdata));
    }

    public override void OpenYouth(int haveSwitch, int havePassword, int force)
    {
        // @switch is emitted as the key "switch"; passwrod and don are sent as spelled.
        var _inputdata = new { @switch = haveSwitch, passwrod = havePassword, don = force };
        // The three ints are passed through unchanged, with no range check.
        var data = new { actionId = (int)SDKType.YOUTH, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    public override void PermissionAuth(int tag, int state)
    {
        // tag reaches native under the key check.
        var _inputdata = new { check = tag, state = state };
        var data = new { actionId = (int)SDKType.PERMISSION, data = _inputdata };
        // The message is serialized twice, once for this log line and once for sending. Both calls
        // produce the same string.
        Debug.Log("perssion   json :" + JsonConvert.SerializeObject(data));
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    public override void Share(int type, string title, string url, string desc, string picUrl)
    {
        // type comes from ShareType, which RALBETOR passes as QQ, WX or WXFriend.
        var _inputdata = new { type = type, title = title, picUrl = picUrl, url = url, desc = desc };
        var data = new { actionId = (int)SDKType.SHARE, data = _inputdata };
        // All five values are forwarded unchanged; null strings are sent as JSON null.
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    public override void Privacy()
    {
        // An empty anonymous object serializes to {}.
        var _inputdata = new {};
        var data = new { actionId = (int)SDKType.PRIVACY, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    public override void PlaySvga(string svgaPath, string icon, string pos, string attrStr = "", bool isFullSvga = true,
        int tag = 0, bool isFit = false, string videoAppUrl = "", int videoType = 0, int videoSound = 0)
    {
        // icon is sent as img and attrStr as attr. The three video parameters become playUrl,
        // playType and playSound. close false marks this as a play request.
        var _inputdata = new
        {
            svgaPath = svgaPath,
            attr = attrStr,
            isFullSvga = isFullSvga,
            isFit = isFit,
            img = icon,
            tag = tag,
            pos = pos,
            close = false,
            playUrl = videoAppUrl,
            playType = videoType,
            playSound = videoSound
        };
        var data = new { actionId = (int)SDKType.PLAYSVGA, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }
    
    public override void CloseSvga()
    {
        var _inputdata = new
        {
            close = true
        };
        // Closing shares the PLAYSVGA actionId with PlaySvga. Its data holds only close true,
        // whereas PlaySvga sends close false along with the playback fields.
        var data = new { actionId = (int)SDKType.PLAYSVGA, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    public override void StateBar(int isHideBar, int statusBarTextColor)
    {
        // barstatus 1 hides the bar and 2 shows it; barcolor 1 gives dark text and 2 light text.
        var _inputdata = new
        {
            barstatus = isHideBar,
            barcolor = statusBarTextColor
        };
        // Both ints are forwarded as given, so any value outside the codes native expects is sent
        // unchanged.
        var data = new { actionId = (int)SDKType.STATEBAR, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    public override void GetDadianDeviceInfo()
    {
        var _inputdata = new
        {

        };
        // The request carries an empty data object, {}. The device information itself is not
        // returned by this method.
        var data = new { actionId = (int)SDKType.DEVICE_INFO, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    public override void SaveImageToAlbum(string localPath)
    {
        var _inputdata = new
        {
            localPath = localPath
        };

        // localPath is sent as given, with no check that the file exists.
        var data = new { actionId = (int)SDKType.SAVEIMAGETOALBUM, data = _inputdata };
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }

    /// <summary>
    /// Returns nothing itself; it only sends the request to native.
    /// </summary>
    public override void GetAndroidData(int dataType)
    {
        // dataType is sent under the key dateType.
        var _inputdata = new
        {
            dateType = dataType
        };
        var data = new { actionId = (int)SDKType.GETANDROIDDATA, data = _inputdata };
        // As in PermissionAuth, the message is serialized once for the log and again for sending.
        Debugger.Log("GetAndroidData:" + JsonConvert.SerializeObject(data));
        RALBETORNative_Android.UnityToAndroid(JsonConvert.SerializeObject(data));
    }
    
    
}
