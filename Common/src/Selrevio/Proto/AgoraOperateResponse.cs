/*
 * Two Json.NET shapes. SocketData is a message envelope with typeid, type, cid and uid integers
 * and an untyped data list. AgoraOperateResponse is an error code with its message.
 */
using System.Collections.Generic;

namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;

    public class SocketData
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
    
        [JsonProperty("type")]
        public int type { get; set; }
    
        [JsonProperty("cid")]
        public int cid { get; set; }
    
        [JsonProperty("uid")]
        public int uid { get; set; }
    
        /// <summary>
        /// Elements are untyped, so Json.NET turns nested JSON objects into JObject instances and
        /// integers into boxed long values; callers must convert them.
        /// </summary>
        [JsonProperty("data")]
        public List<object> data { get; set; }
    }

    public class AgoraOperateResponse
    {
        [JsonProperty("error")]
        public int error { get; set; }
    
        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
    }
}
