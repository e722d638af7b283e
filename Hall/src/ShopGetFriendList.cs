/*
 * Maps a paged friend list reply: ShopGetFriendListResponse carries the page number, the page
 * count, a uid and a list of FriendInfo rows, each with a uid, teacherid, nickname and avatar.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendInfo
{
    [Newtonsoft.Json.JsonProperty("uid")]
    public int uid { get; set; }
    [Newtonsoft.Json.JsonProperty("teacherid")]
    public int teacherid { get; set; }
    [Newtonsoft.Json.JsonProperty("nickname")]
    public string nickname { get; set; }
    [Newtonsoft.Json.JsonProperty("avatar")]
    public string avatar { get; set; }
}

public class ShopGetFriendListResponse
{
    /// <summary>
    /// Kept as received; nothing here checks that page lies within totalPage.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("page")]
    public int page { get; set; }
    [Newtonsoft.Json.JsonProperty("totalPage")]
    public int totalPage { get; set; }
    [Newtonsoft.Json.JsonProperty("data")]
    public List<FriendInfo> data { get; set; }
    [Newtonsoft.Json.JsonProperty("uid")]
    public int uid { get; set; }
}
