/*
 * Maps a LangWangSai history reply onto typed classes for Newtonsoft.Json. Its data object holds a
 * user profile, one best record and a list of rank records. The best record and each list record
 * share the same six keys but are declared as two separate classes. The profile nests chat-room,
 * managed-room and game-statistics objects, and many of its fields are typed object, so they
 * accept any JSON value. A key left out of the JSON keeps the property default, so nested objects
 * and lists may be null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

public class LangWangSai_History_Root
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public LangWangSai_History_Data data { get; set; }
}

/// <summary>
/// Any of the three members is null when its key is absent; rankRecords can also be an empty list.
/// </summary>
public class LangWangSai_History_Data
{
    [JsonProperty("userInfo")]
    public LangWangSai_History_UserInfo userInfo { get; set; }
    [JsonProperty("bestRecord")]
    public LangWangSai_History_BestRecord bestRecord { get; set; }

    [JsonProperty("rankRecords")]
    public List<LangWangSai_History_Record> rankRecords { get; set; }
}

/// <summary>
/// rank and rankId are ints but score is a string, so a numeric score must be parsed before it can
/// be compared or summed.
/// </summary>
public class LangWangSai_History_BestRecord
{
    [JsonProperty("rank")]
    public int rank { get; set; }

    [JsonProperty("randName")]
    public string randName { get; set; }

    [JsonProperty("rankId")]
    public int rankId { get; set; }

    [JsonProperty("score")]
    public string score { get; set; }

    [JsonProperty("matchId")]
    public int matchId { get; set; }

    [JsonProperty("matchStepType")]
    public int matchStepType { get; set; }
}

/// <summary>
/// The four cid lists are List&lt;object&gt;, so each element keeps its raw JSON type: integers
/// arrive as long, not int, and strings as string.
/// </summary>
public class LangWangSai_History_UserChatRoom
{
    [JsonProperty("salaryCids")]
    public List<object> salaryCids { get; set; }

    [JsonProperty("manageCids")]
    public List<object> manageCids { get; set; }

    [JsonProperty("waiterCids")]
    public List<object> waiterCids { get; set; }

    [JsonProperty("anchorCids")]
    public List<object> anchorCids { get; set; }

    /// <summary>
    /// The int flags and the bool flags are read from separate keys and mapped independently;
    /// neither is computed from the other.
    /// </summary>
    [JsonProperty("isWolfCaptain")]
    public int isWolfCaptain { get; set; }

    [JsonProperty("isSuperAdmin")]
    public int isSuperAdmin { get; set; }

    [JsonProperty("wolfCaptain")]
    public bool wolfCaptain { get; set; }

    [JsonProperty("superAdmin")]
    public bool superAdmin { get; set; }
}

/// <summary>
/// Most numeric members are int, so a JSON null or a number outside the Int32 range makes
/// deserialization throw rather than fall back to 0.
/// </summary>
public class LangWangSai_History_UserInfo
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("lastLogin")]
    public int lastLogin { get; set; }

    [JsonProperty("point")]
    public int point { get; set; }

    [JsonProperty("playvip")]
    public int playvip { get; set; }

    [JsonProperty("playhonor")]
    public int playhonor { get; set; }

    [JsonProperty("viplevel")]
    public int viplevel { get; set; }

    [JsonProperty("province")]
    public int province { get; set; }

    [JsonProperty("city")]
    public int city { get; set; }

    [JsonProperty("cityName")]
    public string cityName { get; set; }

    /// <summary>
    /// cid is a string here, unlike the int cid of SaiShiCommonBackHallData; a numeric JSON cid is
    /// stored as its text.
    /// </summary>
    [JsonProperty("cid")]
    public string cid { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    /// <summary>
    /// This and the other object-typed members accept any JSON value: null stays null, scalars keep
    /// their plain .NET type, and objects and arrays become JToken instances.
    /// </summary>
    [JsonProperty("birthday")]
    public object birthday { get; set; }

    [JsonProperty("lon")]
    public object lon { get; set; }

    [JsonProperty("lat")]
    public object lat { get; set; }

    [JsonProperty("initial")]
    public object initial { get; set; }

    [JsonProperty("height")]
    public object height { get; set; }

    [JsonProperty("weight")]
    public object weight { get; set; }

    [JsonProperty("profession")]
    public object profession { get; set; }

    [JsonProperty("interest")]
    public object interest { get; set; }

    [JsonProperty("glamour")]
    public object glamour { get; set; }

    [JsonProperty("video")]
    public object video { get; set; }

    [JsonProperty("videoThumbnail")]
    public object videoThumbnail { get; set; }

    [JsonProperty("videoCheck")]
    public int videoCheck { get; set; }

    [JsonProperty("videoTime")]
    public int videoTime { get; set; }

    [JsonProperty("notice")]
    public int notice { get; set; }

    [JsonProperty("imOnline")]
    public int imOnline { get; set; }

    [JsonProperty("imWebOnline")]
    public int imWebOnline { get; set; }

    [JsonProperty("imIosOnline")]
    public int imIosOnline { get; set; }

    [JsonProperty("imAosOnline")]
    public int imAosOnline { get; set; }

    [JsonProperty("signtime")]
    public int signtime { get; set; }

    [JsonProperty("signnum")]
    public int signnum { get; set; }

    [JsonProperty("closesign")]
    public object closesign { get; set; }

    [JsonProperty("desc")]
    public object desc { get; set; }

    [JsonProperty("hobby")]
    public int hobby { get; set; }

    [JsonProperty("hobbysex")]
    public int hobbysex { get; set; }

    [JsonProperty("platform")]
    public int platform { get; set; }

    [JsonProperty("usource")]
    public string usource { get; set; }

    [JsonProperty("ctime")]
    public int ctime { get; set; }

    [JsonProperty("utime")]
    public int utime { get; set; }

    /// <summary>
    /// The only DateTime member: a date string is parsed into it, while a JSON null or text that
    /// cannot be read as a date throws.
    /// </summary>
    [JsonProperty("updateTime")]
    public DateTime updateTime { get; set; }

    [JsonProperty("teacher")]
    public int teacher { get; set; }

    [JsonProperty("ordernum")]
    public int ordernum { get; set; }

    [JsonProperty("sid")]
    public int sid { get; set; }

    [JsonProperty("sids")]
    public object sids { get; set; }

    [JsonProperty("dtid")]
    public object dtid { get; set; }

    [JsonProperty("icons")]
    public object icons { get; set; }

    [JsonProperty("vipUrl")]
    public string vipUrl { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("freshman")]
    public bool freshman { get; set; }

    [JsonProperty("firstPay")]
    public bool firstPay { get; set; }

    [JsonProperty("headFrame")]
    public string headFrame { get; set; }

    [JsonProperty("grainUrl")]
    public object grainUrl { get; set; }

    /// <summary>
    /// The three nested objects below are null when their keys are absent, so check them before
    /// reading their members.
    /// </summary>
    [JsonProperty("userChatRoom")]
    public LangWangSai_History_UserChatRoom userChatRoom { get; set; }

    [JsonProperty("userManageRoom")]
    public LangWangSai_History_UserManageRoom userManageRoom { get; set; }

    [JsonProperty("userWolfGameInfo")]
    public LangWangSai_History_UserWolfGameInfo userWolfGameInfo { get; set; }

    [JsonProperty("headImg")]
    public string headImg { get; set; }

    [JsonProperty("platformFreshMan")]
    public bool platformFreshMan { get; set; }

    [JsonProperty("online")]
    public bool online { get; set; }
}

/// <summary>
/// manageRooms is List&lt;int&gt;, unlike the two List&lt;object&gt; lists beside it, so its
/// elements must be numbers or numeric strings.
/// </summary>
public class LangWangSai_History_UserManageRoom
{
    [JsonProperty("manageRooms")]
    public List<int> manageRooms { get; set; }

    [JsonProperty("managePermanentRooms")]
    public List<object> managePermanentRooms { get; set; }

    [JsonProperty("memberPermanentRooms")]
    public List<object> memberPermanentRooms { get; set; }
}

/// <summary>
/// Every member is an int except the two rating strings, so a missing key reads as 0 and cannot be
/// told apart from a real 0.
/// </summary>
public class LangWangSai_History_UserWolfGameInfo
{
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("score")]
    public int score { get; set; }

    [JsonProperty("ratingIcon")]
    public string ratingIcon { get; set; }

    [JsonProperty("ratingName")]
    public string ratingName { get; set; }

    [JsonProperty("count")]
    public int count { get; set; }

    [JsonProperty("mvpCount")]
    public int mvpCount { get; set; }

    [JsonProperty("level")]
    public int level { get; set; }

    [JsonProperty("ratingRankLevel")]
    public int ratingRankLevel { get; set; }

    [JsonProperty("ratingLevel")]
    public int ratingLevel { get; set; }

    [JsonProperty("likeCount")]
    public int likeCount { get; set; }
}

/// <summary>
/// Element of rankRecords, with the same keys and types as LangWangSai_History_BestRecord.
/// </summary>
public class LangWangSai_History_Record
{
    [JsonProperty("rank")]
    public int rank { get; set; }

    /// <summary>
    /// The attribute text, not the property name, decides which key is read, so "randName" must
    /// stay as written in the attribute.
    /// </summary>
    [JsonProperty("randName")]
    public string randName { get; set; }

    [JsonProperty("rankId")]
    public int rankId { get; set; }

    [JsonProperty("score")]
    public string score { get; set; }

    [JsonProperty("matchId")]
    public int matchId { get; set; }

    [JsonProperty("matchStepType")]
    public int matchStepType { get; set; }
}
