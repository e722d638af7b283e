using Newtonsoft.Json;

/// <summary>
/// One user's role in a room, from BaseInfo.permanentRoomRoles. It holds user and room ids, display
/// name and avatar, a numeric roleType with its name, and a giveScore count. createTime is kept as
/// text, as in BaseInfo.
/// </summary>
public class PermanentRoomRole
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("userName")]
    public string userName { get; set; }

    [JsonProperty("userAvatar")]
    public string userAvatar { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roleType")]
    public int roleType { get; set; }

    [JsonProperty("roleName")]
    public string roleName { get; set; }

    [JsonProperty("createTime")]
    public string createTime { get; set; }

    [JsonProperty("giveScore")]
    public int giveScore { get; set; }
}
