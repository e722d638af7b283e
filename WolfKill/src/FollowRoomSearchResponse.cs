using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Envelope of a room search reply: a numeric code, a message, and a list of room entries that
/// stays null if data is absent.
/// </summary>
public class FollowRoomSearchResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<FollowRoomSearchResponseDatum> data { get; set; }
}
