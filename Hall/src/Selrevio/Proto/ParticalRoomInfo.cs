/*
 * Identifies a room by its game typeid and a channel string, with request_webinfo as an int. The
 * C# names are PascalCase, while JsonProperty keeps the lower-case wire keys.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class ParticalRoomInfo
    {
        /// <summary>
        /// 游戏ID
        /// </summary>
        [JsonProperty("typeid")]
        public int Typeid { get;set;}
        /// <summary>
        /// 房间ID
        /// </summary>
        [JsonProperty("channel")]
        public string Channel { get;set;}
        
        /// <summary>
        /// 详情
        /// </summary>
        [JsonProperty("request_webinfo")]
        public int  RequestWebinfo { get; set; }
    }
}
