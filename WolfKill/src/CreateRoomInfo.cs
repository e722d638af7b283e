/*
 * Json.NET shapes for the reply to creating a room. CreateRoomInfo_Return is the envelope and
 * CreateRoomInfo_Data holds the room settings. Nothing types the envelope's data as
 * CreateRoomInfo_Data, so that conversion is a separate step after the envelope is read.
 */
using Newtonsoft.Json;

/// <summary>
/// 创建直播间时返回
/// </summary>
public class CreateRoomInfo_Return
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    /// <summary>
    /// Typed as object, so Json.NET stores whatever token arrives (a JObject, a JArray, a plain
    /// value or null) without checking its shape.
    /// </summary>
    [JsonProperty("data")]
    public object data { get; set; }
}

public class CreateRoomInfo_Data
{
    [JsonProperty("cid")]
    public int cid { get; set; }
    [JsonProperty("roomId")]
    public int roomId { get; set; }
    [JsonProperty("roomName")]
    public string roomName { get; set; }
    [JsonProperty("roomType")]
    public int roomType { get; set; }
    [JsonProperty("gameType")]
    public int gameType { get; set; }
    [JsonProperty("gameVersion")]
    public int gameVersion { get; set; }
    /// <summary>
    /// roomTypes and rewardInfo are plain strings here. CreateRoomInfoResponse_RoomInfo reads the
    /// same keys as a list of room types and as a RewardInfo object.
    /// </summary>
    [JsonProperty("roomTypes")]
    public string roomTypes { get; set; }
    [JsonProperty("roomBgImg")]
    public int roomBgImg { get; set; }
    [JsonProperty("pushTeacher")]
    public bool pushTeacher { get; set; }
    [JsonProperty("rewardInfo")]
    public string rewardInfo { get; set; }
    [JsonProperty("rechargeDiamonds")]
    public int rechargeDiamonds { get; set; }
    [JsonProperty("verTypeid")]
    public int verTypeid { get; set; }
}
