/*
 * Plain data classes that Newtonsoft.Json fills from server JSON. They cover room season-level
 * pages, award warehouse and award records, match entries, month-card rewards and player lookups,
 * and member application and member lists. None of them holds logic, and every property carries a
 * JsonProperty attribute, so the wire key comes from the attribute string and not from the C#
 * name. Many classes are response envelopes with code, message and data, where data is a single
 * object or a list of an item class defined nearby. Items nest further: the upgrade page holds
 * level entries that each hold award entries, and warehouse items embed one award entry.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

//小东家赛季升级主界面
public class LuxuryRoomSaijiUpgradePageData
{
    /// <summary>
    /// The JsonProperty strings are the contract with the server. Renaming a C# property is
    /// harmless while its attribute stays, but editing the string stops that field from being
    /// filled, and it is left at its default of 0, null or false.
    /// </summary>
    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("curMemberNum")]
    public int curMemberNum { get; set; }

    [JsonProperty("maxMemberNum")]
    public int maxMemberNum { get; set; }

    [JsonProperty("seasonRank")]
    public int seasonRank { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    /// <summary>
    /// curExp and maxExp arrive as separate ints and nothing here derives a ratio. With curExp 30
    /// and maxExp 120, integer division gives 0, so cast before dividing and guard against a maxExp
    /// of 0.
    /// </summary>
    [JsonProperty("curExp")]
    public int curExp { get; set; }

    [JsonProperty("maxExp")]
    public int maxExp { get; set; }

    /// <summary>
    /// The four per-day experience counts are independent fields, and no sum or cap is applied to
    /// them here.
    /// </summary>
    [JsonProperty("contributeExpDay")]
    public int contributeExpDay { get; set; }

    [JsonProperty("gameExpDay")]
    public int gameExpDay { get; set; }

    [JsonProperty("activeExpDay")]
    public int activeExpDay { get; set; }

    [JsonProperty("contestExpDay")]
    public int contestExpDay { get; set; }

    [JsonProperty("awardWarehouseRedDot")]
    public bool awardWarehouseRedDot { get; set; }

    /// <summary>
    /// This list reuses LuxuryRoomSaijiAwardData, which the level award lists and warehouse items
    /// also reuse, so changing that class changes all three shapes.
    /// </summary>
    [JsonProperty("obtainAwardPopUp")]
    public List<LuxuryRoomSaijiAwardData> obtainAwardPopUp { get; set; }

    [JsonProperty("roleType")]
    public int roleType { get; set; }

    [JsonProperty("roomAvatar")]
    public string roomAvatar { get; set; }

    [JsonProperty("achievements")]
    public List<Achievement> achievements { get; set; }

    /// <summary>
    /// Each entry pairs a level and an exp value with its own award list, which gives a list of
    /// lists. A missing outer or inner key leaves that list null, not empty.
    /// </summary>
    [JsonProperty("levelAwardList")]
    public List<LuxuryRoomSaijiLevelAwardData> levelAwardList { get; set; }
}

public class LuxuryRoomSaijiLevelAwardData
{
    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("uiTextName")]
    public string uiTextName { get; set; }

    [JsonProperty("level")]
    public int level { get; set; }

    [JsonProperty("rewardListBtnIcon")]
    public string rewardListBtnIcon { get; set; }

    [JsonProperty("exp")]
    public int exp { get; set; }

    [JsonProperty("awardList")]
    public List<LuxuryRoomSaijiAwardData> awardList { get; set; }
}

public class LuxuryRoomSaijiAwardData
{
    /// <summary>
    /// sn and id are separate int keys, and neither is checked for uniqueness here.
    /// </summary>
    [JsonProperty("sn")]
    public int sn { get; set; }

    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    /// <summary>
    /// type is a string while typeNum is an int. They map to different JSON keys, so both forms can
    /// arrive together.
    /// </summary>
    [JsonProperty("type")]
    public string type { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("typeNum")]
    public int typeNum { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    /// <summary>
    /// spShow is typed int, so the value is kept as a number and not converted to a flag.
    /// </summary>
    [JsonProperty("spShow")]
    public int spShow { get; set; }

    [JsonProperty("spUrl")]
    public string spUrl { get; set; }

    [JsonProperty("attrList")]
    public List<Selrevio.AttrResponse> attrList { get; set; }
}

public class LuxuryRoomSaijiAwardWarehouseResponse
{
    /// <summary>
    /// code and message sit beside data, and this class does not inspect code. data can therefore
    /// be read even when code reports a failure, and it is null if the key is absent.
    /// </summary>
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<LuxuryRoomSaijiWarehouseItemData> data { get; set; }
}

public class LuxuryRoomSaijiWarehouseItemData
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("sn")]
    public int sn { get; set; }

    /// <summary>
    /// awardId, awardType and the name fields give a flat view of the award, while awardInfo
    /// carries the nested award object from the same JSON item.
    /// </summary>
    [JsonProperty("awardId")]
    public int awardId { get; set; }

    [JsonProperty("awardType")]
    public string awardType { get; set; }

    [JsonProperty("awardTypeName")]
    public string awardTypeName { get; set; }

    [JsonProperty("awardName")]
    public string awardName { get; set; }

    [JsonProperty("awardSimpleName")]
    public string awardSimpleName { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    /// <summary>
    /// awardInfo reuses LuxuryRoomSaijiAwardData, so it brings the same sn, id, num and attribute
    /// list as the upgrade page awards.
    /// </summary>
    [JsonProperty("awardInfo")]
    public LuxuryRoomSaijiAwardData awardInfo { get; set; }
}

public class LuxuryRoomSaijiAwardRecordResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public LuxuryRoomSaijiAwardRecordData data { get; set; }
}

public class LuxuryRoomSaijiAwardRecordData
{
    //已发放记录
    [JsonProperty("recordList")]
    public List<LuxuryRoomSaijiAwardRecordItemData> recordList { get; set; }

    /// <summary>
    /// Paging values are stored as sent. Nothing here clamps currentPageNum to totalPageNum or
    /// fixes whether counting starts at 0 or 1.
    /// </summary>
    [JsonProperty("currentPageNum")]
    public int currentPageNum { get; set; }

    [JsonProperty("totalPageNum")]
    public int totalPageNum { get; set; }
}

public class LuxuryRoomSaijiAwardRecordItemData
{
    /// <summary>
    /// User ids are int here, so a JSON number above 2,147,483,647 makes Newtonsoft throw during
    /// conversion instead of truncating.
    /// </summary>
    [JsonProperty("operatorUid")]
    public int operatorUid { get; set; }

    [JsonProperty("operatorName")]
    public string operatorName { get; set; }

    [JsonProperty("receiveUid")]
    public int receiveUid { get; set; }

    [JsonProperty("receiveName")]
    public string receiveName { get; set; }

    /// <summary>
    /// datetime is a long, so it can hold values too large for an int. Its unit is not fixed by
    /// this class.
    /// </summary>
    [JsonProperty("datetime")]
    public long datetime { get; set; }

    [JsonProperty("awardId")]
    public int awardId { get; set; }

    [JsonProperty("awardType")]
    public string awardType { get; set; }

    [JsonProperty("awardTypeName")]
    public string awardTypeName { get; set; }

    [JsonProperty("awardName")]
    public string awardName { get; set; }

    [JsonProperty("awardSimpleName")]
    public string awardSimpleName { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("imgUrl")]
    public string imgUrl { get; set; }
}

/// <summary>
/// This response has no data member, so under default Newtonsoft settings a data key in the JSON is
/// skipped without error.
/// </summary>
public class LuxuryRoomSaijiAwardSendResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }
}

public class LuxuryRoomSaishiResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<LuxuryRoomSaishiData> data { get; set; }
}




public class LuxuryRoomSaishiData
{
    /// <summary>
    /// matchType and matchRoom are raw ints with no enum mapping here.
    /// </summary>
    [JsonProperty("matchType")]
    public int matchType { get; set; }

    [JsonProperty("matchRoom")]
    public int matchRoom { get; set; }
}



/// <summary>
/// 每日领取奖励数据模型
/// </summary>
public class DailyReward
{
    /// <summary>
    /// DailyReward, SelectGood, SelectReward and MonthCardDailyRewardData repeat the same keys from
    /// id to appId as separate classes, so a key added to one is not picked up by the others.
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("propType")]
    public string propType { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("minIcon")]
    public string minIcon { get; set; }

    [JsonProperty("appId")]
    public int appId { get; set; }

    [JsonProperty("goodDesc")]
    public string goodDesc { get; set; }

    [JsonProperty("goodEffect")]
    public string goodEffect { get; set; }

    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }

    /// <summary>
    /// newExpireTime is a long that sits beside the showNew and newGoods flags. Nothing here ties
    /// the time to the flags.
    /// </summary>
    [JsonProperty("newExpireTime")]
    public long newExpireTime { get; set; }

    [JsonProperty("showNew")]
    public bool showNew { get; set; }

    [JsonProperty("newGoods")]
    public bool newGoods { get; set; }
}

/// <summary>
/// 月卡数据项
/// </summary>
public class Datum
{
    [JsonProperty("vipType")]
    public int vipType { get; set; }

    [JsonProperty("diamondPackageId")]
    public int diamondPackageId { get; set; }

    [JsonProperty("cashPackageId")]
    public int cashPackageId { get; set; }

    /// <summary>
    /// price and priceSelling are strings, so they keep the server's formatting, and any arithmetic
    /// needs an explicit parse first.
    /// </summary>
    [JsonProperty("price")]
    public string price { get; set; }

    [JsonProperty("priceSelling")]
    public string priceSelling { get; set; }

    [JsonProperty("packageName")]
    public string packageName { get; set; }

    [JsonProperty("status")]
    public int status { get; set; }

    [JsonProperty("leftDays")]
    public int leftDays { get; set; }

    /// <summary>
    /// rewards is typed object, so Newtonsoft stores whatever token arrives: a JObject or JArray
    /// for structured JSON, a plain value for primitives, or null. Check its runtime type before
    /// casting.
    /// </summary>
    [JsonProperty("rewards")]
    public object rewards { get; set; }

    [JsonProperty("dailyRewards")]
    public List<DailyReward> dailyRewards { get; set; }

    /// <summary>
    /// dailyRewardsStatus is an int code, not a bool, and its values are not defined in this class.
    /// </summary>
    [JsonProperty("dailyRewardsStatus")]
    public int dailyRewardsStatus { get; set; }

    /// <summary>
    /// selectRewards is kept apart from dailyRewards, and its entries can carry a further nested
    /// choice list.
    /// </summary>
    [JsonProperty("selectRewards")]
    public List<SelectReward> selectRewards { get; set; }
}

/// <summary>
/// 月卡信息响应模型
/// </summary>
public class MonthCardInfoData
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// data is a list of cards, so a single JSON object here fails conversion.
    /// </summary>
    [JsonProperty("data")]
    public List<Datum> data { get; set; }
}

/// <summary>
/// 奖励选择项
/// </summary>
public class SelectGood
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("propType")]
    public string propType { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("minIcon")]
    public string minIcon { get; set; }

    [JsonProperty("appId")]
    public int appId { get; set; }

    [JsonProperty("goodDesc")]
    public string goodDesc { get; set; }

    [JsonProperty("goodEffect")]
    public string goodEffect { get; set; }

    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }

    [JsonProperty("newExpireTime")]
    public long newExpireTime { get; set; }

    [JsonProperty("showNew")]
    public bool showNew { get; set; }

    [JsonProperty("newGoods")]
    public bool newGoods { get; set; }
}

/// <summary>
/// 选择奖励项
/// </summary>
public class SelectReward
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("propType")]
    public string propType { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("minIcon")]
    public string minIcon { get; set; }

    [JsonProperty("appId")]
    public int appId { get; set; }

    [JsonProperty("goodDesc")]
    public string goodDesc { get; set; }

    [JsonProperty("goodEffect")]
    public string goodEffect { get; set; }

    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }

    [JsonProperty("newExpireTime")]
    public long newExpireTime { get; set; }

    [JsonProperty("showNew")]
    public bool showNew { get; set; }

    /// <summary>
    /// showSelect and selectGoods are what SelectReward adds over DailyReward. SelectGood lacks
    /// both of them, so the choice nesting stops one level down.
    /// </summary>
    [JsonProperty("showSelect")]
    public bool showSelect { get; set; }

    [JsonProperty("selectGoods")]
    public List<SelectGood> selectGoods { get; set; }

    [JsonProperty("newGoods")]
    public bool newGoods { get; set; }
}

/// <summary>
/// 月卡每日领取奖励数据
/// </summary>
public class MonthCardDailyRewardData
{
    /// <summary>
    /// Only the keys up to appId are mapped. Description, effect, type name and the new-item fields
    /// that the other reward classes read are dropped here.
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("propType")]
    public string propType { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("minIcon")]
    public string minIcon { get; set; }

    [JsonProperty("appId")]
    public int appId { get; set; }
}

/// <summary>
/// 月卡每日领取奖励响应
/// </summary>
public class MonthCardDailyReward
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<MonthCardDailyRewardData> data { get; set; }
}

/// <summary>
/// 月卡推荐玩家信息数据
/// </summary>
public class MonthCardRecommendPlayerData
{
    /// <summary>
    /// The player list is wrapped in an object, so the JSON data value must be an object with a
    /// players key and not a bare array.
    /// </summary>
    [JsonProperty("players")]
    public List<Player> players { get; set; }
}

/// <summary>
/// 玩家信息
/// </summary>
public class Player
{
    /// <summary>
    /// Player reads the keys userName and avatar, while MonthCardPlayer reads nickName and headImg.
    /// Feeding one class's JSON to the other leaves those strings null.
    /// </summary>
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("userName")]
    public string userName { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    /// <summary>
    /// roomNum is a string here but object in MonthCardPlayer, so the two classes accept different
    /// JSON types for the same key.
    /// </summary>
    [JsonProperty("roomNum")]
    public string roomNum { get; set; }
}

/// <summary>
/// 月卡推荐玩家信息响应
/// </summary>
public class MonthCardRecommendPlayer
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public MonthCardRecommendPlayerData data { get; set; }
}

/// <summary>
/// 月卡玩家搜索数据
/// </summary>
public class MonthCardPlayer
{
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("nickName")]
    public string nickName { get; set; }

    [JsonProperty("headImg")]
    public string headImg { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    /// <summary>
    /// introducton must match the server key exactly as written. It and the other object-typed
    /// fields in this class receive raw tokens in the same way as rewards in Datum.
    /// </summary>
    [JsonProperty("introducton")]
    public object introducton { get; set; }

    [JsonProperty("teacher")]
    public int teacher { get; set; }

    [JsonProperty("winning")]
    public object winning { get; set; }

    [JsonProperty("roomNum")]
    public object roomNum { get; set; }

    [JsonProperty("playvip")]
    public int playvip { get; set; }

    /// <summary>
    /// isFollow and playvip are ints, so any truthy reading is left to the code that uses them.
    /// </summary>
    [JsonProperty("isFollow")]
    public int isFollow { get; set; }

    [JsonProperty("vipIcon")]
    public object vipIcon { get; set; }
}

/// <summary>
/// 月卡玩家搜索响应
/// </summary>
public class MonthCardPlayerSearch
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// data is a single player and not a list, so a JSON array here fails conversion.
    /// </summary>
    [JsonProperty("data")]
    public MonthCardPlayer data { get; set; }
}
/// <summary>
/// 候场列表数据
/// </summary>
public class PermanentMembersGetApplyListData
{
    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("currentRoomMembersSize")]
    public int currentRoomMembersSize { get; set; }

    [JsonProperty("maxRoomMembers")]
    public int maxRoomMembers { get; set; }

    /// <summary>
    /// hasManageRight is copied from the server, and this class does not enforce it.
    /// </summary>
    [JsonProperty("hasManageRight")]
    public bool hasManageRight { get; set; }

    /// <summary>
    /// limitMessage appears only in the apply-list data and not in PermanentMembersGetData.
    /// </summary>
    [JsonProperty("limitMessage")]
    public string limitMessage { get; set; }

    [JsonProperty("members")]
    public List<PermanentMembersGetApplyListMember> members { get; set; }
}

/// <summary>
/// 入驻申请成员信息
/// </summary>
public class PermanentMembersGetApplyListMember
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("roleType")]
    public int roleType { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    /// <summary>
    /// lastLogin is an int, while createTime, remainTime and remainTimeLong are strings. Each keeps
    /// its wire type with no conversion between them.
    /// </summary>
    [JsonProperty("lastLogin")]
    public int lastLogin { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("status")]
    public string status { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    /// <summary>
    /// giveScores is a string, so a JSON number in this key is stored as its text.
    /// </summary>
    [JsonProperty("giveScores")]
    public string giveScores { get; set; }

    [JsonProperty("remainTime")]
    public string remainTime { get; set; }

    [JsonProperty("remainTimeLong")]
    public string remainTimeLong { get; set; }

    /// <summary>
    /// The nested rating object is null when the key is missing.
    /// </summary>
    [JsonProperty("userRatingInfo")]
    public PermanentMembersGetApplyListUserRatingInfo userRatingInfo { get; set; }

    [JsonProperty("createTime")]
    public string createTime { get; set; }

    /// <summary>
    /// selected has a public setter like every other property, so it can be changed locally after
    /// deserialization. A missing key leaves it false.
    /// </summary>
    [JsonProperty("selected")]
    public bool selected { get; set; }

    [JsonProperty("inviteMessage")]
    public string inviteMessage { get; set; }
}

/// <summary>
/// 成员评分信息
/// </summary>
public class PermanentMembersGetApplyListUserRatingInfo
{
    [JsonProperty("ratingName")]
    public string ratingName { get; set; }

    [JsonProperty("level")]
    public int level { get; set; }

    /// <summary>
    /// level, ratingRankLevel and ratingLevel are three separate ints, and none is derived from
    /// another.
    /// </summary>
    [JsonProperty("ratingRankLevel")]
    public int ratingRankLevel { get; set; }

    [JsonProperty("ratingLevel")]
    public int ratingLevel { get; set; }

    [JsonProperty("ratingIcon")]
    public string ratingIcon { get; set; }
}

/// <summary>
/// 入驻申请列表响应
/// </summary>
public class PermanentMembersGetApplyListResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// data is a single apply-list object and not a list.
    /// </summary>
    [JsonProperty("data")]
    public PermanentMembersGetApplyListData data { get; set; }
}

/// <summary>
/// 常驻成员列表数据
/// </summary>
public class PermanentMembersGetData
{
    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("currentRoomMembersSize")]
    public int currentRoomMembersSize { get; set; }

    /// <summary>
    /// Member counts are stored as given, and nothing checks that the current count is within the
    /// maximum: 12 of 10 deserializes unchanged.
    /// </summary>
    [JsonProperty("maxRoomMembers")]
    public int maxRoomMembers { get; set; }

    [JsonProperty("hasManageRight")]
    public bool hasManageRight { get; set; }

    /// <summary>
    /// members stays null when the key is missing, not empty.
    /// </summary>
    [JsonProperty("members")]
    public List<Member> members { get; set; }
}
