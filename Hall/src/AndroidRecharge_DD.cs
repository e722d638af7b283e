/*
 * Plain JSON shapes for Newtonsoft deserialization: a recharge response with its list of packages
 * (diamonds, id, money), and a generic root envelope with an error code, message and loosely typed
 * payloads.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class AndroidRechargeResponse_DD {
    [JsonProperty("list")]
    public List<AndroidRechargeListResponse_DD> list { get; set; }

    [JsonProperty("attent")]
    public string attent { get; set; }
    
    [JsonProperty("diamond")]
    public int diamond { get; set; }
}

public class AndroidRechargeListResponse_DD {
    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("id")]
    public string id { get; set; }

    [JsonProperty("money")]
    public int money { get; set; }

}

public class RootMessageResponse_DD
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; } // 因为常在返回中编辑用户ID， 所以英文命名为 cid;

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }
    
    /// <summary>
    /// data and banner stay untyped objects, so callers must convert them to concrete types
    /// themselves.
    /// </summary>
    [JsonProperty("data")]
    public object data { get; set; }

    [JsonProperty("banner")]
    public object banner { get; set; }

    [JsonProperty("usernum")]
    public int usernum { get; set; }
}
