using Newtonsoft.Json;

/// <summary>
/// Play-limit state for one game type in FollowRoomSearchResponseDatum.playLimit. canPlay and
/// canToast are ints rather than bools, and questToast is an object, so any JSON value loads there.
/// </summary>
public class FollowRoomSearchResponsePlayLimit
{
    [JsonProperty("gameType")]
    public int gameType { get; set; }

    [JsonProperty("canPlay")]
    public int canPlay { get; set; }

    [JsonProperty("canToast")]
    public int canToast { get; set; }

    [JsonProperty("byLimitType")]
    public int byLimitType { get; set; }

    [JsonProperty("lockToast")]
    public string lockToast { get; set; }

    [JsonProperty("questToast")]
    public object questToast { get; set; }

    [JsonProperty("unLockToast")]
    public string unLockToast { get; set; }

    [JsonProperty("useScoreLimit")]
    public bool useScoreLimit { get; set; }
}
