/*
 * Describes the box reward block of the season pass home reply, reached through
 * SeasonPassHomeDataResponse.boxReward. It pairs score and level counters with icon and text
 * fields, and lists its goods as SeasonPassReward items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
public class SeasonPassBoxReward
{
    /// <summary>
    /// SeasonPassUserInfo uses the same key names, but the two objects are filled independently
    /// from different parts of the JSON.
    /// </summary>
    [JsonProperty("curLevelMaxScore")]
    public int curLevelMaxScore { get; set; }
    [JsonProperty("userCurLevelScore")]
    public int userCurLevelScore { get; set; }
    [JsonProperty("currRewardLevel")]
    public int currRewardLevel { get; set; }
    [JsonProperty("maxRewardLevel")]
    public int maxRewardLevel { get; set; }
    [JsonProperty("hasRewardCount")]
    public int hasRewardCount { get; set; }
    [JsonProperty("canRecRewardCount")]
    public int canRecRewardCount { get; set; }
    [JsonProperty("expIcon")]
    public string expIcon { get; set; }
    [JsonProperty("boxIcon")]
    public string boxIcon { get; set; }
    [JsonProperty("boxRewardDesc")]
    public string boxRewardDesc { get; set; }
    [JsonProperty("goods")]
    public List<SeasonPassReward> goods { get; set; }

    [JsonProperty("goodLockDesc")]
    public string goodLockDesc { get; set; }
}
