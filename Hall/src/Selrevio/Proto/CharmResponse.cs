/*
 * A uid, position and charm value read from JSON as integers; a missing key leaves its member at
 * 0.
 */
namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;

    public class CharmResponse
    {
        [JsonProperty("uid")]
        public int uid { get; set; }
    
        [JsonProperty("position")]
        public int position { get; set; }
    
        [JsonProperty("charm")]
        public int charm { get; set; }
    }
}
