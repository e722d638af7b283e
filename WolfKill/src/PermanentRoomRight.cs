using Newtonsoft.Json;

/// <summary>
/// One right granted at a room level, in BaseInfo.permanentRoomRights; rightsValue is kept as a
/// string, so callers parse it themselves.
/// </summary>
public class PermanentRoomRight
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("rightsType")]
    public int rightsType { get; set; }

    [JsonProperty("rightsValue")]
    public string rightsValue { get; set; }
}
