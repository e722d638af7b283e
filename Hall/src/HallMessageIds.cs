// The numbers the hall's listeners take messages under (AMessageProcess): the native SDK's
// answers by the SDK action that sends them (SDKType), the room socket's messages by typeid (0
// login, 1 seats, 33 channel, 36 public screen, as the rooms that name the numbers use them),
// and the hall's own UI events by name.
using Selrevio;

public static class NativeOpCode
{
    /// <summary>
    /// Each constant here is the int value of an SDKType member, so a native answer reaches
    /// listeners by the SDK action that sent it. Renumbering a member in SDKType moves every
    /// constant cast from it.
    /// </summary>
    public const int WebviewReturn = (int)SDKType.WEBVIEW;
    /// <summary>
    /// This value equals SDKMessage.AuthPermission and AReceiveMessageType.Permission, so a
    /// listener registered under any of those three names gets the same permission answers.
    /// </summary>
    public const int SDK_AuthFinish = (int)SDKType.PERMISSION;
    /// <summary>
    /// The PHOTO value is shared with SDKMessage.OpenPhoto and MessageId.MESSAGE_PHOTO_FINISH, so
    /// all three name one message.
    /// </summary>
    public const int SDK_PhotoFinish = (int)SDKType.PHOTO;
    public const int SDK_CardAuth = (int)SDKType.YOUTH;
    public const int SDK_StateBar = (int)SDKType.STATEBAR;
    public const int SDK_DeviceInfo = (int)SDKType.DEVICE_INFO;
}

public static class SDKMessage
{
    public const int AuthPermission = (int)SDKType.PERMISSION;
    public const int OpenPhoto = (int)SDKType.PHOTO;
}

public static class AReceiveMessageType
{
    public const int Permission = (int)SDKType.PERMISSION;
}

public static class MessageId
{
    public const int MESSAGE_PHOTO_FINISH = (int)SDKType.PHOTO;
}

public static class UNITY2ANDROID
{
    /// <summary>
    /// onPlayFinshed, Message.SVGA_END and BpCmd.CmdPlayPaopaoSvgaFinish are all the PLAYSVGA
    /// value, so a listener under any one of them hears the others' senders.
    /// </summary>
    public const int onPlayFinshed = (int)SDKType.PLAYSVGA;
}

public static class Message
{
    public const int SVGA_END = (int)SDKType.PLAYSVGA;
}

public static class BpCmd
{
    public const int CmdPlayPaopaoSvgaFinish = (int)SDKType.PLAYSVGA;
}

public static class MobileFunction
{
    public const int MBF_FUN_SAVE_IMAGE_TO_ALBUM = (int)SDKType.SAVEIMAGETOALBUM;
}

public static class NativeEventEnum
{
    /// <summary>
    /// GET_ORDER_RESULT, AMessageProcessStr.RECHARGE and MessageType.SDK all carry the PAY value
    /// and are interchangeable as message numbers.
    /// </summary>
    public const int GET_ORDER_RESULT = (int)SDKType.PAY;
}

public static class AMessageProcessStr
{
    public const int RECHARGE = (int)SDKType.PAY;
}

public static class MessageType
{
    public const int SDK = (int)SDKType.PAY;
}

/// <summary>The permissions the hall asks the SDK for (RALBETOR.PermissionAuth).</summary>
public static class AuthId
{
    public const int CAMERAAUTH = 1;
    public const int ALBUMAUTH = 2;
    public const int FILEAUTH = 3;
}

/// <summary>Room socket messages: the connection opening, the login answer, the team list.</summary>
public static class eNetEvent
{
    /// <summary>
    /// The connection opening takes -1, which keeps it apart from the socket typeids the rooms use
    /// from 0 upward, such as login at 0.
    /// </summary>
    public const int ConnH5Server = -1;
    public const int Login = 0;
    public const int Userlist = 2;
}

/// <summary>Voice events the voice manager hands on as socket messages.</summary>
public static class MsgSocketType
{
    /// <summary>
    /// The voice mute takes a negative number, apart from the socket's typeids. The offline event
    /// takes 35, a number inside the typeid range.
    /// </summary>
    public const int TYPE_MUTE_FROM_AGORA = -4000;
    public const int TYPE_DCTW_OFF_LINE = 35;
}

public static class NetMessageSubTag
{
    /// <summary>
    /// The negative numbers in this file, -1, -1000, -4000 and -5000, are all different, so their
    /// listeners stay apart.
    /// </summary>
    public const int TalkingVolume = -1000;
}

public static class ProtoDataType
{
    public const int SendPermissionRequestData = -5000;
}

/// <summary>UI event names (LE_Event_Mgr); each is its own name.</summary>
public static class DefineUIEvent
{
    /// <summary>
    /// Events are matched by string, so each value must stay exactly as written. UI_GETMONEY here
    /// equals LE_Event_UI.UI_GETMONEY, so both names reach the same listeners.
    /// </summary>
    public const string AndroidRechargeSelect = "AndroidRechargeSelect";
    public const string UI_FullScreenLoadFailClick = "UI_FullScreenLoadFailClick";
    public const string UI_GETMONEY = "UI_GETMONEY";
}

public static class LE_Event_UI
{
    public const string UI_GETMONEY = "UI_GETMONEY";
}

public static class GameDefString
{
    /// <summary>
    /// Senders and listeners match on this exact text, spelling included. Changing the value on one
    /// side alone cuts the link.
    /// </summary>
    public const string RefrenshPlayerInfo = "RefrenshPlayerInfo";
    public const string RefrenshWheatApplyList = "RefrenshWheatApplyList";
}

public static class EventDefine
{
    public const string UI_OnCloseBrandWindow = "UI_OnCloseBrandWindow";
    public const string UI_OnHideLoveTreeWebView = "UI_OnHideLoveTreeWebView";
    public const string UI_OnOpenBrandWindow = "UI_OnOpenBrandWindow";
}

public static class MsgDef
{
    public const string UI_AliYunOssPostSuccess = "UI_AliYunOssPostSuccess";
    public const string UI_GetEmotion = "UI_GetEmotion";
    public const string UI_GetSquarePostLabels = "UI_GetSquarePostLabels";
    public const string UI_NotifyChoosePicToSquarePost = "UI_NotifyChoosePicToSquarePost";
    public const string UI_NotifyChooseVideoToSquarePost = "UI_NotifyChooseVideoToSquarePost";
    public const string UI_NotifyPostProgressShow = "UI_NotifyPostProgressShow";
    public const string UI_NotifySavePostSuccessToSquarePost = "UI_NotifySavePostSuccessToSquarePost";
    public const string UI_SendEmojiExpression = "UI_SendEmojiExpression";
    public const string UI_SendMediaDataToSquarePost = "UI_SendMediaDataToSquarePost";
}

public static class AppEvent
{
    public const string UI_GetMyUserInfo = "UI_GetMyUserInfo";
    public const string UI_MsgSettingSwitchState = "UI_MsgSettingSwitchState";
    public const string UI_RefreshMyPersonalDressRedDot = "UI_RefreshMyPersonalDressRedDot";
}

namespace Selrevio.Const
{
    /// <summary>The room's team and expression event names (LE_Event_Mgr); each is its own name.</summary>
    public static class E_Event
    {
        /// <summary>
        /// These names live in Selrevio.Const, so callers need that namespace imported or
        /// qualified. They still match on the string, as the names outside it do.
        /// </summary>
        public const string OnSelfFleetData = "OnSelfFleetData";
        public const string OnWelcomeFleetRoomGo = "OnWelcomeFleetRoomGo";
        public const string UI_CHATE_DESTORY_OR_LEAVE_TEAM = "UI_CHATE_DESTORY_OR_LEAVE_TEAM";
        public const string UI_CHATE_TEAM_USERS_CHANGE = "UI_CHATE_TEAM_USERS_CHANGE";
        public const string UI_CHAT_CLOSE_TEAM_CREATE = "UI_CHAT_CLOSE_TEAM_CREATE";
        public const string UI_CHAT_UPDATE_TEAMLIST = "UI_CHAT_UPDATE_TEAMLIST";
        public const string UI_CHAT_UPDATE_TEAMLISTONE = "UI_CHAT_UPDATE_TEAMLISTONE";
        public const string UI_GetChatExpressionListByChatMsg = "UI_GetChatExpressionListByChatMsg";
        public const string UI_GetChatExpressionMenuInfo = "UI_GetChatExpressionMenuInfo";
        public const string UI_GetChatFavoritesExpressionInfo = "UI_GetChatFavoritesExpressionInfo";
        public const string UI_RefreshExpressionMenu = "UI_RefreshExpressionMenu";
    }
}
