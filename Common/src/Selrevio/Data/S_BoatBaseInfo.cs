/*
 * Maps boatBaseInfo as a StartPos and EndPos pair plus an integer seconds value, using the same
 * position types as ClipperCfg.
 */
using System;

using Newtonsoft.Json;

namespace Selrevio.Data {
    [Serializable]
    public class S_BoatBaseInfo
    {
        [JsonProperty("startPos")] 
        public StartPos startPos { get; set; }
        
        [JsonProperty("endPos")] 
        public EndPos endPos { get; set; }
        
        [JsonProperty("seconds")] 
        public int seconds { get; set; }
    }
}
