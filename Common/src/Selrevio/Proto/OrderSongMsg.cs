/*
 * Maps a song-order message: a song name, a singer uid and nickname, and a nested
 * OrderSongUserinfo block of display fields. Json.NET fills each member from the key named in its
 * JsonProperty. Keys absent from the payload leave ints at 0 and strings null.
 */
namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;

    public class OrderSongMsg
    {
        [JsonProperty("song_name")]
        public string song_name { get; set; }
    
        [JsonProperty("singer_uid")]
        public int singer_uid { get; set; }
    
        [JsonProperty("singer_nickname")]
        public string singer_nickname { get; set; }
    
        /// <summary>
        /// Null when the payload has no userinfo key or sends null, so check it before reading its
        /// members.
        /// </summary>
        [JsonProperty("userinfo")]
        public OrderSongUserinfo userinfo { get; set; }
    }

    public class OrderSongUserinfo
    {
        [JsonProperty("uid")]
        public int uid { get; set; }
    
        [JsonProperty("sex")]
        public int sex { get; set; }
    
        [JsonProperty("playhonor")]
        public int playhonor { get; set; }
    
        [JsonProperty("avatar")]
        public string avatar { get; set; }
    
        [JsonProperty("pendant")]
        public string pendant { get; set; }
    
        [JsonProperty("medal")]
        public string medal { get; set; }
    
        [JsonProperty("color")]
        public string color { get; set; }
    
        [JsonProperty("vipicon")]
        public string vipicon { get; set; }
    
        [JsonProperty("nickname")]
        public string nickname { get; set; }
    
        [JsonProperty("teacher")]
        public int teacher { get; set; }
    }
}
