/*
 * Maps a reply whose data gives roomId, cid, backgroundImgId and matchType as ints, and
 * channelName and typeId as strings. Because typeId is declared string, a numeric JSON value there
 * is stored as its text.
 */
using Newtonsoft.Json;

public class SaiShiCommonBackHallResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public SaiShiCommonBackHallData data { get; set; }
}

public class SaiShiCommonBackHallData
{
    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("channelName")]
    public string channelName { get; set; }

    [JsonProperty("typeId")]
    public string typeId { get; set; }

    [JsonProperty("backgroundImgId")]
    public int backgroundImgId { get; set; }

    [JsonProperty("matchType")]
    public int matchType { get; set; }
}
