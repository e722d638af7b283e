/*
 * Json.NET envelopes for the quick-match replies. The cost reply nests a costCoins integer, and
 * the toast reply carries only code and message.
 */
using Newtonsoft.Json;

/// <summary>
/// Dexule快速匹配消耗响应
/// </summary>
public class DexuleQuickMatchingCostResponse
{
	/// <summary>
	/// Public fields rather than properties, which Json.NET maps alike through JsonProperty.
	/// </summary>
	[JsonProperty("code")]
	public int code;
	[JsonProperty("message")]
	public string message;
	[JsonProperty("data")]
	public DexuleQuickMatchingCost data;
}

public class DexuleQuickMatchingCost
{
	[JsonProperty("costCoins")]
	public int costCoins;
}

/// <summary>
/// Dexule快速匹配toast响应
/// </summary>
public class DexuleQuickMatchingToastResponse
{
	[JsonProperty("code")]
	public int code;
	[JsonProperty("message")]
	public string message;
}
