// The numbers WolfKill's dialogs wait on for the native SDK's answers (SDKType: pay 3, photo 6,
// SVGA played 8), as AMessageProcess hands them on, and the values those answers carry.

/// <summary>The pay answer of a recharge (SDKType.PAY).</summary>
public static class TRANSACTION_EVENT
{
    public const int DONE = (int)SDKType.PAY;
}

/// <summary>The pay answer as the _DD recharge list waits on it (SDKType.PAY).</summary>
public static class AMessageProtroclType
{
    public const int ACMD_ANDROID_SVR_HTTP_RESPONSE = (int)SDKType.PAY;
}

/// <summary>The picture picked for a private message (SDKType.PHOTO).</summary>
public enum TW_JsOperType
{
    GetMedia = SDKType.PHOTO,
}

/// <summary>Where the SDK takes the picture from: 1 the photo library, 2 the camera.</summary>
public enum CommonJsOperPhotoFrom
{
    eGallery = 1,
    eCamera = 2,
}

/// <summary>The tag of the SDK's answer to playing a full-screen gift natively (SDKType.PLAYSVGA).</summary>
public enum SDK_TAG
{
    SDK_TAG_PLAY_SVGA = SDKType.PLAYSVGA,
}

/// <summary>An SDK answer's code: 0 done (SDKBackData.code).</summary>
public enum SDK_CODE
{
    SDK_CODE_SUCCESS = 0,
}

/// <summary>What the recharge dialog is opened for; with no mode given, a plain recharge.</summary>
public enum RechargeMode
{
    RECHARGE = 0,
}
