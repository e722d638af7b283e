/*
 * Describes one emoji entry read from JSON: an int id, rank and status, plus a url and a title,
 * each bound to its key by JsonProperty.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class AllWheatEmoji
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("url")]
        public string url { get; set; }
        [JsonProperty("rank")]
        public int rank { get; set; }
        [JsonProperty("status")]
        public int status { get; set; }
        [JsonProperty("title")]
        public string title { get; set; }
    }
}
