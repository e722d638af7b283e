using Newtonsoft.Json;

/// <summary>The user of a lottery log entry: the name and the VIP icon shown beside it.</summary>
public class CriticalLogUserinfo
{
    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("vipicon")]
    public string vipicon { get; set; }
}
