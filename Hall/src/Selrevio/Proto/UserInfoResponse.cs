/*
 * Maps a user info reply made of an error code, a list of UserInfoResponsedData entries and a
 * mobile int, with no error_msg key.
 */
using System.Collections.Generic;

namespace Selrevio.Proto
{
	public class UserInfoResponse
	{
		[Newtonsoft.Json.JsonProperty("error")]
		public int error { get; set; }
		[Newtonsoft.Json.JsonProperty("data")]
		public List<UserInfoResponsedData> data { get; set; }
		[Newtonsoft.Json.JsonProperty("mobile")]
		public int mobile { get; set; }
	}
}
