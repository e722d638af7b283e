/*
 * Envelope whose data is a list of SaijiOverviewRuleData entries, kept in JSON order.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SaijiOverviewRuleResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public List<SaijiOverviewRuleData> data { get; set; }
}
