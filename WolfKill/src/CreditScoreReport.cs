/*
 * Json.NET shapes for the report-reason list. CreditScoreReportResponse wraps
 * CreditScoreReport_Data, which holds a list of reasons. Each reason carries a type, a code, a
 * description and a score.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 举报操作行为信息
/// </summary>
public class CreditScoreReport_Data
{
    /// <summary>
    /// Null if the key is missing, so callers iterating it need a null check.
    /// </summary>
    [JsonProperty("reportReasonVos")]
    public List<CreditScoreReport_ReportReasonVo> reportReasonVos { get; set; }
}

/// <summary>
/// 举报理由信息
/// </summary>
public class CreditScoreReport_ReportReasonVo
{
    [JsonProperty("opsType")]
    public int opsType { get; set; }
    [JsonProperty("opsDesc")]
    public string opsDesc { get; set; }
    /// <summary>
    /// Integer taken as sent, and its sign is not constrained here.
    /// </summary>
    [JsonProperty("score")]
    public int score { get; set; }
    [JsonProperty("opsCode")]
    public int opsCode { get; set; }
}

/// <summary>
/// 接口数据响应
/// </summary>
public class CreditScoreReportResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public CreditScoreReport_Data data { get; set; }
}
