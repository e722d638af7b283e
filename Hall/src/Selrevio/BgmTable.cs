/*
 * Pairs a numeric tabId with a display name, both bound from JSON by key.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class BgmTable
    {
        [JsonProperty("tabId")]
        public int tabId { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
    }
}
