using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// data is null when the key is missing or null, so check it before use.
/// </summary>
public class WKPassportBannerResponse
{
    /// <summary>
    /// 错误码
    /// </summary>
    [JsonProperty("code")]
    public int code { get; set; }

    /// <summary>
    /// 错误消息
    /// </summary>
    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// 数据体
    /// </summary>
    [JsonProperty("data")]
    public WKPassportBannerData data { get; set; }
}

/// <summary>
/// banners is null when absent. openSn is 0 when absent.
/// </summary>
public class WKPassportBannerData
{
    /// <summary>
    /// 通行证开放sn
    /// </summary>
    [JsonProperty("openSn")]
    public int openSn { get; set; }

    /// <summary>
    /// 通行证列表
    /// </summary>
    [JsonProperty("banners")]
    public List<WKPassportBanner> banners { get; set; }
}

/// <summary>
/// redDot is null when the key is absent. hasBuy is an int, so compare it against a value.
/// </summary>
public class WKPassportBanner
{
    /// <summary>
    /// 通行证类型
    /// (1.默认通行证,2.季度通行证,3.注册时的默认通行证,4.国庆通行证,5.基础课体验通行证,
    /// 6.基础课通行证,7.文科词性运算重构通行证,8.小学数学通行证,9.初中数学通行证,
    /// 10.高一数学预学班体验通行证,11.高一数学预学班通行证,12.理科古诗文重构通行证,
    /// 13.高二数学预学班体验通行证,14.高二数学预学班通行证-电子学,15.高三数学复习体验通行证,
    /// 16.高三数学专题复习通行证,17.政治成就通行证,18.四类人体验通行证,19.四类人成就通行证,
    /// 20.研究生复试人群体验通行证,21.研究生复试人群成就通行证,22.研究生考试人群体验通行证,
    /// 23.研究生考试人群成就通行证,24.四六级体验通行证,25.四六级成就通行证,26.小学免费公开课，27.分数段定制课)
    /// </summary>
    [JsonProperty("actType")]
    public int actType { get; set; }

    /// <summary>
    /// 通行证sn
    /// </summary>
    [JsonProperty("sn")]
    public int sn { get; set; }

    /// <summary>
    /// 通行证名称
    /// </summary>
    [JsonProperty("passName")]
    public string passName { get; set; }

    /// <summary>
    /// 红点
    /// </summary>
    [JsonProperty("redDot")]
    public PassportRedDot redDot { get; set; }

    /// <summary>
    /// 是否可以购买
    /// </summary>
    [JsonProperty("hasBuy")]
    public int hasBuy { get; set; }
}
