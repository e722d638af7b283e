/*
 * Json.NET envelope for an image message; the JSON data key is read into responseData, typed
 * ImageMsgResponseData.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class ImageMsgResponse
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        
        [JsonProperty("cid")]
        public int cid { get; set; }
        
        [JsonProperty("uid")]
        public string uid { get; set; }
        
        [JsonProperty("data")]
        public ImageMsgResponseData responseData  { get; set; }
    }
}
