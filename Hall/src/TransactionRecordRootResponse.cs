/*
 * Models a paged transaction-record response: a menu of type and name pairs, one page of
 * TransactionData rows, and the total, page and totalPage counters.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class TransactionRecordMenu
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }
}

public class TransactionRecordRootResponse
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("menu")]
    public List<TransactionRecordMenu> menu { get; set; }

    [JsonProperty("data")]
    public List<TransactionData> data { get; set; }

    /// <summary>
    /// total, page and totalPage are read as given, and nothing here checks that page falls within
    /// 1 to totalPage.
    /// </summary>
    [JsonProperty("total")]
    public int total { get; set; }

    [JsonProperty("page")]
    public int page { get; set; }

    [JsonProperty("totalPage")]
    public int totalPage { get; set; }
}

public class TransactionData
{
    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("mode")]
    public int mode { get; set; }

    /// <summary>
    /// price and balance are strings, so sums or comparisons need parsing first. mode is the only
    /// numeric field in a row.
    /// </summary>
    [JsonProperty("price")]
    public string price { get; set; }

    [JsonProperty("date")]
    public string date { get; set; }

    [JsonProperty("remark")]
    public string remark { get; set; }

    [JsonProperty("tradeno")]
    public string tradeno { get; set; }

    [JsonProperty("balance")]
    public string balance { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }
}
