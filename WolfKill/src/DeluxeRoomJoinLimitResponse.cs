/*
 * Json.NET shapes for the deluxe-room entry limits. DeluxeRoomJoinLimitRoot wraps the user's
 * current donate experience and rating rank level. It also carries lists of donate-experience
 * values and rating ranks, plus a limit message.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 豪华厅入场限制响应
/// </summary>
public class DeluxeRoomJoinLimitRoot
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public DeluxeRoomJoinLimitData data { get; set; }
}

public class DeluxeRoomJoinLimitData
{
    [JsonProperty("currDonateExp")]
    public int currDonateExp { get; set; }
    [JsonProperty("currRatingRankLevel")]
    public int currRatingRankLevel { get; set; }
    /// <summary>
    /// donateExps holds bare integers, while ratingRanks pairs a level with a name. The two lists
    /// are not linked by index here.
    /// </summary>
    [JsonProperty("donateExps")]
    public List<int> donateExps { get; set; }
    [JsonProperty("ratingRanks")]
    public List<DeluxeRoomJoinLimitRatingRank> ratingRanks { get; set; }
    /// <summary>
    /// Free text, and null when the key is absent.
    /// </summary>
    [JsonProperty("limitMessage")]
    public string limitMessage { get; set; }
}

public class DeluxeRoomJoinLimitRatingRank
{
    [JsonProperty("level")]
    public int level { get; set; }
    [JsonProperty("name")]
    public string name { get; set; }
}
