using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Coin, diamond and round limit lists under BaseInfo.rewardLimit; each list is null when its key
/// is missing.
/// </summary>
public class RewardLimit
{
    [JsonProperty("coinLimits")]
    public List<int> coinLimits { get; set; }

    [JsonProperty("diamondLimits")]
    public List<int> diamondLimits { get; set; }

    [JsonProperty("roundLimits")]
    public List<int> roundLimits { get; set; }
}
