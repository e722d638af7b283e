/*
 * Json.NET shapes for an svga animation message: SvgaMsgResponse is the envelope whose data key
 * fills responseData with the animation type, picture, times value and target uid_list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class SvgaMsgResponseData
    {
        [JsonProperty("type")]
        public string type { get; set; }
        
        [JsonProperty("pic")]
        public string pic { get; set; }
        
        [JsonProperty("times")]
        public int times { get; set; }
        
        /// <summary>
        /// Same four keys and types as WheatSvga, but a separate class, so the two are not
        /// interchangeable in code.
        /// </summary>
        [JsonProperty("uid_list")]
        public List<int> uid_list  { get; set; }
    }

    public class SvgaMsgResponse
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        
        [JsonProperty("type")]
        public int type { get; set; }
        
        [JsonProperty("cid")]
        public int cid { get; set; }
        
        [JsonProperty("data")]
        public SvgaMsgResponseData responseData  { get; set; }
    }
}
