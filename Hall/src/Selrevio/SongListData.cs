/*
 * Uses the same error, error_msg and untyped data keys as SimpleResponse, plus page and totalPage
 * ints for paging. It is a separate class, so the two cannot be used in place of each other in
 * code.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class SongListData{
        [JsonProperty("error")]
        public int error { get; set; }
        
        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
        [JsonProperty("data")]
        public object data { get; set; }
        [JsonProperty("page")]
        public int page { get; set; }
        
        [JsonProperty("totalPage")]
        public int totalPage { get; set; }
        
    }
}
