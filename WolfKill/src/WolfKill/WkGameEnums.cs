// The numbers the game's modules and its own dialogs compare the server's and the tables' values
// with, by name. Where a name carries its number (SkillID_30161, NineType) that is its value;
// the others number their cases in the order the code reads them.

/// <summary>The web API's result code: 0 is success.</summary>
public enum HttpCode
{
    success = 0,
    invalidArgument,
    invalidCoin,
    invalidDiamond,
    invalidTicket,
    userNotExist,
    max20Reached,
    hasNotBeenCompleted,
}

/// <summary>A table's player count.</summary>
public enum RoomTypeNum
{
    FourType = 4,
    SixType = 6,
    NineType = 9,
    TenType = 10,
    TwleveType = 12,
}

/// <summary>The server's answer to "can I join this game".</summary>
public enum GameCheckCanJoinDealType
{
    canJoin = 0,
    cannotJoin,
    cannotPlaying,
    wkAnswerType,
}

/// <summary>How a table board runs its game (conf_TableBoardBase.mode).</summary>
public enum LE_RoleBoardRunMode
{
    DefaultRunMode = 0,
    BaoShiRunMode,
}

/// <summary>The table board asked for on a quick return to the game.</summary>
public enum LE_RoleBoardType
{
    BOARD_ID_9_TABLE = 9,
}

/// <summary>Which avatar scene a room shows its players in.</summary>
public enum AvatarType
{
    dawnType = 0,
    lunateType,
}

/// <summary>The players a game is played with, and the room that seats them.</summary>
public enum WKPlayType
{
    Play9 = 9,
    Play12 = 12,
}

public enum WKRoomType
{
    Play9 = 9,
    Play12 = 12,
}

/// <summary>The sounds the room plays on ready and on the owner's start (their audio names).</summary>
public static class Audio_Cfg
{
    public const string kAudioKey_Ready = "Ready";
    public const string kAudioKey_RoomOwnerStart = "RoomOwnerStart";
}

/// <summary>The room's QR code view, as the settings page opens it.</summary>
public enum WK_QRCodeViewType
{
    Normal = 0,
    Config,
}

public enum WKOnlineOrder
{
    online = 0,
    offline,
}

/// <summary>The state of the room's start button: 1 asks to get ready, 2 lets the owner start.</summary>
public enum OwnerBtnState
{
    JoinButtonState = 1,
    StartButtonState = 2,
}

/// <summary>What the native picker picks.</summary>
public enum CommonSDKMediaType
{
    picture = 0,
    video,
}

/// <summary>The device the client runs on, as the connect message names it.</summary>
public enum ClientTypeConst
{
    ClientAndroidPhone = 1,
    ClientIosPhone,
}

/// <summary>The native bridge's message ids the room listens on (AMessageType's, SDKType's).</summary>
public static class BridgeProt
{
    public const int ProcessID_GameExit = (int)AMessageType.GameExit;
    public const int ProcessID_Photo = (int)SDKType.PHOTO;
}

/// <summary>What a skill's action message is about (conf_TableRoleSkill.actionMsgType).</summary>
public enum ActionMsgType
{
    ActionMsgNone = 0,
    ActionMsgAboutCamp,
    ActionMsgAboutEmotion,
    ActionMsgAboutSelectSex,
}

/// <summary>Why the hints over the table are cleared: the removal types of conf_TableRoleSkill.skillSignRemoveType.</summary>
public static class AnimationHintClearType
{
    public const int AnimationEnd = 1;
    public const int DayStart = 2;
    public const int NightEnd = 3;
}

public enum AvatarSex
{
    Male = 1,
    Female = 2,
}

public enum DayPhase
{
    DAY = 1,
    NIGHT = 2,
}

public enum EAudioEffect
{
    skillSelectedTarget = 1,
}

public enum EBctNominateState
{
    None = 0,
    Tickets,
}

/// <summary>A role's camp: the wolves, the gods, the fools (third party).</summary>
public enum ECampType
{
    WOLF = 1,
    GOD = 2,
    FOOL = 3,
    PlayerAgent = 4,
    Wolfkill = WOLF,
}

/// <summary>The surrendering camp's sides as SurrenderMod holds them.</summary>
public static class WksCamp
{
    public const int WC_BAD = (int)ECampType.WOLF;
    public const int WC_GOOD = (int)ECampType.GOD;
}

/// <summary>The winning camp a settlement shows, as EVictoryCamp numbers it.</summary>
public static class PlayerData
{
    public static class CampType
    {
        public const int Villager = 1;
        public const int Wolf = 2;
        public const int THIRD = 3;
    }
}

public enum EConfRoleSkillGroup
{
    None = 0,
    Rider,
    wolfSelfBoom,
    Antidote,
    Poison,
    Delude,
    RoleInvite,
    Dreaming,
}

public enum EConfRoleSkillSelectTargetTyep
{
    None = 0,
    SelectedIlleg,
    BoardInvitation,
}

public enum EConfTableBoardAllowSelf
{
    NotAllow = 0,
    Allow = 1,
}

public enum EDayDeadType
{
    None = 0,
    DayOne = 1,
}

/// <summary>The client's mode sent with its settings: voice, or low memory.</summary>
public enum EModeType
{
    EModeType_Autio = 0,
    EModeType_Lowmem = 1,
}

public enum ENoticeDesType
{
    FakeDiedBegin = 1,
}

public enum EQuitAvatarType
{
    mid = 1,
}

public enum ERoomType
{
    NORMAL = 0,
    CLAN,
}

/// <summary>The voice channel a speech goes to.</summary>
public enum ESpeechChannelType
{
    MainChannel = 0,
    MyMainChannel,
    ChangeChannel,
    AssistantChannel,
    TeamChannel,
}

public enum ETablePlayerInfoType
{
    UpdateRole = 1,
}

/// <summary>A vote's kind: the first vote, or the re-vote between those tied.</summary>
public enum EVoteTargetType
{
    EVoteTargetType_Normal = 1,
    EVoteTargetType_ReVote = 2,
}

public enum EWkSpineFeedbackType
{
    SafeDay = 1,
}

public enum EnumSelectRoleType
{
    Normal = 0,
    Queen,
}

/// <summary>What a timed notice of the table shows (conf_TableTime.type).</summary>
public enum EnumTableTimeType
{
    RoleInfo = 1,
    RoleDeath,
}

/// <summary>The kinds of a stage's time (conf_TableTime.type) the gaming page reads.</summary>
public enum TimeConfigType
{
    SpeechTime = 1,
    SkillWolf,
    SkillReplace,
}

public enum PBStageShowType
{
    DieWords = 1,
}

/// <summary>Role skills the game treats on their own.</summary>
public enum SkillID
{
    SkillID_3 = 3,
    SKILLID_10031 = 10031,
    SkillID_10702 = 10702,
    SkillID_15071 = 15071,
    SkillID_15142 = 15142,
    SkillID_30161 = 30161,
}

namespace WolfKill
{
    /// <summary>A permanent room member's role.</summary>
    public enum PermanentMemberType
    {
        房主 = 1,
        管理 = 2,
        成员 = 3,
    }
}

public enum PlayerTabType
{
    Dress = 0,
    Hat,
    Head,
}

public enum IOSRECHARGE_MODE
{
    NORMAL = 0,
}

// The kinds of UI event the game's pages register under (DlgBase.SetEvent), in the widgets'
// numbering (UIEventName, MessageUGUI): 10 a click, 15 an input field's end of edit, 22 a toggle.
public static class UiExtType
{
    public const int Click = 10;
    public const int Toggle = 22;
}

public static class ZEventType
{
    public const int ZEvent_Click = 10;
}

public static class GEventType
{
    public const int OnClick = 10;
}

public static class eUIGroup
{
    public const int eUIGroup10 = 10;
    public const int eUIGroup22 = 22;
}

/// <summary>Control ids of the game's pages: -1 is a page's close button.</summary>
public static class UINameEnum
{
    public const int BTN_CLOSE = -1;
    public const int BTN_DETAIL = 1;
}

public static class UEEvent
{
    public const int EndEditInputField = (int)MessageUGUI.InputOnSubmit;
}

public static class DlgId
{
    public const int DlgWkBarrage = 1;
}

/// <summary>The game's event names (LE_Event_Mgr) of the room search.</summary>
public static class EEventType
{
    public const string SearchRoomInfo = "SearchRoomInfo";
    public const string SearchRoomSelect = "SearchRoomSelect";
    public const string FollowRoomSearchInfo = "FollowRoomSearchInfo";
}

/// <summary>The luxury room's event names (LE_Event_Mgr).</summary>
public static class LuxuryRoomMod_Event
{
    public const string RefreshPicWallRankList = "RefreshPicWallRankList";
    public const string RefreshPicWallPublicNoticeList = "RefreshPicWallPublicNoticeList";
    public const string RefreshPicWallEventNoticeList = "RefreshPicWallEventNoticeList";
    public const string RefreshLuxuryRoomBannerList = "RefreshLuxuryRoomBannerList";
    public const string LuxuryRoomDispatchDataRefresh = "LuxuryRoomDispatchDataRefresh";
    public const string LuxuryRoomDispatchHistoryRefresh = "LuxuryRoomDispatchHistoryRefresh";
    public const string LuxuryRoomStoreDataRefresh = "LuxuryRoomStoreDataRefresh";
    public const string LuxurySaiji_OpenLuxuryRoom = "LuxurySaiji_OpenLuxuryRoom";
    public const string LuxurySaiji_RefreshLuxuryRoom = "LuxurySaiji_RefreshLuxuryRoom";
    public const string LuxurySaiji_RefreshSaishiInfo = "LuxurySaiji_RefreshSaishiInfo";
    public const string ResetLuxuryRoomClaim = "ResetLuxuryRoomClaim";
}

public enum PBErrorCode
{
    PbSuccess = 0,
}

/// <summary>The client kind and the game the connect message names (1 is the werewolf game).</summary>
public enum PBClientType
{
    PbclientPhone = 1,
}

public enum PBGameType
{
    PBGameTypeWolkill = 1,
}

/// <summary>String table ids the game shows by name.</summary>
public enum QuickStrID
{
    Def_Err_10190085 = 10190085,
}

/// <summary>Rows of conf_Param the game reads by name (their sn).</summary>
public enum EConfParamType
{
    ClexIdeologyUserNoticeForVotOutFisrtDay = 1,
}

public enum EParams
{
    T_ROLE_ACTION = 2,
    T_ROLEACTION_RANDOM = 3,
}

/// <summary>Rows of conf_StrDictionary the game reads by name (their sn).</summary>
public enum WKStrDictionary
{
    REMIND_BCT_TOTAL_SPEAK = 1,
}

/// <summary>The voice channel's own messages (WolfKillAgoraBackData.subType).</summary>
public enum PBAgoraAmuseConstant
{
    AgoraBquantifierConfusionWkmod = 1,
}

/// <summary>The two sides of a rider skill's user (SCUseSkillInfo.CampType).</summary>
public enum CampType
{
    CampType_Camp_A = 1,
    CampType_Camp_B = 2,
}

/// <summary>A passport level's reward columns: the free one and the one bought.</summary>
public enum PassportType
{
    Free = 0,
    Buy = 1,
}
