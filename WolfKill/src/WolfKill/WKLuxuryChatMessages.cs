using Newtonsoft.Json;

// The luxury room's chat channel messages (LuxuryChatRoomMod's message 36), under their JSON names.

/// <summary>A channel message as first read, for its kind (1 chat text).</summary>
public class WK_Msg36BaseData
{
    [JsonProperty("type")]
    public int type { get; set; }
}

/// <summary>A chat text and its sender.</summary>
public class WK_TextMsgResponseData : WK_Msg36BaseData
{
    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("userinfo")]
    public WK_Userinfo userinfo { get; set; }
}

/// <summary>How a chat line shows its sender: name and its colour, VIP icon, medal, avatar frame.</summary>
public class WK_Userinfo
{
    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("color")]
    public string color { get; set; }

    [JsonProperty("vipicon")]
    public string vipicon { get; set; }

    [JsonProperty("medal")]
    public string medal { get; set; }

    [JsonProperty("pendant")]
    public string pendant { get; set; }
}
