/*
 * Wraps a month-card reward reply whose data holds one integer, rewardNum; data is null if the
 * reply omits it.
 */
using Newtonsoft.Json;
using UnityEngine;

public class WKShopMonthCardRed
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public ShopMonthCardRed data { get; set; }
}
public class ShopMonthCardRed
{
    [JsonProperty("rewardNum")]
    public int rewardNum { get; set; }
}
