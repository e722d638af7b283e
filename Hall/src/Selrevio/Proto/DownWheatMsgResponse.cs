/*
 * Json.NET shapes for a down-wheat message: DownWheatMsgResponse is the outer envelope, and its
 * data key is read into responseData, which carries status, routing fields and the affected
 * Userinfo.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class DownWheatMsgResponseData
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
    
    public class DownWheatMsgResponse
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        
        /// <summary>
        /// cid is read as an int here, while Teaminfo reads its cid as a string.
        /// </summary>
        [JsonProperty("cid")]
        public int cid { get; set; }
        
        [JsonProperty("uid")]
        public string uid { get; set; }
        
        [JsonProperty("data")]
        public DownWheatMsgResponseData responseData  { get; set; }
    }
}
