/*
 * Carries the is_auth flag returned by a real-name authentication call.
 */
using Newtonsoft.Json;
namespace Selrevio
{
	/// <summary>
	/// 实名认证返回
	/// </summary>
	public class ArrainCardAuthResponse
	{
		[JsonProperty("is_auth")]
		public int is_auth { get; set; }
	}
}
