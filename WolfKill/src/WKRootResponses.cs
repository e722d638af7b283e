using System.Collections.Generic;
using Newtonsoft.Json;

// Web API replies that the game's root files read, in the form of the reply
// classes beside them (WKStarRiseData.cs, KWServerDataDefine.cs): the members their users read,
// under their JSON names.

/// <summary>The gift a send-gift reply names: its animation file.</summary>
public class WKGiftinfo
{
    [JsonProperty("svga")]
    public string svga { get; set; }
}

/// <summary>One room of a luxury-room ranking: rank as text, the room, its owner and its score.</summary>
public class RankList
{
    [JsonProperty("rank")]
    public string rank { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("ownerId")]
    public int ownerId { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("roomAvatar")]
    public string roomAvatar { get; set; }

    [JsonProperty("score")]
    public long score { get; set; }
}

/// <summary>The reward box of the ranks startRank to endRank (both included) and what it holds.</summary>
public class RewardsList
{
    [JsonProperty("startRank")]
    public int startRank { get; set; }

    [JsonProperty("endRank")]
    public int endRank { get; set; }

    [JsonProperty("closedMinBoxIcon")]
    public string closedMinBoxIcon { get; set; }

    [JsonProperty("rewards")]
    public List<Reward> rewards { get; set; }
}

/// <summary>One item of a reward box, with what its tips show.</summary>
public class Reward
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("propType")]
    public string propType { get; set; }

    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("minIcon")]
    public string minIcon { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("goodDesc")]
    public string goodDesc { get; set; }
}

/// <summary>One room of the room-power ranking: rank as text, the room, its owner's avatar, its power.</summary>
public class DeluxeRankRoomPower
{
    [JsonProperty("rank")]
    public string rank { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("ownerAvatar")]
    public string ownerAvatar { get; set; }

    [JsonProperty("power")]
    public long power { get; set; }
}

/// <summary>One user of a user-info reply.</summary>
public class WKUserInfoResponsedData
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }
}

/// <summary>A gift banner: who sent how many of which gift to whom, and whether it is for this player.</summary>
public class WKGiftBarrageData
{
    public int senderUid;
    public string giftSenderName;
    public string giftUserName;
    public string receiverUids;
    public int giftId;
    public int giftnum;
    public string giftImg;
    public string userHeadImg;
    public bool isSelf;
}

/// <summary>The luxury room's activity page (LE_API_WolfKill.GetPermanentOwnerHomeData).</summary>
public class GetPermanentOwnerHomeDataResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public PermanentOwnerHomeData data { get; set; }
}

/// <summary>
/// The activity's ranking of rooms: its state (status 0 before it runs, counting to nextTime; 1
/// running until endTime; times in milliseconds), the ranks, the reward boxes by rank, this room's
/// own rank, and whether its reward waits (redDot) or was taken (claimed, null when not known).
/// </summary>
public class PermanentOwnerHomeData
{
    [JsonProperty("activityId")]
    public int activityId { get; set; }

    [JsonProperty("activityDesc")]
    public string activityDesc { get; set; }

    [JsonProperty("rankDesc")]
    public string rankDesc { get; set; }

    [JsonProperty("status")]
    public int status { get; set; }

    [JsonProperty("nextTime")]
    public long nextTime { get; set; }

    [JsonProperty("endTime")]
    public long endTime { get; set; }

    [JsonProperty("limit")]
    public int limit { get; set; }

    [JsonProperty("redDot")]
    public bool redDot { get; set; }

    [JsonProperty("claimed")]
    public bool? claimed { get; set; }

    [JsonProperty("rankList")]
    public List<RankList> rankList { get; set; }

    [JsonProperty("selfRank")]
    public SelfRank selfRank { get; set; }

    [JsonProperty("rewardsList")]
    public List<RewardsList> rewardsList { get; set; }
}

/// <summary>This room's own line of the activity ranking: a ranking line like the others.</summary>
public class SelfRank : RankList
{
}

/// <summary>The luxury room's daily tasks and activity points (LE_API_WolfKill.GetDailyTaskRewards).</summary>
public class GetDailyTaskRewardsResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public DailyTaskRewardsData data { get; set; }
}

/// <summary>
/// The room's daily tasks, whether this player owns the room and captains it, the points the day
/// brought, and the price and text of changing the reward.
/// </summary>
public class DailyTaskRewardsData
{
    [JsonProperty("owner")]
    public bool owner { get; set; }

    [JsonProperty("captain")]
    public bool captain { get; set; }

    [JsonProperty("activityDesc")]
    public string activityDesc { get; set; }

    [JsonProperty("activityDailyTasks")]
    public List<ActivityDailyTask> activityDailyTasks { get; set; }

    [JsonProperty("dailyTaskDetailData")]
    public DailyTaskDetailData dailyTaskDetailData { get; set; }

    [JsonProperty("transferRewardsTypeDesc")]
    public string transferRewardsTypeDesc { get; set; }

    [JsonProperty("transferRewardsTypePrice")]
    public int transferRewardsTypePrice { get; set; }
}

/// <summary>
/// One daily task: its text, progress, rewards, and takenStatus (0 not taken; the task row marks a
/// finished one 2 for the owner, 3 for others).
/// </summary>
public class ActivityDailyTask
{
    [JsonProperty("taskId")]
    public int taskId { get; set; }

    [JsonProperty("taskDesc")]
    public string taskDesc { get; set; }

    [JsonProperty("curProgress")]
    public long curProgress { get; set; }

    [JsonProperty("totalProgress")]
    public long totalProgress { get; set; }

    [JsonProperty("takenStatus")]
    public int takenStatus { get; set; }

    [JsonProperty("rewards")]
    public List<Reward> rewards { get; set; }
}

/// <summary>The day's activity points by source: games, coins and diamonds, each with its label.</summary>
public class DailyTaskDetailData
{
    [JsonProperty("gameScore")]
    public long gameScore { get; set; }

    [JsonProperty("gameScoreDesc")]
    public string gameScoreDesc { get; set; }

    [JsonProperty("coinScore")]
    public long coinScore { get; set; }

    [JsonProperty("coinScoreDesc")]
    public string coinScoreDesc { get; set; }

    [JsonProperty("diamondScore")]
    public long diamondScore { get; set; }

    [JsonProperty("diamondScoreDesc")]
    public string diamondScoreDesc { get; set; }
}

/// <summary>The room-power ranking (LE_API_WolfKill.GetDeluxeRoomPowerList).</summary>
public class DeluxeRankRoomPowerResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public DeluxeRankRoomPowerData data { get; set; }
}

/// <summary>The room-power ranking: the rooms, this room's line, the countdown text and the reward boxes.</summary>
public class DeluxeRankRoomPowerData
{
    [JsonProperty("countTimeDesc")]
    public string countTimeDesc { get; set; }

    [JsonProperty("ranks")]
    public List<DeluxeRankRoomPower> ranks { get; set; }

    [JsonProperty("curRoomRank")]
    public DeluxeRankRoomPower curRoomRank { get; set; }

    [JsonProperty("rankDesc")]
    public string rankDesc { get; set; }

    [JsonProperty("rewardsList")]
    public List<RewardsList> rewardsList { get; set; }
}

/// <summary>The room members' power ranking (LE_API_WolfKill.GetDeluxeMemberPowerList).</summary>
public class DeluxeRankMemberPowerResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public DeluxeRankMemberPowerData data { get; set; }
}

/// <summary>The members by power, and this player's own line.</summary>
public class DeluxeRankMemberPowerData
{
    [JsonProperty("ranks")]
    public List<DeluxeRankMemberPower> ranks { get; set; }

    [JsonProperty("myRank")]
    public DeluxeRankMemberPower myRank { get; set; }
}

/// <summary>The rank rewards shown for the forever and the season ranking (LE_API_WolfKill.GetDuanweiRewardShow).</summary>
public class WKDuanweiRewardResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public WKDuanweiRewardDataResponse data { get; set; }
}

public class WKDuanweiRewardDataResponse
{
    [JsonProperty("foreverLevelReward")]
    public WKDuanweiLevelRewardResponse foreverLevelReward { get; set; }

    [JsonProperty("seasonLevelReward")]
    public WKDuanweiLevelRewardResponse seasonLevelReward { get; set; }
}

public class WKDuanweiLevelRewardResponse
{
    [JsonProperty("rewardList")]
    public List<WKDuanweiRewardItemResponse> rewardList { get; set; }
}

/// <summary>One rank's reward line: its picture and text, and the goods it gives.</summary>
public class WKDuanweiRewardItemResponse
{
    [JsonProperty("showUrl")]
    public string showUrl { get; set; }

    [JsonProperty("showText")]
    public string showText { get; set; }

    [JsonProperty("rewardItems")]
    public List<WKDuanweiRewardGoods> rewardItems { get; set; }
}

public class WKDuanweiRewardGoods
{
    [JsonProperty("itemId")]
    public int itemId { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("count")]
    public int count { get; set; }

    [JsonProperty("itemName")]
    public string itemName { get; set; }

    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }
}

/// <summary>The price of moving the room to another hall (LE_API_WolfKill.ChangeHall_changeRoom_getPrice), or a move's answer.</summary>
public class ChangeHallPriceResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public CHPriceData data { get; set; }
}

/// <summary>What the next hall change costs (nothing the first time) and when the price resets.</summary>
public class CHPriceData
{
    [JsonProperty("price")]
    public int price { get; set; }

    [JsonProperty("refreshTime")]
    public int refreshTime { get; set; }
}
