/*
 * Binds a JSON object's uid, position and charm keys to int properties.
 */
using Newtonsoft.Json;

public class CharmResponse {
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("position")]
    public int position { get; set; }

    [JsonProperty("charm")]
    public int charm { get; set; }
}
