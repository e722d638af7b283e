/*
 * Describes the JSON reply that Newtonsoft.Json binds through the JsonProperty keys: a code and
 * message around data, which holds one AchievementGroup object and a list of WKCommonRewardData
 * rewards.
 */
using System.Collections.Generic;

[System.Serializable()]
public class AchievementRewardRoot
{
    [Newtonsoft.Json.JsonProperty("code")]
    public int code { get; set; }

    [Newtonsoft.Json.JsonProperty("message")]
    public string message { get; set; }

    [Newtonsoft.Json.JsonProperty("data")]
    public AchievementRewardData data { get; set; }
}

[System.Serializable()]
public class AchievementRewardData
{
    [Newtonsoft.Json.JsonProperty("groups")]
    public AchievementGroup groups { get; set; }

    [Newtonsoft.Json.JsonProperty("rewards")]
    public List<WKCommonRewardData> rewards { get; set; }
}
