/*
 * Json.NET shapes for a richer gift-pack offer. Beyond the version-1 fields,
 * FirstWinGiftPack_2_Data adds a packageStype and effective start and end times held as longs. It
 * also carries a buy limit given twice: as a string and as a BuyLimitData object. Its goodsSet
 * elements, FirstWin_2_GoodsSet, add untyped description fields, an expiry time held as a long,
 * and two new-item flags. Missing numbers read as 0 and missing objects as null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 购买限制数据
/// </summary>
public class BuyLimitData
{
    /// <summary>
    /// Plain ints that read as 0 when the key is absent, which cannot be told apart from a sent 0.
    /// </summary>
    [JsonProperty("buyTime")]
    public int buyTime { get; set; }

    [JsonProperty("buyNum")]
    public int buyNum { get; set; }
}

/// <summary>
/// 礼包数据信息
/// </summary>
public class FirstWinGiftPack_2_Data
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("configId")]
    public int configId { get; set; }

    [JsonProperty("packageId")]
    public int packageId { get; set; }

    [JsonProperty("packageName")]
    public string packageName { get; set; }

    [JsonProperty("priceSelling")]
    public string priceSelling { get; set; }

    [JsonProperty("priceOriginal")]
    public string priceOriginal { get; set; }

    [JsonProperty("priceDiscount")]
    public string priceDiscount { get; set; }

    [JsonProperty("priceReduce")]
    public string priceReduce { get; set; }

    [JsonProperty("goodsSet")]
    public List<FirstWin_2_GoodsSet> goodsSet { get; set; }

    /// <summary>
    /// Nested object, null when the key is absent.
    /// </summary>
    [JsonProperty("packageStype")]
    public PackageStype packageStype { get; set; }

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
    /// DateTime, so a JSON null fails deserialization, while an absent key gives DateTime.MinValue.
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

    [JsonProperty("countDown")]
    public int countDown { get; set; }

    /// <summary>
    /// Start and end are longs, unlike the DateTime updateTime and createTime. Json.NET reads them
    /// as numbers with no date conversion, so any window check compares the raw values.
    /// </summary>
    [JsonProperty("effectiveStime")]
    public long effectiveStime { get; set; }

    [JsonProperty("effectiveEtime")]
    public long effectiveEtime { get; set; }

    /// <summary>
    /// The buyLimit string and the buyLimitData object are read independently, and nothing keeps
    /// them consistent.
    /// </summary>
    [JsonProperty("buyLimit")]
    public string buyLimit { get; set; }

    [JsonProperty("buyLimitData")]
    public BuyLimitData buyLimitData { get; set; }
}

/// <summary>
/// 商品集合
/// </summary>
public class FirstWin_2_GoodsSet
{
    /// <summary>
    /// Separate class from FirstWin_1_GoodsSet despite the shared fields, so version-1 and
    /// version-2 items cannot share one typed list.
    /// </summary>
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

    /// <summary>
    /// goodDesc, goodEffect and goodTypeName are untyped, so each holds a raw JSON token or null.
    /// </summary>
    [JsonProperty("goodDesc")]
    public object goodDesc { get; set; }

    [JsonProperty("goodEffect")]
    public object goodEffect { get; set; }

    [JsonProperty("goodTypeName")]
    public object goodTypeName { get; set; }

    /// <summary>
    /// Held as a long, like effectiveStime and effectiveEtime, rather than as a DateTime.
    /// </summary>
    [JsonProperty("newExpireTime")]
    public long newExpireTime { get; set; }

    /// <summary>
    /// newGoods and showNew are separate flags, each false when its key is missing.
    /// </summary>
    [JsonProperty("newGoods")]
    public bool newGoods { get; set; }

    [JsonProperty("showNew")]
    public bool showNew { get; set; }
}
