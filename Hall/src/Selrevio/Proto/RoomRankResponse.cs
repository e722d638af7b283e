using Newtonsoft.Json;

namespace Selrevio.Proto
{
    /// <summary>
    /// score is an int and reads 0 when absent, indistinguishable from a real zero. vipicon, medal
    /// and xiuPic are null when missing.
    /// </summary>
    public class RoomRankResponse
    {
        /// <summary>
        /// uid
        /// </summary>
        [JsonProperty("uid")]
        public int uid { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        [JsonProperty("nickname")]
        public string nickname { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        [JsonProperty("sex")]
        public int sex { get; set; }
        /// <summary>
        /// 会员图标
        /// </summary>
        [JsonProperty("vipicon")]
        public string vipicon { get; set; }
        /// <summary>
        /// 分数
        /// </summary>
        [JsonProperty("score")]
        public int score { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        [JsonProperty("avatar")]
        public string avatar { get; set; }
        /// <summary>
        /// 特效动画
        /// </summary>
        [JsonProperty("medal")]
        public string medal { get; set; }
        [JsonProperty("xiuPic")]
        public string xiuPic { get; set; }
    }
}
