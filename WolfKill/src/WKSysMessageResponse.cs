/*
 * One page of system messages. WKSysMessageResponse carries the page value, a list of
 * WKSysMsgItemData and a last_page flag. Each item carries type codes with text labels, a target,
 * content, link and picture fields, and a read marker.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// WKSysMsgItemData 用于获取说系统消息的response
/// </summary>
public class WKSysMsgItemData
{
    [JsonProperty("s_type")]
    public int s_type { get; set; }
    [JsonProperty("t_type")]
    public int t_type { get; set; }
    [JsonProperty("t_subtype")]
    public int t_subtype { get; set; }
    [JsonProperty("to")]
    public int to { get; set; }
    [JsonProperty("content")]
    public string content { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    [JsonProperty("jump_type")]
    public int jump_type { get; set; }
    [JsonProperty("link")]
    public string link { get; set; }
    [JsonProperty("link_text")]
    public string link_text { get; set; }
    [JsonProperty("pic")]
    public string pic { get; set; }
    /// <summary>
    /// read is an int rather than a bool; its values are not defined here.
    /// </summary>
    [JsonProperty("read")]
    public int read { get; set; }
    [JsonProperty("ext")]
    public string ext { get; set; }
    [JsonProperty("pc_link")]
    public string pc_link { get; set; }
    [JsonProperty("pc_link_text")]
    public string pc_link_text { get; set; }
    /// <summary>
    /// created_at is kept as the raw server string, with no date parsing.
    /// </summary>
    [JsonProperty("created_at")]
    public string created_at { get; set; }
    [JsonProperty("pc_pic")]
    public string pc_pic { get; set; }
    [JsonProperty("icon")]
    public string icon { get; set; }
    [JsonProperty("t_type_text")]
    public string t_type_text { get; set; }
    [JsonProperty("t_subtype_text")]
    public string t_subtype_text { get; set; }
}

/// <summary>
///  WKSysMessageResponse 系统消息的response
/// </summary>
public class WKSysMessageResponse
{
    /// <summary>
    /// page is a string, so any page arithmetic needs parsing first.
    /// </summary>
    [JsonProperty("page")]
    public string page { get; set; }
    [JsonProperty("list")]
    public List<WKSysMsgItemData> list { get; set; }

    [JsonProperty("last_page")]
    public bool last_page { get; set; }
}
