/*
 * Brings several chat-expression payload formats into one GeneralExpressionData model. Each
 * response class deserializes one server format and defines an implicit conversion to
 * GeneralExpressionData, so an instance can be added straight to a List<GeneralExpressionData>.
 * The extension methods in ExpressionDataExtend rely on this to convert whole lists.
 * ChatExpressionMenuResponse has no conversion.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 聊天表情通用的类型
/// </summary>
public class GeneralExpressionData
{
    /// <summary>
    /// Common target of the three conversions below. Any field a conversion does not set keeps its
    /// default, null or 0, and none of the conversions sets expresson_type_id.
    /// </summary>
    public int id { get; set; }
    public string img { get; set; }
    public string select_img { get; set; }
    public string black_img { get; set; }
    public string black_select_img { get; set; }
    public int ratio { get; set; }
    public int is_wheat { get; set; }
    public string title { get; set; }
    public int fee { get; set; }
    public int locked { get; set; }
    public string desc { get; set; }
    public int allSetFee { get; set; }
    public int charge { get; set; }
    public int expresson_type_id { get; set; }
}
/// <summary>
/// 获取聊天表情可领取计数
/// </summary>
public class ChatFavoritesExpressionResponse
{
    [JsonProperty("img")]
    public string img { get; set; }
    [JsonProperty("select_img")]
    public string select_img { get; set; }
    [JsonProperty("black_img")]
    public string black_img { get; set; }
    [JsonProperty("black_select_img")]
    public string black_select_img { get; set; }
    [JsonProperty("type_id")]
    public int type_id { get; set; }
    [JsonProperty("charge")]
    public int charge { get; set; }
    /// <summary>
    /// Maps type_id to id and copies the four image links and charge. ratio is fixed at 1, while
    /// is_wheat and locked are fixed at 0. title, fee, desc and allSetFee stay at their defaults.
    /// </summary>
    public static implicit operator GeneralExpressionData(ChatFavoritesExpressionResponse v) => new GeneralExpressionData
    {
        id = v.type_id,
        img = v.img,
        select_img = v.select_img,
        black_img = v.black_img,
        black_select_img = v.black_select_img,
        charge = v.charge,
        ratio = 1,
        is_wheat = 0,
        locked = 0
    };
}
/// <summary>
/// 获取聊天表情可领取计数新接口格式
/// </summary>
public class ChatFavoritesExpressionResponseV2
{
    [JsonProperty("id")]
    public int id { get; set; }
    [JsonProperty("uid")]
    public int uid { get; set; }
    [JsonProperty("sort")]
    public int sort { get; set; }
    [JsonProperty("url")]
    public string url { get; set; }
    /// <summary>
    /// ratio arrives here as a string, but the conversion below ignores it and always writes ratio
    /// = 1.
    /// </summary>
    [JsonProperty("ratio")]
    public string ratio { get; set; }
    [JsonProperty("update_time")]
    public string update_time { get; set; }
    [JsonProperty("create_time")]
    public string create_time { get; set; }
    [JsonProperty("check_dun")]
    public int check_dun { get; set; }
    [JsonProperty("top_time")]
    public int top_time { get; set; }

    /// <summary>
    /// Only id and url carry over, with url becoming img. The other image links become empty
    /// strings rather than null, and charge is 0. uid, sort, check_dun, top_time and both time
    /// strings are dropped.
    /// </summary>
    public static implicit operator GeneralExpressionData(ChatFavoritesExpressionResponseV2 v) => new GeneralExpressionData
    {
        id = v.id,
        img = v.url,
        select_img = "",
        black_img = "",
        black_select_img = "",
        charge = 0,
        ratio = 1,
        is_wheat = 0,
        locked = 0
    };
}
/// <summary>
/// 获取聊天表情列表
/// </summary>
public class ChatExpressionResponse
{
    [JsonProperty("id")]
    public int id { get; set; }
    [JsonProperty("url")]
    public string url { get; set; }
    [JsonProperty("ratio")]
    public int ratio { get; set; }
    [JsonProperty("is_wheat")]
    public int is_wheat { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    [JsonProperty("fee")]
    public int fee { get; set; }
    [JsonProperty("locked")]
    public int locked { get; set; }
    [JsonProperty("desc")]
    public string desc { get; set; }
    [JsonProperty("allSetFee")]
    public int allSetFee { get; set; }
    [JsonProperty("charge")]
    public int charge { get; set; }
    /// <summary>
    /// Copies every shared field, with url going to img. select_img, black_img and black_select_img
    /// are not set and stay null.
    /// </summary>
    public static implicit operator GeneralExpressionData(ChatExpressionResponse v) => new GeneralExpressionData
    {
        id = v.id,
        img = v.url,
        ratio = v.ratio,
        is_wheat = v.is_wheat,
        title = v.title,
        fee = v.fee,
        locked = v.locked,
        desc = v.desc,
        allSetFee = v.allSetFee,
        charge = v.charge
    };
}

/// <summary>
/// Same fields as ChatFavoritesExpressionResponse, but it has no conversion to
/// GeneralExpressionData.
/// </summary>
public class ChatExpressionMenuResponse
{
    [JsonProperty("img")]
    public string img { get; set; }
    [JsonProperty("select_img")]
    public string select_img { get; set; }
    [JsonProperty("black_img")]
    public string black_img { get; set; }
    [JsonProperty("black_select_img")]
    public string black_select_img { get; set; }
    [JsonProperty("type_id")]
    public int type_id { get; set; }
    [JsonProperty("charge")]
    public int charge { get; set; }
}

public static class ExpressionDataExtend
{
    /// <summary>
    /// Presizes the result to l.Count and relies on the implicit operator at each Add. A null list
    /// throws at l.Count, and a null element throws inside the operator when it reads v.
    /// </summary>
    public static List<GeneralExpressionData> ToGeneralExpressionDataList(this List<ChatExpressionResponse> l)
    {
        List<GeneralExpressionData> a = new List<GeneralExpressionData>(l.Count);
        foreach (var c in l)
        {
            a.Add(c);
        }
        return a;
    }
    /// <summary>
    /// Same conversion for the V2 favourites format, keeping list order.
    /// </summary>
    public static List<GeneralExpressionData> ToGeneralExpressionDataList(this List<ChatFavoritesExpressionResponseV2> l)
    {
        List<GeneralExpressionData> a = new List<GeneralExpressionData>(l.Count);
        foreach (var c in l)
        {
            a.Add(c);
        }
        return a;
    }
}
