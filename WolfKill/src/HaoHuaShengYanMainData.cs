/*
 * Declares the shapes that Newtonsoft.Json fills when HaoHuaShengYan responses are deserialized:
 * one main payload and several code/message/data envelopes. HaoHuaShengYanMainData nests a
 * HaoHuaShengYanMainMatchData, team and player rank lists each paired with a separate self row,
 * and bands of rank rewards. HaoHuaShengYanMainRankInfo is reused for every rank row, including
 * those inside TrialRankInfo and HaoHuaShengYan_MembersInfoData. The classes hold no logic and
 * share no state, so the JsonProperty strings are the only link to the JSON. Renaming a C#
 * property keeps the mapping, but changing an attribute string stops that key from being read.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class HaoHuaShengYanMainData
{
    /// <summary>
    /// When a key is absent from the response, its property keeps its default value: null for
    /// objects and lists, and 0 or false for value types. Readers must null-check the lists before
    /// iterating them.
    /// </summary>
    [JsonProperty("matchData")] public HaoHuaShengYanMainMatchData matchData { get; set; }

    /// <summary>
    /// matchSteps and matchData.matchScheduleList use the same element type,
    /// SaiShi_MatchScheduleList.
    /// </summary>
    [JsonProperty("matchSteps")] public List<SaiShi_MatchScheduleList> matchSteps { get; set; }

    [JsonProperty("teamRankList")] public List<HaoHuaShengYanMainRankInfo> teamRankList { get; set; }
    
    /// <summary>
    /// Team rewards come in two lists. trialWeekTeamRankRewards sits beside the weekly trial
    /// ranking in trialRankInfo, and teamRankRewards sits beside teamRankList. Each band in them
    /// spans a startRank to endRank range.
    /// </summary>
    [JsonProperty("trialWeekTeamRankRewards")] public List<HaoHuaShengYanMainRankReward> trialWeekTeamRankRewards { get; set; }
    
    /// <summary>
    /// The caller's own row comes separately rather than being flagged inside the list, and
    /// selfTeamRank and selfPlayerRank stay null when their keys are missing.
    /// </summary>
    [JsonProperty("selfTeamRank")] public HaoHuaShengYanMainRankInfo selfTeamRank { get; set; }
    
    [JsonProperty("playerRankList")] public List<HaoHuaShengYanMainRankInfo> playerRankList { get; set; }
    
    [JsonProperty("selfPlayerRank")] public HaoHuaShengYanMainRankInfo selfPlayerRank { get; set; }
    
    [JsonProperty("teamRankRewards")] public List<HaoHuaShengYanMainRankReward> teamRankRewards { get; set; }
    
    [JsonProperty("playerRankRewards")] public List<HaoHuaShengYanMainRankReward> playerRankRewards { get; set; }
    
    [JsonProperty("trialRankInfo")] public TrialRankInfo trialRankInfo { get; set; }
}

public class HaoHuaShengYanMainMatchData
{
    [JsonProperty("season")] public int season { get; set; }

    [JsonProperty("matchName")] public string matchName { get; set; }

    [JsonProperty("startDate")] public string startDate { get; set; }

    [JsonProperty("endDate")] public string endDate { get; set; }

    /// <summary>
    /// Typed object, so any JSON token is accepted. A number becomes a boxed long or double, a
    /// string stays a string, an array becomes a JArray and an object becomes a JObject. Code
    /// reading it must check the runtime type.
    /// </summary>
    [JsonProperty("totalCards")] public object totalCards { get; set; }

    /// <summary>
    /// The totals are strings, unlike the int season and cid, so the response text reaches the view
    /// unchanged, and any arithmetic on them must parse them first.
    /// </summary>
    [JsonProperty("totalDiamonds")] public string totalDiamonds { get; set; }

    [JsonProperty("totalCoins")] public string totalCoins { get; set; }

    [JsonProperty("matchScheduleList")] public List<SaiShi_MatchScheduleList> matchScheduleList { get; set; }

    [JsonProperty("showTakeRewards")] public bool showTakeRewards { get; set; }

    [JsonProperty("showPlayerList")] public bool showPlayerList { get; set; }

    [JsonProperty("cid")] public int cid { get; set; }

    [JsonProperty("inMatching")] public bool inMatching { get; set; }

    [JsonProperty("notInMatchingMsg")] public string notInMatchingMsg { get; set; }

    [JsonProperty("matchGameType")] public int matchGameType { get; set; }

    [JsonProperty("hideAllBtn")] public bool hideAllBtn { get; set; }

    [JsonProperty("curNav")] public bool curNav { get; set; }

    [JsonProperty("showSignUpBtn")] public bool showSignUpBtn { get; set; }

    [JsonProperty("signUpBtnStatus")] public int signUpBtnStatus { get; set; }

    [JsonProperty("owner")] public int owner { get; set; }

    [JsonProperty("currStep")] public int currStep { get; set; }

    /// <summary>
    /// signUpEndTime and the banner times are long, but signUpTime is int, so a JSON number beyond
    /// the Int32 range in signUpTime makes deserialization fail.
    /// </summary>
    [JsonProperty("signUpEndTime")] public long signUpEndTime { get; set; }

    [JsonProperty("signUpTime")] public int signUpTime { get; set; }
    
    [JsonProperty("titleTime")] public string titleTime { get; set; }

    [JsonProperty("titleImg")] public string titleImg { get; set; }

    [JsonProperty("bannerStartTime")] public long bannerStartTime { get; set; }

    [JsonProperty("bannerEndTime")] public long bannerEndTime { get; set; }
    
    [JsonProperty("matchDesc")] public string matchDesc { get; set; }
    
    [JsonProperty("scoreUrl")] public string scoreUrl { get; set; }
}
public class HaoHuaShengYanMainMatchStep
{
    [JsonProperty("id")] public int id { get; set; }

    [JsonProperty("name")] public string name { get; set; }

    /// <summary>
    /// The JSON keys here are startData and endData, not startDate and endDate as in
    /// HaoHuaShengYanMainMatchData. Each attribute string must match the key the response actually
    /// sends.
    /// </summary>
    [JsonProperty("startData")] public string startData { get; set; }

    [JsonProperty("endData")] public string endData { get; set; }

    [JsonProperty("curNav")] public bool curNav { get; set; }
}

public class HaoHuaShengYanMainRankInfo
{
    [JsonProperty("id")] public int id { get; set; }

    [JsonProperty("name")] public string name { get; set; }

    [JsonProperty("avatar")] public string avatar { get; set; }

    /// <summary>
    /// rank is text while score is an int, so sorting rows by rank compares strings: "10" sorts
    /// before "9". A JSON null in score throws, because int is not nullable.
    /// </summary>
    [JsonProperty("rank")] public string rank { get; set; }

    [JsonProperty("score")] public int score { get; set; }

    [JsonProperty("signUp")] public bool signUp { get; set; }
}

public class HaoHuaShengYanMainRankReward
{
    /// <summary>
    /// A band such as startRank 4 and endRank 10 attaches one rewards list to that span. Matching
    /// it to a HaoHuaShengYanMainRankInfo row first needs that row's string rank parsed to an int.
    /// </summary>
    [JsonProperty("startRank")] public int startRank { get; set; }

    [JsonProperty("endRank")] public int endRank { get; set; }

    [JsonProperty("rewards")] public List<WKCommonRewardData> rewards { get; set; }
}

// 试点结构
public class TrialRankInfo
{
    /// <summary>
    /// Holds a total ranking and a weekly team ranking side by side, each with its own self row.
    /// Both use the same row type as the main lists.
    /// </summary>
    [JsonProperty("totalTeamRankList")] public List<HaoHuaShengYanMainRankInfo> totalTeamRankList { get; set; }
    
    [JsonProperty("weekTeamRankList")] public List<HaoHuaShengYanMainRankInfo> weekTeamRankList { get; set; }
    
    [JsonProperty("selfTotalTeamRank")] public HaoHuaShengYanMainRankInfo selfTotalTeamRank { get; set; }
    
    [JsonProperty("selfWeekTeamRank")] public HaoHuaShengYanMainRankInfo selfWeekTeamRank { get; set; }
}

public class HaoHuaShengYanMemberRoot
{
    /// <summary>
    /// Uses the same code/message/data envelope as the other Root classes; only data differs, which
    /// here is a flat list of members.
    /// </summary>
    [JsonProperty("code")] public int code { get; set; }

    [JsonProperty("message")] public string message { get; set; }

    [JsonProperty("data")] public List<HaoHuaShengYanMemberInfo> data { get; set; }
}

public class HaoHuaShengYanMemberInfo
{
    [JsonProperty("uid")] public int uid { get; set; }

    [JsonProperty("roleType")] public int roleType { get; set; }

    [JsonProperty("name")] public string name { get; set; }

    [JsonProperty("lastLogin")] public int lastLogin { get; set; }

    [JsonProperty("avatar")] public string avatar { get; set; }

    [JsonProperty("sex")] public int sex { get; set; }

    /// <summary>
    /// status, roomId, remainTime, remainTimeLong and userRatingInfo are object, so each keeps
    /// whatever JSON shape arrives (null, a boxed primitive, a JObject or a JArray) and must be
    /// type-checked before use.
    /// </summary>
    [JsonProperty("status")] public object status { get; set; }

    [JsonProperty("roomId")] public object roomId { get; set; }

    [JsonProperty("giveScores")] public int giveScores { get; set; }

    [JsonProperty("remainTime")] public object remainTime { get; set; }

    [JsonProperty("remainTimeLong")] public object remainTimeLong { get; set; }

    [JsonProperty("userRatingInfo")] public object userRatingInfo { get; set; }

    [JsonProperty("selected")] public bool selected { get; set; }
}

public class HaoHuaShengYan_MembersInfoRoot
{
    [JsonProperty("code")] public int code { get; set; }

    [JsonProperty("message")] public string message { get; set; }

    [JsonProperty("data")] public HaoHuaShengYan_MembersInfoData data { get; set; }
}

public class HaoHuaShengYan_MembersInfoData
{
    /// <summary>
    /// ranks and selfRank reuse HaoHuaShengYanMainRankInfo, so a member ranking carries the same
    /// row fields as the team and player rankings.
    /// </summary>
    [JsonProperty("ranks")] public List<HaoHuaShengYanMainRankInfo> ranks { get; set; }
    
    [JsonProperty("selfRank")] public HaoHuaShengYanMainRankInfo selfRank { get; set; }
}


public class HaoHuaShengYan_SignUpRoot
{
    [JsonProperty("code")] public int code { get; set; }

    [JsonProperty("message")] public string message { get; set; }

    [JsonProperty("data")] public HaoHuaShengYan_SignUpData data { get; set; }
}

public class HaoHuaShengYan_SignUpData
{
    /// <summary>
    /// Carries the same type and desc pair as JinBiaoSaiSignUp_Data, which adds an
    /// insufficientCreditScore object on top.
    /// </summary>
    [JsonProperty("type")] public int type { get; set; }

    [JsonProperty("desc")] public string desc { get; set; }
}



public class HaoHuaShengYanRewardsRoot
{
    [JsonProperty("code")] public int code { get; set; }

    [JsonProperty("message")] public string message { get; set; }

    [JsonProperty("data")] public List<HaoHuaShengYanRewardsData> data { get; set; }
}

public class HaoHuaShengYanRewardsData
{
    [JsonProperty("rewardsDesc")] public string rewardsDesc { get; set; }

    /// <summary>
    /// Here rank is an int, unlike the string rank in HaoHuaShengYanMainRankInfo. A JSON string is
    /// accepted only if it holds digits, such as "5", and non-numeric text fails conversion.
    /// </summary>
    [JsonProperty("rank")] public int rank { get; set; }

    [JsonProperty("rewards")] public List<WKCommonRewardData> rewards { get; set; }
}
