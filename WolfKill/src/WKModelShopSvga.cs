/*
 * Holds an animation resource reply. WKShopSvgaData carries separate svga and vap locations for pc
 * and app, a list of Selrevio.AttrResponse entries, and picture, size, title and color fields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class WKShopSvgaRoot
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public WKShopSvgaData data { get; set; }
}

public class WKShopSvgaData
{
    [JsonProperty("svga_pc")]
    public string svga_pc { get; set; }

    [JsonProperty("svga_app")]
    public string svga_app { get; set; }

    [JsonProperty("vap_pc_url")]
    public string vap_pc_url { get; set; }

    [JsonProperty("vap_pc_config")]
    public string vap_pc_config { get; set; }

    [JsonProperty("vap_app_url")]
    public string vap_app_url { get; set; }

    /// <summary>
    /// Kept as the raw text from the reply; nothing here checks it against a file.
    /// </summary>
    [JsonProperty("vap_app_md5")]
    public string vap_app_md5 { get; set; }

    [JsonProperty("attr")]
    public List<Selrevio.AttrResponse> attr { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("width")]
    public int width { get; set; }

    [JsonProperty("height")]
    public int height { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("color")]
    public string color { get; set; }

    /// <summary>
    /// Nullable, so a missing or null size stays null instead of becoming 0; read it with HasValue
    /// or a fallback.
    /// </summary>
    [JsonProperty("size")]
    public int? size { get; set; }
}
