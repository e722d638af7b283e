/*
 * Declares plain data classes that Newtonsoft.Json fills from JSON objects, each property bound
 * through JsonProperty to a key of the same spelling. AcceptRoomData and NetRoot share an error,
 * error_msg and data envelope, differing only in how the payload is typed. TW_InviteMode is a
 * MonoBehaviour with no members.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class InviteInfo
{

    [JsonProperty("date")]
    public string date { get; set; }
    [JsonProperty("areas")]
    public string areas { get; set; }
    [JsonProperty("icon")]
    public string icon { get; set; }
    [JsonProperty("game_icon")]
    public string game_icon { get; set; }
    [JsonProperty("game_title")]
    public string game_title { get; set; }
    [JsonProperty("game_desc")]
    public string game_desc { get; set; }
    [JsonProperty("desc")]
    public string desc { get; set; }
    [JsonProperty("capid")]
    public int capid { get; set; }
    [JsonProperty("nickname")]
    public string nickname { get; set; }
    [JsonProperty("avatar")]
    public string avatar { get; set; }
    [JsonProperty("speech")]
    public string speech { get; set; }
    /// <summary>
    /// The attribute string must match the payload key exactly, spelling included; the C# property
    /// name can change without affecting mapping.
    /// </summary>
    [JsonProperty("speech_durtion")]
    public int speech_durtion { get; set; }
    [JsonProperty("age")]
    public int age { get; set; }
    [JsonProperty("sex")]
    public int sex { get; set; }
    [JsonProperty("fleet_type")]
    public int fleet_type { get; set; }
    [JsonProperty("uid")]
    public int uid { get; set; }
    [JsonProperty("fid")]
    public int fid { get; set; }
    [JsonProperty("cid")]
    public int cid { get; set; }
    [JsonProperty("game_type")]
    public int game_type { get; set; }
    [JsonProperty("type_icon")]
    public string type_icon { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    [JsonProperty("button_title")]
    public string button_title { get; set; }
    [JsonProperty("style_type")]
    public int style_type { get; set; }
}

public class RoomData
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("fleet_channel_name")]
    public string fleet_channel_name { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("live")]
    public int live { get; set; }

    [JsonProperty("fleet_typeid")]
    public int fleet_typeid { get; set; }

    [JsonProperty("ptype")]
    public int ptype { get; set; }

    [JsonProperty("fid")]
    public int fid { get; set; }
}

public class AcceptRoomData
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    /// <summary>
    /// Deserialized as a nested RoomData; stays null if the key is missing or null.
    /// </summary>
    [JsonProperty("data")]
    public RoomData data { get; set; }
}

public class NetRoot
{
    [JsonProperty("error")]
    public int error { get; set; }
    [JsonProperty("error_msg")]
    public string error_msg { get; set; }
    /// <summary>
    /// Typed as object, so Newtonsoft stores a JObject, JArray or primitive here, and callers must
    /// convert it to a concrete type themselves.
    /// </summary>
    [JsonProperty("data")]
    public object data { get; set; }
}


public class TW_InviteMode : MonoBehaviour
{
}
