/*
 * Maps one song sheet entry: id, name, owner uid, sort order, creation time, status, a default
 * marker, a song count and the booleans isIn and canAdd.
 */
using Newtonsoft.Json;


namespace Selrevio
{
    
    public class SongSheetInfo {
        [JsonProperty("id")]
        public int id {get;set;}
        [JsonProperty("name")]
        public string name {get;set;}
        [JsonProperty("uid")]
        public int uid {get;set;}
        [JsonProperty("sort")]
        public int sort {get;set;}
        [JsonProperty("created_at")]
        public string created_at {get;set;}
        [JsonProperty("status")]
        public int status {get;set;}
        /// <summary>
        /// The @ prefix lets the C# keyword serve as a property name, while the JSON key stays
        /// "default".
        /// </summary>
        [JsonProperty("default")]
        public int @default {get;set;}
        [JsonProperty("isIn")]
        public bool isIn {get;set;}
        [JsonProperty("count")]
        public int count {get;set;}
        [JsonProperty("canAdd")]
        public bool canAdd {get;set;}
    }
}
