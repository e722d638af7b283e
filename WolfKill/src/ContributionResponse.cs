/*
 * Json.NET envelope pairing a numeric code and message with a ContributionInfo payload under data.
 */
using Newtonsoft.Json;

public class ContributionResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    
    [JsonProperty("message")]
    public string message { get; set; }
    
    [JsonProperty("data")]
    public ContributionInfo data { get; set; }
}
