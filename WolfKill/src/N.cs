/*
 * Describes the JSON reply that Newtonsoft.Json turns into achievement data. AchievementRoot wraps
 * code and message around AchievementData, which joins one AchievementUserInfo, an
 * AchievementCompleteMap and a list of AchievementGroup entries. AchievementGroup and
 * AchievementTable share the achievementName, achievementGroup, achievementType and
 * achievementActionType keys, and a group holds its table rows in tableAchievements.
 * AchievementGroup is also the type of AchievementRewardData.groups, so changes to it affect both
 * replies. Missing keys leave defaults, and unknown keys are ignored under Newtonsoft.Json's
 * default settings.
 */
using System.Collections.Generic;

[System.Serializable()]
public class AchievementRoot
{
    [Newtonsoft.Json.JsonProperty("code")] public int code { get; set; }

    [Newtonsoft.Json.JsonProperty("message")]
    public string message { get; set; }

    [Newtonsoft.Json.JsonProperty("data")] public AchievementData data { get; set; }
}

[System.Serializable()]
public class AchievementData
{
    [Newtonsoft.Json.JsonProperty("userInfo")]
    public AchievementUserInfo userInfo { get; set; }

    [Newtonsoft.Json.JsonProperty("completeMap")]
    public AchievementCompleteMap completeMap { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementGroups")]
    public List<AchievementGroup> achievementGroups { get; set; }
}

[System.Serializable()]
public class AchievementGroup
{
    [Newtonsoft.Json.JsonProperty("achievementName")]
    public string achievementName { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementGroup")]
    public int achievementGroup { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementType")]
    public int achievementType { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementActionType")]
    public int achievementActionType { get; set; }

    [Newtonsoft.Json.JsonProperty("tableAchievements")]
    public List<AchievementTable> tableAchievements { get; set; }
}

/// <summary>
/// The JSON object keys "1", "2" and "3" are not valid C# identifiers, so they map to _1, _2 and
/// _3. Only these three keys bind. Any other key in the object is dropped under default settings,
/// so a new key means adding a property here.
/// </summary>
[System.Serializable()]
public class AchievementCompleteMap
{
    [Newtonsoft.Json.JsonProperty("1")]
    public int _1 { get; set; }

    [Newtonsoft.Json.JsonProperty("2")]
    public int _2 { get; set; }

    [Newtonsoft.Json.JsonProperty("3")]
    public int _3 { get; set; }
}

[System.Serializable()]
public class AchievementTable
{
    [Newtonsoft.Json.JsonProperty("sn")]
    public int sn { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementName")]
    public string achievementName { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementGroup")]
    public int achievementGroup { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementType")]
    public int achievementType { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementActionType")]
    public int achievementActionType { get; set; }

    [Newtonsoft.Json.JsonProperty("description")]
    public string description { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementTimes")]
    public int achievementTimes { get; set; }

    /// <summary>
    /// achievementReward, gameType and availableType are int lists, while goodsSets holds full
    /// WKCommonRewardData objects. gameType here is a list, unlike the single int gameType in the
    /// battle-record classes.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("achievementReward")]
    public List<int> achievementReward { get; set; }

    [Newtonsoft.Json.JsonProperty("gameType")]
    public List<int> gameType { get; set; }

    [Newtonsoft.Json.JsonProperty("availableType")]
    public List<int> availableType { get; set; }

    [Newtonsoft.Json.JsonProperty("availableMaxTime")]
    public int availableMaxTime { get; set; }

    /// <summary>
    /// compTimeStr and recRewardTimeStr arrive as strings rather than numbers, so comparing or
    /// sorting by them needs parsing first.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("compTimeStr")]
    public string compTimeStr { get; set; }

    [Newtonsoft.Json.JsonProperty("recRewardTimeStr")]
    public string recRewardTimeStr { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementIcon")]
    public string achievementIcon { get; set; }

    [Newtonsoft.Json.JsonProperty("achievementGroupLevel")]
    public int achievementGroupLevel { get; set; }

    [Newtonsoft.Json.JsonProperty("userId")]
    public int userId { get; set; }

    [Newtonsoft.Json.JsonProperty("currProgress")]
    public int currProgress { get; set; }

    [Newtonsoft.Json.JsonProperty("state")]
    public int state { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonId")]
    public int seasonId { get; set; }

    [Newtonsoft.Json.JsonProperty("goodsSets")]
    public List<WKCommonRewardData> goodsSets { get; set; }

    [Newtonsoft.Json.JsonProperty("configName")]
    public string configName { get; set; }

    [Newtonsoft.Json.JsonProperty("primaryKey")]
    public string primaryKey { get; set; }

    [Newtonsoft.Json.JsonProperty("name")]
    public string name { get; set; }

    /// <summary>
    /// Each complexIndex element is typed object and keeps the raw token form Newtonsoft.Json gives
    /// it, so readers must check each element's type.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("complexIndex")]
    public List<object> complexIndex { get; set; }

    [Newtonsoft.Json.JsonProperty("hash")]
    public bool hash { get; set; }
}

[System.Serializable()]
public class AchievementUserInfo
{
    [Newtonsoft.Json.JsonProperty("userId")]
    public int userId { get; set; }

    [Newtonsoft.Json.JsonProperty("userName")]
    public string userName { get; set; }

    [Newtonsoft.Json.JsonProperty("headImg")]
    public string headImg { get; set; }

    [Newtonsoft.Json.JsonProperty("vip")]
    public int vip { get; set; }

    [Newtonsoft.Json.JsonProperty("vipIcon")]
    public string vipIcon { get; set; }

    [Newtonsoft.Json.JsonProperty("ticket")]
    public string ticket { get; set; }

    /// <summary>
    /// diamonds and coins are strings, while diamondsInt is an int. Numeric use of the string
    /// fields requires parsing, which can fail on non-numeric text.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("diamonds")]
    public string diamonds { get; set; }

    [Newtonsoft.Json.JsonProperty("diamondsInt")]
    public int diamondsInt { get; set; }

    [Newtonsoft.Json.JsonProperty("coins")]
    public string coins { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingName")]
    public string ratingName { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingFullName")]
    public string ratingFullName { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingIcon")]
    public string ratingIcon { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingRankLevel")]
    public int ratingRankLevel { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingLevel")]
    public int ratingLevel { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingScore")]
    public int ratingScore { get; set; }

    [Newtonsoft.Json.JsonProperty("winning")]
    public string winning { get; set; }

    [Newtonsoft.Json.JsonProperty("freshman")]
    public bool freshman { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonsScore")]
    public int seasonsScore { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonCurLevelScore")]
    public int seasonCurLevelScore { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonRatingName")]
    public string seasonRatingName { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonRatingIcon")]
    public string seasonRatingIcon { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonRatingLevel")]
    public int seasonRatingLevel { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonRankLevel")]
    public int seasonRankLevel { get; set; }
}
