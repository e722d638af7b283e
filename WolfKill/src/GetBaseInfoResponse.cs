using Newtonsoft.Json;

/// <summary>
/// Envelope of the base-info reply: code, message, and a BaseInfo that is null when data is absent.
/// </summary>
public class GetBaseInfoResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public BaseInfo data { get; set; }
}
