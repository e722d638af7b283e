using System.Collections.Generic;
using Newtonsoft.Json;

// The luxury room's web API replies that DeluxeRoomMod parses and keeps, in the form of the reply
// classes beside them (WKRootResponses.cs, WKStarRiseData.cs): the members their readers use,
// under their JSON names.

/// <summary>The owners' activity page: the room ranking, this room's place, its rewards and claim state.</summary>
public class GetPermanentOwnerHomeDataResponse
{
    public int code { get; set; }
    public string message { get; set; }
    public PermanentOwnerHomeData data { get; set; }
}

public class PermanentOwnerHomeData
{
    public int activityId { get; set; }
    public string activityDesc { get; set; }
    /// <summary>The activity's state: the claim button and the countdown text follow it.</summary>
    public int status { get; set; }
    /// <summary>Milliseconds since 1970 of the next round, 0 when none is set; and of this round's end.</summary>
    public long nextTime { get; set; }
    public long endTime { get; set; }
    public bool redDot { get; set; }
    /// <summary>Null until the server says whether this room's reward was taken.</summary>
    public bool? claimed { get; set; }
    /// <summary>The activity score a room needs before its reward can be taken.</summary>
    public int limit { get; set; }
    public string rankDesc { get; set; }
    public List<RankList> rankList { get; set; }
    public SelfRank selfRank { get; set; }
    public List<RewardsList> rewardsList { get; set; }
}

/// <summary>This room's own line of a ranking, with the fields of the ranking's lines.</summary>
public class SelfRank : RankList
{
}

/// <summary>The owners' daily tasks: each task's progress and rewards, and how the day's score is made.</summary>
public class GetDailyTaskRewardsResponse
{
    public int code { get; set; }
    public string message { get; set; }
    public DailyTaskRewardsData data { get; set; }
}

public class DailyTaskRewardsData
{
    /// <summary>Whether this player owns the room, and is its captain.</summary>
    public bool owner { get; set; }
    public bool captain { get; set; }
    public string activityDesc { get; set; }
    public List<ActivityDailyTask> activityDailyTasks { get; set; }
    public DailyTaskDetailData dailyTaskDetailData { get; set; }
    /// <summary>The text and price of turning the rewards into another kind.</summary>
    public string transferRewardsTypeDesc { get; set; }
    public int transferRewardsTypePrice { get; set; }
}

public class ActivityDailyTask
{
    public int taskId { get; set; }
    public string taskDesc { get; set; }
    public int curProgress { get; set; }
    public int totalProgress { get; set; }
    /// <summary>0 not taken; a finished task's row shows 2 for the owner, 3 for the others.</summary>
    public int takenStatus { get; set; }
    public List<Reward> rewards { get; set; }
}

/// <summary>How the day's activity score is made: from games, coins and diamonds spent.</summary>
public class DailyTaskDetailData
{
    public long gameScore { get; set; }
    public string gameScoreDesc { get; set; }
    public long coinScore { get; set; }
    public string coinScoreDesc { get; set; }
    public long diamondScore { get; set; }
    public string diamondScoreDesc { get; set; }
}

/// <summary>The price of moving the room to another hall (also the answer of the move itself).</summary>
public class ChangeHallPriceResponse
{
    public int code { get; set; }
    public string message { get; set; }
    public CHPriceData data { get; set; }
}

public class CHPriceData
{
    public int price { get; set; }
}

/// <summary>The room-power ranking: its lines, this room's line, and the countdown text.</summary>
public class DeluxeRankRoomPowerResponse
{
    public int code { get; set; }
    public string message { get; set; }
    public DeluxeRankRoomPowerData data { get; set; }
}

public class DeluxeRankRoomPowerData
{
    public string countTimeDesc { get; set; }
    public List<DeluxeRankRoomPower> ranks { get; set; }
    public DeluxeRankRoomPower curRoomRank { get; set; }
}

/// <summary>A room's member-power ranking: its lines and this player's line.</summary>
public class DeluxeRankMemberPowerResponse
{
    public int code { get; set; }
    public string message { get; set; }
    public DeluxeRankMemberPowerData data { get; set; }
}

public class DeluxeRankMemberPowerData
{
    public List<DeluxeRankMemberPower> ranks { get; set; }
    public DeluxeRankMemberPower myRank { get; set; }
}
