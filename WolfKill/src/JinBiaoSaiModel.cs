/*
 * Declares the JinBiaoSai response shapes that Newtonsoft.Json fills: a home payload, a reward
 * list and a sign-up result, each wrapped in a code/message/data envelope. JinBiaoSai_HomeData
 * gathers everything one screen reads: weekly and total rank lists with their self rows, three
 * reward tables, contest records, the user's card and a win reward. JinBiaoSai_HomeRank,
 * JinBiaoSai_HomeRewardsList and WKCommonRewardData are reused across these. The sign-up result
 * nests Jbs_InsufficientCreditScore, which stays null when the response omits it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class JinBiaoSai_HomeRoot
{
    [JsonProperty("code")] public int code { get; set; }

    [JsonProperty("message")] public string message { get; set; }
    
    [JsonProperty("data")] public JinBiaoSai_HomeData data { get; set; }
}

public class JinBiaoSai_HomeData
{
    [JsonProperty("id")] public int id { get; set; }

    /// <summary>
    /// btnState, canRevive and reviveCostType are ints, so their states are compared as numbers. A
    /// JSON null in any int field throws, because int is not nullable.
    /// </summary>
    [JsonProperty("btnState")] public int btnState { get; set; }
    
    [JsonProperty("titleTime")] public string titleTime { get; set; }

    [JsonProperty("titleImg")] public string titleImg { get; set; }
    
    /// <summary>
    /// The two fees arrive as separate ints. Nothing here chooses between them, so that choice
    /// rests with the code that reads them.
    /// </summary>
    [JsonProperty("entranceFee")] public int entranceFee { get; set; }

    [JsonProperty("discountEntranceFee")] public int discountEntranceFee { get; set; }
    
    [JsonProperty("canRevive")] public int canRevive { get; set; }
    
    [JsonProperty("revivePrice")] public int revivePrice { get; set; }
    
    [JsonProperty("reviveCostType")] public int reviveCostType { get; set; }

    [JsonProperty("contestDesc")] public string contestDesc { get; set; }

    [JsonProperty("matchRoomNum")] public int matchRoomNum { get; set; }

    [JsonProperty("matchCid")] public int matchCid { get; set; }
    
    /// <summary>
    /// selfRank with rankList, and selfTotalRank with totalRankList, form two rankings. Each list
    /// is paired with the caller's own row, using userId and userName keys.
    /// </summary>
    [JsonProperty("selfRank")] public JinBiaoSai_HomeRank selfRank { get; set; }
    
    [JsonProperty("rankList")] public List<JinBiaoSai_HomeRank> rankList { get; set; }
    
    [JsonProperty("selfTotalRank")] public JinBiaoSai_HomeRank selfTotalRank { get; set; }
    
    [JsonProperty("totalRankList")] public List<JinBiaoSai_HomeRank> totalRankList { get; set; }

    /// <summary>
    /// The three reward tables share JinBiaoSai_HomeRewardsList, so every row is a title, a
    /// rewardId and its rewards. Only the property names tell the weekly, total-rank and
    /// winning-streak tables apart.
    /// </summary>
    [JsonProperty("weekRewardsList")] public List<JinBiaoSai_HomeRewardsList> weekRewardsList { get; set; }
    
    [JsonProperty("totalRankRewardsList")] public List<JinBiaoSai_HomeRewardsList> totalRankRewardsList { get; set; }
    
    [JsonProperty("winningStreakRewardsList")] public List<JinBiaoSai_HomeRewardsList> winningStreakRewardsList { get; set; }
    
    [JsonProperty("redDotOfRecord")] public bool redDotOfRecord { get; set; }
    
    /// <summary>
    /// bestGameContestRecord is deserialized on its own, so it is a separate object from the
    /// entries in gameContestRecords, even when the same id also appears in that list.
    /// </summary>
    [JsonProperty("bestGameContestRecord")] public JinBiaoSai_GameContestRecord bestGameContestRecord { get; set; }

    [JsonProperty("gameContestRecords")] public List<JinBiaoSai_GameContestRecord> gameContestRecords { get; set; }
    
    [JsonProperty("userInfo")] public JinBiaoSai_HomeUserInfo userInfo { get; set; }
    
    [JsonProperty("winRewardInfo")] public JinBiaoSai_WinRewardInfo winRewardInfo { get; set; }
    
    /// <summary>
    /// The match and today bounds are long numbers, while dayStartTime and dayEndTime are strings,
    /// so comparing a day bound with a match bound requires parsing first.
    /// </summary>
    [JsonProperty("matchStartTime")] public long matchStartTime { get; set; }
    
    [JsonProperty("matchEndTime")] public long matchEndTime { get; set; }
    
    [JsonProperty("dayStartTime")] public string dayStartTime { get; set; }
    
    [JsonProperty("dayEndTime")] public string dayEndTime { get; set; }
    
    [JsonProperty("csticket")] public int csticket { get; set; }
    
    [JsonProperty("todayStartTime")] public long todayStartTime { get; set; }
    
    [JsonProperty("todayEndTime")] public long todayEndTime { get; set; }
}

public class JinBiaoSai_GameContestRecord
{
    [JsonProperty("id")] public int id { get; set; }

    [JsonProperty("type")] public int type { get; set; }
    
    [JsonProperty("userId")] public int userId { get; set; }
    
    [JsonProperty("contestId")] public int contestId { get; set; }
    
    [JsonProperty("signUpId")] public int signUpId { get; set; }
    
    [JsonProperty("globalRank")] public int globalRank { get; set; }
    
    [JsonProperty("rankName")] public string rankName { get; set; }
}

public class JinBiaoSai_HomeRank
{
    [JsonProperty("userId")] public int userId { get; set; }

    [JsonProperty("userName")] public string userName { get; set; }
    
    [JsonProperty("avatar")] public string avatar { get; set; }

    /// <summary>
    /// rank is text, so ordering rows by it compares strings: "10" comes before "9". score is a
    /// plain int.
    /// </summary>
    [JsonProperty("rank")] public string rank { get; set; }
    
    [JsonProperty("score")] public int score { get; set; }
}

public class JinBiaoSai_HomeUserInfo
{
    [JsonProperty("userId")] public int userId { get; set; }
    
    [JsonProperty("nickname")] public string nickname { get; set; }
    
    [JsonProperty("headImg")] public string headImg { get; set; }
    
    [JsonProperty("sex")] public int sex { get; set; }
    
    [JsonProperty("ratingName")] public string ratingName { get; set; }
    
    [JsonProperty("ratingIcon")] public string ratingIcon { get; set; }
    
    [JsonProperty("fightStar")] public int fightStar { get; set; }
}

public class JinBiaoSai_HomeRewardsList
{
    [JsonProperty("title")] public string title { get; set; }

    [JsonProperty("rewardId")] public int rewardId { get; set; }
    
    [JsonProperty("rewards")] public List<WKCommonRewardData> rewards { get; set; }
}

public class JinBiaoSai_WinRewardInfo
{
    [JsonProperty("title")] public string title { get; set; }

    /// <summary>
    /// wins is a single int paired with one rewards list, unlike the lists of
    /// JinBiaoSai_HomeRewardsList rows used for the other rewards.
    /// </summary>
    [JsonProperty("wins")] public int wins { get; set; }
    
    [JsonProperty("rewards")] public List<WKCommonRewardData> rewards { get; set; }
}


public class JinBiaoSai_RewardRoot
{
    /// <summary>
    /// This envelope wraps the reward list. JinBiaoSai_Data has the same three keys as
    /// HaoHuaShengYanRewardsData, with rank as an int.
    /// </summary>
    [JsonProperty("code")] public int code { get; set; }

    [JsonProperty("message")] public string message { get; set; }

    [JsonProperty("data")] public List<JinBiaoSai_Data> data { get; set; }
}

public class JinBiaoSai_Data
{
    [JsonProperty("rewardsDesc")] public string rewardsDesc { get; set; }

    [JsonProperty("rank")] public int rank { get; set; }

    [JsonProperty("rewards")] public List<WKCommonRewardData> rewards { get; set; }
}


public class JinBiaoSaiSignUp_RootResponse
{
    [JsonProperty("code")] public int code {get; set;}

    [JsonProperty("message")] public string message {get; set;}

    [JsonProperty("data")] public JinBiaoSaiSignUp_Data data {get; set;}
}

public class JinBiaoSaiSignUp_Data
{
    [JsonProperty("type")] public int type{get; set;}

    [JsonProperty("desc")] public string desc{get; set;}
    
    /// <summary>
    /// This property is null when the response leaves the object out or sends null, so check it
    /// before reading its scores.
    /// </summary>
    [JsonProperty("insufficientCreditScore")] public Jbs_InsufficientCreditScore insufficientCreditScore{get; set;}
}

public class Jbs_InsufficientCreditScore
{
    /// <summary>
    /// Both scores are ints, so a caller that needs the gap subtracts them directly: a minimum of
    /// 60 and a current score of 45 give 15. costType and price arrive in the same object.
    /// </summary>
    [JsonProperty("nowCreditScore")] public int nowCreditScore{get; set;}

    [JsonProperty("minimumCreditScore")] public int minimumCreditScore{get; set;}

    [JsonProperty("costType")] public int costType{get; set;}
    
    [JsonProperty("price")] public int price{get; set;}
}
