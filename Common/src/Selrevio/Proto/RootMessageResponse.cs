/*
 * Holds a server reply envelope: an int error code with its message, a room id, a user count, and
 * data, banner and owner kept as untyped parsed JSON that the caller must interpret.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class RootMessageResponse
    {
        [JsonProperty("error")]
        public int error { get; set; }
        [JsonProperty("cid")]
        public int cid { get; set; }
        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
        /// <summary>
        /// 消息列表
        /// </summary>
        [JsonProperty("data")]
        public object data { get; set; }
        [JsonProperty("banner")]
        public object banner { get; set; }
        [JsonProperty("usernum")]
        public int usernum { get; set; }
        [JsonProperty("owner")]
        public object owner { get; set; }
    }
}
