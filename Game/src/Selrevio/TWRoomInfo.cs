/*
 * Maps a JSON object with typeid, backTo, cid and channel onto TWRoomInfo; here typeid is a
 * string, unlike the int typeid in NetResponse.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    /// <summary>
    /// 剧本房间数据
    /// </summary>
    public class TWRoomInfo
    {
        [JsonProperty("typeid")]
        public string typeid { get; set; }

        [JsonProperty("backTo")]
        public int backTo { get; set; }

        [JsonProperty("cid")]
        public int cid { get; set; }

        [JsonProperty("channel")]
        public string channel { get; set; }
    }

}
