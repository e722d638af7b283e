/*
 * Describes shop replies. WKShopRootResponse wraps WKShopData, which lists package rows
 * (WKShopBaseData) and item rows (WKShopItem), and WKShopBuyItemRoot returns a single WKShopItem
 * as its data. Packages and items both carry goods lists of WKCommonRewardData, along with
 * configName, primaryKey, name, hash and complexIndex keys. Newtonsoft.Json binds each member by
 * its JsonProperty key and leaves omitted members at 0, false or null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class WKShopRootResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public WKShopData data { get; set; }
}

public class WKShopData
{
    /// <summary>
    /// Each list is null when its key is missing, and an empty array gives an empty list.
    /// </summary>
    [JsonProperty("tableShopBases")]
    public List<WKShopBaseData> tableShopBases { get; set; }

    [JsonProperty("tableShopItems")]
    public List<WKShopItem> tableShopItems { get; set; }
}

public class WKShopBaseData
{
    [JsonProperty("sn")]
    public int sn { get; set; }

    [JsonProperty("packageID")]
    public int packageID { get; set; }

    [JsonProperty("packagePrice")]
    public int packagePrice { get; set; }

    /// <summary>
    /// Stored as the integer the reply sends; nothing here applies it to packagePrice.
    /// </summary>
    [JsonProperty("packageDiscount")]
    public int packageDiscount { get; set; }

    [JsonProperty("packageName")]
    public string packageName { get; set; }

    [JsonProperty("packageLimitType")]
    public int packageLimitType { get; set; }

    [JsonProperty("limitPackage")]
    public bool limitPackage { get; set; }

    [JsonProperty("dayFirstWinPackage")]
    public bool dayFirstWinPackage { get; set; }

    [JsonProperty("showPackage")]
    public bool showPackage { get; set; }

    [JsonProperty("dailyPackageID")]
    public int dailyPackageID { get; set; }

    [JsonProperty("monthCard")]
    public bool monthCard { get; set; }

    [JsonProperty("isTop")]
    public int isTop { get; set; }

    [JsonProperty("isSend")]
    public int isSend { get; set; }
    
    /// <summary>
    /// Bound to int, so a numeric string is converted, but non-numeric text makes deserialization
    /// throw.
    /// </summary>
    [JsonProperty("packageSubTitle")]
    public int packageSubTitle { get; set; }

    [JsonProperty("packageLimitNum")]
    public int packageLimitNum { get; set; }

    [JsonProperty("packageBg")]
    public string packageBg { get; set; }

    [JsonProperty("packageSubBg")]
    public string packageSubBg { get; set; }

    [JsonProperty("packageItemBg")]
    public string packageItemBg { get; set; }

    [JsonProperty("packageMarkBg")]
    public string packageMarkBg { get; set; }

    [JsonProperty("packageBgIcon")]
    public string packageBgIcon { get; set; }
    
    [JsonProperty("packageAeTypeNum")]
    public int packageAeTypeNum { get; set; }

    [JsonProperty("status")]
    public int status { get; set; }

    /// <summary>
    /// goods and dailyGoods are separate lists of the same reward type, and either can be null if
    /// its key is absent.
    /// </summary>
    [JsonProperty("goods")]
    public List<WKCommonRewardData> goods { get; set; }

    [JsonProperty("dailyGoods")]
    public List<WKCommonRewardData> dailyGoods { get; set; }

    [JsonProperty("configName")]
    public string configName { get; set; }

    [JsonProperty("primaryKey")]
    public string primaryKey { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    /// <summary>
    /// This is List&lt;object&gt; here but List&lt;int&gt; on WKShopItem. Whole numbers come back
    /// as boxed long values, so the elements need conversion rather than a direct int cast.
    /// </summary>
    [JsonProperty("complexIndex")]
    public List<object> complexIndex { get; set; }

    [JsonProperty("hash")]
    public bool hash { get; set; }
}

public class WKShopItem
{
    [JsonProperty("sn")]
    public int sn { get; set; }

    [JsonProperty("shopItemID")]
    public int shopItemID { get; set; }

    [JsonProperty("itemType")]
    public int itemType { get; set; }

    /// <summary>
    /// itemID is a string while shopItemID is an int; a JSON number sent for itemID is read as its
    /// text.
    /// </summary>
    [JsonProperty("itemID")]
    public string itemID { get; set; }    

    [JsonProperty("itemPrice")]
    public int itemPrice { get; set; }    

    [JsonProperty("itemPriceType")]
    public int itemPriceType { get; set; }    

    [JsonProperty("goods")]
    public List<WKCommonRewardData> goods { get; set; }    

    [JsonProperty("configName")]
    public string configName { get; set; }

    [JsonProperty("primaryKey")]
    public string primaryKey { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("hash")]
    public bool hash { get; set; }

    [JsonProperty("complexIndex")]
    public List<int> complexIndex { get; set; }
}

public class WKShopBuyItemRoot
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// Has the same WKShopItem shape as the list entries; null when the reply carries no data.
    /// </summary>
    [JsonProperty("data")]
    public WKShopItem data { get; set; }
}
