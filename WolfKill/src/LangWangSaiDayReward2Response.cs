/*
 * Wraps a code and message around a CommonSaiShiRewardData payload, which is the title-and-rewards
 * shape the shared rewards reply also uses.
 */
using Newtonsoft.Json;

public class LangWangSaiDayReward2Response
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public CommonSaiShiRewardData data { get; set; }
}
