/*
 * Item and reward shapes. WKCommonGoodsItem is a plain item with a count and an icon.
 * WKCommonRewardResponse wraps code and message around a list of WKCommonRewardData entries, which
 * carry cost, display text, icons and flags.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// 物品结构体
/// </summary>
public class WKCommonGoodsItem
{
    [JsonProperty("itemId")]
    public int itemId { get; set; }
    [JsonProperty("itemName")]
    public string itemName { get; set; }
    [JsonProperty("count")]
    public int count { get; set; }
    [JsonProperty("icon")]
    public string icon { get; set; }
    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }
    [JsonProperty("desc")]
    public string desc { get; set; }
}
/// <summary>
/// 通用结构提，抽奖获取信息
/// </summary>
public class WKCommonRewardResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    /// <summary>
    /// data is a JSON array here, unlike envelopes whose data is a single object. An absent key
    /// leaves it null rather than empty.
    /// </summary>
    [JsonProperty("data")]
    public List<WKCommonRewardData> data { get; set; }
}

public class WKCommonRewardData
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
    //#限时道具倒计时
    [JsonProperty("newExpireTime")]
    public long newExpireTime { get; set; }

    /// <summary>
    /// showNew and newGoods are independent booleans; missing keys deserialize to false.
    /// </summary>
    [JsonProperty("showNew")]
    public bool showNew { get; set; }

    [JsonProperty("newGoods")]
    public bool newGoods { get; set; }
}
