// Kinds and states that WolfKill's pages switch on and that no file held. Where the number comes
// from the server (a banner's kind, a tab's type, a task's state), the numbering is this client's
// own: the stand-in server answers with these.

namespace WolfKill
{
    /// <summary>The full-screen effect DlgWkSpineFeedback plays (its param; NONE shows nothing).</summary>
    public enum DayNightChangeSpineType
    {
        NONE = 0,
        PEACE_NIGHT = 1,
        DAY_NIGHT_CHANGE = 2,
        GROUP_HEARTBEAT = 3,
        PEACE_DAY = 4,
        FALL_LOVER = 5,
        GIVE_SKILL = 6,
    }

    /// <summary>The settlement of a vote that put nobody out: the peaceful day.</summary>
    public enum EWkSpineFeedbackType
    {
        SafeDay = DayNightChangeSpineType.PEACE_DAY,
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
