/*
 * Describes recharge option lists for each platform, plus a banner record. AndroidRechargeResponse
 * holds rows keyed by a string id, with diamond and money as ints. IosRechargeResponse holds rows
 * keyed by a string pid, plus title, desc, balance, actid and explain text. BannerResponse stands
 * apart, with a jump type, its target value, an image, a sort order, a start timestamp and a state
 * code.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace Selrevio.Proto
{
    public class AndroidRechargeResponse
    {
        [JsonProperty("list")]
        public List<AndroidRechargeListResponse> list { get; set; }
        [JsonProperty("attent")]
        public string attent { get; set; }
    }

    public class IosRechargeResponse
    {
        /// <summary>
        /// 上标题
        /// </summary>
        [JsonProperty("title")]
        public string title { get; set; }

        /// <summary>
        /// 下标题
        /// </summary>
        [JsonProperty("desc")]
        public string desc { get; set; }

        /// <summary>
        /// balance is a string, so any arithmetic needs parsing first, and an absent key leaves it
        /// null.
        /// </summary>
        [JsonProperty("balance")]
        public string balance { get; set; }

        [JsonProperty("list")]
        public List<IosRechargeListResponse> list { get; set; }
        /// <summary>
        /// 优惠Tips
        /// </summary>
        [JsonProperty("attent")]
        public string attent { get; set; }
        [JsonProperty("actid")]
        public int actid { get; set; }
        /// <summary>
        /// 每充值多少送多少
        /// </summary>
        [JsonProperty("explain")]
        public string explain { get; set; }
    }

    /// <summary>
    /// typeid chooses the jump action and value carries its argument as text, so value must be read
    /// differently for each typeid. Codes that are not listed are kept as received, with no check.
    /// </summary>
    public class BannerResponse
    {
        //
        // 摘要:
        //     Banner 编号
        [JsonProperty("id")]
        public int id { get; set; }
        //
        // 摘要:
        //     触发类型 0（返回不可用） 1、跳转活动页 2、跳转钱包 4、跳转礼物商城 5、跳转道具商城 6、跳转房间 7、跳转个人中心 8、跳转会员商城 9、跳转我的会员 10、jump
        //     uwin 11、跳转社区 12、跳转探索 13、跳转h5页
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        //
        // 摘要:
        //     触发类型对应的跳转值
        [JsonProperty("value")]
        public string value { get; set; }
        //
        // 摘要:
        //     图片链接
        [JsonProperty("pic")]
        public string pic { get; set; }
        //
        // 摘要:
        //     排序
        [JsonProperty("sort")]
        public int sort { get; set; }
        //
        // 摘要:
        //     标题
        [JsonProperty("title")]
        public string title { get; set; }
        //
        // 摘要:
        //     描述信息
        [JsonProperty("describe")]
        public string describe { get; set; }
        //
        // 摘要:
        //     有效期开始时间戳
        [JsonProperty("stime")]
        public int stime { get; set; }
        //
        // 摘要:
        //     状态 0（审核中） 1（审核通过未上架） 2（正常可见不在有效期内） 3（正常可见在有效期内）
        [JsonProperty("state")]
        public int state { get; set; }
    }

    public class AndroidRechargeListResponse
    {
        [JsonProperty("diamond")]
        public int diamond { get; set; }
        /// <summary>
        /// The Android row id is a string, like the iOS pid, so numeric-looking ids compare as
        /// text.
        /// </summary>
        [JsonProperty("id")]
        public string id { get; set; }
        [JsonProperty("money")]
        public int money { get; set; }
    }

    public class IosRechargeListResponse
    {
        [JsonProperty("pid")]
        public string pid { get; set; }
        [JsonProperty("price")]
        public int price { get; set; }
        [JsonProperty("title")]
        public string title { get; set; }
        /// <summary>
        /// num is a float, so fractional amounts fit here, unlike the int fields price and
        /// reward_num next to it.
        /// </summary>
        [JsonProperty("num")]
        public float num { get; set; }
        [JsonProperty("desc")]
        public string desc { get; set; }
        [JsonProperty("reward_num")]
        public int reward_num { get; set; }
    }
}
