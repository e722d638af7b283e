using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Three int lists of coin, diamond and round limits; RewardLimit has the same keys and types, but
/// the two classes are not interchangeable in C#.
/// </summary>
public class FollowRoomSearchResponseLimits
{
    [JsonProperty("coinLimits")]
    public List<int> coinLimits { get; set; }

    [JsonProperty("diamondLimits")]
    public List<int> diamondLimits { get; set; }

    [JsonProperty("roundLimits")]
    public List<int> roundLimits { get; set; }
}
