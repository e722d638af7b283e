/*
 * Wraps one integer state read from the state key; if the key is absent the value stays 0.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class AuctionState
    {
        [JsonProperty("state")]
        public int state { get; set; }
    }
}
