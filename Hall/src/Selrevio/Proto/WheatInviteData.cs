/*
 * WheatInviteData nests the SocketData envelope under socket_data. WheatInviteResponse pairs an
 * error code and message with an untyped data value, which Json.NET keeps as a JObject or JArray
 * when it is structured.
 */
namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;

    public class WheatInviteData
    {
        [JsonProperty("socket_data")]
        public SocketData socket_data { get; set; }
    }

    public class WheatInviteResponse
    {
        [JsonProperty("error")]
        public int error { get; set; }
    
        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
    
        [JsonProperty("data")]
        public object data { get; set; }
    }
}
