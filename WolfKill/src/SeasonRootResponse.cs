/*
 * Maps the current season reply: SeasonRootResponse wraps SeasonData, which has a season id and a
 * start and end time. The times are stored as long so they can hold values too large for int.
 */
using Newtonsoft.Json;

public class SeasonRootResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public SeasonData data { get; set; }
}

public class SeasonData
{
    [JsonProperty("seasonId")]
    public int seasonId { get; set; }

    [JsonProperty("startTime")]
    public long startTime { get; set; }

    [JsonProperty("endTime")]
    public long endTime { get; set; }
}
