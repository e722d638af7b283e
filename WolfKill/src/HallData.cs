/*
 * Binds a JSON object whose roomInfos array becomes a list of HallRoomInfo rows, each a flat set
 * of strings and int counters keyed by JsonProperty names. A missing roomInfos key leaves the list
 * null rather than empty.
 */
using System.Collections.Generic;

[System.Serializable()]
public class HallData
{
    [Newtonsoft.Json.JsonProperty("roomInfos")]
    public List<HallRoomInfo> roomInfos { get; set; }
}

[System.Serializable()]
public class HallRoomInfo
{
    [Newtonsoft.Json.JsonProperty("cid")]
    public int cid { get; set; }

    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }

    [Newtonsoft.Json.JsonProperty("titleSimple")]
    public string titleSimple { get; set; }

    [Newtonsoft.Json.JsonProperty("titleNaming")]
    public string titleNaming { get; set; }

    [Newtonsoft.Json.JsonProperty("host")]
    public string host { get; set; }

    [Newtonsoft.Json.JsonProperty("hostAvatar")]
    public string hostAvatar { get; set; }

    /// <summary>
    /// typeId is a string, not an int. naming is typed object, so it takes whatever JSON token
    /// arrives. isRec, num and hits are ints.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("typeId")]
    public string typeId { get; set; }

    [Newtonsoft.Json.JsonProperty("naming")]
    public object naming { get; set; }

    [Newtonsoft.Json.JsonProperty("channelName")]
    public string channelName { get; set; }

    [Newtonsoft.Json.JsonProperty("isRec")]
    public int isRec { get; set; }

    [Newtonsoft.Json.JsonProperty("num")]
    public int num { get; set; }

    [Newtonsoft.Json.JsonProperty("hits")]
    public int hits { get; set; }

    [Newtonsoft.Json.JsonProperty("img")]
    public string img { get; set; }

    [Newtonsoft.Json.JsonProperty("gameIcon")]
    public string gameIcon { get; set; }

    [Newtonsoft.Json.JsonProperty("tags")]
    public string tags { get; set; }

    [Newtonsoft.Json.JsonProperty("tagsColor")]
    public string tagsColor { get; set; }
}
