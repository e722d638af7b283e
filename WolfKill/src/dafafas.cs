/*
 * Plain data-transfer classes whose properties Newtonsoft.Json fills from, and writes back to, the
 * JSON keys named in each JsonProperty attribute. Four types (FirstWinGiftPack_2_Response,
 * FollowRoomBannerResponse, FollowRoomToggleResponse, FollowRoomListResponse, plus
 * FollowRoomInfoTypeResponse) share one envelope of code, message and data, and data points to the
 * nested shapes below it. Deserializing an envelope fills the whole tree, for example
 * FollowRoomToggleResponse to FollowRoomToggle to FollowRoomConditionType to FollowRoomCondition.
 * There are no methods, no shared state and no call order; every class only carries values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Display settings for a package, mostly typed as object so each property takes whatever JSON
/// token arrives. A caller must check the runtime type before using one, since a number, a string,
/// a nested object or null can all land in the same property.
/// </summary>
public class PackageStype
{
    /// <summary>
    /// An absent packageId key leaves the default 0, so 0 cannot be told apart from a missing
    /// value, while a JSON null here makes Newtonsoft throw because int cannot hold null.
    /// </summary>
    [JsonProperty("packageId")]
    public int packageId { get; set; }

    /// <summary>
    /// Each object-typed property stays null when its key is absent, and the attribute string must
    /// match the server's key character for character even where it differs from usual spelling.
    /// </summary>
    [JsonProperty("packageTitle")]
    public object packageTitle { get; set; }

    [JsonProperty("packageHeadUrl")]
    public object packageHeadUrl { get; set; }

    [JsonProperty("packageBgUrl")]
    public object packageBgUrl { get; set; }

    [JsonProperty("packageHeadWebUrl")]
    public object packageHeadWebUrl { get; set; }

    [JsonProperty("packageBgWebUrl")]
    public object packageBgWebUrl { get; set; }

    /// <summary>
    /// countDownShow and packageStypeStatus are ints, so only numeric tokens fit; their meaning is
    /// not decided anywhere in this file.
    /// </summary>
    [JsonProperty("countDownShow")]
    public int countDownShow { get; set; }

    [JsonProperty("packageStypeStatus")]
    public int packageStypeStatus { get; set; }

    [JsonProperty("itemRow")]
    public object itemRow { get; set; }

    [JsonProperty("itemCol")]
    public object itemCol { get; set; }

    [JsonProperty("itemFontColor")]
    public object itemFontColor { get; set; }

    [JsonProperty("itemBgColor")]
    public object itemBgColor { get; set; }

    [JsonProperty("itemFontSize")]
    public object itemFontSize { get; set; }

    [JsonProperty("itemTitleBgColor")]
    public object itemTitleBgColor { get; set; }

    [JsonProperty("itemTitleFontColor")]
    public object itemTitleFontColor { get; set; }

    [JsonProperty("itemPadingLeft")]
    public object itemPadingLeft { get; set; }

    [JsonProperty("itemPadingRight")]
    public object itemPadingRight { get; set; }

    [JsonProperty("itemPadingTop")]
    public object itemPadingTop { get; set; }

    [JsonProperty("itemPadingBottom")]
    public object itemPadingBottom { get; set; }

    [JsonProperty("itemMarginLeft")]
    public object itemMarginLeft { get; set; }

    [JsonProperty("itemMarginRight")]
    public object itemMarginRight { get; set; }

    [JsonProperty("itemMarginTop")]
    public object itemMarginTop { get; set; }

    [JsonProperty("itemMarginBottom")]
    public object itemMarginBottom { get; set; }

    [JsonProperty("itemWidth")]
    public object itemWidth { get; set; }

    [JsonProperty("itemHeight")]
    public object itemHeight { get; set; }

    [JsonProperty("buttonCloseUrl")]
    public object buttonCloseUrl { get; set; }

    [JsonProperty("buttonClosePosition")]
    public object buttonClosePosition { get; set; }

    [JsonProperty("buttonBuyUrl")]
    public object buttonBuyUrl { get; set; }

    [JsonProperty("buttonBuyPosition")]
    public object buttonBuyPosition { get; set; }

    [JsonProperty("effectShow")]
    public object effectShow { get; set; }

    /// <summary>
    /// Newtonsoft parses a date string such as an ISO 8601 value into this DateTime; an absent key
    /// leaves DateTime.MinValue.
    /// </summary>
    [JsonProperty("createTime")]
    public System.DateTime createTime { get; set; }

    [JsonProperty("updateTime")]
    public System.DateTime updateTime { get; set; }
}

/// <summary>
/// Envelope whose data shape is FirstWinGiftPack_2_Data; code and message are only carried here and
/// nothing in this file checks them before data is read.
/// </summary>
public class FirstWinGiftPack_2_Response
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public FirstWinGiftPack_2_Data data { get; set; }
}

/// <summary>
/// One entry of FollowRoomBannerResponseData.bannerList, pairing a numeric itemType with its text
/// des.
/// </summary>
public class BannerList
{
    [JsonProperty("itemType")]
    public int itemType { get; set; }

    [JsonProperty("des")]
    public string des { get; set; }
}

/// <summary>
/// currentItemType is a plain int next to the list; no code here ties it to a bannerList entry, so
/// a match has to be looked up by the caller.
/// </summary>
public class FollowRoomBannerResponseData
{
    [JsonProperty("currentItemType")]
    public int currentItemType { get; set; }

    [JsonProperty("lastPlayRoom")]
    public string lastPlayRoom { get; set; }

    [JsonProperty("bannerList")]
    public List<BannerList> bannerList { get; set; }
}

public class FollowRoomBannerResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public FollowRoomBannerResponseData data { get; set; }
}
/// <summary>
/// Unlike the other envelopes, data is a list, so an empty array yields an empty list and an absent
/// key leaves null.
/// </summary>
public class FollowRoomToggleResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<FollowRoomToggle> data { get; set; }
}

public class FollowRoomToggle
{
    [JsonProperty("itemType")]
    public int itemType { get; set; }

    [JsonProperty("des")]
    public string des { get; set; }

    [JsonProperty("bannerType")]
    public int bannerType { get; set; }

    /// <summary>
    /// The three condition properties reuse one class, so each is a named group holding its own
    /// conditions list, filled independently from its own key.
    /// </summary>
    [JsonProperty("playerConditionType")]
    public FollowRoomConditionType playerConditionType { get; set; }

    [JsonProperty("mateConditionType")]
    public FollowRoomConditionType mateConditionType { get; set; }

    [JsonProperty("gameTypeConditionType")]
    public FollowRoomConditionType gameTypeConditionType { get; set; }
}

/// <summary>
/// A named group of conditions; conditions stays null when the key is absent, so iterating it needs
/// a null check.
/// </summary>
public class FollowRoomConditionType
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("conditions")]
    public List<FollowRoomCondition> conditions { get; set; }
}

public class FollowRoomCondition
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    /// <summary>
    /// firstSort and secondSort are only stored; nothing in this file orders conditions by them.
    /// </summary>
    [JsonProperty("firstSort")]
    public int firstSort { get; set; }

    [JsonProperty("secondSort")]
    public int secondSort { get; set; }
}

/// <summary>
/// Envelope for room information, wrapping a single created room, a list of other rooms and
/// recommended types.
/// </summary>
public class FollowRoomInfoTypeResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public FollowRoomInfoTypeResponseData data { get; set; }
}

public class FollowRoomInfoTypeResponseData
{
    /// <summary>
    /// createRoomInfo is one RoomInfo while otherRoomInfos is a list of the same class, so both are
    /// read the same way.
    /// </summary>
    [JsonProperty("createRoomInfo")]
    public RoomInfo createRoomInfo { get; set; }

    [JsonProperty("otherRoomInfos")]
    public List<RoomInfo> otherRoomInfos { get; set; }

    /// <summary>
    /// Held as long so values beyond the int range fit.
    /// </summary>
    [JsonProperty("recUpdateTime")]
    public long recUpdateTime { get; set; }

    [JsonProperty("recTypes")]
    public List<RecType> recTypes { get; set; }

    /// <summary>
    /// Reuses the DeluxeStarRankResponse shape for this key; it stays null when absent.
    /// </summary>
    [JsonProperty("permanentRankData")]
    public DeluxeStarRankResponse permanentRankData { get; set; }
}

/// <summary>
/// Full description of one room, combining status, player counts, limits, labels and level data
/// from one JSON object.
/// </summary>
public class RoomInfo
{
    /// <summary>
    /// roomNum is a string here, so it compares as text rather than as a number.
    /// </summary>
    [JsonProperty("roomNum")]
    public string roomNum { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("chatName")]
    public string chatName { get; set; }

    [JsonProperty("roomStatus")]
    public int roomStatus { get; set; }

    [JsonProperty("roomType")]
    public int roomType { get; set; }

    [JsonProperty("roomTotalPlayer")]
    public int roomTotalPlayer { get; set; }

    [JsonProperty("roomTypeIcon")]
    public string roomTypeIcon { get; set; }

    [JsonProperty("roomTypeDesc")]
    public string roomTypeDesc { get; set; }

    [JsonProperty("matchCount")]
    public int matchCount { get; set; }

    [JsonProperty("roomOwner")]
    public int roomOwner { get; set; }

    [JsonProperty("players")]
    public int players { get; set; }

    /// <summary>
    /// gameStartTime, playerUpdateTime, roomFreezeTime and sortScore are longs so large values fit
    /// without overflow.
    /// </summary>
    [JsonProperty("gameStartTime")]
    public long gameStartTime { get; set; }

    [JsonProperty("playerUpdateTime")]
    public long playerUpdateTime { get; set; }

    /// <summary>
    /// Elements are typed object, so each entry keeps whatever token shape the server sends and
    /// must be inspected before use.
    /// </summary>
    [JsonProperty("playerList")]
    public List<object> playerList { get; set; }

    [JsonProperty("showHeadImgs")]
    public List<ShowHeadImg> showHeadImgs { get; set; }

    [JsonProperty("roomTag")]
    public string roomTag { get; set; }

    [JsonProperty("fontColor")]
    public object fontColor { get; set; }

    [JsonProperty("naming")]
    public string naming { get; set; }

    [JsonProperty("imgCover")]
    public string imgCover { get; set; }

    /// <summary>
    /// Nested limits object; it is null when the key is absent, so its fields cannot be read
    /// without a null check.
    /// </summary>
    [JsonProperty("playLimit")]
    public PlayLimit playLimit { get; set; }

    [JsonProperty("roomTagList")]
    public List<object> roomTagList { get; set; }

    [JsonProperty("coinsRoom")]
    public int coinsRoom { get; set; }

    [JsonProperty("needCoins")]
    public int needCoins { get; set; }

    [JsonProperty("limitRating")]
    public int limitRating { get; set; }

    [JsonProperty("buildTypeId")]
    public int buildTypeId { get; set; }

    [JsonProperty("roomRewardCosts")]
    public object roomRewardCosts { get; set; }

    [JsonProperty("roomRewardCostType")]
    public object roomRewardCostType { get; set; }

    [JsonProperty("roomListBgUrl")]
    public string roomListBgUrl { get; set; }

    [JsonProperty("createUserId")]
    public int createUserId { get; set; }

    [JsonProperty("selfRoom")]
    public bool selfRoom { get; set; }

    /// <summary>
    /// roomLevelInfo carries roomLevel, roomScore and tempStarLevel again, and these are filled
    /// from separate keys than the top-level ones, with no code here keeping the two copies equal.
    /// </summary>
    [JsonProperty("roomLevelInfo")]
    public FollowRoomInfoTypeResponseRoomLevelInfo roomLevelInfo { get; set; }

    [JsonProperty("roomFreezeTime")]
    public long roomFreezeTime { get; set; }

    [JsonProperty("matchType")]
    public int matchType { get; set; }

    [JsonProperty("roomLabelId")]
    public int roomLabelId { get; set; }

    [JsonProperty("roomLabel")]
    public RoomLabel roomLabel { get; set; }

    [JsonProperty("playerRate")]
    public int playerRate { get; set; }

    [JsonProperty("sortType")]
    public int sortType { get; set; }

    [JsonProperty("sortScore")]
    public long sortScore { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("roomScore")]
    public int roomScore { get; set; }

    [JsonProperty("tempStarLevel")]
    public int tempStarLevel { get; set; }
}

/// <summary>
/// One head image shown for a room, with the user id and an int score beside the image string.
/// </summary>
public class ShowHeadImg
{
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("score")]
    public int score { get; set; }

    [JsonProperty("headImg")]
    public string headImg { get; set; }
}

/// <summary>
/// Play limits for one game type; canPlay, canToast and byLimitType are ints while useScoreLimit is
/// a bool, so each needs the matching JSON token type.
/// </summary>
public class PlayLimit
{
    [JsonProperty("gameType")]
    public int gameType { get; set; }

    [JsonProperty("canPlay")]
    public int canPlay { get; set; }

    [JsonProperty("canToast")]
    public int canToast { get; set; }

    [JsonProperty("byLimitType")]
    public int byLimitType { get; set; }

    [JsonProperty("lockToast")]
    public string lockToast { get; set; }

    /// <summary>
    /// questToast is object while lockToast and unLockToast are strings, so only this one can hold
    /// a non-string token.
    /// </summary>
    [JsonProperty("questToast")]
    public object questToast { get; set; }

    [JsonProperty("unLockToast")]
    public string unLockToast { get; set; }

    [JsonProperty("useScoreLimit")]
    public bool useScoreLimit { get; set; }
}

/// <summary>
/// Level block nested inside RoomInfo, with the same three numeric fields plus a level name.
/// </summary>
public class FollowRoomInfoTypeResponseRoomLevelInfo
{
    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("roomLevelName")]
    public string roomLevelName { get; set; }

    [JsonProperty("roomScore")]
    public int roomScore { get; set; }

    [JsonProperty("tempStarLevel")]
    public int tempStarLevel { get; set; }
}

/// <summary>
/// Label shown on a room; RoomInfo also carries a separate roomLabelId int filled from its own key.
/// </summary>
public class RoomLabel
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("labelName")]
    public string labelName { get; set; }

    [JsonProperty("labelBgColor")]
    public string labelBgColor { get; set; }

    [JsonProperty("labelBgIcon")]
    public string labelBgIcon { get; set; }
}

/// <summary>
/// Recommended game type entry with display strings and flags.
/// </summary>
public class RecType
{
    [JsonProperty("gameType")]
    public int gameType { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("sort")]
    public int sort { get; set; }

    [JsonProperty("bgUrl")]
    public string bgUrl { get; set; }

    [JsonProperty("guideUrl")]
    public string guideUrl { get; set; }

    [JsonProperty("preViewDesc")]
    public string preViewDesc { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    /// <summary>
    /// enableShowTime and showEndTime are only stored together; no code here compares showEndTime
    /// with a clock.
    /// </summary>
    [JsonProperty("enableShowTime")]
    public bool enableShowTime { get; set; }

    [JsonProperty("showEndTime")]
    public long showEndTime { get; set; }

    [JsonProperty("roomType")]
    public int roomType { get; set; }

    [JsonProperty("newestType")]
    public bool newestType { get; set; }

    [JsonProperty("hotType")]
    public bool hotType { get; set; }

    [JsonProperty("preViewType")]
    public bool preViewType { get; set; }
}

/// <summary>
/// Payload of FollowRoomListResponse; rooms stays null when its key is absent.
/// </summary>
public class FollowRoomListResponseData
{
    [JsonProperty("rooms")]
    public List<Room> rooms { get; set; }
}

/// <summary>
/// Short room summary that also carries owner-side user fields such as userName, avatar and sex.
/// </summary>
public class Room
{
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("userName")]
    public string userName { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("roomNum")]
    public string roomNum { get; set; }

    [JsonProperty("roomStatus")]
    public int roomStatus { get; set; }

    [JsonProperty("roomType")]
    public int roomType { get; set; }

    [JsonProperty("roomTypeDesc")]
    public string roomTypeDesc { get; set; }

    /// <summary>
    /// roomPlayers is a string while male and female are ints, so a total has to be worked out by
    /// the caller rather than read from one field.
    /// </summary>
    [JsonProperty("roomPlayers")]
    public string roomPlayers { get; set; }

    [JsonProperty("male")]
    public int male { get; set; }

    [JsonProperty("female")]
    public int female { get; set; }
}

/// <summary>
/// Envelope whose data holds the room list.
/// </summary>
public class FollowRoomListResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public FollowRoomListResponseData data { get; set; }
}

/// <summary>
/// Desk settings block; isPushMoney and isOwner are bools and totalMoney, rewardsRound and
/// moneyVersion are ints, each read straight from its key.
/// </summary>
public class FollowRoomSearchResponseBossCreateDeskInfo
{
    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("deskType")]
    public int deskType { get; set; }

    [JsonProperty("moneyType")]
    public int moneyType { get; set; }

    [JsonProperty("isPushMoney")]
    public bool isPushMoney { get; set; }

    [JsonProperty("totalMoney")]
    public int totalMoney { get; set; }

    [JsonProperty("rewardsRound")]
    public int rewardsRound { get; set; }

    [JsonProperty("rewardsUserId")]
    public int rewardsUserId { get; set; }

    [JsonProperty("isOwner")]
    public bool isOwner { get; set; }

    [JsonProperty("createUserId")]
    public int createUserId { get; set; }

    [JsonProperty("moneyVersion")]
    public int moneyVersion { get; set; }

    /// <summary>
    /// Nested reward config; null when its key is absent.
    /// </summary>
    [JsonProperty("rewardInfoConfig")]
    public FollowRoomSearchResponseRewardInfoConfig rewardInfoConfig { get; set; }

    [JsonProperty("destroyDesc")]
    public string destroyDesc { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("roomLevelName")]
    public string roomLevelName { get; set; }

    [JsonProperty("roomScore")]
    public int roomScore { get; set; }

    /// <summary>
    /// expTime is object, so it can hold a number, a string or null as sent and must be
    /// type-checked before use.
    /// </summary>
    [JsonProperty("expTime")]
    public object expTime { get; set; }
}
