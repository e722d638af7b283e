/*
 * A generic code/message reply; data is object, so Newtonsoft.Json leaves it as a JToken or a
 * primitive.
 */
using Newtonsoft.Json;
using UnityEngine;

public class WKRootMessageResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public object data { get; set; }
}
