/*
 * Json.NET data models for chat room hall responses, with no logic of their own: Newtonsoft.Json
 * fills them through their public setters, matching JSON keys by the JsonProperty names.
 * HomePageChatRoomInfoResponse nests lists of Indexnav, ActivityList and PeopleSearch, and each
 * PeopleSearch carries LabelList entries and a TokenVal. RootAppNav nests Banner and Nav lists,
 * and each Nav holds Tag entries. MidPageDetailData and Datum share the same keys but hold
 * different tag types. Where a key is absent, a list or object property stays null rather than
 * empty, so callers must check before iterating.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 收到的活动的数据模
/// </summary>
public class ActivityList
{
    /// <summary>
    /// The JSON key is pinned by the attribute, so renaming the C# property is harmless, but
    /// changing the attribute string stops this value from binding.
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("value")]
    public string value { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("sort")]
    public int sort { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("describe")]
    public string describe { get; set; }

    /// <summary>
    /// Declared int, so Json.NET rejects a JSON number outside the Int32 range with a serialization
    /// error instead of truncating it.
    /// </summary>
    [JsonProperty("stime")]
    public int stime { get; set; }

    [JsonProperty("state")]
    public int state { get; set; }
}
/// <summary>
/// Unlike ActivityList, id here is a string: a JSON number such as 5 still binds, as the text "5".
/// </summary>
public class Indexnav
{
    [JsonProperty("id")]
    public string id { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    /// <summary>
    /// An int property cannot take JSON null; Json.NET raises a conversion error for null here.
    /// </summary>
    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("background_pic")]
    public string background_pic { get; set; }

    [JsonProperty("icon_new")]
    public string icon_new { get; set; }
}

/// <summary>
/// 玩法标签
/// </summary>
public class LabelList
{
    /// <summary>
    /// Entries of PeopleSearch.label_list; id is kept as a string here too.
    /// </summary>
    [JsonProperty("id")]
    public string id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("color")]
    public string color { get; set; }
}

/// <summary>
/// 人员卡片列表数据
/// </summary>
public class PeopleSearch
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    /// <summary>
    /// Stays null when the response omits label_list, not an empty list.
    /// </summary>
    [JsonProperty("label_list")]
    public List<LabelList> label_list { get; set; }

    [JsonProperty("id")]
    public int id { get; set; }

    /// <summary>
    /// fid, together with cid and uid, also arrives nested in token_val, so the same values can be
    /// present in two places in one entry.
    /// </summary>
    [JsonProperty("fid")]
    public int fid { get; set; }
    
    /// <summary>
    /// 口令
    /// </summary>
    [JsonProperty("token_val")]
    public TokenVal token_val { get; set; }

    /// <summary>
    /// A plain string, separate from the structured token_val object above.
    /// </summary>
    [JsonProperty("token")]
    public string token { get; set; }

    [JsonProperty("fleet_num")]
    public int fleet_num { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("tcid")]
    public int tcid { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("channel")]
    public string channel { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("data_type")]
    public int data_type { get; set; }

    [JsonProperty("from_type")]
    public string from_type { get; set; }

    [JsonProperty("gameid")]
    public int gameid { get; set; }

    [JsonProperty("game_icon")]
    public string game_icon { get; set; }

    [JsonProperty("score")]
    public int score { get; set; }

    /// <summary>
    /// Declared List&lt;object&gt;, so Json.NET fills it with JToken types such as JObject or
    /// JValue, not typed models; readers must cast or inspect them.
    /// </summary>
    [JsonProperty("test")]
    public List<object> test { get; set; }

    /// <summary>
    /// Uses a capitalised key, unlike the snake_case keys around it.
    /// </summary>
    [JsonProperty("HeadList")]
    public List<string> HeadList { get; set; }

    [JsonProperty("speech")]
    public string speech { get; set; }

    /// <summary>
    /// The key is spelled speech_durtion, and the attribute must keep that spelling for the value
    /// to bind.
    /// </summary>
    [JsonProperty("speech_durtion")]
    public int speech_durtion { get; set; }

    [JsonProperty("number")]
    public int number { get; set; }

    [JsonProperty("played")]
    public int played { get; set; }
    
    /// <summary>
    /// Typed object, so it holds a JToken (or null) that readers must interpret themselves.
    /// </summary>
    [JsonProperty("gameInfo")]
    public object gameInfo { get; set; }
    
    /// <summary>
    /// Also object-typed and left as a raw JToken, like gameInfo.
    /// </summary>
    [JsonProperty("rightTopTag")]
    public object rightTopTag { get; set; }
    
    [JsonProperty("intro")]
    public string intro { get; set; }
}

/// <summary>
/// 快开类型
/// </summary>
public class GangUpTypeData
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    /// <summary>
    /// quickNum and quickType are ints, so JSON null or non-numeric text fails deserialization.
    /// </summary>
    [JsonProperty("quickNum")]
    public int quickNum { get; set; }
    
    [JsonProperty("quickType")]
    public int quickType { get; set; }

    [JsonProperty("selected")]
    public int selected { get; set; }
}

/// <summary>
/// 中间页数据
/// </summary>
public class MidPageDetailData
{
    /// <summary>
    /// Same keys as Datum, but tag is deserialized into MidPageTagResponse rather than Tag.
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }
    
    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("selected")]
    public int selected { get; set; }

    [JsonProperty("user_num")]
    public int user_num { get; set; }
    
    [JsonProperty("top_bg_img")]
    public string top_bg_img { get; set; }

    [JsonProperty("is_have_quick")]
    public bool is_have_quick { get; set; }

    /// <summary>
    /// Null if the response has no tag key.
    /// </summary>
    [JsonProperty("tag")]
    public List<MidPageTagResponse> tag { get; set; }
}

/// <summary>
/// Same keys as Tag, but is_all here is a plain int, so JSON null for is_all fails here while Tag
/// accepts it.
/// </summary>
public class MidPageTagResponse
{
    /// <summary>
    /// object-typed, so either a numeric or a string id binds, arriving as a JValue.
    /// </summary>
    [JsonProperty("id")]
    public object id { get; set; }

    [JsonProperty("tagType")]
    public object tagType { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("h5url")]
    public string h5url { get; set; }

    [JsonProperty("selected")]
    public int selected { get; set; }
    
    [JsonProperty("is_all")]
    public int is_all { get; set; }

    [JsonProperty("gameid")]
    public int gameid { get; set; }

    [JsonProperty("threeTagList")]
    public List<object> threeTagList { get; set; }
}

/// <summary>
/// 聊天室首页响应数据
/// </summary>
public class HomePageChatRoomInfoResponse
{
    /// <summary>
    /// Top-level response; each list is null when its key is missing.
    /// </summary>
    [JsonProperty("indexnav")]
    public List<Indexnav> indexnav { get; set; }

    [JsonProperty("activityList")]
    public List<ActivityList> activityList { get; set; }

    /// <summary>
    /// An int flag kept next to activityList rather than inside it.
    /// </summary>
    [JsonProperty("activityList_to")]
    public int activityList_to { get; set; }

    [JsonProperty("peopleSearch")]
    public List<PeopleSearch> peopleSearch { get; set; }
}

/// <summary>
/// Nested in PeopleSearch.token_val.
/// </summary>
public class TokenVal
{
    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("fid")]
    public int fid { get; set; }

    [JsonProperty("uid")]
    public int uid { get; set; }
}

/// <summary>
/// from_type here is an int, while PeopleSearch.from_type is a string, so a non-numeric from_type
/// fails to bind in this class only.
/// </summary>
public class IndexNavData
{
    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("channel_name")]
    public string channel_name { get; set; }

    [JsonProperty("fid")]
    public int fid { get; set; }

    [JsonProperty("fleet_typeid")]
    public int fleet_typeid { get; set; }

    [JsonProperty("fleet_title")]
    public string fleet_title { get; set; }

    [JsonProperty("fleet_channel_name")]
    public string fleet_channel_name { get; set; }

    [JsonProperty("fleet_num")]
    public int fleet_num { get; set; }

    [JsonProperty("token")]
    public string token { get; set; }

    [JsonProperty("data_type")]
    public int data_type { get; set; }
    
    [JsonProperty("live")]
    public int live { get; set; }

    [JsonProperty("game_type")]
    public int game_type { get; set; }

    [JsonProperty("from_type")]
    public int from_type { get; set; }
}

/// <summary>
/// Carries the typeid, value, pic and sort keys that ActivityList also has.
/// </summary>
public class Banner
{
    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("value")]
    public string value { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("sort")]
    public int sort { get; set; }
}

public class Nav
{
    [JsonProperty("id")]
    public string id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("selected_icon")]
    public string selected_icon { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("selected")]
    public int selected { get; set; }

    [JsonProperty("bgColor")]
    public string bgColor { get; set; }

    [JsonProperty("user_num")]
    public int user_num { get; set; }

    [JsonProperty("user_icon")]
    public List<string> user_icon { get; set; }

    [JsonProperty("tag")]
    public List<Tag> tag { get; set; }
}

/// <summary>
/// error and error_msg sit at the same level as the data lists instead of wrapping them.
/// </summary>
public class RootAppNav
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("banner")]
    public List<Banner> banner { get; set; }

    [JsonProperty("is_show_banner")]
    public int is_show_banner { get; set; }
    
    [JsonProperty("nav")]
    public List<Nav> nav { get; set; }

    [JsonProperty("open")]
    public int open { get; set; }

    [JsonProperty("active_num")]
    public int active_num { get; set; }
}

/// <summary>
/// Element type for Nav.tag and Datum.tag.
/// </summary>
public class Tag
{
    [JsonProperty("id")]
    public object id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("tagType")]
    public object tagType { get; set; }

    [JsonProperty("selected")]
    public int selected { get; set; }

    [JsonProperty("gameid")]
    public int gameid { get; set; }

    [JsonProperty("threeTagList")]
    public List<object> threeTagList { get; set; }

    /// <summary>
    /// Nullable, so a JSON null or a missing is_all leaves null here instead of raising an error.
    /// </summary>
    [JsonProperty("is_all")]
    public int? is_all { get; set; }

    [JsonProperty("h5url")]
    public string h5url { get; set; }
}

/// <summary>
/// Shares MidPageDetailData's keys but uses Tag for its tag elements, which accepts a null is_all.
/// </summary>
public class Datum
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("selected")]
    public int selected { get; set; }

    [JsonProperty("user_num")]
    public int user_num { get; set; }

    [JsonProperty("top_bg_img")]
    public string top_bg_img { get; set; }

    [JsonProperty("is_have_quick")]
    public bool is_have_quick { get; set; }

    [JsonProperty("tag")]
    public List<Tag> tag { get; set; }
}
