/*
 * Deserializes a reply whose data carries a single int state inside the code and message envelope;
 * a missing state reads as 0.
 */
using Newtonsoft.Json;

public class SaiShiHonorEnterStateRoot
{
	[JsonProperty("code")]
	public int code{ get; set; }

	[JsonProperty("message")]
	public string message{ get; set; }

	[JsonProperty("data")]
	public SaiShiHonorEnterStateData data{ get; set; }
}

public class SaiShiHonorEnterStateData
{
	[JsonProperty("state")]
	public int state{ get; set; }
}
