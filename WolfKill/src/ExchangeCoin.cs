/*
 * Json.NET shapes for a coin exchange reply. ExchangeCoinResponse wraps ExchangeCoinData, which
 * pairs an ExchangeFrom with an ExchangeTo. Each of these holds an integer costType and an integer
 * costs.
 */
using Newtonsoft.Json;

/// <summary>
/// 兑换金币数据
/// </summary>
public class ExchangeCoinData
{
    [JsonProperty("exchangeFrom")]
    public ExchangeFrom exchangeFrom { get; set; }

    [JsonProperty("exchangeTo")]
    public ExchangeTo exchangeTo { get; set; }
}

/// <summary>
/// 兑换来源信息
/// </summary>
public class ExchangeFrom
{
    /// <summary>
    /// No per-unit rate is stored. Any rate has to be computed from the two costs values, and that
    /// computation must guard against a zero exchangeFrom.costs.
    /// </summary>
    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }
}

/// <summary>
/// 兑换目标信息
/// </summary>
public class ExchangeTo
{
    /// <summary>
    /// Same fields as ExchangeFrom but a distinct class, so the two are not interchangeable in
    /// code.
    /// </summary>
    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }
}

/// <summary>
/// 兑换金币响应
/// </summary>
public class ExchangeCoinResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public ExchangeCoinData data { get; set; }
}
