using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 选择领取 模型
/// </summary>

[Serializable]
public class ThreeDayPackageRewardRoot
{
    /// <summary>
    /// This is the code/message/data envelope shared by the other responses here. data stays null
    /// when the reply omits it or sends null, so null-check it before use.
    /// </summary>
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public ThreeDayPackageRewardData data { get; set; }
}

/// <summary>
/// The chosen reward package. packageIndex lists values 1 to 4; a missing key leaves 0, which
/// matches none of them.
/// </summary>
[Serializable]
public class ThreeDayPackageRewardData
{
    /// <summary>
    /// 礼包ID
    /// </summary>
    [JsonProperty("packageId")]
    public int packageId { get; set; }

    /// <summary>
    /// 礼包名称
    /// </summary>
    [JsonProperty("packageName")]
    public string packageName { get; set; }

    /// <summary>
    /// 等级礼包 1:一等 2:二等 3:三等 4:四等
    /// </summary>
    [JsonProperty("packageIndex")]
    public int packageIndex { get; set; }

    /// <summary>
    /// 售价
    /// </summary>
    [JsonProperty("packageSelling")]
    public string packageSelling { get; set; }

    /// <summary>
    /// 优惠价格
    /// </summary>
    [JsonProperty("priceDiscount")]
    public string priceDiscount { get; set; }

    /// <summary>
    /// 原价
    /// </summary>
    [JsonProperty("priceOriginal")]
    public string priceOriginal { get; set; }

    /// <summary>
    /// 推荐状态 0:未推荐 1:已推荐
    /// </summary>
    [JsonProperty("recStatus")]
    public int recStatus { get; set; }

    /// <summary>
    /// 红点状态 0:不显示红点 1:显示红点
    /// </summary>
    [JsonProperty("reddotStatus")]
    public int reddotStatus { get; set; }

    /// <summary>
    /// 选中状态 0:未选中 1:选中
    /// </summary>
    [JsonProperty("selectStatus")]
    public int selectStatus { get; set; }

    /// <summary>
    /// 礼包 物品列表
    /// </summary>
    [JsonProperty("goodsSetVos")]
    public List<ThreeDayPackageRewardGoodsSet> goodsSetVos { get; set; }

}

/// <summary>
/// Same keys as ThreeDayPackageHomeGoodsSet, without the description, effect, type-name and new
/// flags. Those keys are dropped if the server sends them.
/// </summary>
[Serializable]
public class ThreeDayPackageRewardGoodsSet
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

}
