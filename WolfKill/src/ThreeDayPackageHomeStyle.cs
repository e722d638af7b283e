using System;

using System.Collections.Generic;

using Newtonsoft.Json;

using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;


/// <summary>
/// Image fields for one package page, all strings sent by the server. Each ios-prefixed field is
/// its own value beside the default one, and a key missing from the reply leaves that property
/// null.
/// </summary>
[Serializable]
public class ThreeDayPackageHomePackageStyle
{
    /// <summary>
    /// 背景图
    /// </summary>
    [JsonProperty("bgImg")]
    public string bgImg { get; set; }

    /// <summary>
    /// 购买按钮
    /// </summary>
    [JsonProperty("buyBtnImg")]
    public string buyBtnImg { get; set; }

    /// <summary>
    /// 购买按钮(ios)
    /// </summary>
    [JsonProperty("iosBuyBtnImg")]
    public string iosBuyBtnImg { get; set; }

    /// <summary>
    /// 领取按钮
    /// </summary>
    [JsonProperty("recBtnImg")]
    public string recBtnImg { get; set; }

    /// <summary>
    /// 已领取按钮
    /// </summary>
    [JsonProperty("recedBtnImg")]
    public string recedBtnImg { get; set; }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    [JsonProperty("closeBtnImg")]
    public string closeBtnImg { get; set; }

    /// <summary>
    /// 价格图
    /// </summary>
    [JsonProperty("priceImg")]
    public string priceImg { get; set; }

    /// <summary>
    /// 选中 价格图
    /// </summary>
    [JsonProperty("priceSelectedImg")]
    public string priceSelectedImg { get; set; }

    /// <summary>
    /// ios价格图
    /// </summary>
    [JsonProperty("iosPriceImg")]
    public string iosPriceImg { get; set; }

    /// <summary>
    /// ios 选中 价格图
    /// </summary>
    [JsonProperty("iosPriceSelectedImg")]
    public string iosPriceSelectedImg { get; set; }

    /// <summary>
    /// 剩余时间背景图
    /// </summary>
    [JsonProperty("remaindTimeShow")]
    public string remaindTimeShow { get; set; }

    /// <summary>
    /// 道具容器背景图
    /// </summary>
    [JsonProperty("itemBgImg")]
    public string itemBgImg { get; set; }

    /// <summary>
    /// 道具容器已领取背景图
    /// </summary>
    [JsonProperty("itemRecedBgImg")]
    public string itemRecedBgImg { get; set; }

    /// <summary>
    /// 是否展示倒计时
    /// </summary>
    [JsonProperty("countDownShow")]
    public int countDownShow { get; set; }
}
/// <summary>
/// 礼包模型
/// </summary>
[Serializable]
public class ThreeDayPackageHomeSubPackage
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
    /// 签筒状态 1:未签筒 2:已签筒
    /// </summary>
    [JsonProperty("signStatus")]
    public int signStatus { get; set; }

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
    /// 过期时间
    /// </summary>
    [JsonProperty("buyTime")]
    public Int64 buyTime { get; set; }

    /// <summary>
    /// 礼包 物品列表
    /// </summary>
    [JsonProperty("goodsSetVos")]
    public List<ThreeDayPackageHomeGoodsSet> goodsSetVos { get; set; }


}
/// <summary>
/// One item inside a sub-package. Newtonsoft ignores unknown JSON keys by default, so extra fields
/// from the server do not break reading this type.
/// </summary>
[Serializable]
public class ThreeDayPackageHomeGoodsSet
{
    /// <summary>
    /// A JSON number outside int range makes Newtonsoft throw, which fails the whole reply rather
    /// than just this item.
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }//N,资源ID
    [JsonProperty("type")]
    public int type { get; set; }//Y,货币(1)、道具(2)、表情(3)、头像框(4)、举牌框(5)、按笔(6)、
    /// <summary>
    /// costs is an int, while package prices elsewhere in this file are strings, so parse those
    /// before comparing them with it.
    /// </summary>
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
    /// <summary>
    /// Int64 so that values above int.MaxValue (2,147,483,647) still convert. A missing key leaves
    /// 0.
    /// </summary>
    [JsonProperty("newExpireTime")]
    public Int64 newExpireTime { get; set; }//到期时间
    /// <summary>
    /// Both flags read as false when their key is absent.
    /// </summary>
    [JsonProperty("showNew")]
    public bool showNew { get; set; }//是否显示
    [JsonProperty("newGoods")]
    public bool newGoods { get; set; }//是否是新品      
}
