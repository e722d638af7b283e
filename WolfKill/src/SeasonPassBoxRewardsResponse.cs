/*
 * Envelope whose data is a list of WKCommonRewardData, the same item shape that
 * SeasonPassRewardReponse uses.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SeasonPassBoxRewardsResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<WKCommonRewardData> data { get; set; }
}
