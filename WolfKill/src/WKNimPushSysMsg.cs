/*
 * Payload of a pushed system message. It shares the content, title, jump_type, link, link_text and
 * pic fields with WKSysMsgItemData, plus separate pc_ variants of the link, link text and picture.
 */
using Newtonsoft.Json;
/// <summary>
/// 系统消息的key
/// </summary>
public class WKNimPushSysMsg
{
    [JsonProperty("type")]
    public int type { get; set; }
    [JsonProperty("content")]
    public string content { get; set; }
    /// <summary>
    /// A long, so even a millisecond timestamp fits; the unit is not stated here.
    /// </summary>
    [JsonProperty("time")]
    public long time { get; set; }
    [JsonProperty("jump_type")]
    public int jump_type { get; set; }
    [JsonProperty("s_type")]
    public int s_type { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    [JsonProperty("link")]
    public string link { get; set; }
    [JsonProperty("link_text")]
    public string link_text { get; set; }
    [JsonProperty("pic")]
    public string pic { get; set; }
    [JsonProperty("pc_link")]
    public string pc_link { get; set; }
    [JsonProperty("pc_link_text")]
    public string pc_link_text { get; set; }
    [JsonProperty("pc_pic")]
    public string pc_pic { get; set; }
}
