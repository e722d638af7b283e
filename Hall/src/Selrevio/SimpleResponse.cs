/*
 * Generic JSON reply with an int error code, its message and an untyped data value that Json.NET
 * leaves as a raw JToken.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class SimpleResponse
    {
        [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
        [JsonProperty("data")]
        public object data { get; set; }
    }
}
