/*
 * Generic response envelopes in two naming schemes: code/message in WKCommonResponse and
 * WKCommonPictureTipsResponse, and error/error_msg in WKCommonRootResponse. Json.NET fills data
 * typed as object with a JObject or JArray for object or array values, so callers must convert it
 * themselves.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class WKCommonResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public object data { get; set; }
}

public class WKCommonRootResponse
{
    [JsonProperty("error")]
    public int error { get; set; }
    [JsonProperty("error_msg")]
    public string error_msg { get; set; }
    [JsonProperty("data")]
    public object data { get; set; }
}



public class WKCommonPictureTipsResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public WKCommonPictureTips data { get; set; }
}

/// <summary>
/// A pop-up description made of an id, a button label and an ordered list of typed pictures.
/// </summary>
public class WKCommonPictureTips
{
    [JsonProperty("popId")]
    public int popId { get; set; }
    /// <summary>
    /// button
    /// </summary>
    [JsonProperty("buttonText")]
    public string buttonText { get; set; }
    /// <summary>
    /// picture
    /// </summary>
    [JsonProperty("content")]
    public List<WKCommonPicture> content { get; set; }
}

public class WKCommonPicture
{
    [JsonProperty("type")]
    public int type { get; set; }
    [JsonProperty("url")]
    public string url { get; set; }
}
