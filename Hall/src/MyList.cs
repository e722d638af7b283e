/*
 * One menu entry: a title, type ids, an icon, a red-dot flag and a link, each bound by its
 * JsonProperty key.
 */
using Newtonsoft.Json;

public class MyList
{
    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("reddot")]
    public bool reddot { get; set; }

    [JsonProperty("url")]
    public string url { get; set; }
}
