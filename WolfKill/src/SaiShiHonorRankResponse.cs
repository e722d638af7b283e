/*
 * Maps an honor-rank list reply: SaiShiHonorRankRoot holds a list of SaiShiHonorRankData rows, and
 * each row nests its own list of SaiShiHonorRankTeamUserId entries with a userId and a name. If
 * the JSON leaves out data or teamUserIds, that list stays null rather than empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


public class SaiShiHonorRankRoot
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public List<SaiShiHonorRankData> data { get; set; }
}

public class SaiShiHonorRankData
{
	[JsonProperty("rank")]
	public int rank { get; set; }

	[JsonProperty("userId")]
	public int userId { get; set; }

	[JsonProperty("name")]
	public string name { get; set; }

	[JsonProperty("headImg")]
	public string headImg { get; set; }

	[JsonProperty("roomId")]
	public int roomId { get; set; }

	[JsonProperty("teamUserIds")]
	public List<SaiShiHonorRankTeamUserId> teamUserIds { get; set; }
}

public class SaiShiHonorRankTeamUserId
{
	[JsonProperty("userId")]
	public int userId { get; set; }

	[JsonProperty("name")]
	public string name { get; set; }
}
