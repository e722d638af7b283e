using Newtonsoft.Json;

/// <summary>
/// One room level paired with its manager count, listed in MemberLimits.roomMemberRightsList.
/// </summary>
public class RoomMemberRightsList
{
    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("managerSize")]
    public int managerSize { get; set; }
}
