/*
 * Maps the JSON boat state held in WolfGameData.boatInfo. Any key missing from the payload leaves
 * its property at the default of zero, false or null.
 */
using System;

using Newtonsoft.Json;

namespace Selrevio.Data {
    [Serializable]
    public class BoatInfo
    {
        /// <summary>
        /// Typed as object, so a JSON object or array here stays an untyped Json.NET value, unlike
        /// the typed Pos in S_PlayerInfo.
        /// </summary>
        [JsonProperty("pos")] 
        public object pos { get; set; }
        
        [JsonProperty("pId")] 
        public int pId { get; set; }
        
        [JsonProperty("wharfStart")] 
        public bool wharfStart { get; set; }
        
        [JsonProperty("wharfEnd")] 
        public bool wharfEnd { get; set; }
        
        [JsonProperty("isAlive")] 
        public bool isAlive { get; set; }
        
        [JsonProperty("followUids")] 
        public object followUids { get; set; }
    }
}
