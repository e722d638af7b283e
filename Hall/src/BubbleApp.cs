/*
 * Maps one JSON object to a record of background images, icon lists and colours. Newtonsoft.Json
 * fills each property from the key named in its JsonProperty attribute.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class BubbleApp
{
    /// <summary>
    /// The id is nullable, so a missing or null id stays null instead of becoming 0. bgpc_width and
    /// bgpc_height work the same way.
    /// </summary>
    [JsonProperty("id")]
    public int? id { get; set; }

    [JsonProperty("bg")]
    public string bg { get; set; }

    [JsonProperty("bg2x")]
    public string bg2x { get; set; }

    [JsonProperty("bgpc")]
    public string bgpc { get; set; }

    [JsonProperty("bgpc_width")]
    public int? bgpc_width { get; set; }

    [JsonProperty("bgpc_height")]
    public int? bgpc_height { get; set; }

    [JsonProperty("bgpc_color")]
    public string bgpc_color { get; set; }

    [JsonProperty("icon")]
    public List<string> icon { get; set; }

    [JsonProperty("icon_pc")]
    public List<string> icon_pc { get; set; }

    [JsonProperty("text_color")]
    public string text_color { get; set; }
}
