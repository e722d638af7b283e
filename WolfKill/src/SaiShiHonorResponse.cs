/*
 * Maps a list of honor match groups. Each SaiShiHonorData has a matchType, a matchName and a list
 * of SaiShiHonorSubBanner items, and each of those has its own matchId and matchName. The group's
 * matchName and a sub-banner's matchName are separate keys at different levels of the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SaiShiHonorResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<SaiShiHonorData> data { get; set; }
}

public class SaiShiHonorData
{
    [JsonProperty("matchType")]
    public int matchType { get; set; }

    [JsonProperty("matchName")]
    public string matchName { get; set; }

    [JsonProperty("subBanners")]
    public List<SaiShiHonorSubBanner> subBanners { get; set; }
}

public class SaiShiHonorSubBanner
{
    [JsonProperty("matchId")]
    public int matchId { get; set; }

    [JsonProperty("matchName")]
    public string matchName { get; set; }
}
