/*
 * Holds one achievement entry as Newtonsoft.Json reads it, and BaseInfo carries a list of these.
 * Each JsonProperty fixes the JSON key, so renaming a C# property leaves the wire name unchanged.
 */
using Newtonsoft.Json;

public class Achievement
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("rankIndex")]
    public int rankIndex { get; set; }

    [JsonProperty("matchId")]
    public int matchId { get; set; }

    [JsonProperty("matchName")]
    public string matchName { get; set; }

    [JsonProperty("matchResult")]
    public string matchResult { get; set; }

    [JsonProperty("matchImg")]
    public string matchImg { get; set; }

    [JsonProperty("homeShow")]
    public int homeShow { get; set; }

    /// <summary>
    /// Held as a 64-bit number while getTime below keeps its text form, so the two are not
    /// interchangeable without conversion.
    /// </summary>
    [JsonProperty("createTime")]
    public long createTime { get; set; }

    [JsonProperty("getTime")]
    public string getTime { get; set; }
}
