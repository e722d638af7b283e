/*
 * Envelope and payload for the table-choosing list. WKChooseTableListResponse wraps code, message
 * and a WKChooseTableList. That list carries entries both grouped under category names and as a
 * flat recTypes list, each entry being a WKChooseTable.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 获取选牌桌列表
/// </summary>
public class WKChooseTableListResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public WKChooseTableList data { get; set; }
}

public class WKChooseTableList
{
    /// <summary>
    /// Stored as a long; its unit is not stated here, unlike showEndTime.
    /// </summary>
    [JsonProperty("recUpdateTime")]
    public long recUpdateTime { get; set; }
    [JsonProperty("cateRecTypes")]
    public List<WKChooseTableCates> cateRecTypes { get; set; }
    [JsonProperty("recTypes")]
    public List<WKChooseTable> recTypes { get; set; }
}
public class WKChooseTableCates
{
    [JsonProperty("cateName")]
    public string cateName { get; set; }
    [JsonProperty("recTypes")]
    public List<WKChooseTable> recTypes { get; set; }
}
public class WKChooseTable
{
    [JsonProperty("gameType")]//游戏唯一ID，
    public int gameType { get; set; }
    [JsonProperty("name")]
    public string name { get; set; }
    /// <summary>
    /// sort and type are two independent ordering fields; nothing here combines them.
    /// </summary>
    [JsonProperty("sort")]
    public int sort { get; set; }
    [JsonProperty("bgUrl")]
    public string bgUrl { get; set; }
    [JsonProperty("guideUrl")]
    public string guideUrl { get; set; }
    [JsonProperty("preViewDesc")]
    public string preViewDesc { get; set; }
    [JsonProperty("type")]//排序优先级，类型越大优先级越大
    public int type { get; set; }
    [JsonProperty("enableShowTime")]//是否开启时间限制
    public bool enableShowTime { get; set; }
    /// <summary>
    /// Being in seconds, it must be compared with a seconds-based timestamp; a milliseconds value
    /// would be about 1000 times larger.
    /// </summary>
    [JsonProperty("showEndTime")]//时间限制-到期时间，时间戳，单位-秒
    public long showEndTime { get; set; }
    [JsonProperty("roomType")]//房间类型，
    public int roomType { get; set; }
    [JsonProperty("newestType")]//是否为新游戏
    public bool newestType { get; set; }
    [JsonProperty("hotType")]//是否为热门游戏
    public bool hotType { get; set; }
    [JsonProperty("preViewType")]//是否为试玩游戏
    public bool preViewType { get; set; }
}
