/*
 * Holds an app navigation response: the error fields, banner and open flags, the active_num value,
 * and a list of Datum entries under data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class RootGetAppNav
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("is_show_banner")]
    public int is_show_banner { get; set; }

    [JsonProperty("data")]
    public List<Datum> data { get; set; }

    [JsonProperty("open")]
    public int open { get; set; }

    [JsonProperty("active_num")]
    public int active_num { get; set; }
}
