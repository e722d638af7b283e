using Newtonsoft.Json;

/// <summary>
/// Describes one entry of BaseInfo.roomRightsDesc: a numeric rightCode and rightLevel plus field,
/// name, toast and description strings, all read by key with no validation.
/// </summary>
public class BaseInfoRoomRightsDesc
{
    [JsonProperty("rightCode")]
    public int rightCode { get; set; }

    [JsonProperty("rightField")]
    public string rightField { get; set; }

    [JsonProperty("rightName")]
    public string rightName { get; set; }

    [JsonProperty("rightLevel")]
    public int rightLevel { get; set; }

    [JsonProperty("rightToast")]
    public string rightToast { get; set; }

    [JsonProperty("rightDesc")]
    public string rightDesc { get; set; }
}
