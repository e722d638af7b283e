/*
 * Describes one entry of a rule overview list: a name, an image URL, a jump URL and a start and
 * end time, stored as long so values beyond int range still fit.
 */
using Newtonsoft.Json;

public class SaijiOverviewRuleData
{
    [JsonProperty("name")]
    public string name { get; set; }
    [JsonProperty("imgUrl")]
    public string imgUrl { get; set; }
    [JsonProperty("jumpUrl")]
    public string jumpUrl { get; set; }
    [JsonProperty("startTime")]
    public long startTime { get; set; }
    [JsonProperty("endTime")]
    public long endTime { get; set; }
}
