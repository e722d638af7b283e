/*
 * Forms the top of a deserialized message: UID, MID, Code and Desc sit beside Data, which holds
 * gid, serverVer and the WolfGameData tree, so one deserialize call builds every nested object.
 */
using System;
using Newtonsoft.Json;

namespace Selrevio.Data {
    /// <summary>
    /// WebSocket 消息包
    /// </summary>
    [Serializable]
    public class Root
    {
        [JsonProperty("UID")] 
        public int UID { get; set; }
        
        [JsonProperty("MID")] 
        public int MID { get; set; }
        
        [JsonProperty("Code")] 
        public int Code { get; set; }
        
        [JsonProperty("Desc")] 
        public string Desc { get; set; }
        
        [JsonProperty("Data")] 
        public Data Data { get; set; }
    }
}
