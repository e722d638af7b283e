/*
 * Envelope whose data is a list of WKCommonRewardData, the same shape as
 * SeasonPassBoxRewardsResponse.data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SeasonPassRewardReponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<WKCommonRewardData> data { get; set; }
}
