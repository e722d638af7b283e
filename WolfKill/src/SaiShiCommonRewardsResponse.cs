/*
 * Defines the rewards reply and CommonSaiShiRewardData, a title plus a WKCommonRewardData list.
 * LangWangSaiDayReward2Response also uses CommonSaiShiRewardData as its payload.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class SaiShiCommonRewardsResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public CommonSaiShiRewardData data { get; set; }
}

public class CommonSaiShiRewardData
{
    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("rewards")]
    public List<WKCommonRewardData> rewards { get; set; }
}
