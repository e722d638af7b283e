/*
 * Models a paged announcement list reply. WKAnnoucementResponse carries the current page, the
 * limit and the page counts, together with a list of WKAnnouceItemData entries and a list of
 * WKTypeList id/name pairs. Newtonsoft.Json matches snake_case keys such as title_color and
 * publish_time_int through JsonProperty.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class WKAnnouceItemData
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("title_color")]
    public string title_color { get; set; }

    [JsonProperty("cover_pic")]
    public string cover_pic { get; set; }

    [JsonProperty("is_top")]
    public int is_top { get; set; }

    [JsonProperty("sort")]
    public int sort { get; set; }

    /// <summary>
    /// Kept as raw text; the separate publish_time_int key binds to an int and is not computed from
    /// this string.
    /// </summary>
    [JsonProperty("publish_time")]
    public string publish_time { get; set; }

    [JsonProperty("type_name")]
    public string type_name { get; set; }

    [JsonProperty("h5_url")]
    public string h5_url { get; set; }

    [JsonProperty("publish_time_int")]
    public int publish_time_int { get; set; }

    [JsonProperty("content_all")]
    public string content_all { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

    [JsonProperty("new_pic")]
    public string new_pic { get; set; }
}


public class WKAnnoucementResponse
{
    /// <summary>
    /// Null if the key is missing, and an empty list for an empty array.
    /// </summary>
    [JsonProperty("list")]
    public List<WKAnnouceItemData> list { get; set; }

    [JsonProperty("typeList")]
    public List<WKTypeList> typeList { get; set; }

    [JsonProperty("page")]
    public int page { get; set; }

    [JsonProperty("limit")]
    public int limit { get; set; }

    [JsonProperty("maxPage")]
    public int maxPage { get; set; }

    [JsonProperty("totalPage")]
    public int totalPage { get; set; }
}

public class WKTypeList
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }
}
