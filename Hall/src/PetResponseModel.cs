/*
 * Defines the data shapes that Newtonsoft.Json fills from pet-related JSON responses: feeding and
 * exchange price lists, lottery draws and prize pools, pet details with daily and monthly
 * progress, rankings, and the list of pets a user can switch to. Every property has a JsonProperty
 * attribute that pins it to an exact JSON key, so renaming a C# property keeps the mapping, while
 * editing the attribute string breaks it. The types nest: GetPetInfoResponse holds Daily and
 * Month, which hold LevelMap lists; GetDoLotteryData holds LotteryList entries; the rank responses
 * hold row and self-data objects. No type has behaviour, and keys missing from the JSON leave 0,
 * false or null, so callers must null-check lists and nested objects.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Hall;

/// <summary>
/// A small user identity. A missing uid key leaves 0, but an explicit JSON null for uid cannot go
/// into a non-nullable int, and Newtonsoft throws while deserializing.
/// </summary>
public class RoomStarUserInfo
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }
}
/// <summary>
/// Result of a feeding-currency check. If the response omits payTipsShow, it stays false, which is
/// the same value as an explicit false.
/// </summary>
public class GetCheckFeedingCurrencyData
{
    [JsonProperty("payType")]
    public int payType { get; set; }

    [JsonProperty("price")]
    public int price { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

    [JsonProperty("payTipsShow")]
    public bool payTipsShow { get; set; }
}
/// <summary>
/// One drawn prize inside GetDoLotteryData.list. Its keys match Award except that Award also has
/// left and a nullable animation_type, so converting an Award into this type loses those two
/// fields. rate is text, so any arithmetic on it needs parsing first.
/// </summary>
public class LotteryList
{
    [JsonProperty("type")]
    public string type { get; set; }

    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("rate")]
    public string rate { get; set; }

    [JsonProperty("text")]
    public string text { get; set; }

    [JsonProperty("simple_title")]
    public string simple_title { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }

    [JsonProperty("type_name")]
    public string type_name { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("label_type")]
    public int label_type { get; set; }

    [JsonProperty("gift_grade")]
    public int gift_grade { get; set; }

    [JsonProperty("is_rare")]
    public int is_rare { get; set; }

    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("gift_real_type")]
    public int gift_real_type { get; set; }

    [JsonProperty("up_time")]
    public int up_time { get; set; }

    [JsonProperty("up_status")]
    public int up_status { get; set; }

    [JsonProperty("high")]
    public int high { get; set; }
}
/// <summary>
/// Outcome of a single lottery draw: whether drawing is still allowed, the remaining pool count,
/// the prizes, and a critical-success flag.
/// </summary>
public class GetDoLotteryData
{
    [JsonProperty("canLottery")]
    public bool canLottery { get; set; }

    [JsonProperty("poolLeft")]
    public int poolLeft { get; set; }

    /// <summary>
    /// This count arrives as a string, as it also does in GetPetInfoResponse. Parse it with
    /// int.TryParse before comparing, and handle null or non-numeric text at the call site.
    /// </summary>
    [JsonProperty("userLeftLotteryTimes")]
    public string userLeftLotteryTimes { get; set; }

    /// <summary>
    /// Null when the key is absent, and an empty list when the JSON has an empty array, so check
    /// both before reading list[0].
    /// </summary>
    [JsonProperty("list")]
    public List<LotteryList> list { get; set; }

    [JsonProperty("criticalSuccess")]
    public bool criticalSuccess { get; set; }
}
/// <summary>
/// App-side artwork for a food option. It has the same two keys as PcIcons, but the types are
/// separate, so ListFood keeps app and PC assets apart and neither can be assigned to the other.
/// </summary>
public class AppIcons
{
    [JsonProperty("food")]
    public string food { get; set; }

    [JsonProperty("button")]
    public string button { get; set; }
}
/// <summary>
/// A level number with two parallel icon lists, one for app and one for PC. Nothing here makes the
/// two lists the same length, so index each list separately.
/// </summary>
public class Icons
{
    [JsonProperty("level")]
    public int level { get; set; }

    [JsonProperty("app_star_icons")]
    public List<string> app_star_icons { get; set; }

    [JsonProperty("pc_star_icons")]
    public List<string> pc_star_icons { get; set; }
}
/// <summary>
/// One purchasable food option in GetPetExchangePayList.list. Here price is an int, unlike the
/// string price on the enclosing list type.
/// </summary>
public class ListFood
{
    [JsonProperty("payType")]
    public int payType { get; set; }

    [JsonProperty("price")]
    public int price { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("appIcons")]
    public AppIcons appIcons { get; set; }

    [JsonProperty("pcIcons")]
    public PcIcons pcIcons { get; set; }
}
public class PcIcons
{
    [JsonProperty("food")]
    public string food { get; set; }

    [JsonProperty("button")]
    public string button { get; set; }
}
/// <summary>
/// Exchange price list. left is numeric, but canLotteryTimes and price are strings, so code that
/// combines them with ListFood.price or left must parse them first.
/// </summary>
public class GetPetExchangePayList
{
    [JsonProperty("list")]
    public List<ListFood> list { get; set; }

    [JsonProperty("left")]
    public int left { get; set; }

    [JsonProperty("canLotteryTimes")]
    public string canLotteryTimes { get; set; }

    [JsonProperty("icons")]
    public Icons icons { get; set; }

    [JsonProperty("starIcon")]
    public string starIcon { get; set; }

    [JsonProperty("price")]
    public string price { get; set; }
}
/// <summary>
/// One feeding option. Its price has no fixed JSON type, which is why the property is declared as
/// object.
/// </summary>
public class GetPetFeedingPayList
{
    [JsonProperty("payType")]
    public int payType { get; set; }

    /// <summary>
    /// Newtonsoft stores whatever token arrives here: a whole number as a boxed long, a fraction as
    /// double, text as string, and objects or arrays as JObject or JArray. A direct (int) cast
    /// throws on a boxed long, so use Convert.ToInt32 or check the runtime type first.
    /// </summary>
    [JsonProperty("price")]
    public object price { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("vitality")]
    public int vitality { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("titleIcon")]
    public string titleIcon { get; set; }

    [JsonProperty("foodIcon")]
    public string foodIcon { get; set; }
}
/// <summary>
/// Today's progress counters, the per-level thresholds in levelMap, and the caps in maxMap. Month
/// has the same counters and levelMap but no maxMap, so code that reads caps works only with the
/// daily block.
/// </summary>
public class Daily
{
    [JsonProperty("level")]
    public int level { get; set; }

    [JsonProperty("vitality")]
    public int vitality { get; set; }

    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("fleet")]
    public int fleet { get; set; }

    [JsonProperty("giver")]
    public int giver { get; set; }

    [JsonProperty("confess")]
    public int confess { get; set; }

    [JsonProperty("feeding")]
    public int feeding { get; set; }

    [JsonProperty("levelMap")]
    public List<LevelMap> levelMap { get; set; }

    [JsonProperty("maxMap")]
    public MaxMap maxMap { get; set; }
}
/// <summary>
/// vitality is a string here, but an int in Daily, Month and the rank types. For example, "120"
/// must be parsed to 120 before it can be compared with Daily.vitality.
/// </summary>
public class LevelMap
{
    [JsonProperty("level")]
    public int level { get; set; }

    [JsonProperty("vitality")]
    public string vitality { get; set; }
}
/// <summary>
/// Caps that match the Daily counters by name (diamond, fleet, giver, confess, feeding). Each cap
/// is 0 when its key is missing.
/// </summary>
public class MaxMap
{
    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("fleet")]
    public int fleet { get; set; }

    [JsonProperty("giver")]
    public int giver { get; set; }

    [JsonProperty("confess")]
    public int confess { get; set; }

    [JsonProperty("feeding")]
    public int feeding { get; set; }
}
/// <summary>
/// Monthly counterpart of Daily with the same counters and levelMap. It has no maxMap, so treat a
/// missing cap on the monthly side as normal.
/// </summary>
public class Month
{
    [JsonProperty("level")]
    public int level { get; set; }

    [JsonProperty("vitality")]
    public int vitality { get; set; }

    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("fleet")]
    public int fleet { get; set; }

    [JsonProperty("giver")]
    public int giver { get; set; }

    [JsonProperty("confess")]
    public int confess { get; set; }

    [JsonProperty("feeding")]
    public int feeding { get; set; }

    [JsonProperty("levelMap")]
    public List<LevelMap> levelMap { get; set; }
}
/// <summary>
/// Full state of the current pet: display name and assets, animation resources, level data, daily
/// and monthly progress, lottery availability and flags. The lottery fields repeat the ones in
/// GetDoLotteryData, so callers may read the same value from either response.
/// </summary>
public class GetPetInfoResponse
{
    [JsonProperty("name")]
    public string name { get; set; }

    /// <summary>
    /// nameEdited is an int flag, while canEditName is a bool. Both are stored as delivered and
    /// neither is derived from the other here.
    /// </summary>
    [JsonProperty("nameEdited")]
    public int nameEdited { get; set; }

    [JsonProperty("address")]
    public string address { get; set; }

    [JsonProperty("svgaUrl")]
    public string svgaUrl { get; set; }

    /// <summary>
    /// This list, detailSvgaFlow and petAnimation are each null when their key is absent, so guard
    /// them before iterating.
    /// </summary>
    [JsonProperty("animateFlow")]
    public List<string> animateFlow { get; set; }

    [JsonProperty("vapMD5")]
    public string vapMD5 { get; set; }

    [JsonProperty("vapConfig")]
    public string vapConfig { get; set; }

    [JsonProperty("detailSvgaFlow")]
    public List<string> detailSvgaFlow { get; set; }

    [JsonProperty("transformedEntry")]
    public bool transformedEntry { get; set; }

    [JsonProperty("renamePrice")]
    public int renamePrice { get; set; }

    [JsonProperty("criticButton")]
    public bool criticButton { get; set; }

    [JsonProperty("bgImg")]
    public string bgImg { get; set; }

    [JsonProperty("levelIcon")]
    public string levelIcon { get; set; }

    [JsonProperty("petAnimation")]
    public List<string> petAnimation { get; set; }

    [JsonProperty("petAnimationMd5")]
    public string petAnimationMd5 { get; set; }

    [JsonProperty("petAnimationVap")]
    public string petAnimationVap { get; set; }

    [JsonProperty("showLevel")]
    public int showLevel { get; set; }

    [JsonProperty("unlockLevel")]
    public int unlockLevel { get; set; }

    /// <summary>
    /// daily and month are null when their keys are missing. Reading daily.levelMap therefore needs
    /// a null check on daily and on the list.
    /// </summary>
    [JsonProperty("daily")]
    public Daily daily { get; set; }

    [JsonProperty("month")]
    public Month month { get; set; }

    [JsonProperty("canLottery")]
    public bool canLottery { get; set; }

    [JsonProperty("userLeftLotteryTimes")]
    public string userLeftLotteryTimes { get; set; }

    [JsonProperty("canCustomLotteryTimes")]
    public bool canCustomLotteryTimes { get; set; }

    [JsonProperty("poolLeft")]
    public int poolLeft { get; set; }

    [JsonProperty("poolLevel")]
    public int poolLevel { get; set; }

    [JsonProperty("consumedOK")]
    public bool consumedOK { get; set; }

    [JsonProperty("canEditName")]
    public bool canEditName { get; set; }

    [JsonProperty("emptyFlag")]
    public bool emptyFlag { get; set; }

    [JsonProperty("lotteryPoolBox")]
    public string lotteryPoolBox { get; set; }

    [JsonProperty("lotterySvga")]
    public string lotterySvga { get; set; }

    [JsonProperty("freeFeeding")]
    public bool freeFeeding { get; set; }
}
/// <summary>
/// One prize in a lottery pool tier. left is a string, and animation_type is nullable so that an
/// absent value can be told apart from zero.
/// </summary>
public class Award
{
    [JsonProperty("type")]
    public string type { get; set; }

    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("rate")]
    public string rate { get; set; }

    [JsonProperty("text")]
    public string text { get; set; }

    [JsonProperty("simple_title")]
    public string simple_title { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }

    [JsonProperty("type_name")]
    public string type_name { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("label_type")]
    public int label_type { get; set; }

    [JsonProperty("gift_grade")]
    public int gift_grade { get; set; }

    [JsonProperty("is_rare")]
    public int is_rare { get; set; }

    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("gift_real_type")]
    public int gift_real_type { get; set; }

    [JsonProperty("up_time")]
    public int up_time { get; set; }

    [JsonProperty("up_status")]
    public int up_status { get; set; }

    [JsonProperty("left")]
    public string left { get; set; }

    [JsonProperty("high")]
    public int high { get; set; }

    /// <summary>
    /// A missing key or a JSON null gives null here instead of 0, so HasValue separates "not sent"
    /// from an explicit 0.
    /// </summary>
    [JsonProperty("animation_type")]
    public int? animation_type { get; set; }
}
/// <summary>
/// One tier of the lottery pool, keyed by an int star value, with its prize list and display flags.
/// </summary>
public class PetLotteryPoolList
{
    [JsonProperty("star")]
    public int star { get; set; }

    [JsonProperty("awards")]
    public List<Award> awards { get; set; }

    /// <summary>
    /// consumeLimit is a string and must be parsed before any numeric use. It is null when omitted.
    /// </summary>
    [JsonProperty("consumeLimit")]
    public string consumeLimit { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("showProcess")]
    public bool showProcess { get; set; }
}
/// <summary>
/// One entry of a room's lottery log. timeStr is kept as preformatted text and is not parsed into a
/// DateTime.
/// </summary>
public class GetChatRoomLotteryLog
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("awardTitle")]
    public string awardTitle { get; set; }

    [JsonProperty("timeStr")]
    public string timeStr { get; set; }
}
/// <summary>
/// Personal ranking response. rankList rows are MyRankData, while selfData uses MyRankSelfData. The
/// two have identical fields but are distinct types, so a row cannot be assigned to selfData
/// without copying.
/// </summary>
public class GetPetMyRankList
{
    [JsonProperty("rankList")]
    public List<MyRankData> rankList { get; set; }

    [JsonProperty("selfData")]
    public MyRankSelfData selfData { get; set; }

    /// <summary>
    /// An int from the server. This type does not convert it to a time span.
    /// </summary>
    [JsonProperty("countdown")]
    public int countdown { get; set; }

    [JsonProperty("isRankDay")]
    public bool isRankDay { get; set; }
}
public class MyRankSelfData
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("vitality")]
    public int vitality { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("rank")]
    public int rank { get; set; }
}
/// <summary>
/// One row of the personal ranking, with the same fields as MyRankSelfData.
/// </summary>
public class MyRankData
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("vitality")]
    public int vitality { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("rank")]
    public int rank { get; set; }
}
/// <summary>
/// Prize shown for a rank entry. Unlike Award, id is a string here, money is added, and rate, text,
/// left and high are missing, so code shared with Award must map fields one by one.
/// </summary>
public class RankAward
{
    [JsonProperty("type")]
    public string type { get; set; }

    [JsonProperty("id")]
    public string id { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }

    [JsonProperty("money")]
    public int money { get; set; }

    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("is_rare")]
    public int is_rare { get; set; }

    [JsonProperty("gift_grade")]
    public int gift_grade { get; set; }

    [JsonProperty("gift_real_type")]
    public int gift_real_type { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("label_type")]
    public int label_type { get; set; }

    [JsonProperty("simple_title")]
    public string simple_title { get; set; }

    [JsonProperty("up_time")]
    public int up_time { get; set; }

    [JsonProperty("up_status")]
    public int up_status { get; set; }

    [JsonProperty("type_name")]
    public string type_name { get; set; }

    [JsonProperty("animation_type")]
    public int? animation_type { get; set; }
}
/// <summary>
/// One ranked entry with an int cid, its award list, and received and isOpen flags.
/// </summary>
public class RankList
{
    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("vitality")]
    public int vitality { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("pic_large")]
    public string pic_large { get; set; }

    [JsonProperty("received")]
    public bool received { get; set; }

    [JsonProperty("awards")]
    public List<RankAward> awards { get; set; }

    [JsonProperty("rank")]
    public int rank { get; set; }

    [JsonProperty("isOpen")]
    public bool isOpen { get; set; }
}
/// <summary>
/// Same outer shape as GetPetMyRankList, but the rows are RankList and selfData is SelfData.
/// </summary>
public class GetPetRankList
{
    [JsonProperty("rankList")]
    public List<RankList> rankList { get; set; }

    [JsonProperty("selfData")]
    public SelfData selfData { get; set; }

    [JsonProperty("countdown")]
    public int countdown { get; set; }

    [JsonProperty("isRankDay")]
    public bool isRankDay { get; set; }
}
/// <summary>
/// The caller's own rank entry. cid is a string here but an int in RankList, so matching selfData
/// to a row means converting one side: "42" has to be parsed to 42.
/// </summary>
public class SelfData
{
    [JsonProperty("cid")]
    public string cid { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("vitality")]
    public int vitality { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("pic_large")]
    public string pic_large { get; set; }

    [JsonProperty("received")]
    public bool received { get; set; }

    /// <summary>
    /// Declared as List&lt;object&gt;, so each JSON object element becomes a JObject. Reading its
    /// fields needs JToken access, or a ToObject&lt;RankAward&gt;() call, instead of typed
    /// properties.
    /// </summary>
    [JsonProperty("awards")]
    public List<object> awards { get; set; }

    [JsonProperty("rank")]
    public int rank { get; set; }

    [JsonProperty("isOpen")]
    public bool isOpen { get; set; }
}
/// <summary>
/// Food display data for a pet: a name, a title icon and a list of icon strings, which is null when
/// the key is missing.
/// </summary>
public class Food
{
    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("title_icon")]
    public string title_icon { get; set; }

    [JsonProperty("icon")]
    public List<string> icon { get; set; }
}
/// <summary>
/// One pet in the switch list, with its quality, level limits, pricing fields, artwork and food
/// data.
/// </summary>
public class PetList
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("quality")]
    public int quality { get; set; }

    [JsonProperty("quality_icon")]
    public string quality_icon { get; set; }

    [JsonProperty("max_level")]
    public int max_level { get; set; }

    [JsonProperty("salesType")]
    public int salesType { get; set; }

    /// <summary>
    /// A list of ints. It is null when the key is absent and empty for an empty array, so guard it
    /// before indexing.
    /// </summary>
    [JsonProperty("moneyList")]
    public List<int> moneyList { get; set; }

    [JsonProperty("moneyType")]
    public string moneyType { get; set; }

    [JsonProperty("moneyIcon")]
    public string moneyIcon { get; set; }

    [JsonProperty("crowdMoney")]
    public int crowdMoney { get; set; }

    [JsonProperty("money")]
    public int money { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("bgImgRoom")]
    public string bgImgRoom { get; set; }

    [JsonProperty("bgImg")]
    public string bgImg { get; set; }

    [JsonProperty("source")]
    public List<Source> source { get; set; }

    [JsonProperty("starSource")]
    public List<StarSource> starSource { get; set; }

    [JsonProperty("pick")]
    public int pick { get; set; }

    [JsonProperty("petNowLevel")]
    public int petNowLevel { get; set; }

    [JsonProperty("food")]
    public Food food { get; set; }

    [JsonProperty("petUnlockLevel")]
    public int petUnlockLevel { get; set; }

    [JsonProperty("petShowLevel")]
    public int petShowLevel { get; set; }
}
/// <summary>
/// Response for the pet-switch screen. checkPetChangePower is a bool, isCrowdNotice is an int flag,
/// and petList is null when omitted.
/// </summary>
public class PetChangeGetListResponse
{
    [JsonProperty("checkPetChangePower")]
    public bool checkPetChangePower { get; set; }

    [JsonProperty("isCrowdNotice")]
    public int isCrowdNotice { get; set; }

    [JsonProperty("petList")]
    public List<PetList> petList { get; set; }
}
