/*
 * Json.NET shape for a wheat text expression: a type, an ordered pic_list of picture strings and
 * an int interval.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class WheatTextExpression
    {
        [JsonProperty("type")]
        public string type { get; set; }
        
        [JsonProperty("pic_list")]
        public List<string> pic_list  { get; set; }
        
        [JsonProperty("interval")]
        public int interval { get; set; }
    }
}
