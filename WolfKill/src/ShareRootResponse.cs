/*
 * Maps a share-friend list reply. It holds a status code, a message and a data array, and each
 * element of that array becomes one ShareFriendInfo row. Members are matched by their JsonProperty
 * keys, not by their member names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class ShareRootResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<ShareFriendInfo> data { get; set; }
}

public class ShareFriendInfo
{

    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("nickName")]
    public string nickName { get; set; }

    [JsonProperty("headImg")]
    public string headImg { get; set; }

    [JsonProperty("online")]
    public int online { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("ratingId")]
    public int ratingId { get; set; }

    [JsonProperty("todaySendShareMsg")]
    public int todaySendShareMsg { get; set; }
}
