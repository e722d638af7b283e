/*
 * Maps the LangWangSaiMain_Root reply onto typed classes for Newtonsoft.Json. The reply is a code,
 * message and data envelope, and data bundles a monthly match header, reward tiers for rank bands,
 * two stage lists, a rank list with a separate self-rank entry, and a run of boolean display
 * switches. Keys are matched by the JsonProperty text, not by the C# name. A key the server omits
 * leaves its property at the default, so lists and nested objects can be null, ints 0 and flags
 * false.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class LangWangSaiMain_Root
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public LangWangSaiMain_Data data { get; set; }
}


/// <summary>
/// Payload of the reply; guard every list and nested object here against null before iterating,
/// since an absent key leaves it unset.
/// </summary>
public class LangWangSaiMain_Data
{
    [JsonProperty("monthlyMatchData")]
    public LangWangSaiMain_MonthlyMatchData monthlyMatchData { get; set; }

    /// <summary>
    /// The day, final and group reward lists share one element type, so all three tiers are read
    /// the same way.
    /// </summary>
    [JsonProperty("dayMatchRewards")]
    public List<LangWangSaiMain_MatchReward> dayMatchRewards { get; set; }

    [JsonProperty("finalMatchRewards")]
    public List<LangWangSaiMain_MatchReward> finalMatchRewards { get; set; }

    [JsonProperty("groupMatchRewards")]
    public List<LangWangSaiMain_MatchReward> groupMatchRewards { get; set; }

    /// <summary>
    /// Declared as object, so any JSON shape deserializes without error: objects and arrays arrive
    /// as JToken values, integers as long and strings as string, and callers must cast before use.
    /// </summary>
    [JsonProperty("masterFinalMatchRewards")]
    public object masterFinalMatchRewards { get; set; }

    [JsonProperty("masterInvokeMatchRewards")]
    public object masterInvokeMatchRewards { get; set; }

    [JsonProperty("monthlyMatchStepDataList")]
    public List<LangWangSaiMain_MonthlyMatchStepDataList> monthlyMatchStepDataList { get; set; }

    [JsonProperty("rankList")]
    public List<LangWangSaiMain_RankInfo> rankList { get; set; }

    [JsonProperty("selfRank")]
    public LangWangSaiMain_SelfRank selfRank { get; set; }

    /// <summary>
    /// A JSON null for this or any bool flag below throws, since bool cannot hold null; an absent
    /// key simply reads as false.
    /// </summary>
    [JsonProperty("showTakeRewards")]
    public bool showTakeRewards { get; set; }

    [JsonProperty("showCoinRanks")]
    public bool showCoinRanks { get; set; }

    [JsonProperty("showGroupRanks")]
    public bool showGroupRanks { get; set; }

    [JsonProperty("showFinalRanks")]
    public bool showFinalRanks { get; set; }

    [JsonProperty("justShowPlayerName")]
    public bool justShowPlayerName { get; set; }

    [JsonProperty("inMatching")]
    public bool inMatching { get; set; }

    [JsonProperty("matchAllFinish")]
    public bool matchAllFinish { get; set; }

    [JsonProperty("notInMatchingMsg")]
    public string notInMatchingMsg { get; set; }

    [JsonProperty("showMasterInvokeList")]
    public bool showMasterInvokeList { get; set; }

    [JsonProperty("showMasterInvokeScore")]
    public bool showMasterInvokeScore { get; set; }

    [JsonProperty("showMasterFinalList")]
    public bool showMasterFinalList { get; set; }

    [JsonProperty("showMasterFinalScore")]
    public bool showMasterFinalScore { get; set; }

    /// <summary>
    /// Each SaiShi_MatchScheduleList element carries its own scoreUrl besides the scoreUrl on this
    /// data object and the one on the monthly header.
    /// </summary>
    [JsonProperty("matchGameTypeScoreList")]
    public List<SaiShi_MatchScheduleList> matchGameTypeScoreList { get; set; }

    [JsonProperty("matchDesc")]
    public string matchDesc { get; set; }

    [JsonProperty("scoreUrl")]
    public string scoreUrl { get; set; }
}

/// <summary>
/// Element of matchGameTypeScoreList; date is kept as unparsed string text, so any date format the
/// server sends is accepted.
/// </summary>
public class SaiShi_MatchScheduleList
{
    /// <summary>
    /// 比赛阶段ID
    /// </summary>
    [JsonProperty("id")] 
    public int id { get; set; }

    /// <summary>
    /// 比赛阶段描述
    /// </summary>
    [JsonProperty("name")] 
    public string name { get; set; }

    /// <summary>
    /// 比赛阶段对应日期
    /// </summary>
    [JsonProperty("date")] 
    public string date { get; set; }

    /// <summary>
    /// 是否为当前时间所处阶段
    /// </summary>
    [JsonProperty("curNav")]
    public bool curNav { get; set; }

    /// <summary>
    /// 积分系统链接
    /// </summary>
    [JsonProperty("scoreUrl")]
    public string scoreUrl { get; set; }
}

/// <summary>
/// Pairs the int startRank and endRank bounds with the rewards list for that band, whose items are
/// WKCommonRewardData.
/// </summary>
public class LangWangSaiMain_MatchReward
{
    [JsonProperty("startRank")]
    public int startRank { get; set; }

    [JsonProperty("endRank")]
    public int endRank { get; set; }

    [JsonProperty("rewards")]
    public List<WKCommonRewardData> rewards { get; set; }
}

/// <summary>
/// totalDiamonds and totalCoins are strings, so they keep the server's text exactly and must be
/// parsed before any arithmetic.
/// </summary>
public class LangWangSaiMain_MonthlyMatchData
{
    [JsonProperty("entranceFee")]
    public int entranceFee { get; set; }

    [JsonProperty("season")]
    public int season { get; set; }

    [JsonProperty("monthlyMatchName")]
    public string monthlyMatchName { get; set; }

    [JsonProperty("startDate")]
    public string startDate { get; set; }

    [JsonProperty("endDate")]
    public string endDate { get; set; }

    [JsonProperty("totalDiamonds")]
    public string totalDiamonds { get; set; }

    [JsonProperty("totalCoins")]
    public string totalCoins { get; set; }

    [JsonProperty("scoreUrl")]
    public string scoreUrl { get; set; }

    [JsonProperty("matchDesc")]
    public string matchDesc { get; set; }

    [JsonProperty("matchSchedule")]
    public object matchSchedule { get; set; }

    [JsonProperty("titleTime")]
    public string titleTime { get; set; }

    [JsonProperty("titleImg")]
    public string titleImg { get; set; }

    [JsonProperty("finalRewardDate")]
    public string finalRewardDate { get; set; }

    [JsonProperty("groupRewardDate")]
    public string groupRewardDate { get; set; }
}

/// <summary>
/// Every element holds both stepId and curStepId as ints, while the stage start and end dates stay
/// strings.
/// </summary>
public class LangWangSaiMain_MonthlyMatchStepDataList
{
    [JsonProperty("stepId")]
    public int stepId { get; set; }

    [JsonProperty("curStepId")]
    public int curStepId { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("stepName")]
    public string stepName { get; set; }

    [JsonProperty("stepStartDate")]
    public string stepStartDate { get; set; }

    [JsonProperty("stepEndDate")]
    public string stepEndDate { get; set; }
}

/// <summary>
/// rank and score are ints here, so a JSON value that is neither a number nor a numeric string
/// makes the whole reply fail to deserialize.
/// </summary>
public class LangWangSaiMain_RankInfo
{
    [JsonProperty("rank")]
    public int rank { get; set; }

    [JsonProperty("playerId")]
    public int playerId { get; set; }

    [JsonProperty("playerName")]
    public string playerName { get; set; }

    [JsonProperty("score")]
    public int score { get; set; }

    [JsonProperty("playerAvatar")]
    public string playerAvatar { get; set; }
}

/// <summary>
/// Unlike LangWangSaiMain_RankInfo, rank is a string here, so non-numeric rank text deserializes
/// without error; score is still an int.
/// </summary>
public class LangWangSaiMain_SelfRank
{
    [JsonProperty("rankDesc")]
    public string rankDesc { get; set; }

    [JsonProperty("rank")]
    public string rank { get; set; }

    [JsonProperty("playerName")]
    public string playerName { get; set; }

    [JsonProperty("playerAvatar")]
    public string playerAvatar { get; set; }

    [JsonProperty("playerId")]
    public int playerId { get; set; }

    [JsonProperty("score")]
    public int score { get; set; }
}
