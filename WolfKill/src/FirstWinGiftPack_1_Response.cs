/*
 * Json.NET shapes for a gift-pack offer. FirstWinGiftPack_1_Response wraps a single
 * FirstWinGiftPack_1_Data object describing the pack: its four price strings, status, platform,
 * timing fields and goodsSet. goodsSet is a list of FirstWin_1_GoodsSet items, each with a type,
 * cost, count, titles and icons. Missing numeric keys read as 0 and missing strings or lists as
 * null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 礼包数据信息
/// </summary>
public class FirstWinGiftPack_1_Data
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("configId")]
    public int configId { get; set; }

    [JsonProperty("packageId")]
    public int packageId { get; set; }

    [JsonProperty("packageName")]
    public string packageName { get; set; }

    /// <summary>
    /// Prices are strings kept exactly as sent. Parse them before any arithmetic or comparison,
    /// since string ordering puts "10" before "9".
    /// </summary>
    [JsonProperty("priceSelling")]
    public string priceSelling { get; set; }

    [JsonProperty("priceOriginal")]
    public string priceOriginal { get; set; }

    [JsonProperty("priceDiscount")]
    public string priceDiscount { get; set; }

    [JsonProperty("priceReduce")]
    public string priceReduce { get; set; }

    /// <summary>
    /// Null when the key is absent, and an empty array gives an empty list.
    /// </summary>
    [JsonProperty("goodsSet")]
    public List<FirstWin_1_GoodsSet> goodsSet { get; set; }

    [JsonProperty("packageIcon")]
    public string packageIcon { get; set; }

    [JsonProperty("useMode")]
    public int useMode { get; set; }

    [JsonProperty("status")]
    public int status { get; set; }

    [JsonProperty("appId")]
    public int appId { get; set; }

    [JsonProperty("systemPlatform")]
    public int systemPlatform { get; set; }

    /// <summary>
    /// Non-nullable DateTime. Json.NET parses a date string here, an absent key leaves
    /// DateTime.MinValue, and a JSON null fails deserialization of the whole reply.
    /// </summary>
    [JsonProperty("updateTime")]
    public DateTime updateTime { get; set; }

    [JsonProperty("createTime")]
    public DateTime createTime { get; set; }

    [JsonProperty("moneyType")]
    public int moneyType { get; set; }

    [JsonProperty("packageLevel")]
    public int packageLevel { get; set; }

    [JsonProperty("activityType")]
    public int activityType { get; set; }

    /// <summary>
    /// Plain int with no unit attached in this class.
    /// </summary>
    [JsonProperty("countDown")]
    public int countDown { get; set; }
}

/// <summary>
/// 商品集合
/// </summary>
public class FirstWin_1_GoodsSet
{
    /// <summary>
    /// FirstWin_2_GoodsSet repeats every field here and adds more, but the two are unrelated types.
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    /// <summary>
    /// propType is a string, while type and costType are integers.
    /// </summary>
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
/// 新手礼包响应
/// </summary>
public class FirstWinGiftPack_1_Response
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// A single object, so an array sent under data makes deserialization fail.
    /// </summary>
    [JsonProperty("data")]
    public FirstWinGiftPack_1_Data data { get; set; }
}
