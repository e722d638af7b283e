/*
 * Binds a service entry from JSON; every field, price included, is a string, so numeric values are
 * not parsed here.
 */
using Newtonsoft.Json;

public class ServiceResponse {
    [JsonProperty("dtid")]
    public string dtid { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("grading")]
    public string grading { get; set; }

    [JsonProperty("sid")]
    public string sid { get; set; }

    [JsonProperty("price")]
    public string price { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }
}
