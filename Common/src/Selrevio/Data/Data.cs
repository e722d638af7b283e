using System;

using Newtonsoft.Json;

namespace Selrevio.Data {
    /// <summary>
    /// Shares its name with the Selrevio.Data namespace. Outside it, write Selrevio.Data.Data or use
    /// an alias.
    /// </summary>
    [Serializable]
    public class Data
    {
        [JsonProperty("gid")] 
        public int gid { get; set; }
        
        [JsonProperty("wolfGameData")] 
        public WolfGameData wolfGameData { get; set; }
        
        [JsonProperty("serverVer")] 
        public string serverVer { get; set; }
    }
}
