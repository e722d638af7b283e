/*
 * Current and next-level size caps for managers, second owners and members under
 * BaseInfo.memberLimits, with description text and a per-level list. Each cap is read as given,
 * and nothing checks that a next-level value exceeds the current one.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class MemberLimits
{
    [JsonProperty("currentLevelManagerSize")]
    public int currentLevelManagerSize { get; set; }

    [JsonProperty("nextLevelManagerSize")]
    public int nextLevelManagerSize { get; set; }

    [JsonProperty("currentLevelSecondOwnerSize")]
    public int currentLevelSecondOwnerSize { get; set; }

    [JsonProperty("nextLevelSecondOwnerSize")]
    public int nextLevelSecondOwnerSize { get; set; }

    [JsonProperty("currentLevelMemberSize")]
    public int currentLevelMemberSize { get; set; }

    [JsonProperty("nextLevelMemberSize")]
    public int nextLevelMemberSize { get; set; }

    [JsonProperty("nextLevelDesc")]
    public string nextLevelDesc { get; set; }

    [JsonProperty("nextLevelSecondOwnerDesc")]
    public string nextLevelSecondOwnerDesc { get; set; }

    /// <summary>
    /// One entry per room level with its managerSize; order follows the JSON array and is not
    /// sorted here.
    /// </summary>
    [JsonProperty("roomMemberRightsList")]
    public List<RoomMemberRightsList> roomMemberRightsList { get; set; }
}
