/*
 * Wraps a reply carrying an error code, a list of WKUserInfoResponsedData entries and a mobile
 * integer.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class WKUserInfoResponse {
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("data")]
    public List<WKUserInfoResponsedData> data { get; set; }

    [JsonProperty("mobile")]
    public int mobile { get; set; }
}
