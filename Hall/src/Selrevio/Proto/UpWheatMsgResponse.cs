/*
 * Json.NET shapes for an up-wheat message, field for field the same as the down-wheat ones:
 * UpWheatMsgResponse is the envelope, and its data key fills responseData with status, routing
 * fields and the Userinfo.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class UpWheatMsgResponseData
    {
        [JsonProperty("status")]
        public int status { get; set; }
        
        [JsonProperty("to")]
        public string to { get; set; }
        
        [JsonProperty("type")]
        public string type { get; set; }
        
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
        
        [JsonProperty("version")]
        public string version { get; set; }
       
    }
    
    public class UpWheatMsgResponse
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        
        [JsonProperty("cid")]
        public int cid { get; set; }
        
        /// <summary>
        /// uid is a string, unlike the int uid in BoxToUser and TotalRoomGiftData.
        /// </summary>
        [JsonProperty("uid")]
        public string uid { get; set; }
        
        [JsonProperty("data")]
        public UpWheatMsgResponseData responseData  { get; set; }
    }
}
