/*
 * Wraps a ranking reply: an error as a string, rule text, and data and owner left as untyped
 * parsed JSON for the caller to interpret.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class RootRankResponse
    {
        [JsonProperty("error")]
        public string error { get; set; }
        [JsonProperty("rule_desc")]
        public string rule_desc { get; set; }
        [JsonProperty("data")]
        public object data { get; set; }
        [JsonProperty("owner")]
        public object owner { get; set; }
    }
}
