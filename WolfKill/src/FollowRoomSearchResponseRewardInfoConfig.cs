using Newtonsoft.Json;

/// <summary>
/// Pairs a money amount and costType code with a nested FollowRoomSearchResponseLimits, which stays
/// null if limits is absent.
/// </summary>
public class FollowRoomSearchResponseRewardInfoConfig
{
    [JsonProperty("money")]
    public int money { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("limits")]
    public FollowRoomSearchResponseLimits limits { get; set; }
}
