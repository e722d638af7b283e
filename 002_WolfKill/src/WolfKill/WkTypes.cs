// Kinds and states that WolfKill's pages switch on and that no file held. Where the number comes
// from the server (a banner's kind, a tab's type, a task's state), the numbering is this client's
// own: the stand-in server answers with these.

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
