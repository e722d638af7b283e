using Newtonsoft.Json;

/// <summary>
/// Service-charge settings under BaseInfo.coinRoomServiceCharge; enable is a plain int, not a bool,
/// so callers compare it numerically.
/// </summary>
public class CoinRoomServiceCharge
{
    [JsonProperty("enable")]
    public int enable { get; set; }

    [JsonProperty("serviceChargeDesc")]
    public string serviceChargeDesc { get; set; }

    [JsonProperty("serviceChargePushDesc")]
    public string serviceChargePushDesc { get; set; }
}
