/*
 * Carries a reply made of a numeric code, a message and a data object whose only field is a count.
 */
using Newtonsoft.Json;

public class LangWangSaiMainRewardResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public LangWangSaiMainReward_Data data { get; set; }
}
public class LangWangSaiMainReward_Data
{
    [JsonProperty("count")]
    public int count { get; set; }
}
