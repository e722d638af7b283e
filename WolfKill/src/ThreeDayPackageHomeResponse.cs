/*
 * Maps a ThreeDayPackageHomeRoot reply. Its data holds an int activity id, a description, start
 * and end values, and a list of packages. Each package has string prices, three int status fields,
 * a style object and two nested lists.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class ThreeDayPackageHomeRoot
{
    [JsonProperty("code")]
    public int code { get; set; }
    
    [JsonProperty("message")]
    public string message { get; set; }
    
    [JsonProperty("data")]
    public ThreeDayPackageHomeData data { get; set; }
}

public class ThreeDayPackageHomeData
{
    [JsonProperty("signPackActId")]
    public int signPackActId { get; set; }
    
    [JsonProperty("packageDesc")]
    public string packageDesc { get; set; }
    
    /// <summary>
    /// long rather than int, so values beyond 2,147,483,647, such as 13-digit numbers, fit without
    /// overflow.
    /// </summary>
    [JsonProperty("startTime")]
    public long startTime { get; set; }
    
    [JsonProperty("endTime")]
    public long endTime { get; set; }
    
    [JsonProperty("packages")]
    public List<ThreeDayPackageHomePackage> packages { get; set; }
}

public class ThreeDayPackageHomePackage
{
    [JsonProperty("packageId")]
    public int packageId { get; set; }
    
    [JsonProperty("packageName")]
    public string packageName { get; set; }
    
    [JsonProperty("packageSelling")]
    public string packageSelling { get; set; }
    
    /// <summary>
    /// Prices are strings, so they keep the server's formatting and need parsing before any
    /// arithmetic or comparison.
    /// </summary>
    [JsonProperty("priceDiscount")]
    public string priceDiscount { get; set; }
    
    [JsonProperty("priceOriginal")]
    public string priceOriginal { get; set; }
    
    /// <summary>
    /// The status fields are ints, so a missing key reads as 0 and cannot be told apart from an
    /// explicit 0.
    /// </summary>
    [JsonProperty("signStatus")]
    public int signStatus { get; set; }
    
    [JsonProperty("reddotStatus")]
    public int reddotStatus { get; set; }
    
    [JsonProperty("selectStatus")]
    public int selectStatus { get; set; }
    
    [JsonProperty("packageStyle")]
    public ThreeDayPackageHomePackageStyle packageStyle { get; set; }
    
    [JsonProperty("subPackages")]
    public List<ThreeDayPackageHomeSubPackage> subPackages { get; set; }
    
    [JsonProperty("goodsSetVos")]
    public List<ThreeDayPackageHomeGoodsSet> goodsSetVos { get; set; }
}
