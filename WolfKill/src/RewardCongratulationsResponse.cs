/*
 * Maps a reward-congratulations JSON reply through Newtonsoft.Json. RewardCongratulationsResponse
 * is the envelope of code, message and data, and RewardCongratulationsReward describes one
 * rewarded item. Keys missing from the JSON leave properties at their defaults: 0 for ints and
 * null for strings.
 */
using Newtonsoft.Json;

public class RewardCongratulationsReward
{
    
    [JsonProperty("id")]
    public int id { get; set; }
    
    [JsonProperty("type")]
    public int type { get; set; }
    
    [JsonProperty("costs")]
    public int costs { get; set; }
    
    [JsonProperty("costType")]
    public int costType { get; set; }
    
    [JsonProperty("propType")]
    public string propType { get; set; }
    
    [JsonProperty("title")]
    public string title { get; set; }
    
    [JsonProperty("intro")]
    public string intro { get; set; }
    
    [JsonProperty("num")]
    public int num { get; set; }
    
    [JsonProperty("icon")]
    public string icon { get; set; }
    
    [JsonProperty("minIcon")]
    public string minIcon { get; set; }
    
    [JsonProperty("appId")]
    public int appId { get; set; }
    
}

public class RewardCongratulationsResponse
{
    /// <summary>
    /// code and message are kept exactly as sent, and nothing in these classes checks them before
    /// data is read.
    /// </summary>
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public RewardCongratulationsData data { get; set; }
}
