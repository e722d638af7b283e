/*
 * Holds a room recommendation pushed by the server: the channel id and name, the typeid and ptype
 * codes and a live indicator, each bound to its JSON key.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    /// <summary>
    /// 房间推荐消息
    /// </summary>
    public class Msg33_76
    {
        [JsonProperty("cid")]
        public int Cid { get; set; }
        [JsonProperty("channel")]
        public string Channel { get; set; }
        [JsonProperty("typeid")]
        public int Typeid { get; set; }
        [JsonProperty("ptype")]
        public int Ptype { get; set; }
        [JsonProperty("live")]
        public int Live { get; set; }
    }

    

}
