/*
 * Wraps a reply envelope with an integer error, a msg string and a data payload typed as object.
 * Newtonsoft.Json fills data with a JObject or JArray for structured payloads, which callers
 * convert to a concrete type afterwards.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class MidPageRootResponse
    {
        /// <summary>
        /// Defaults to 0 when the key is absent, so a missing field cannot be told apart from an
        /// explicit 0.
        /// </summary>
        [JsonProperty("error")]
        public int error { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        [JsonProperty("msg")]
        public string msg { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        [JsonProperty("data")]
        public object data { get; set; }
    }
}
