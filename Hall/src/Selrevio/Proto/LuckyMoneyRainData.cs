/*
 * Holds three payload shapes for the events described in the red-envelope field comments.
 * LuckyMoneyMaxData reports who opened an envelope and the amount, LuckyMoneyPackageData gives two
 * urls and a countdown, and LuckyMoneyPackageTextData carries a times count with two message
 * variants.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    /// <summary>
    /// userinfo nests a separate Userinfo object, while nickname and uid also sit at the top level,
    /// so the same person can be described twice.
    /// </summary>
    public class LuckyMoneyMaxData
    {
        /// <summary>
        /// 用户基础信息
        /// </summary>
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
        /// <summary>
        /// 来源：chat 用户聊天栏发送天降红包 broadcast 广播消息
        /// </summary>
        [JsonProperty("from")]
        public string from { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        [JsonProperty("nickname")]
        public string nickname { get; set; }
        /// <summary>
        /// 设置红包拆出的uid
        /// </summary>
        [JsonProperty("uid")]
        public int uid { get; set; }
        /// <summary>
        /// 红包拆出的钱数
        /// </summary>
        [JsonProperty("diamond")]
        public int diamond { get; set; }
        /// <summary>
        /// 是否最佳
        /// </summary>
        [JsonProperty("best")]
        public int best { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [JsonProperty("unit")]
        public string unit { get; set; }
    }


    public class LuckyMoneyPackageData
    {
        [JsonProperty("url")]
        public string url { get; set; }
        [JsonProperty("pc_url")]
        public string pc_url { get; set; }
        /// <summary>
        /// countdown has no unit stated here, and 0 is also what an absent key produces.
        /// </summary>
        [JsonProperty("countdown")]
        public int countdown { get; set; }
    }

    public class LuckyMoneyPackageTextData
    {
        [JsonProperty("times")]
        public int times { get; set; }
        [JsonProperty("msg")]
        public string msg { get; set; }
        [JsonProperty("msg_u3d")]
        public string msg_u3d { get; set; }
    }
}
