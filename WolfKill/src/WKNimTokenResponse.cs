/*
 * Response with an integer error code, an integer accid, and token and appkey strings, each bound
 * to a matching JSON key.
 */
using Newtonsoft.Json;

/// <summary>
/// WKNimTokenResponse用于获取网易云token的response
/// </summary>
public class WKNimTokenResponse
{
    [JsonProperty("error")]
    public int error { get; set; }
    [JsonProperty("accid")]
    public int accid { get; set; }
    [JsonProperty("token")]
    public string token { get; set; }
    [JsonProperty("appkey")]
    public string appkey { get; set; }
}
