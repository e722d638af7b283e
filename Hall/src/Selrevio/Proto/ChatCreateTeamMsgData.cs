/*
 * Json.NET shapes for a chat message that announces a created team. ChatCreateTeamMsgData wraps
 * routing fields (to, type, version), the sender's Userinfo and a nested Teaminfo with the team's
 * details. Every property maps to a lowercase JSON key through JsonProperty.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class ChatCreateTeamMsgData
    {
        [JsonProperty("teaminfo")]
        public Teaminfo teaminfo { get; set; }
        
        [JsonProperty("to")]
        public string to { get; set; }
        
        [JsonProperty("type")]
        public string type { get; set; }
        
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
        
        /// <summary>
        /// version is a string here, while SelfOpenBoxMsgData reads its version key as an int.
        /// </summary>
        [JsonProperty("version")]
        public string version { get; set; }
    }
    
    public class Teaminfo
    {
        [JsonProperty("age")]
        public int age { get; set; }
        
        [JsonProperty("areaname")]
        public string areaname { get; set; }
        
        [JsonProperty("avatar")]
        public string avatar { get; set; }
        
        [JsonProperty("cid")]
        public string cid { get; set; }
        
        [JsonProperty("desc")]
        public string desc { get; set; }
        
        [JsonProperty("fid")]
        public string fid { get; set; }
        
        [JsonProperty("fleetnum")]
        public int fleetnum { get; set; }
        
        /// <summary>
        /// giftid, giftnum and giftpath are typed object, so Json.NET accepts any JSON value here,
        /// including null, and readers must check the runtime type before use.
        /// </summary>
        [JsonProperty("giftid")]
        public object giftid { get; set; }
        
        [JsonProperty("giftnum")]
        public object giftnum { get; set; }
        
        [JsonProperty("giftpath")]
        public object giftpath { get; set; }
        
        [JsonProperty("levelname")]
        public string levelname { get; set; }
        
        [JsonProperty("live")]
        public int live { get; set; }
        
        [JsonProperty("sports")]
        public int sports { get; set; }
        
        [JsonProperty("typeid")]
        public int typeid { get; set; }
    }
}
