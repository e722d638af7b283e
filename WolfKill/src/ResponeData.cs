/*
 * Defines the shapes Newtonsoft.Json fills from server replies about permanent-room members and
 * inheritance, the player's home and profile panels, recharge orders, red dots, room renewal and
 * rewards. Most reply types share one envelope of an integer code, a message string and a data
 * member whose declared type picks the payload class. Four envelopes declare data as object, so
 * their payload stays an untyped JSON token. Payload classes nest inside the envelopes, so one
 * deserialize call on the outer type builds the whole tree. A key the server omits leaves its
 * member at the default (0, false or null), and each JsonProperty repeats its member's name,
 * keeping the wire key fixed if the C# member is renamed.
 */
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;

/// <summary>
/// One member entry as the member and inheritance replies carry it; InheritMembersGetData uses it
/// both for the single heir and for the two candidate lists. Ints fall back to 0 and strings and
/// userRatingInfo to null when absent, so check userRatingInfo before reading rank values from it.
/// </summary>
[Obfuscation(Exclude = true)]
public class Member
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("roleType")]
    public int roleType { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("lastLogin")]
    public int lastLogin { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("status")]
    public int status { get; set; } //状态 离线0 离线闲置1 离线做事2 在线3 忙碌中4

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("giveScores")]
    public int giveScores { get; set; }

    /// <summary>
    /// Both remainTime and remainTimeLong arrive as strings, so any arithmetic on them needs
    /// parsing first, and a non-numeric or null value has to be handled by the caller.
    /// </summary>
    [JsonProperty("remainTime")]
    public string remainTime { get; set; }

    [JsonProperty("remainTimeLong")]
    public string remainTimeLong { get; set; }

    /// <summary>
    /// Nested rating block; it stays null when the member entry has no userRatingInfo key.
    /// </summary>
    [JsonProperty("userRatingInfo")]
    public UserRatingInfo userRatingInfo { get; set; }

    /// <summary>
    /// Kept as a string exactly as sent, so ordering or comparing times needs parsing first.
    /// </summary>
    [JsonProperty("createTime")]
    public string createTime { get; set; }

    //----本地属性
    [JsonProperty("selected")]
    public bool selected { get; set; }
}

/// <summary>
/// Envelope for the permanent-member list reply; data stays null if the reply carries no data key,
/// so check code and data before reading the list.
/// </summary>
[Obfuscation(Exclude = true)]
public class PermanentMembersGetResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public PermanentMembersGetData data { get; set; }
}

/// <summary>
/// Rating summary embedded in a Member, splitting rank into ratingRankLevel and ratingLevel, the
/// same pair of integer keys PlayerMidInfoResponse carries at its top level, plus a display name
/// and icon path.
/// </summary>
[Obfuscation(Exclude = true)]
public class UserRatingInfo
{
    [JsonProperty("ratingName")]
    public string ratingName { get; set; }

    [JsonProperty("level")]
    public int level { get; set; }

    [JsonProperty("ratingRankLevel")]
    public int ratingRankLevel { get; set; }

    [JsonProperty("ratingLevel")]
    public int ratingLevel { get; set; }

    [JsonProperty("ratingIcon")]
    public string ratingIcon { get; set; }
}

[Obfuscation(Exclude = true)]
public class InheritMembersGetResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public InheritMembersGetData data { get; set; }
}

/// <summary>
/// Payload for choosing an heir: heirMember is one Member, while canHeirMemberList and
/// canNotHeirMemberList split the candidates in two. A list whose key is absent stays null rather
/// than empty, so iterate only after a null check.
/// </summary>
[Obfuscation(Exclude = true)]
public class InheritMembersGetData
{
    [JsonProperty("getterType")]
    public int getterType { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("heirMember")]
    public Member heirMember { get; set; }

    [JsonProperty("canHeirMemberList")]
    public List<Member> canHeirMemberList { get; set; }

    [JsonProperty("canNotHeirMemberList")]
    public List<Member> canNotHeirMemberList { get; set; }
}

[Obfuscation(Exclude = true)]
public class InheritDescGetResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public InheritDescGetData data { get; set; }
}

/// <summary>
/// Conditions shown before inheriting a room: integer thresholds for rank, gold and days joined,
/// the diamond cost, and the room's level, all 0 when a key is missing.
/// </summary>
[Obfuscation(Exclude = true)]
public class InheritDescGetData
{
    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("needRank")]
    public int needRank { get; set; }

    [JsonProperty("needGold")]
    public int needGold { get; set; }

    [JsonProperty("needJoinDays")]
    public int needJoinDays { get; set; }

    [JsonProperty("costDiamond")]
    public int costDiamond { get; set; }
}

/// <summary>
/// data is typed object, so Json.NET stores whatever JSON sits there as a raw token, a JObject for
/// an object or a JValue for a scalar, and reading it means casting or converting that token.
/// </summary>
[Obfuscation(Exclude = true)]
public class SetInheritGetResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public object data { get; set; }
}

/// <summary>
/// Same envelope with an untyped data token as the other object-payload replies; the outcome is
/// read from code and message.
/// </summary>
[Obfuscation(Exclude = true)]
public class CheckCanInheritGetResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public object data { get; set; }
}

/// <summary>
/// Another envelope whose data is left as an untyped token.
/// </summary>
[Obfuscation(Exclude = true)]
public class InheritPermanentRoomGetResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public object data { get; set; }
}

/// <summary>
/// Here data is the user summary itself, whereas PlayerMidRoot wraps the same PlayerMidInfoResponse
/// inside homeUser next to a buttons block. With default settings unknown keys are ignored, so
/// using the wrong envelope for a reply raises no error but leaves the summary at defaults.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerMidRootResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public PlayerMidInfoResponse data { get; set; }
}

/// <summary>
/// Home-panel user summary. ticket, diamonds and coins arrive as strings and only diamondsInt is
/// numeric, so comparing amounts without parsing is only possible through diamondsInt.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerMidInfoResponse
{
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("userName")]
    public string userName { get; set; }

    [JsonProperty("headImg")]
    public string headImg { get; set; }

    [JsonProperty("vip")]
    public int vip { get; set; }

    [JsonProperty("vipIcon")]
    public string vipIcon { get; set; }

    [JsonProperty("ticket")]
    public string ticket { get; set; }

    [JsonProperty("diamonds")]
    public string diamonds { get; set; }

    [JsonProperty("diamondsInt")]
    public int diamondsInt { get; set; }

    [JsonProperty("coins")]
    public string coins { get; set; }

    [JsonProperty("ratingName")]
    public string ratingName { get; set; }

    [JsonProperty("ratingFullName")]
    public string ratingFullName { get; set; }

    [JsonProperty("ratingIcon")]
    public string ratingIcon { get; set; }

    [JsonProperty("ratingRankLevel")]
    public int ratingRankLevel { get; set; }

    [JsonProperty("ratingLevel")]
    public int ratingLevel { get; set; }

    [JsonProperty("ratingScore")]
    public int ratingScore { get; set; }

    /// <summary>
    /// A string, not a number, so any percentage or ratio math needs parsing first.
    /// </summary>
    [JsonProperty("winning")]
    public string winning { get; set; }

    [JsonProperty("freshman")]
    public bool freshman { get; set; }

    [JsonProperty("seasonsScore")]
    public int seasonsScore { get; set; }

    [JsonProperty("seasonRankLevel")]
    public int seasonRankLevel { get; set; }
}

/// <summary>
/// Envelope whose payload pairs the home user summary with the side button lists.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerMidRoot
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public PlayerMidData data { get; set; }
}

[Obfuscation(Exclude = true)]
public class PlayerMidData
{
    [JsonProperty("homeUser")]
    public PlayerMidInfoResponse homeUser { get; set; }

    [JsonProperty("buttons")]
    public PlayerMidBttonsResponse buttons { get; set; }
}

/// <summary>
/// Buttons split into left and right lists; either list is null when its key is absent.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerMidBttonsResponse
{
    [JsonProperty("left")]
    public List<PlayerMidBttonData> left { get; set; }

    [JsonProperty("right")]
    public List<PlayerMidBttonData> right { get; set; }
}

/// <summary>
/// One side button. index is a value from the server, separate from the entry's position in its
/// list; url and urlSvga are two asset strings, and redDot and hot default to false when absent.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerMidBttonData
{
    [JsonProperty("buttonId")]
    public int buttonId { get; set; }

    [JsonProperty("index")]
    public int index { get; set; }

    [JsonProperty("url")]
    public string url { get; set; }

    [JsonProperty("urlSvga")]
    public string urlSvga { get; set; }

    [JsonProperty("redDot")]
    public bool redDot { get; set; }

    [JsonProperty("hot")]
    public bool hot { get; set; }

    [JsonProperty("typeId")]
    public int typeId { get; set; }

    [JsonProperty("gameId")]
    public int gameId { get; set; }
}

/// <summary>
/// Envelope whose payload is the full player profile block below.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerRootResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public PlayerDataResponse data { get; set; }
}

/// <summary>
/// With data typed object, any reply sharing the code, message and data shape deserializes into
/// this type, leaving the payload as an untyped token.
/// </summary>
[Obfuscation(Exclude = true)]
public class WKRootResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public object data { get; set; }
}

/// <summary>
/// Appearance item with a three-part spine asset set (atlas, json, png). level, etime and source
/// are object, so each accepts any JSON type and comes back as a raw token or null.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerAppearanceResponse
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("bg_icon")]
    public string bg_icon { get; set; }

    [JsonProperty("spine_atlas")]
    public string spine_atlas { get; set; }

    [JsonProperty("spine_json")]
    public string spine_json { get; set; }

    [JsonProperty("spine_png")]
    public string spine_png { get; set; }

    [JsonProperty("level")]
    public object level { get; set; }

    [JsonProperty("levelIcon")]
    public string levelIcon { get; set; }

    [JsonProperty("etime")]
    public object etime { get; set; }

    [JsonProperty("detail")]
    public string detail { get; set; }

    [JsonProperty("source")]
    public object source { get; set; }
}

/// <summary>
/// effectTimes is a string, so duration or count logic must parse it.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerBuffInfoResponse
{
    [JsonProperty("buffId")]
    public int buffId { get; set; }

    [JsonProperty("buffName")]
    public string buffName { get; set; }

    [JsonProperty("effectTimes")]
    public string effectTimes { get; set; }
}

/// <summary>
/// Profile payload. emojis and props share the PlayerEmojiResponse shape, and isMatchRoom is an int
/// flag rather than a bool.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerDataResponse
{
    [JsonProperty("emojis")]
    public List<PlayerEmojiResponse> emojis { get; set; }

    [JsonProperty("props")]
    public List<PlayerEmojiResponse> props { get; set; }

    [JsonProperty("userInfo")]
    public PlayerUserInfoResponse userInfo { get; set; }

    [JsonProperty("buffInfos")]
    public List<PlayerBuffInfoResponse> buffInfos { get; set; }

    [JsonProperty("isMatchRoom")]
    public int isMatchRoom { get; set; }

    [JsonProperty("appearance")]
    public PlayerAppearanceResponse appearance { get; set; }

    [JsonProperty("teamInfo")]
    public PlayerTeamInfoResponse teamInfo { get; set; }

    [JsonProperty("rateUrl")]
    public string rateUrl { get; set; }

    [JsonProperty("ratingBgImg")]
    public string ratingBgImg { get; set; }
}

/// <summary>
/// Shared entry for emojis and props. Most counters and types are int, but lastUseTime is long so
/// values beyond the int range fit; tips is a string array, and buffType and statusType are bools
/// that default to false.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerEmojiResponse
{
    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("emojiUrl")]
    public string emojiUrl { get; set; }

    [JsonProperty("minEmojiUrl")]
    public string minEmojiUrl { get; set; }

    [JsonProperty("emojiId")]
    public int emojiId { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("childEmojiId")]
    public int childEmojiId { get; set; }

    [JsonProperty("childEmojiCount")]
    public int childEmojiCount { get; set; }

    [JsonProperty("havCount")]
    public int havCount { get; set; }

    [JsonProperty("giftType")]
    public int giftType { get; set; }

    [JsonProperty("propType")]
    public int propType { get; set; }

    [JsonProperty("packUsed")]
    public int packUsed { get; set; }

    [JsonProperty("index")]
    public int index { get; set; }

    [JsonProperty("appId")]
    public int appId { get; set; }

    [JsonProperty("effecting")]
    public int effecting { get; set; }

    [JsonProperty("tips")]
    public string[] tips { get; set; }

    [JsonProperty("expireTime")]
    public string expireTime { get; set; }

    [JsonProperty("combo")]
    public int combo { get; set; }

    [JsonProperty("justShowInActivity")]
    public bool justShowInActivity { get; set; }

    /// <summary>
    /// Declared long while the other numeric fields are int; narrowing it to int could overflow
    /// large values.
    /// </summary>
    [JsonProperty("lastUseTime")]
    public long lastUseTime { get; set; }

    [JsonProperty("charm")]
    public int charm { get; set; }

    [JsonProperty("selfCharm")]
    public int selfCharm { get; set; }

    [JsonProperty("vipGift")]
    public int vipGift { get; set; }

    [JsonProperty("ddVipGift")]
    public bool ddVipGift { get; set; }

    [JsonProperty("emojiUuid")]
    public string emojiUuid { get; set; }

    [JsonProperty("buffType")]
    public bool buffType { get; set; }

    [JsonProperty("statusType")]
    public bool statusType { get; set; }
}

/// <summary>
/// Team block. audioTeamUser is a list of untyped tokens, and grabRoleGameTypes is a list of ints
/// that is null, not empty, when absent.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerTeamInfoResponse
{
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("isTeacher")]
    public int isTeacher { get; set; }

    [JsonProperty("audioTeamId")]
    public string audioTeamId { get; set; }

    [JsonProperty("audioTeamUser")]
    public List<object> audioTeamUser { get; set; }

    [JsonProperty("audioTeamStatus")]
    public int audioTeamStatus { get; set; }

    [JsonProperty("grabRole")]
    public int grabRole { get; set; }

    [JsonProperty("cd")]
    public int cd { get; set; }

    [JsonProperty("grabRoleGameTypes")]
    public List<int> grabRoleGameTypes { get; set; }
}

/// <summary>
/// Profile user info. Follow, kick and teacher states come as ints rather than bools, counts are
/// ints, and manageRoom nests the managed-room lists.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerUserInfoResponse
{
    [JsonProperty("headImg")]
    public string headImg { get; set; }

    [JsonProperty("userNick")]
    public string userNick { get; set; }

    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("playvip")]
    public int playvip { get; set; }

    [JsonProperty("vipIcon")]
    public string vipIcon { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("hasFollowed")]
    public int hasFollowed { get; set; }

    [JsonProperty("followeView")]
    public int followeView { get; set; }

    [JsonProperty("playerAuths")]
    public List<object> playerAuths { get; set; }

    [JsonProperty("userFrame")]
    public string userFrame { get; set; }

    [JsonProperty("freshman")]
    public bool freshman { get; set; }

    [JsonProperty("firstPay")]
    public bool firstPay { get; set; }

    [JsonProperty("userWheat")]
    public string userWheat { get; set; }

    [JsonProperty("userSpineWheat")]
    public string userSpineWheat { get; set; }

    [JsonProperty("headFrame")]
    public string headFrame { get; set; }

    [JsonProperty("canKickOut")]
    public int canKickOut { get; set; }

    [JsonProperty("isTeacher")]
    public int isTeacher { get; set; }

    [JsonProperty("score")]
    public int score { get; set; }

    [JsonProperty("ratingName")]
    public string ratingName { get; set; }

    [JsonProperty("count")]
    public int count { get; set; }

    [JsonProperty("seasonCount")]
    public int seasonCount { get; set; }

    [JsonProperty("mvpCount")]
    public int mvpCount { get; set; }

    [JsonProperty("liangCode")]
    public int liangCode { get; set; }

    [JsonProperty("liangType")]
    public int liangType { get; set; }

    [JsonProperty("liangPic")]
    public string liangPic { get; set; }

    [JsonProperty("seasonMvpCount")]
    public int seasonMvpCount { get; set; }

    [JsonProperty("likeCount")]
    public int likeCount { get; set; }

    [JsonProperty("beLikedCount")]
    public int beLikedCount { get; set; }

    [JsonProperty("credit")]
    public int credit { get; set; }

    [JsonProperty("waiterCids")]
    public List<int> waiterCids { get; set; }

    /// <summary>
    /// Null when the key is absent, so check it before reading the room lists.
    /// </summary>
    [JsonProperty("manageRoom")]
    public PlayerManageRoomResponse manageRoom { get; set; }

    [JsonProperty("seasonsScore")]
    public int seasonsScore { get; set; }

    [JsonProperty("seasonRankLevel")]
    public int seasonRankLevel { get; set; }
}

/// <summary>
/// manageRooms is a list of ints, while the two permanent-room lists hold untyped tokens.
/// </summary>
[Obfuscation(Exclude = true)]
public class PlayerManageRoomResponse
{
    [JsonProperty("manageRooms")]
    public List<int> manageRooms { get; set; }

    [JsonProperty("managePermanentRooms")]
    public List<object> managePermanentRooms { get; set; }

    [JsonProperty("memberPermanentRooms")]
    public List<object> memberPermanentRooms { get; set; }
}



/// <summary>
/// Recharge order payload. It carries both an int result and a bool success, price is a string, and
/// checkLimit nests a further code, message and data block.
/// </summary>
[Obfuscation(Exclude = true)]
public class RechargeResponse_Data
{
    [JsonProperty("result")]
    public int result { get; set; }

    [JsonProperty("msg")]
    public string msg { get; set; }

    [JsonProperty("goodsId")]
    public string goodsId { get; set; }

    [JsonProperty("payPoint")]
    public string payPoint { get; set; }

    [JsonProperty("orderNo")]
    public string orderNo { get; set; }

    [JsonProperty("orderToken")]
    public string orderToken { get; set; }

    [JsonProperty("price")]
    public string price { get; set; }

    [JsonProperty("success")]
    public bool success { get; set; }

    [JsonProperty("checkLimit")]
    public LargerCheckLimit checkLimit { get; set; }
}

/// <summary>
/// Mirrors the envelope shape, but data is a public field, not a property; Json.NET reads public
/// fields the same way, so the key still maps.
/// </summary>
[Obfuscation(Exclude = true)]
public class LargerCheckLimit
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public LargeCheckLimit_data data;
}

/// <summary>
/// money is a string field, so amount comparisons need parsing.
/// </summary>
[Obfuscation(Exclude = true)]
public class LargeCheckLimit_data
{
    [JsonProperty("money")]
    public string money;
}

/// <summary>
/// Uses error and error_msg in place of code and message, so it does not fit the shared envelope;
/// both are public fields.
/// </summary>
[Obfuscation(Exclude = true)]
public class LargeRechargeRes
{
    [JsonProperty("error")]
    public int error;

    [JsonProperty("error_msg")]
    public string error_msg;
}

[Obfuscation(Exclude = true)]
public class RechargeResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public RechargeResponse_Data data { get; set; }
}

/// <summary>
/// Envelope for the red-dot flags.
/// </summary>
[Obfuscation(Exclude = true)]
public class RedPointResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public RedPointData data { get; set; }
}

/// <summary>
/// Each flag defaults to false when its key is missing from the reply.
/// </summary>
[Obfuscation(Exclude = true)]
public class RedPointData
{
    [JsonProperty("redDotOfVipCard")]
    public bool redDotOfVipCard { get; set; }

    [JsonProperty("redDotOfLuckyBag")]
    public bool redDotOfLuckyBag { get; set; }
}

/// <summary>
/// Renewal details for one room. currExpTime and nextExpTime stay strings as sent, and renewPrice
/// pairs with renewCostType to say what the price is paid in.
/// </summary>
[Obfuscation(Exclude = true)]
public class RenewInfo
{
    [JsonProperty("roomNum")]
    public int roomNum { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("currExpTime")]
    public string currExpTime { get; set; }

    [JsonProperty("nextExpTime")]
    public string nextExpTime { get; set; }

    [JsonProperty("renewStatus")]
    public int renewStatus { get; set; }

    [JsonProperty("renewPrice")]
    public int renewPrice { get; set; }

    [JsonProperty("renewCostType")]
    public int renewCostType { get; set; }
}

/// <summary>
/// Envelope whose data is a single renewal record.
/// </summary>
[Obfuscation(Exclude = true)]
public class RenewInfoResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public RenewInfo data { get; set; }
}

/// <summary>
/// Payload for a reward result; rewards is a list of reward entries and is null if the key is
/// absent.
/// </summary>
[Obfuscation(Exclude = true)]
public class RewardCongratulationsData
{
    [JsonProperty("rewardsDesc")]
    public string rewardsDesc { get; set; }  //"奖励描叙：一块钱积分，并且对积分发生变化有详细记录"

    [JsonProperty("rank")]
    public int rank { get; set; }  //1

    [JsonProperty("rewards")]
    public List<RewardCongratulationsReward> rewards { get; set; }
}
