/*
 * Holds the fast level-up offer from the season pass home reply: the goods, an int price, maxLevel
 * and canPuyLevel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
public class SeasonPassFastUpLevel
{
    [JsonProperty("goods")]
    public List<WKCommonRewardData> goods { get; set; }

    [JsonProperty("price")]
    public int price { get; set; }

    [JsonProperty("maxLevel")]
    public int maxLevel { get; set; }

    /// <summary>
    /// The key string canPuyLevel must match the server's key exactly; if it doesn't, the value
    /// reads as 0.
    /// </summary>
    [JsonProperty("canPuyLevel")]
    public int canPuyLevel { get; set; }
}
