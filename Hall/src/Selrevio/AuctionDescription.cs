/*
 * Carries an auction's content text, money amount, id, uid and url as read from JSON. Because
 * money, id and uid are plain ints, a JSON null or a non-integer value under those keys makes
 * Json.NET throw during deserialization.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class AuctionDescription
    {
        [JsonProperty("content")]
        public string content { get; set; }

        [JsonProperty("money")]
        public int money { get; set; }

        [JsonProperty("id")]
        public int id { get; set; }
        
        [JsonProperty("uid")]
        public int uid { get; set; }
        
        [JsonProperty("url")]
        public string url { get; set; }
    }
}
