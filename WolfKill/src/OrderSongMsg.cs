/*
 * Models a song-order message from JSON: the song name, the singer's uid and nickname, and a
 * nested userinfo object that Newtonsoft.Json fills as an OrderSongUserinfo.
 */
using Newtonsoft.Json;

public class OrderSongMsg {
    [JsonProperty("song_name")]
    public string song_name { get; set; }
        
    [JsonProperty("singer_uid")]
    public int singer_uid { get; set; }
        
    [JsonProperty("singer_nickname")]
    public string singer_nickname { get; set; }
        
    /// <summary>
    /// Stays null after deserialization when the JSON has no userinfo key, so check it before
    /// reading its members.
    /// </summary>
    [JsonProperty("userinfo")]
    public OrderSongUserinfo userinfo { get; set; }
}

/// <summary>
/// Profile fields of the user in userinfo; avatar, pendant, medal, color and vipicon are held as
/// unparsed strings.
/// </summary>
public class OrderSongUserinfo {
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("playhonor")]
    public int playhonor { get; set; }
        
    [JsonProperty("avatar")]
    public string avatar { get; set; }
        
    [JsonProperty("pendant")]
    public string pendant { get; set; }

    [JsonProperty("medal")]
    public string medal { get; set; }

    [JsonProperty("color")]
    public string color { get; set; }

    [JsonProperty("vipicon")]
    public string vipicon { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("teacher")]
    public int teacher { get; set; }
}
