/*
 * Describes a home-screen item and its play limits as read by Newtonsoft.Json; HomeItem embeds one
 * HomeItemPlayLimit through playLimit, and neither class has behavior.
 */
using Newtonsoft.Json;

public class HomeItemPlayLimit
{
    [JsonProperty("gameType")] public int gameType { get; set; }

    /// <summary>
    /// canPlay and canToast are int flags, so code testing them compares numbers rather than
    /// reading a bool the way it reads useScoreLimit.
    /// </summary>
    [JsonProperty("canPlay")] public int canPlay { get; set; }

    [JsonProperty("canToast")] public int canToast { get; set; }

    [JsonProperty("byLimitType")] public int byLimitType { get; set; }

    [JsonProperty("lockToast")] public string lockToast { get; set; }

    /// <summary>
    /// questToast is object while the other toasts are string, so it keeps any JSON shape and needs
    /// a type check before it is shown.
    /// </summary>
    [JsonProperty("questToast")] public object questToast { get; set; }

    [JsonProperty("unLockToast")] public string unLockToast { get; set; }

    [JsonProperty("useScoreLimit")] public bool useScoreLimit { get; set; }
}

public class HomeItem
{
    [JsonProperty("itemType")] public int itemType { get; set; }

    [JsonProperty("gameType")] public int gameType { get; set; }

    [JsonProperty("roomType")] public int roomType { get; set; }

    [JsonProperty("roomPlayers")] public int roomPlayers { get; set; }

    [JsonProperty("roomTypeName")] public string roomTypeName { get; set; }

    [JsonProperty("gamingPlayers")] public int gamingPlayers { get; set; }

    [JsonProperty("itemBackground")] public string itemBackground { get; set; }

    [JsonProperty("playLimit")] public HomeItemPlayLimit playLimit { get; set; }
}
