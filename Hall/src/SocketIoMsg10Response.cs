/*
 * Maps a socket message payload: typeid, cid, fid and position integers plus an error code and
 * message, each bound to its key by JsonProperty.
 */
using Newtonsoft.Json;
using UnityEngine;

public class SocketIoMsg10Response
{
    [JsonProperty("typeid")]
    public int typeid { get; set; }
    [JsonProperty("cid")]
    public int cid { get; set; }
    [JsonProperty("fid")]
    public int fid { get; set; }
    [JsonProperty("position")]
    public int position { get; set; }
    [JsonProperty("error")]
    public int error { get; set; }
    [JsonProperty("error_msg")]
    public string error_msg { get; set; }
}
