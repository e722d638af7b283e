/*
 * Json.NET shape for one room gift as a flat record. It holds ids for room, uid, teacherid and
 * gift, then per-platform media sources (svga_pc/svga_app, video_pc_url/video_app_url, and
 * vap_pc_url/vap_app_url with a pc config and an app md5). It also carries a wheat gif with its
 * frame count, an attr list, and the giftime and is_gift ints.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class TotalRoomGiftData
    {
        [JsonProperty("cid")]
        public int cid { get; set; }
        
        [JsonProperty("uid")]
        public int uid { get; set; }
        
        [JsonProperty("teacherid")]
        public int teacherid { get; set; }
        
        [JsonProperty("giftid")]
        public int giftid { get; set; }
        
        [JsonProperty("svga_pc")]
        public string svga_pc { get; set; }
        
        [JsonProperty("svga_app")]
        public string svga_app { get; set; }
        
        [JsonProperty("pathpic")]
        public string pathpic { get; set; }
        
        /// <summary>
        /// attr is a list of AttrResponse entries and stays null, not empty, when the key is
        /// absent.
        /// </summary>
        [JsonProperty("attr")]
        public List<AttrResponse> attr  { get; set; }
        
        [JsonProperty("video_pc_url")]
        public string video_pc_url { get; set; }
        
        [JsonProperty("video_app_url")]
        public string video_app_url { get; set; }
        
        [JsonProperty("video_sound")]
        public int video_sound { get; set; }
        
        [JsonProperty("video_type")]
        public int video_type { get; set; }
        
        [JsonProperty("vap_pc_url")]
        public string vap_pc_url { get; set; }
        
        [JsonProperty("vap_pc_config")]
        public string vap_pc_config { get; set; }
        
        [JsonProperty("vap_app_url")]
        public string vap_app_url { get; set; }
        
        [JsonProperty("vap_app_md5")]
        public string vap_app_md5 { get; set; }
        
        [JsonProperty("wheat_gif")]
        public string wheat_gif { get; set; }
        
        /// <summary>
        /// wheat_frames is an int count and defaults to 0 if the key is missing.
        /// </summary>
        [JsonProperty("wheat_frames")]
        public int wheat_frames { get; set; }
        
        [JsonProperty("giftime")]
        public int giftime { get; set; }
        /// <summary>
        /// is_gift is an int rather than a bool, so readers compare it to a number.
        /// </summary>
        [JsonProperty("is_gift")]
        public int is_gift { get; set; }
    }
}
