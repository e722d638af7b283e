/*
 * Envelope for banner toggles: code and message plus a WKChooseTableBanner, whose bannerList holds
 * items with an integer itemType and a des text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class WKChooseTableToggleResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public WKChooseTableBanner data { get; set; }
}
public class WKChooseTableBanner
{
    [JsonProperty("bannerList")]
    public List<WKChooseTableToggle> bannerList { get; set; }
}
public class WKChooseTableToggle
{
    [JsonProperty("itemType")]
    public int itemType { get; set; }
    [JsonProperty("des")]
    public string des { get; set; }
}
