/*
 * JSON models for an invite reply: WheatInviteResponse carries an error code, message and untyped
 * data; WheatInviteData wraps a SocketData, whose own data list is also untyped.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


public class WheatInviteData {
    [JsonProperty("socket_data")]
    public SocketData socket_data { get; set; }

}

public class WheatInviteResponse {
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    /// <summary>
    /// Declared as object, so Newtonsoft.Json yields a JSON token here that callers convert to a
    /// concrete type.
    /// </summary>
    [JsonProperty("data")]
    public object data { get; set; }
}

public class WKCrowd {
    [JsonProperty("pic")]
    public string pic { get; set; }
    
    [JsonProperty("title")]
    public string title { get; set; }
}

public class SocketData {
    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("data")]
    public List<object> data { get; set; }
}
