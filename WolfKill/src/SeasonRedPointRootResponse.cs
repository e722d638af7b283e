/*
 * Maps a reply of three int counters, for passport rewards, daily task rewards and season task
 * rewards, inside the code, message and data envelope; a counter reads as 0 when its key is
 * absent.
 */
using Newtonsoft.Json;

public class SeasonRedPointRoot
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public SeasonRedPointData data { get; set; }
}

public class SeasonRedPointData
{
    [JsonProperty("hasPassportRewardNum")]
    public int hasPassportRewardNum { get; set; }

    [JsonProperty("hasDailyTaskRewardNum")]
    public int hasDailyTaskRewardNum { get; set; }

    [JsonProperty("hasSeasonTaskRewardNum")]
    public int hasSeasonTaskRewardNum { get; set; }
}
