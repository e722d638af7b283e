/*
 * Describes one room in FollowRoomSearchResponse.data, mixing strongly typed fields with many
 * declared as object. Newtonsoft.Json fills each object member with whatever it builds for the
 * token, such as a boxed primitive, a JObject or a JArray, so callers must check the runtime type
 * before casting. The int? members accept JSON null, while a null sent to a plain int member makes
 * deserialization fail. Nested members hold image attachments and the desk, match and play-limit
 * objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using LitJson;

public class FollowRoomSearchResponseDatum
{
    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("chatName")]
    public string chatName { get; set; }

    [JsonProperty("channelName")]
    public string channelName { get; set; }

    /// <summary>
    /// Declared as object, so a numeric or a string typeId both load without error.
    /// </summary>
    [JsonProperty("typeId")]
    public object typeId { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("roomNotice")]
    public string roomNotice { get; set; }

    [JsonProperty("roomBgImg")]
    public int roomBgImg { get; set; }

    /// <summary>
    /// Nullable, so a null or missing key gives null rather than 0; check HasValue before using the
    /// value.
    /// </summary>
    [JsonProperty("roomBgMusic")]
    public int? roomBgMusic { get; set; }

    [JsonProperty("gameType")]
    public int gameType { get; set; }

    [JsonProperty("firstGameType")]
    public int firstGameType { get; set; }

    [JsonProperty("roomTag")]
    public string roomTag { get; set; }

    [JsonProperty("fontColor")]
    public object fontColor { get; set; }

    [JsonProperty("naming")]
    public string naming { get; set; }

    [JsonProperty("imgCover")]
    public string imgCover { get; set; }

    [JsonProperty("daySpeakDuration")]
    public int daySpeakDuration { get; set; }

    [JsonProperty("grabIdentity")]
    public int grabIdentity { get; set; }

    [JsonProperty("speakDurationOptions")]
    public string speakDurationOptions { get; set; }

    [JsonProperty("showNaming")]
    public object showNaming { get; set; }

    /// <summary>
    /// Nullable like roomBgMusic, so read it through HasValue rather than assuming 0.
    /// </summary>
    [JsonProperty("killWolf")]
    public int? killWolf { get; set; }

    [JsonProperty("matchType")]
    public int matchType { get; set; }

    /// <summary>
    /// coinsRoom is an int while coinRoom below is a bool, and needCoins and roomNeedCoins are
    /// separate keys; each is filled on its own with nothing reconciling them.
    /// </summary>
    [JsonProperty("coinsRoom")]
    public int coinsRoom { get; set; }

    [JsonProperty("needCoins")]
    public int needCoins { get; set; }

    [JsonProperty("limitRating")]
    public object limitRating { get; set; }

    [JsonProperty("roomOffsetTop")]
    public object roomOffsetTop { get; set; }

    [JsonProperty("homePageMatch")]
    public object homePageMatch { get; set; }

    [JsonProperty("freeWheat")]
    public object freeWheat { get; set; }

    [JsonProperty("hallClosed")]
    public object hallClosed { get; set; }

    [JsonProperty("ownerWheat")]
    public object ownerWheat { get; set; }

    [JsonProperty("roomDesc")]
    public object roomDesc { get; set; }

    [JsonProperty("showOptions")]
    public object showOptions { get; set; }

    [JsonProperty("resetTimes")]
    public object resetTimes { get; set; }

    [JsonProperty("gameTypes")]
    public object gameTypes { get; set; }

    [JsonProperty("createTime")]
    public object createTime { get; set; }

    [JsonProperty("updateTime")]
    public object updateTime { get; set; }

    [JsonProperty("createUserId")]
    public int createUserId { get; set; }

    /// <summary>
    /// Elements arrive as object, so each tag's shape is whatever the payload sends.
    /// </summary>
    [JsonProperty("roomTagList")]
    public List<object> roomTagList { get; set; }

    /// <summary>
    /// Null when the key is missing; an empty array gives an empty list.
    /// </summary>
    [JsonProperty("imageAttachments")]
    public List<FollowRoomSearchResponseImageAttachment> imageAttachments { get; set; }

    [JsonProperty("musicAttachments")]
    public List<object> musicAttachments { get; set; }

    [JsonProperty("buildTypeId")]
    public int buildTypeId { get; set; }

    /// <summary>
    /// Nullable here, unlike the int members of the same names in BaseInfoGameInfo, so a null value
    /// loads as null instead of failing.
    /// </summary>
    [JsonProperty("roomRewardCosts")]
    public int? roomRewardCosts { get; set; }

    [JsonProperty("roomRewardCostType")]
    public int? roomRewardCostType { get; set; }

    [JsonProperty("roomListBgUrl")]
    public string roomListBgUrl { get; set; }

    [JsonProperty("roomInChatListBgUrl")]
    public string roomInChatListBgUrl { get; set; }

    /// <summary>
    /// Null when the key is missing or null; all three nested objects need a null check before use.
    /// </summary>
    [JsonProperty("bossCreateDeskInfo")]
    public FollowRoomSearchResponseBossCreateDeskInfo bossCreateDeskInfo { get; set; }

    [JsonProperty("roomMatchInfo")]
    public FollowRoomSearchResponseRoomMatchInfo roomMatchInfo { get; set; }

    [JsonProperty("playLimit")]
    public FollowRoomSearchResponsePlayLimit playLimit { get; set; }

    [JsonProperty("customGrabIdentity")]
    public int customGrabIdentity { get; set; }

    [JsonProperty("coinRoom")]
    public bool coinRoom { get; set; }

    [JsonProperty("roomOffsetSetTop")]
    public bool roomOffsetSetTop { get; set; }

    [JsonProperty("hiddenOwnerWheat")]
    public bool hiddenOwnerWheat { get; set; }

    [JsonProperty("roomNeedCoins")]
    public int roomNeedCoins { get; set; }

    [JsonProperty("matchRoom")]
    public bool matchRoom { get; set; }

    [JsonProperty("killWolfMode")]
    public bool killWolfMode { get; set; }
}
