/*
 * Same code, message and object data shape as WKCommonResponse, declared as a separate type.
 */
using Newtonsoft.Json;

/// <summary>
/// 发送请求消息的response
/// </summary>
public class WkSimpleResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public object data { get; set; }
}
