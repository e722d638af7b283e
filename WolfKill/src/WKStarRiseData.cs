/*
 * Ranking payloads. StarRiseDataRoot wraps a StarRiseData holding a countdown, a rank list and a
 * selfRank entry. The two deluxe responses follow one pattern, a list plus a self entry, with JSON
 * keys that differ from the C# property names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class StarRiseDataRoot
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public StarRiseData data { get; set; }
}

public class StarRiseData
{
    [JsonProperty("countTime")]
    public long countTime { get; set; }

    [JsonProperty("countTimeDesc")]
    public string countTimeDesc { get; set; }

    [JsonProperty("rankList")]
    public List<RankList> rankList { get; set; }

    [JsonProperty("rankDesc")]
    public string rankDesc { get; set; }

    [JsonProperty("redDot")]
    public bool redDot { get; set; }

    [JsonProperty("selfRank")]
    public RankList selfRank { get; set; }

    [JsonProperty("rewardsList")]
    public List<RewardsList> rewardsList { get; set; }
    
}
/// <summary>
/// 豪华包间排行榜
/// </summary>
public class DeluxeRoomRankResponse
{
    [JsonProperty("selfRank")]
    public RoomItemRank selfRank { get; set; }
    /// <summary>
    /// The server sends the key roomRank, but the property is rankList, so C# code must use
    /// rankList.
    /// </summary>
    [JsonProperty("roomRank")]
    public List<RoomItemRank> rankList { get; set; }
}
public class RoomItemRank
{
    [JsonProperty("userId")]
    public int userId { get; set; }
    [JsonProperty("giveScore")]
    public int giveScore { get; set; }
    /// <summary>
    /// rank and coins are strings, so numeric sorting or arithmetic needs parsing first.
    /// </summary>
    [JsonProperty("rank")]
    public string rank { get; set; }
    [JsonProperty("coins")]
    public string coins { get; set; }
    [JsonProperty("userName")]
    public string userName { get; set; }
    [JsonProperty("avatar")]
    public string avatar { get; set; }
}
/// <summary>
/// 豪华包间
/// </summary>
public class DeluxeStarRankResponse
{
    /// <summary>
    /// The keys ranks and curRoomRank map onto rankList and selfRank, matching
    /// DeluxeRoomRankResponse's property names even though the JSON differs.
    /// </summary>
    [JsonProperty("ranks")]
    public List<StarItemRank> rankList { get; set; }
    [JsonProperty("curRoomRank")]
    public StarItemRank selfRank { get; set; }
}
public class StarItemRank
{
    [JsonProperty("rank")]
    public string rank { get; set; }
    [JsonProperty("roomId")]
    public int roomId { get; set; }
    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }
    /// <summary>
    /// score, like rank, is a string.
    /// </summary>
    [JsonProperty("score")]
    public string score { get; set; }
    [JsonProperty("ownerUserId")]
    public int ownerUserId { get; set; }
    [JsonProperty("ownerAvatar")]
    public string ownerAvatar { get; set; }
    [JsonProperty("ownerUserName")]
    public string ownerUserName { get; set; }
}
