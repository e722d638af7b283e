/*
 * Json.NET models for a gift dress list response. GiftDressListResponse carries error fields and a
 * data object, and that object splits DressInfo items into separate manList and womanList arrays.
 * Each DressInfo is a flat record of ints and strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class GiftDressListData
{
    /// <summary>
    /// Null if manList is absent from the JSON.
    /// </summary>
    [JsonProperty("manList")]
    public List<DressInfo> manList { get; set; }
    [JsonProperty("womanList")]
    public List<DressInfo> womanList { get; set; }
}

public class DressInfo
{
    [JsonProperty("id")]
    public int id { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    [JsonProperty("pic")]
    public string pic { get; set; }
    [JsonProperty("gold_pic")]
    public string gold_pic { get; set; }
    [JsonProperty("gifpic")]
    public string gifpic { get; set; }
    [JsonProperty("intro")]
    public string intro { get; set; }
    [JsonProperty("price")]
    public int price { get; set; }
    [JsonProperty("charm_score")]
    public int charm_score { get; set; }
    [JsonProperty("uuid")]
    public int uuid { get; set; }
    [JsonProperty("tuid")]
    public int tuid { get; set; }
    /// <summary>
    /// An int, so values beyond the Int32 range fail to deserialize.
    /// </summary>
    [JsonProperty("create_time")]
    public int create_time { get; set; }
    [JsonProperty("app_gif")]
    public string app_gif { get; set; }
    [JsonProperty("show_type")]
    public int show_type { get; set; }
    [JsonProperty("giftime")]
    public int giftime { get; set; }
    [JsonProperty("box_num")]
    public int box_num { get; set; }
    [JsonProperty("diamond_box")]
    public int diamond_box { get; set; }
    [JsonProperty("type")]
    public int type { get; set; }
    [JsonProperty("real_type")]
    public int real_type { get; set; }
    [JsonProperty("video_pc_url")]
    public string video_pc_url { get; set; }
    [JsonProperty("video_app_url")]
    public string video_app_url { get; set; }
    [JsonProperty("video_sound")]
    public int video_sound { get; set; }
    [JsonProperty("video_type")]
    public int video_type { get; set; }
    [JsonProperty("uname")]
    public string uname { get; set; }
    [JsonProperty("tname")]
    public string tname { get; set; }
    [JsonProperty("question_gift")]
    public int question_gift { get; set; }
    [JsonProperty("num")]
    public int num { get; set; }
    [JsonProperty("worth")]
    public int worth { get; set; }
    [JsonProperty("show")]
    public int show { get; set; }
    [JsonProperty("tag")]
    public string tag { get; set; }
    [JsonProperty("tips_type")]
    public int tips_type { get; set; }
    [JsonProperty("to_uid")]
    public int to_uid { get; set; }
    [JsonProperty("to_nickname")]
    public string to_nickname { get; set; }
    [JsonProperty("classify")]
    public int classify { get; set; }
    [JsonProperty("level")]
    public int level { get; set; }
    /// <summary>
    /// All numeric fields here are non-nullable ints, so JSON null in any of them raises a
    /// conversion error.
    /// </summary>
    [JsonProperty("paytype")]
    public int paytype { get; set; }
}

/// <summary>
/// error and error_msg sit beside data, so data may be null when the response omits it.
/// </summary>
public class GiftDressListResponse
{
    [JsonProperty("data")]
    public GiftDressListData data { get; set; }
    [JsonProperty("error")]
    public int error { get; set; }
    [JsonProperty("error_msg")]
    public string error_msg { get; set; }
    /// <summary>
    /// navid and uid are top-level ints outside the data object.
    /// </summary>
    [JsonProperty("navid")]
    public int navid { get; set; }
    [JsonProperty("uid")]
    public int uid { get; set; }
}
