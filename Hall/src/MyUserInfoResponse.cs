/*
 * Models a user profile payload read by Newtonsoft.Json. MyUserInfoResponse is a flat record of
 * account, VIP, balance, link and flag fields, plus a nested Coupon that holds an empty Couponinfo
 * and a list of FootprintList entries. Each value comes from the JSON key in its JsonProperty
 * attribute, so a key that changes on the wire leaves its property at the default. Non-nullable
 * numeric properties read a missing key as 0 and fail on an explicit JSON null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class Coupon
{
    [JsonProperty("error_code")]
    public int error_code { get; set; }

    [JsonProperty("couponinfo")]
    public Couponinfo couponinfo { get; set; }

    [JsonProperty("count")]
    public int count { get; set; }
}

/// <summary>
/// Couponinfo declares no members, so couponinfo deserializes to an empty object and its fields are
/// discarded.
/// </summary>
public class Couponinfo
{
    
}

/// <summary>
/// One element of footprint_list. Its cid and typeid are ints, while MyUserInfoResponse.cid is a
/// string, so convert one side before comparing.
/// </summary>
public class FootprintList
{
    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("channel_name")]
    public string channel_name { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("img_cover")]
    public string img_cover { get; set; }

    [JsonProperty("game_icon")]
    public string game_icon { get; set; }

    [JsonProperty("host")]
    public string host { get; set; }
}

public class MyUserInfoResponse
{
    /// <summary>
    /// uid is an int, so an id above 2147483647 makes deserialization fail.
    /// </summary>
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("vipuserid")]
    public int vipuserid { get; set; }

    [JsonProperty("viplevel")]
    public int viplevel { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("source")]
    public string source { get; set; }

    [JsonProperty("regtype")]
    public int regtype { get; set; }

    /// <summary>
    /// createtime, timestamp, last_login, ctime and utime are ints, while update_time is a string,
    /// so comparing them needs a conversion first.
    /// </summary>
    [JsonProperty("createtime")]
    public int createtime { get; set; }

    [JsonProperty("timestamp")]
    public int timestamp { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("isteacher")]
    public int isteacher { get; set; }

    [JsonProperty("online")]
    public int online { get; set; }

    /// <summary>
    /// This property is typed as object, so Newtonsoft.Json stores whatever token arrives. That is
    /// a primitive such as a string or long, or a JObject or JArray for structured values.
    /// closesign, desc and video_thumbnail behave the same, so check the runtime type before
    /// casting.
    /// </summary>
    [JsonProperty("onlinetime")]
    public object onlinetime { get; set; }

    [JsonProperty("IDCard")]
    public string IDCard { get; set; }

    [JsonProperty("IDcard_arcrank")]
    public int IDcard_arcrank { get; set; }

    [JsonProperty("dtids")]
    public string dtids { get; set; }

    [JsonProperty("last_login")]
    public int last_login { get; set; }

    [JsonProperty("playvip")]
    public int playvip { get; set; }

    [JsonProperty("playhonor")]
    public int playhonor { get; set; }

    [JsonProperty("cid")]
    public string cid { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("video_thumbnail")]
    public object video_thumbnail { get; set; }

    [JsonProperty("im_online")]
    public int im_online { get; set; }

    [JsonProperty("im_web_online")]
    public int im_web_online { get; set; }

    [JsonProperty("im_ios_online")]
    public int im_ios_online { get; set; }

    [JsonProperty("im_aos_online")]
    public int im_aos_online { get; set; }

    [JsonProperty("signtime")]
    public int signtime { get; set; }

    [JsonProperty("signnum")]
    public int signnum { get; set; }

    [JsonProperty("closesign")]
    public object closesign { get; set; }

    [JsonProperty("desc")]
    public object desc { get; set; }

    [JsonProperty("hobby")]
    public int hobby { get; set; }

    [JsonProperty("hobbysex")]
    public int hobbysex { get; set; }

    [JsonProperty("platform")]
    public int platform { get; set; }

    [JsonProperty("usource")]
    public string usource { get; set; }

    [JsonProperty("ctime")]
    public int ctime { get; set; }

    [JsonProperty("utime")]
    public int utime { get; set; }

    [JsonProperty("update_time")]
    public string update_time { get; set; }

    [JsonProperty("lowerplay")]
    public int lowerplay { get; set; }

    /// <summary>
    /// lowerplayhonor is the only nullable number in this class, so it alone can tell an absent or
    /// null value apart from 0.
    /// </summary>
    [JsonProperty("lowerplayhonor")]
    public int? lowerplayhonor { get; set; }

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
    /// diamond is a long, while money and coins are ints. The string fields diamond_str, coins_str
    /// and currency_str are filled separately from their own keys, and nothing here derives them
    /// from the numbers.
    /// </summary>
    [JsonProperty("diamond")]
    public long diamond { get; set; }

    [JsonProperty("username")]
    public string username { get; set; }

    [JsonProperty("currency")]
    public string currency { get; set; }

    [JsonProperty("money")]
    public int money { get; set; }

    [JsonProperty("cert_name")]
    public string cert_name { get; set; }

    [JsonProperty("cert_no")]
    public string cert_no { get; set; }

    /// <summary>
    /// bind is an int and is paired with the bind_msg text.
    /// </summary>
    [JsonProperty("bind")]
    public int bind { get; set; }

    [JsonProperty("bind_msg")]
    public string bind_msg { get; set; }

    [JsonProperty("person")]
    public int person { get; set; }

    /// <summary>
    /// coupon is null when its key is absent or null, so check it before reading count or
    /// error_code.
    /// </summary>
    [JsonProperty("coupon")]
    public Coupon coupon { get; set; }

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

    [JsonProperty("userGrade")]
    public string userGrade { get; set; }

    [JsonProperty("captain_rank_list")]
    public string captain_rank_list { get; set; }

    [JsonProperty("is_music")]
    public int is_music { get; set; }

    [JsonProperty("support_proxy_charge")]
    public int support_proxy_charge { get; set; }

    [JsonProperty("h5_recharge_link")]
    public string h5_recharge_link { get; set; }
    
    [JsonProperty("h5_recharge_title")]
    public string h5_recharge_title { get; set; }
    
    [JsonProperty("h5_recharge_icon")]
    public string h5_recharge_icon { get; set; }

    [JsonProperty("coins")]
    public int coins { get; set; }

    [JsonProperty("coins_str")]
    public string coins_str { get; set; }

    [JsonProperty("number_str")]
    public string number_str { get; set; }

    [JsonProperty("number_show")]
    public int number_show { get; set; }

    [JsonProperty("diamond_str")]
    public string diamond_str { get; set; }

    [JsonProperty("currency_str")]
    public string currency_str { get; set; }

    [JsonProperty("captain_college")]
    public int captain_college { get; set; }

    /// <summary>
    /// im_switch is an int, the same type as ImSetSwitch.open.
    /// </summary>
    [JsonProperty("im_switch")]
    public int im_switch { get; set; }

    [JsonProperty("is_apply_part_captain")]
    public int is_apply_part_captain { get; set; }

    /// <summary>
    /// footprint_list is null, not empty, when the key is missing. An empty JSON array gives an
    /// empty list.
    /// </summary>
    [JsonProperty("footprint_list")]
    public List<FootprintList> footprint_list { get; set; }

    [JsonProperty("is_caution")]
    public int is_caution { get; set; }

    [JsonProperty("is_vip_relegation")]
    public int is_vip_relegation { get; set; }

    [JsonProperty("shareElement")]
    public int shareElement { get; set; }
}
