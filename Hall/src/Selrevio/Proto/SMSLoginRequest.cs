/*
 * Serializes an SMS login under the short keys t and c. tel is a long so that values past int's
 * 2,147,483,647 limit fit.
 */
namespace Selrevio.Proto
{
	public class SMSLoginRequest
	{
		[Newtonsoft.Json.JsonProperty("t")]
		public long tel { get; set; }
		[Newtonsoft.Json.JsonProperty("c")]
		public int code { get; set; }
	}
}
