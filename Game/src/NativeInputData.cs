/*
 * Holds one JSON message, each lowercase JSON key bound to the property of the same name through
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;

public class NativeInputData
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("result")]
    public string result { get; set; }

    [JsonProperty("textChanged")]
    public string textChanged { get; set; }

    [JsonProperty("tag")]
    public int tag { get; set; }

    [JsonProperty("roomMenuType")]
    public int roomMenuType { get; set; }
}
