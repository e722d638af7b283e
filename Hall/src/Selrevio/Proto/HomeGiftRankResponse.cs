/*
 * Maps one entry of a gift ranking reply: user identity, vip and honor values, a sex code,
 * liangcode with its level, sid, and several image and effect strings.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class HomeGiftRankResponse
    {
        [JsonProperty("uid")]
        public int uid { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("playvip")]
        public int playvip { get; set; }
        /// <summary>
        /// playhonor is declared as a string while playvip is an int, so the honor value keeps the
        /// server's text form and needs parsing before any numeric use.
        /// </summary>
        [JsonProperty("playhonor")]
        public string playhonor { get; set; }
        /// <summary>
        /// 性别 1.男 2女
        /// </summary>
        [JsonProperty("sex")]
        public int sex { get; set; }
        [JsonProperty("liangcode")]
        public int liangcode { get; set; }
        [JsonProperty("lianglevel")]
        public int lianglevel { get; set; }
        [JsonProperty("sid")]
        public int sid { get; set; }
        /// <summary>
        /// 特效动画
        /// </summary>
        [JsonProperty("medal")]
        public string medal { get; set; }
        [JsonProperty("imgurl")]
        public string imgurl { get; set; }
        [JsonProperty("playicon")]
        public string playicon { get; set; }
        [JsonProperty("xiuPic")]
        public string xiuPic { get; set; }
    }
}
