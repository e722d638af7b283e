/*
 * Maps a large user-profile reply from JSON through Newtonsoft.Json: identity and registration
 * fields, online flags for several clients, balances, verification and binding state, recharge
 * links, and nested coupon and footprint data. Most flags are ints with 0 as the default for a
 * missing key, and several loosely shaped fields are typed as object and receive JObject, JArray
 * or a primitive value at runtime. The nested coupon binds to CouponResponse, and footprint_list
 * binds to a list of FootprintList.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class PlayerInfoResponse
    {
        /// <summary>
        /// id
        /// </summary>
        [JsonProperty("uid")]
        public int uid { get; set; }

        /// <summary>
        /// vipuserid and viplevel are separate ints, and nothing here keeps them consistent with
        /// playvip below.
        /// </summary>
        [JsonProperty("vipuserid")]
        public int vipuserid { get; set; }

        [JsonProperty("viplevel")]
        public int viplevel { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [JsonProperty("nickname")]
        public string nickname { get; set; }

        /// <summary>
        /// 设备
        /// </summary>
        [JsonProperty("source")]
        public string source { get; set; }

        /// <summary>
        /// 注册来源
        /// </summary>
        [JsonProperty("regtype")]
        public int regtype { get; set; }

        /// <summary>
        /// 注册时间
        /// </summary>
        [JsonProperty("createtime")]
        public int createtime { get; set; }

        /// <summary>
        /// 当前时间
        /// </summary>
        [JsonProperty("timestamp")]
        public int timestamp { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        [JsonProperty("avatar")]
        public string avatar { get; set; }

        /// <summary>
        /// 是否老师
        /// </summary>
        [JsonProperty("isteacher")]
        public int isteacher { get; set; }

        /// <summary>
        /// 在线
        /// </summary>
        [JsonProperty("online")]
        public int online { get; set; }

        /// <summary>
        /// Typed as object, so its runtime type depends on the JSON token, a number, string,
        /// JObject or JArray, and callers must test it before casting.
        /// </summary>
        [JsonProperty("onlinetime")]
        public object onlinetime { get; set; }

        /// <summary>
        /// IDCard is kept as text; IDcard_arcrank below is a separate int bound to its own key.
        /// </summary>
        [JsonProperty("IDCard")]
        public string IDCard { get; set; }

        [JsonProperty("IDcard_arcrank")]
        public int IDcard_arcrank { get; set; }

        [JsonProperty("dtids")]
        public string dtids { get; set; }

        [JsonProperty("last_login")]
        public int last_login { get; set; }

        /// <summary>
        /// 用户等级
        /// </summary>
        [JsonProperty("playvip")]
        public int playvip { get; set; }

        /// <summary>
        /// playhonor, like lowerplayhonor further down, is untyped and needs a runtime type check
        /// before use.
        /// </summary>
        [JsonProperty("playhonor")]
        public object playhonor { get; set; }

        /// <summary>
        /// cid is a string here while Msg33_Sub89_EnterGame.cid and SingerInfo.cid are int, so
        /// passing it between them needs a parse that can fail.
        /// </summary>
        [JsonProperty("cid")]
        public string cid { get; set; }

        [JsonProperty("sex")]
        public int sex { get; set; }

        [JsonProperty("video_thumbnail")]
        public object video_thumbnail { get; set; }

        /// <summary>
        /// Four separate online flags bind independently, so a check for any client being online
        /// has to test each of them.
        /// </summary>
        [JsonProperty("im_online")]
        public int im_online { get; set; }

        [JsonProperty("im_web_online")]
        public int im_web_online { get; set; }

        [JsonProperty("im_ios_online")]
        public int im_ios_online { get; set; }

        [JsonProperty("im_aos_online")]
        public int im_aos_online { get; set; }

        /// <summary>
        /// The sign fields are all object, so a value like 3 may arrive as a boxed long, not an
        /// int, and a direct cast to int would throw.
        /// </summary>
        [JsonProperty("signtime")]
        public object signtime { get; set; }

        [JsonProperty("signnum")]
        public object signnum { get; set; }

        [JsonProperty("closesign")]
        public object closesign { get; set; }

        /// <summary>
        /// desc, hobby and hobbysex are untyped and may hold a string or a JSON structure depending
        /// on the payload.
        /// </summary>
        [JsonProperty("desc")]
        public object desc { get; set; }

        [JsonProperty("hobby")]
        public object hobby { get; set; }

        [JsonProperty("hobbysex")]
        public object hobbysex { get; set; }

        [JsonProperty("platform")]
        public int platform { get; set; }

        [JsonProperty("usource")]
        public string usource { get; set; }

        [JsonProperty("ctime")]
        public int ctime { get; set; }

        [JsonProperty("utime")]
        public int utime { get; set; }

        /// <summary>
        /// update_time is text while ctime and utime above are ints, so comparing them needs a
        /// conversion.
        /// </summary>
        [JsonProperty("update_time")]
        public string update_time { get; set; }

        [JsonProperty("lowerplay")]
        public int lowerplay { get; set; }

        [JsonProperty("lowerplayhonor")]
        public object lowerplayhonor { get; set; }

        [JsonProperty("vipicon")]
        public string vipicon { get; set; }

        [JsonProperty("age")]
        public int age { get; set; }

        [JsonProperty("neworder")]
        public int neworder { get; set; }

        [JsonProperty("is_captain")]
        public int is_captain { get; set; }

        [JsonProperty("is_new_reg")]
        public int is_new_reg { get; set; }

        /// <summary>
        /// 钻石数量
        /// </summary>
        [JsonProperty("diamond")]
        public long diamond { get; set; }

        [JsonProperty("username")]
        public string username { get; set; }

        /// <summary>
        /// 货币
        /// </summary>
        [JsonProperty("currency")]
        public double currency { get; set; }

        /// <summary>
        /// money is int while diamond above is long and currency is double, so totals mixing them
        /// should be widened to long or double first.
        /// </summary>
        [JsonProperty("money")]
        public int money { get; set; }

        [JsonProperty("cert_name")]
        public string cert_name { get; set; }

        [JsonProperty("cert_no")]
        public string cert_no { get; set; }

        /// <summary>
        /// bind and bind_msg bind separately, so bind_msg may be null even when bind is set.
        /// </summary>
        [JsonProperty("bind")]
        public int bind { get; set; }

        [JsonProperty("bind_msg")]
        public string bind_msg { get; set; }

        /// <summary>
        /// 是否显示约个人
        /// </summary>
        [JsonProperty("person")]
        public int person { get; set; }

        /// <summary>
        /// Null when the coupon key is absent, and its couponinfo inside is untyped as well.
        /// </summary>
        [JsonProperty("coupon")]
        public CouponResponse coupon { get; set; }

        [JsonProperty("invite_type")]
        public int invite_type { get; set; }

        [JsonProperty("invite_img")]
        public string invite_img { get; set; }

        [JsonProperty("invite_url")]
        public string invite_url { get; set; }

        [JsonProperty("manageurl")]
        public string manageurl { get; set; }

        [JsonProperty("workurl")]
        public string workurl { get; set; }

        /// <summary>
        /// userGrade is text and is not parsed into a number here.
        /// </summary>
        [JsonProperty("userGrade")]
        public string userGrade { get; set; }

        /// <summary>
        /// 是否隐藏约组队按钮，  1显示  0隐藏
        /// </summary>
        [JsonProperty("captain_rank_list")]
        public string captain_rank_list { get; set; }

        /// <summary>
        /// 是否是音乐达人，0或者1  0  可申请  1  审核中
        /// </summary>
        [JsonProperty("is_music")]
        public int is_music { get; set; }

        /// <summary>
        /// 0  不支持代充 / 1  支持代充
        /// </summary>
        [JsonProperty("support_proxy_charge")]
        public int support_proxy_charge { get; set; }

        /// <summary>
        /// 外部充值渠道链接 如果为空,继续使用原本的验证
        /// </summary>
        [JsonProperty("h5_recharge_link")]
        public string h5_recharge_link { get; set; }

        /// <summary>
        /// 外部充值渠道触发按钮名称 h5_recharge_link大于0显示
        /// </summary>
        [JsonProperty("h5_recharge_title")]
        public string h5_recharge_title { get; set; }

        /// <summary>
        /// h5_recharge_icon binds on its own, and nothing here ties it to h5_recharge_link being
        /// set.
        /// </summary>
        [JsonProperty("h5_recharge_icon")]
        public string h5_recharge_icon { get; set; }

        /// <summary>
        /// 联赛币数量
        /// </summary>
        [JsonProperty("coins")]
        public int coins { get; set; }

        /// <summary>
        /// coins_str arrives beside the coins count, and nothing here keeps the two in step.
        /// </summary>
        [JsonProperty("coins_str")]
        public string coins_str { get; set; }

        /// <summary>
        /// toper相关展示的字段
        /// </summary>
        [JsonProperty("number_str")]
        public string number_str { get; set; }

        /// <summary>
        /// 是否展示UID行元素
        /// </summary>
        [JsonProperty("number_show")]
        public int number_show { get; set; }

        /// <summary>
        /// Null when the key is missing, so loops over it need a null check.
        /// </summary>
        [JsonProperty("footprint_list")]
        public List<FootprintList> footprint_list { get; set; }

        /// <summary>
        /// diamond_str and currency_str are separate strings from the numeric diamond and currency
        /// fields and are not derived from them here.
        /// </summary>
        [JsonProperty("diamond_str")]
        public string diamond_str { get; set; }

        [JsonProperty("currency_str")]
        public string currency_str { get; set; }

        [JsonProperty("captain_college")]
        public int captain_college { get; set; }

        [JsonProperty("im_switch")]
        public int im_switch { get; set; }

        [JsonProperty("is_apply_part_captain")]
        public int is_apply_part_captain { get; set; }

        [JsonProperty("is_caution")]
        public int is_caution { get; set; }

        [JsonProperty("is_vip_relegation")]
        public int is_vip_relegation { get; set; }

        [JsonProperty("shareElement")]
        public int shareElement { get; set; }

        /// <summary>
        /// error defaults to 0 when the key is absent.
        /// </summary>
        [JsonProperty("error")]
        public int error { get; set; }
    }
}
