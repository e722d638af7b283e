using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Limit counters reached through buyLimitData. Both read 0 when omitted, which cannot be told
/// apart from a real zero.
/// </summary>
public class GiftBuyLimitData
{
    /// <summary>
    /// 购买次数
    /// </summary>
    [JsonProperty("buyTime")]
    public int buyTime { get; set; }

    /// <summary>
    /// 购买数量
    /// </summary>
    [JsonProperty("buyNum")]
    public int buyNum { get; set; }
}

/// <summary>
/// productType is bound as int, so the JSON value must be a number or a numeric string. A text
/// value that does not parse as an integer throws during deserialization. productDetails is null
/// when the key is absent.
/// </summary>
public class GiftRechargeInfoResponse
{
    /// <summary>
    /// 商品类型，QUICK:快捷购买，RECHARGE:充值
    /// </summary>
    [JsonProperty("productType")]
    public int productType { get; set; }

    /// <summary>
    /// 商品详情
    /// </summary>
    [JsonProperty("productDetails")]
    public List<GiftRechargeDiamondResponse> productDetails { get; set; }
}

/// <summary>
/// The object-typed members (productIconUrl, goodsSet, props, packDetail, packageStype) receive
/// whatever JSON shape the server sends. Newtonsoft stores that shape as a JToken, so use ToObject
/// to get a typed value. The price* strings must be parsed before any arithmetic.
/// </summary>
public class GiftRechargeDiamondResponse
{
    /// <summary>
    /// Plain int and bool members default to 0 or false when the key is missing, but an explicit
    /// JSON null for them throws. The int?, long? and DateTime? members accept null and need
    /// HasValue checks. A lifted comparison such as hasBuyCount &lt; limitCount is false whenever
    /// either side is null. For example, null &lt; 5 is false. saleLabel and buyLimitData are null
    /// when absent.
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }

    /// <summary>
    /// 商品ID
    /// </summary>
    [JsonProperty("productId")]
    public int productId { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    [JsonProperty("productName")]
    public string productName { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    [JsonProperty("productDesc")]
    public string productDesc { get; set; }

    /// <summary>
    /// 子类型
    /// </summary>
    [JsonProperty("productType")]
    public int productType { get; set; }

    /// <summary>
    /// 类型 快捷购买:QUICK,充值:RECHARGE
    /// </summary>
    [JsonProperty("productParentType")]
    public int productParentType { get; set; }

    /// <summary>
    /// 图标地址名称
    /// </summary>
    [JsonProperty("productIcon")]
    public string productIcon { get; set; }

    /// <summary>
    /// 图标地址(废弃)
    /// </summary>
    [JsonProperty("productIconUrl")]
    public object productIconUrl { get; set; }

    /// <summary>
    /// 价格rmb
    /// </summary>
    [JsonProperty("priceRmb")]
    public int priceRmb { get; set; }

    /// <summary>
    /// 价格金币
    /// </summary>
    [JsonProperty("priceCoin")]
    public int priceCoin { get; set; }

    /// <summary>
    /// 价格钻石
    /// </summary>
    [JsonProperty("priceDiamond")]
    public int priceDiamond { get; set; }

    /// <summary>
    /// 价格黑钻
    /// </summary>
    [JsonProperty("priceTicket")]
    public int priceTicket { get; set; }

    /// <summary>
    /// 金币可抵扣
    /// </summary>
    [JsonProperty("canUseCoins")]
    public int canUseCoins { get; set; }

    /// <summary>
    /// 钻石可抵扣
    /// </summary>
    [JsonProperty("canUseDiamonds")]
    public int canUseDiamonds { get; set; }

    /// <summary>
    /// 黑钻可抵扣
    /// </summary>
    [JsonProperty("canUseTicket")]
    public int canUseTicket { get; set; }

    /// <summary>
    /// 现金可抵扣
    /// </summary>
    [JsonProperty("canUseRmb")]
    public int canUseRmb { get; set; }

    /// <summary>
    /// 折扣
    /// </summary>
    [JsonProperty("disCount")]
    public int disCount { get; set; }

    /// <summary>
    /// 1:android,2:ios,3:h5
    /// </summary>
    [JsonProperty("systemPlatform")]
    public int systemPlatform { get; set; }

    /// <summary>
    /// 该次购买商品数量(废弃)
    /// </summary>
    [JsonProperty("goodsNum")]
    public int goodsNum { get; set; }

    /// <summary>
    /// 商品发货使用的商品(废弃)
    /// </summary>
    [JsonProperty("goodsSet")]
    public object goodsSet { get; set; }

    /// <summary>
    /// 道具集合（[]）(废弃)
    /// </summary>
    [JsonProperty("props")]
    public object props { get; set; }

    /// <summary>
    /// 营销业务
    /// </summary>
    [JsonProperty("saleLabel")]
    public GiftSaleLabel saleLabel { get; set; }

    /// <summary>
    /// app标识
    /// </summary>
    [JsonProperty("appId")]
    public int appId { get; set; }

    /// <summary>
    /// 礼包详情(废弃)
    /// </summary>
    [JsonProperty("packDetail")]
    public object packDetail { get; set; }

    /// <summary>
    /// 安卓可进行交易
    /// </summary>
    [JsonProperty("android")]
    public bool android { get; set; }

    /// <summary>
    /// ios可进行交易
    /// </summary>
    [JsonProperty("ios")]
    public bool ios { get; set; }

    /// <summary>
    /// 金币账户可进行交易
    /// </summary>
    [JsonProperty("coinsTrade")]
    public bool coinsTrade { get; set; }

    /// <summary>
    /// 钻石账户可进行交易
    /// </summary>
    [JsonProperty("diamondsTrade")]
    public bool diamondsTrade { get; set; }

    /// <summary>
    /// 黑钻账户可进行交易
    /// </summary>
    [JsonProperty("ticketTrade")]
    public bool ticketTrade { get; set; }

    /// <summary>
    /// 礼包可进行交易
    /// </summary>
    [JsonProperty("packTrade")]
    public bool packTrade { get; set; }

    /// <summary>
    /// 商品关联id
    /// </summary>
    [JsonProperty("configId")]
    public int? configId { get; set; }

    /// <summary>
    /// 礼包关联Id
    /// </summary>
    [JsonProperty("packageId")]
    public int? packageId { get; set; }

    /// <summary>
    /// 礼包名称
    /// </summary>
    [JsonProperty("packageName")]
    public string packageName { get; set; }

    /// <summary>
    /// 售价
    /// </summary>
    [JsonProperty("priceSelling")]
    public string priceSelling { get; set; }

    /// <summary>
    /// 原价
    /// </summary>
    [JsonProperty("priceOriginal")]
    public string priceOriginal { get; set; }

    /// <summary>
    /// 折扣
    /// </summary>
    [JsonProperty("priceDiscount")]
    public string priceDiscount { get; set; }

    /// <summary>
    /// 减价
    /// </summary>
    [JsonProperty("priceReduce")]
    public string priceReduce { get; set; }

    /// <summary>
    /// 周期
    /// </summary>
    [JsonProperty("packageStype")]
    public object packageStype { get; set; }

    /// <summary>
    /// 图标
    /// </summary>
    [JsonProperty("packageIcon")]
    public string packageIcon { get; set; }

    /// <summary>
    /// 使用方式；1：每次使用 2：需存储
    /// </summary>
    [JsonProperty("useMode")]
    public int? useMode { get; set; }

    /// <summary>
    /// 状态 1：有效 2：无效
    /// </summary>
    [JsonProperty("status")]
    public int? status { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [JsonProperty("updateTime")]
    public DateTime? updateTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [JsonProperty("createTime")]
    public DateTime? createTime { get; set; }

    /// <summary>
    /// 购买方式 1：钻石／黑钻／代金／优惠券／人民币 2：混合支付
    /// </summary>
    [JsonProperty("moneyType")]
    public int? moneyType { get; set; }

    /// <summary>
    /// 等级 活动阶梯包METRO_PACK有值
    /// </summary>
    [JsonProperty("packageLevel")]
    public int? packageLevel { get; set; }

    /// <summary>
    /// 购买期间所属活动类型
    /// </summary>
    [JsonProperty("activityType")]
    public int? activityType { get; set; }

    /// <summary>
    /// 商品倒计时秒数
    /// </summary>
    [JsonProperty("countDown")]
    public int? countDown { get; set; }

    /// <summary>
    /// 有效购买开始时间
    /// </summary>
    [JsonProperty("effectiveStime")]
    public long? effectiveStime { get; set; }

    /// <summary>
    /// 有效购买结束时间
    /// </summary>
    [JsonProperty("effectiveEtime")]
    public long? effectiveEtime { get; set; }

    /// <summary>
    /// 限购类型
    /// </summary>
    [JsonProperty("buyLimit")]
    public string buyLimit { get; set; }

    /// <summary>
    /// 限购方式(大R:SVIP_LIMITED,小R:NORMAL_LIMITED)
    /// </summary>
    [JsonProperty("limitType")]
    public int? limitType { get; set; }

    /// <summary>
    /// 限购数量
    /// </summary>
    [JsonProperty("limitCount")]
    public int? limitCount { get; set; }

    /// <summary>
    /// 商品排序
    /// </summary>
    [JsonProperty("sort")]
    public int? sort { get; set; }

    /// <summary>
    /// 商品活动标识(推荐等)
    /// </summary>
    [JsonProperty("label")]
    public string label { get; set; }

    /// <summary>
    /// 商品标签类型(1:角标,2:其它)
    /// </summary>
    [JsonProperty("labelType")]
    public int? labelType { get; set; }

    /// <summary>
    /// 已购买的数量
    /// </summary>
    [JsonProperty("hasBuyCount")]
    public int? hasBuyCount { get; set; }

    /// <summary>
    /// 最大售卖数量(大R:发放档,小R:购买档)
    /// </summary>
    [JsonProperty("maxSaleCount")]
    public int? maxSaleCount { get; set; }

    /// <summary>
    /// 购买相关的限购信息
    /// </summary>
    [JsonProperty("buyLimitData")]
    public GiftBuyLimitData buyLimitData { get; set; }
}

/// <summary>
/// Nested under saleLabel. saleType is bound as int, so the server must send a number here.
/// </summary>
public class GiftSaleLabel
{
    /// <summary>
    /// 营销业务id
    /// </summary>
    [JsonProperty("labelId")]
    public int labelId { get; set; }

    /// <summary>
    /// 营销业务名称
    /// </summary>
    [JsonProperty("labelName")]
    public string labelName { get; set; }

    /// <summary>
    /// 营销业务图标
    /// </summary>
    [JsonProperty("labelIcon")]
    public string labelIcon { get; set; }

    /// <summary>
    /// 售卖策略，fix_price:固定价格，gift_box:礼包，take_percent:按比例让利
    /// </summary>
    [JsonProperty("saleType")]
    public int saleType { get; set; }
}
