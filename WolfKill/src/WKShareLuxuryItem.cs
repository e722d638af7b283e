/*
 * Maps a share-room list reply: a code, a message and a data list of ShareLuxuryInfo rows, each
 * with a room id, name, avatar, role type, player counts and todaySendShareMsg.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class ShareLuxuryResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<ShareLuxuryInfo> data { get; set; }
}
public class ShareLuxuryInfo
{

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("roomAvatar")]
    public string roomAvatar { get; set; }

    [JsonProperty("roleType")]
    public int roleType { get; set; }

    /// <summary>
    /// roomPlayers and totalPlayers are separate ints taken as sent; nothing here computes a ratio
    /// from them.
    /// </summary>
    [JsonProperty("roomPlayers")]
    public int roomPlayers { get; set; }

    [JsonProperty("totalPlayers")]
    public int totalPlayers { get; set; }

    [JsonProperty("todaySendShareMsg")]
    public int todaySendShareMsg { get; set; }
}
