using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;

/// <summary>
/// Room member data: room id and level, current and maximum member counts, a manage-right flag, and
/// a BlackListMember list. The two counts are separate keys, and nothing here keeps current within
/// maximum.
/// </summary>
public class GetBlackListData
{
    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }

    [JsonProperty("currentRoomMembersSize")]
    public int currentRoomMembersSize { get; set; }

    [JsonProperty("maxRoomMembers")]
    public int maxRoomMembers { get; set; }

    [JsonProperty("hasManageRight")]
    public bool hasManageRight { get; set; }

    [JsonProperty("members")]
    public List<BlackListMember> members { get; set; }
}
