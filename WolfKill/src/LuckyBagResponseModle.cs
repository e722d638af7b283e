/*
 * Models the JSON reply that describes the 贺岁包 pool and the player's balances. LuckyBagResponse
 * wraps a code, a message and a LuckyBagResponseData. That data holds prices, lucky-draw counters,
 * the list of LuckyBagResponseLotteryReward entries (each with a LuckyBagResponseGoods) and a
 * LuckyBagResponseRewardLimit, which nests LuckyBagResponseGoodsLimit with one int per fixed key.
 * updateBoxs and updateTime also appear in LuckyBagUpdateResponseData, so a smaller update reply
 * carries the same pair of fields. All mapping runs through the JsonProperty key strings via
 * Newtonsoft.Json.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


/// <summary>
/// 贺岁包 模型
/// </summary>

[Serializable]
public class LuckyBagResponseData
{
    [JsonProperty("enableConfig")]
    public bool enableConfig { get; set; }//N,展示模式
    /// <summary>
    /// Null, not an empty list, when the key is missing from the reply, so loops over it need a
    /// null check.
    /// </summary>
    [JsonProperty("lotteryRewards")]
    public List<LuckyBagResponseLotteryReward> lotteryRewards { get; set; }//Y,奖池
    [JsonProperty("lotteryValue")]
    public int lotteryValue { get; set; }//N,单次消费金额  数值以元展示
    [JsonProperty("lotteryPrice")]
    public int lotteryPrice { get; set; }// 单次价格
    [JsonProperty("lotteryPriceTen")]
    public int lotteryPriceTen { get; set; }// 10次价格
    [JsonProperty("lotteryLuckyNum")]
    public int lotteryLuckyNum { get; set; }//5次幸运
    [JsonProperty("lottery500LuckyNum")]
    public int lottery500LuckyNum { get; set; }//500次幸运
    [JsonProperty("lotteryLuckyRewardId")]
    public int lotteryLuckyRewardId { get; set; }//5次幸运奖励
    [JsonProperty("lottery500LuckyRewardId")]
    public int lottery500LuckyRewardId { get; set; }//500次幸运奖励
    [JsonProperty("limit1")]
    public int limit1 { get; set; }//Y,限制1
    [JsonProperty("limit2")]
    public int limit2 { get; set; }//Y,限制2
    [JsonProperty("valueRatio")]
    public int valueRatio { get; set; }//N,暂时无用
    [JsonProperty("limitRatio")]
    public int limitRatio { get; set; }//N,暂时无用
    [JsonProperty("limitXRatio")]
    public int limitXRatio { get; set; }//N,暂时无用
    [JsonProperty("rewardLimit")]
    public LuckyBagResponseRewardLimit rewardLimit { get; set; }//限制
    [JsonProperty("lotteryDesc")]
    public string lotteryDesc { get; set; }//文案

    [JsonProperty("updateBoxs")]
    public List<int> updateBoxs { get; set; }
    /// <summary>
    /// Held as a long because an int tops out at 2,147,483,647, which is ten digits, so a 13-digit
    /// value would not fit.
    /// </summary>
    [JsonProperty("updateTime")]
    public long updateTime { get; set; }// 最后更新时间

    [JsonProperty("lotteryTicket")]
    public int lotteryTicket { get; set; }//抽奖券 
    /// <summary>
    /// coins, diamonds, ticket, frozenTicket and amethyst are strings, unlike the int
    /// lotteryTicket, so any arithmetic on them needs parsing first.
    /// </summary>
    [JsonProperty("coins")]
    public string coins { get; set; }//金币 
    [JsonProperty("diamonds")]
    public string diamonds { get; set; }//元宝 
    [JsonProperty("ticket")]
    public string ticket { get; set; }
    [JsonProperty("frozenTicket")]
    public string frozenTicket { get; set; }
    [JsonProperty("amethyst")]
    public string amethyst { get; set; }//紫晶 


}
[Serializable]
public class LuckyBagResponseGoods
{
    [JsonProperty("id")]
    public int id { get; set; }//N,资源ID
    [JsonProperty("type")]
    public int type { get; set; }//Y,货币(1)、道具(2)、表情(3)、头像框(4)、举牌框(5)、按笔(6)、
    [JsonProperty("costs")]
    public int costs { get; set; }//Y,价格
    [JsonProperty("costType")]
    public int costType { get; set; }//N,消耗类型：RMB(1), GEM(2) ,COIN(3), MINE(4), CRYSTAL(5), DEBRIS(6), TICKET(7)
    [JsonProperty("propType")]
    public string propType { get; set; }//Y，属性
    [JsonProperty("title")]
    public string title { get; set; }//Y,标题
    [JsonProperty("intro")]
    public string intro { get; set; }//Y,描述 
    [JsonProperty("num")]
    public int num { get; set; }//Y，数量
    [JsonProperty("icon")]
    public string icon { get; set; }//Y,显示icon
    [JsonProperty("minIcon")]
    public string minIcon { get; set; }//Y,显示小icon
    [JsonProperty("appId")]
    public int appId { get; set; }//N,appId

    [JsonProperty("goodDesc")]
    public string goodDesc { get; set; }//物品简介  
    [JsonProperty("goodEffect")]
    public string goodEffect { get; set; }//物品效果  
    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }//物品类型名称  

}

/// <summary>
/// Each JSON key here, such as "1_29", starts with a digit and is not a legal C# identifier, so
/// every property takes a leading underscore and JsonProperty maps it back. Only these listed keys
/// are read. With Newtonsoft's default settings any other key in the reply is ignored, and any
/// listed key that is absent stays 0.
/// </summary>
[Serializable]
public class LuckyBagResponseGoodsLimit
{
    [JsonProperty("1_29")]
    public int _1_29 { get; set; }
    [JsonProperty("1_1")]
    public int _1_1 { get; set; }
    [JsonProperty("1_28")]
    public int _1_28 { get; set; }
    [JsonProperty("1_27")]
    public int _1_27 { get; set; }
    [JsonProperty("1_3")]
    public int _1_3 { get; set; }
    [JsonProperty("1_15")]
    public int _1_15 { get; set; }
    [JsonProperty("1_26")]
    public int _1_26 { get; set; }
    [JsonProperty("4_1")]
    public int _4_1 { get; set; }
    [JsonProperty("1_14")]
    public int _1_14 { get; set; }
    [JsonProperty("3_3")]
    public int _3_3 { get; set; }
    [JsonProperty("1_13")]
    public int _1_13 { get; set; }
    [JsonProperty("1_7")]
    public int _1_7 { get; set; }
    [JsonProperty("7_1")]
    public int _7_1 { get; set; }
    [JsonProperty("7_4")]
    public int _7_4 { get; set; }
    [JsonProperty("6_433")]
    public int _6_433 { get; set; }
    [JsonProperty("6_88")]
    public int _6_88 { get; set; }
    [JsonProperty("3_666")]
    public int _3_666 { get; set; }
    [JsonProperty("1_11")]
    public int _1_11 { get; set; }
    [JsonProperty("3_670")]
    public int _3_670 { get; set; }
    [JsonProperty("3_773")]
    public int _3_773 { get; set; }
    [JsonProperty("3_583")]
    public int _3_583 { get; set; }
}
/// <summary>
/// Has the same reward fields as LuckyBagLotteryResponseReward, plus chanceStr, valueGift and
/// rareGift. The two classes are separate types, so one cannot be assigned to the other, and
/// expectValue is int here but Int64 there.
/// </summary>
[Serializable]
public class LuckyBagResponseLotteryReward
{
    [JsonProperty("id")]
    public int id { get; set; }//Y,资源ID
    /// <summary>
    /// Stays null when the reply omits or nulls this key, so reading goods.title needs a null
    /// check.
    /// </summary>
    [JsonProperty("goods")]
    public LuckyBagResponseGoods goods { get; set; }
    [JsonProperty("rewardType")]
    public int rewardType { get; set; }
    [JsonProperty("value")]
    public int value { get; set; }
    [JsonProperty("chance")]
    public int chance { get; set; }
    [JsonProperty("width")]
    public int width { get; set; }
    [JsonProperty("expectValue")]
    public int expectValue { get; set; }
    [JsonProperty("startRange")]
    public int startRange { get; set; }
    [JsonProperty("endRange")]
    public int endRange { get; set; }
    [JsonProperty("chanceStr")]
    public string chanceStr { get; set; }
    [JsonProperty("valueGift")]
    public bool valueGift { get; set; }
    [JsonProperty("rareGift")]
    public bool rareGift { get; set; }
}
/// <summary>
/// Only wraps goodsLimit, matching a JSON object nested one level deeper under rewardLimit.
/// </summary>
[Serializable]
public class LuckyBagResponseRewardLimit
{
    [JsonProperty("goodsLimit")]
    public LuckyBagResponseGoodsLimit goodsLimit { get; set; }
}
/// <summary>
/// 大厅 模型
/// </summary>

[Serializable]
public class LuckyBagResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// Stays null when the reply has no data key or a null value, so callers check it before
    /// reading fields.
    /// </summary>
    [JsonProperty("data")]
    public LuckyBagResponseData data { get; set; }
}
