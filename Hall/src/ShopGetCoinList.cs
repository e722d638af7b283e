/*
 * Shapes for a coin list reply: ShopGetCoinListResponse holds a balance, an icon, an explanation
 * text and a list of CoinItem entries, each pairing an integer amount with a price kept as a
 * string.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class CoinItem
{
    [Newtonsoft.Json.JsonProperty("money")]
    public int money {get;set;}
    /// <summary>
    /// Kept as text, unlike the integer money.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("price")]
    public string price { get; set; }
    [Newtonsoft.Json.JsonProperty("icon")]
    public string icon { get; set; }
    [Newtonsoft.Json.JsonProperty("moneyTitle")]
    public string moneyTitle { get; set; }
}

public class ShopGetCoinListResponse
{
    [Newtonsoft.Json.JsonProperty("coin")]
    public string coin { get; set; }
    [Newtonsoft.Json.JsonProperty("diamond_icon")]
    public string diamond_icon { get; set; }

    [Newtonsoft.Json.JsonProperty("explain")]
    public string explain { get; set; }
    [Newtonsoft.Json.JsonProperty("list")]
    public List<CoinItem> list { get; set; }

}
