/*
 * One coin requirement per room level, read from BaseInfo.needCoinsLimits with its lock tip text.
 */
using Newtonsoft.Json;

public class BaseInfoNeedCoinsLimit
{
    [JsonProperty("coins")]
    public int coins { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("lockTip")]
    public string lockTip { get; set; }
}
