/*
 * Maps a coin-list reply body: a coin string, an icon, an explanation and a list of WKCoinItem
 * rows.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

//代表获取充值增币列表 
//返回body

public class WKCoinItem
{
    [JsonProperty("money")]
    public int money { get; set; }

    /// <summary>
    /// Bound to string, so a price sent as a JSON number is read as its text form.
    /// </summary>
    [JsonProperty("price")]
    public string price { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }
    
    /// <summary>
    /// 充值页面增币成功 弹窗 超级会员-元宝文案
    /// </summary>
    [JsonProperty("moneyTitle")]
    public string moneyTitle { get; set; }
}

public class WKShopGetCoinListResponse
{
    [JsonProperty("coin")]
    public string coin { get; set; }

    [JsonProperty("diamond_icon")]
    public string diamond_icon { get; set; }

    [JsonProperty("explain")]
    public string explain { get; set; }

    [JsonProperty("list")]
    public List<WKCoinItem> list { get; set; }
}
