// Kinds and states that WolfKill's pages switch on. Where the number comes from the server (a
// banner's kind, a tab's type, a task's state), the numbering is this client's own: the stand-in
// server answers with these.

namespace WolfKill
{
    /// <summary>
    /// The full-screen effect DlgWkSpineFeedback plays (its param; NONE shows nothing). The stages
    /// ask for 2 or 3 (DlgWkGaming), a vote that put nobody out for 1 (EWkSpineFeedbackType.SafeDay).
    /// </summary>
    public enum DayNightChangeSpineType
    {
        NONE = 0,
        PEACE_DAY = 1,
        DAY_NIGHT_CHANGE = 2,
        GROUP_HEARTBEAT = 3,
        PEACE_NIGHT = 4,
        FALL_LOVER = 5,
        GIVE_SKILL = 6,
    }

    public partial class DlgWkSpineFeedback
    {
        /// <summary>The night's and the day's phase effects, as the game's phases ask for them.</summary>
        public enum FeedBackType
        {
            NIGHT_PHASE_EFFECT = DayNightChangeSpineType.PEACE_NIGHT,
            DAY_PHASE_EFFECT = DayNightChangeSpineType.PEACE_DAY,
        }
    }

    /// <summary>The followed-rooms page's tabs.</summary>
    public enum FollowRoomType
    {
        FRT_MINE = 1,
        FRT_LUXURYRANK = 2,
        FRT_ROOMS = 3,
        FRT_WATCH = 4,
    }

    /// <summary>Where a followed-room banner is asked for.</summary>
    public enum ActivityFollowRoomEntry
    {
        Home = 0,
    }

    /// <summary>The kind of a pop-up banner page's content.</summary>
    public enum PopContentType
    {
        Image = 1,
    }

    /// <summary>A pass task's state: to do, under way, its reward taken.</summary>
    public enum eTaskTodoStatus
    {
        kStatusDoing = 0,
        kStatusCanDo = 1,
        kStatusDone = 2,
    }
}

/// <summary>The game of a middle-page entry (the activity entries' gameId).</summary>
public enum PlayType
{
    PLAY_TYPE_SEASON = 1,
    PLAY_TYPE_LUXURY = 2,
    PLAY_TYPE_ACHIEVEMENT = 3,
}

namespace WolfKill
{
    /// <summary>A player's rights over another, as the player card's reply lists them.</summary>
    public enum PlayerAuths
    {
        Rate = 1,
        ToWatch,
        KickOut,
        Forbidden,
        Deduct,
        ForbiddenMatch,
        RemoveRoomManager,
        InviteRoomMember,
        RemoveRoomMember,
        InviteRoomManager,
        HeMute,
    }

    /// <summary>Analytics click ids of the player card.</summary>
    public enum eClickId
    {
        Avatar_PlayerInfoBtnClick = 1,
    }

    /// <summary>The room sizes a quick match asks for.</summary>
    public enum EnterRoomType
    {
        RoomType6P = 6,
        RoomType9P = 9,
        RoomType12P = 12,
    }
}

public partial class WK_ErrorLogMod
{
    /// <summary>The kind of problem a player reports (the feedback dialog's toggles; SubmitQuestion's type).</summary>
    public enum QuestionFeedbackType
    {
        Lag = 1,
        UI = 2,
        Logic = 3,
        Voice = 4,
        Other = 5,
    }
}

namespace WolfKill
{
    /// <summary>
    /// A list page's kind as the followed-rooms lists ask for a page: PAGE_TYPE_END_INDEX marks a
    /// page asked for after the conditions changed (FollowRoomInfoNormal reads it as 1).
    /// </summary>
    public interface IPageInfo
    {
        public enum PAGE_TYPE
        {
            PAGE_TYPE_NONE = 0,
            PAGE_TYPE_END_INDEX = 1,
        }
    }
}

/// <summary>The native SDK's answers as the native gift player waits on them (SDKType.PLAYSVGA).</summary>
public static class Module
{
    public enum MsgIDDef
    {
        SDK_MSG = SDKType.PLAYSVGA,
    }
}

/// <summary>Whether the player may speak, as the voice status request sends it.</summary>
public enum EUpLoadSpeakType
{
    NoSpeak = 0,
    Free = 1,
}

/// <summary>
/// The messages the waiting room sends and listens to: the server's (MsgId's numbers) and the
/// voice engine's volume report (-1000, as WolfKillAgoraMod and the settlement listen to it) and
/// the native permission tip (RALBETOR.OpenPerssionTip's MsgType.PERMISSION_TIP).
/// </summary>
public enum EWebSocketMessageType
{
    RoomStartGame = MsgId.CsroomStartGame,
    SitDown = MsgId.CssitDown,
    VoiceStatus = MsgId.CsvoiceStatus,
    AgoraVolume = -1000,
    PermissionTipContent = Selrevio.Const.MsgType.PERMISSION_TIP,
}

public enum EWolfKillGameType
{
    WOLF_KILL = PBGameType.PBGameTypeWolkill,
}

/// <summary>The phone permissions the waiting room asks the player to turn on.</summary>
public enum EPopOutPermissionType
{
    AudioPlayerPermission = 1,
    SystemNotifyPermission = 2,
    SuspensionPermission = 3,
    HiddenHomePermission = 4,
}

/// <summary>The luxury game's messages: the voice engine's volume report (-1000).</summary>
public enum MainId
{
    Emotion = EWebSocketMessageType.AgoraVolume,
}
