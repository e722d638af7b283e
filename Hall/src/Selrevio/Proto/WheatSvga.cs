/*
 * Json.NET shape for a wheat svga effect: an effect type, a picture, a times count and the list of
 * int uids it targets.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class WheatSvga
    {
        [JsonProperty("type")]
        public string type { get; set; }
        
        [JsonProperty("pic")]
        public string pic { get; set; }
        
        [JsonProperty("times")]
        public int times { get; set; }
        
        [JsonProperty("uid_list")]
        public List<int> uid_list  { get; set; }
    }
}
