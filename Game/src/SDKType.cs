/// <summary>
/// The actions of the native SDK: a request's actionId, and the backType of the message the SDK
/// sends back for it.
/// </summary>
public enum SDKType
{
    // The numbers the listeners wait on: login 1, pay 3, privacy 4, photo 6, share 7, SVGA
    // played 8, saved to the album 21 (DlgLogin, the pay, square and share modules, the native
    // gift and image dialogs); the other actions take the numbers left free.
    INIT = 0,
    LOGIN = 1,
    DEVICE_INFO = 2,
    PAY = 3,
    PRIVACY = 4,
    PERMISSION = 5,
    PHOTO = 6,
    SHARE = 7,
    PLAYSVGA = 8,
    WEBVIEW = 9,
    INPUTFIELD = 10,
    GETNETSTATE = 11,
    STATEBAR = 12,
    YOUTH = 13,
    GETANDROIDDATA = 14,
    GetAndroidUniqueInfo = 15,
    SAVEIMAGETOALBUM = 21,
    PLAY_SVGA = PLAYSVGA,
    GetAndroidData = GETANDROIDDATA,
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
