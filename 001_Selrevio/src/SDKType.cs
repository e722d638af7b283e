/// <summary>
/// The actions of the native SDK: a request's actionId, and the backType of the message the SDK
/// sends back for it.
/// </summary>
public enum SDKType
{
    INIT = 1,
    DEVICE_INFO = 2,
    LOGIN = 3,
    PAY = 4,
    PHOTO = 5,
    PERMISSION = 6,
    WEBVIEW = 7,
    INPUTFIELD = 8,
    GETNETSTATE = 9,
    STATEBAR = 10,
    PRIVACY = 11,
    YOUTH = 12,
    SHARE = 13,
    SAVEIMAGETOALBUM = 14,
    PLAYSVGA = 15,
    GETANDROIDDATA = 16,
    PLAY_SVGA = PLAYSVGA,
    GetAndroidData = GETANDROIDDATA,
    GetAndroidUniqueInfo = 17,
}

/// <summary>
/// The code of a WEBVIEW message: the page closed, or what it asks the game to open.
/// </summary>
public enum WebviewRetuenType
{
    CLOSE,
    RECHARGE,
    RECHARGE_ACTIVITY,
    ACTRECHARGE,
    NOBILITYTITLE,
    TUCAO,
    USER,
}
