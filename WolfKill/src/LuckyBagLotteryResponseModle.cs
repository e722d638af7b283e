/*
 * Models the JSON reply of a 贺岁包 lottery draw. LuckyBagLotteryResponse wraps an int code, a
 * message and a LuckyBagLotteryResponseData. That data holds the draw type and a list of
 * LuckyBagLotteryResponseReward, and each reward carries its LuckyBagLotteryResponseGoods.
 * Newtonsoft.Json fills these classes by the key strings in the JsonProperty attributes, so
 * renaming a C# property is harmless but changing an attribute string breaks the mapping.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


/// <summary>
/// 贺岁包 模型
/// </summary>

[Serializable]
public class LuckyBagLotteryResponseData
{
    /// <summary>
    /// 0 单抽 1拾连抽
    /// </summary>
    [JsonProperty("type")]
    public int type { get; set; }
    /// <summary>
    /// 抽取结果
    /// </summary>
    [JsonProperty("rewards")]
    public List<LuckyBagLotteryResponseReward> rewards { get; set; }
}

/// <summary>
/// Keys missing from the reply leave these properties at their defaults: 0 for the ints and null
/// for the strings.
/// </summary>
[Serializable]
public class LuckyBagLotteryResponseGoods
{
    [JsonProperty("appId")]
    public int appId { get; set; }//N,appId
    [JsonProperty("costType")]
    public int costType { get; set; }//N,消耗类型：RMB(1), GEM(2) ,COIN(3), MINE(4), CRYSTAL(5), DEBRIS(6), TICKET(7)
    [JsonProperty("costs")]
    public int costs { get; set; }//Y,价格
    [JsonProperty("icon")]
    public string icon { get; set; }//Y,显示icon
    [JsonProperty("id")]
    public int id { get; set; }//N,资源ID
    [JsonProperty("intro")]
    public string intro { get; set; }//Y,描述 
    [JsonProperty("minIcon")]
    public string minIcon { get; set; }//Y,显示小icon
    [JsonProperty("num")]
    public int num { get; set; }//Y，数量
    [JsonProperty("propType")]
    public string propType { get; set; }//Y，属性
    [JsonProperty("title")]
    public string title { get; set; }//Y,标题
    [JsonProperty("type")]
    public int type { get; set; }//Y,货币(1)、道具(2)、表情(3)、头像框(4)、举牌框(5)、游戏动效（6、7）、动态背景（8）、道具（9）、动态表情（10）、核心碎片（11）、

}

[Serializable]
public class LuckyBagLotteryResponseReward
{
    [JsonProperty("chance")]
    public int chance { get; set; }
    [JsonProperty("endRange")]
    public int endRange { get; set; }
    [JsonProperty("expectValue")]
    public Int64 expectValue { get; set; }
    [JsonProperty("goods")]
    public LuckyBagLotteryResponseGoods goods { get; set; }
    [JsonProperty("id")]
    public int id { get; set; }
    [JsonProperty("rewardType")]
    public int rewardType { get; set; }
    [JsonProperty("startRange")]
    public int startRange { get; set; }
    [JsonProperty("value")]
    public int value { get; set; }
    [JsonProperty("width")]
    public int width { get; set; }
}

[Serializable]
public class LuckyBagLotteryResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public LuckyBagLotteryResponseData data { get; set; }
}
