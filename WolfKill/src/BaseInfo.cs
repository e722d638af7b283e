/*
 * Holds the room's base information that arrives in GetBaseInfoResponse.data. It carries identity
 * and owner fields, the user's coin and diamond balances, and room level and score. Nested objects
 * hold roles, rights, reward limits, coin needs, service charge, game state, guides, member limits
 * and achievements. Newtonsoft.Json fills it by key, so a key absent from the payload leaves a
 * number at 0, a bool at false, and a string, list or nested object null. Check the reference
 * members for null before use.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class BaseInfo
{
    /// <summary>
    /// Each list member stays null when its key is missing and becomes an empty list for an empty
    /// JSON array, so null and empty mean different things here.
    /// </summary>
    [JsonProperty("permanentRoomRoles")]
    public List<PermanentRoomRole> permanentRoomRoles { get; set; }

    [JsonProperty("permanentRoomRights")]
    public List<PermanentRoomRight> permanentRoomRights { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("roomAvatar")]
    public string roomAvatar { get; set; }

    [JsonProperty("ownerId")]
    public int ownerId { get; set; }

    [JsonProperty("ownerName")]
    public string ownerName { get; set; }

    [JsonProperty("donateDiamondsDesc")]
    public string donateDiamondsDesc { get; set; }

    /// <summary>
    /// Balances are long, so values above the Int32 range still deserialize, while the int members
    /// beside them do not.
    /// </summary>
    [JsonProperty("userDiamonds")]
    public long userDiamonds { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("currWeekHasDonateDiamonds")]
    public int currWeekHasDonateDiamonds { get; set; }

    [JsonProperty("dbScoreMaxDonateDiamonds")]
    public int dbScoreMaxDonateDiamonds { get; set; }

    [JsonProperty("chatName")]
    public string chatName { get; set; }

    [JsonProperty("tempStarLevel")]
    public int tempStarLevel { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("roomScore")]
    public int roomScore { get; set; }

    [JsonProperty("curLevelMaxScore")]
    public int curLevelMaxScore { get; set; }

    [JsonProperty("userCoins")]
    public long userCoins { get; set; }

    /// <summary>
    /// Kept as the raw JSON string; nothing here parses it into a date, unlike expTime, which is
    /// numeric.
    /// </summary>
    [JsonProperty("createTime")]
    public string createTime { get; set; }

    /// <summary>
    /// Elements keep the order of the JSON array; any element outside the Int32 range makes
    /// deserialization fail.
    /// </summary>
    [JsonProperty("donateCoins")]
    public List<int> donateCoins { get; set; }

    [JsonProperty("donateDiamonds")]
    public List<int> donateDiamonds { get; set; }

    [JsonProperty("currOwnerId")]
    public int currOwnerId { get; set; }

    /// <summary>
    /// These nested objects stay null when their key is missing or sent as null, so dereferencing
    /// them needs a check.
    /// </summary>
    [JsonProperty("rewardLimit")]
    public RewardLimit rewardLimit { get; set; }

    [JsonProperty("needCoinsLimits")]
    public List<BaseInfoNeedCoinsLimit> needCoinsLimits { get; set; }

    [JsonProperty("coinRoomServiceCharge")]
    public CoinRoomServiceCharge coinRoomServiceCharge { get; set; }

    [JsonProperty("gameInfo")]
    public BaseInfoGameInfo gameInfo { get; set; }

    [JsonProperty("roomRightsDesc")]
    public List<BaseInfoRoomRightsDesc> roomRightsDesc { get; set; }

    [JsonProperty("guideImages")]
    public List<BaseInfoGuideImage> guideImages { get; set; }

    [JsonProperty("memberLimits")]
    public MemberLimits memberLimits { get; set; }

    [JsonProperty("achievements")]
    public List<Achievement> achievements { get; set; }

    [JsonProperty("expTime")]
    public long expTime { get; set; }

    [JsonProperty("renewRedDot")]
    public bool renewRedDot { get; set; }

    [JsonProperty("showHeirBtnType")]
    public int showHeirBtnType { get; set; }

    [JsonProperty("heirCostDiamond")]
    public int heirCostDiamond { get; set; }

    [JsonProperty("otherRoomMember")]
    public bool otherRoomMember { get; set; }

    [JsonProperty("upStarRedDotType")]
    public int upStarRedDotType { get; set; }

    [JsonProperty("powerRankDotType")]
    public int powerRankDotType { get; set; }

    [JsonProperty("roomCompetitionMatchUrl")]
    public string roomCompetitionMatchUrl { get; set; }

    [JsonProperty("roomClaim")]
    public string roomClaim { get; set; }

    [JsonProperty("hlzScore")]
    public int hlzScore { get; set; }

    [JsonProperty("hasHlzReward")]
    public bool hasHlzReward { get; set; }

    [JsonProperty("hasApplyMember")]
    public bool hasApplyMember { get; set; }
}
