/*
 * Newtonsoft.Json fills these three integers from a pass-state reply; any key the reply leaves out
 * stays 0.
 */
using Newtonsoft.Json;

public class GetPerfectPassStateResponse
{
    // 用户ID
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("passType")]
    public int passType { get; set; }

    [JsonProperty("passState")]
    public int passState { get; set; }
}
