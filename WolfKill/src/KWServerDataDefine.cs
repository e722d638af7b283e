/*
 * Plain data classes that Newtonsoft.Json fills from the server's JSON replies: a player profile,
 * room invitations, share links, gift and emoji sending, magic gift lists and details, and
 * tutorial role and rule templates. Most properties carry a JsonProperty attribute naming the wire
 * key, so the C# name and the key can differ while binding still works. Most reply classes share
 * one frame: an int error, an error_msg string and a data member that holds a nested class or a
 * list. No class holds behaviour or shared state, and a key absent from the JSON leaves its member
 * at its default: 0 for numbers and null for strings, objects and lists.
 */
using System.Collections.Generic;
using Common;
using LitJson;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using WolfKill;

/// <summary>
/// One user's profile as a single flat object. It mixes identity, VIP and honor levels, per-client
/// online flags, balances and feature switches. It ends with a bare error code and has no error_msg
/// or data wrapper, so the code and the profile arrive together.
/// </summary>
public class WKPlayerInfoResponse
{
	    /// <summary>
	    /// Newtonsoft matches the attribute string against the JSON key, ignoring case on read.
	    /// Renaming the C# property is harmless, but editing the string breaks binding for that
	    /// field.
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
        /// This and the other time-like fields are plain ints. Newtonsoft raises an error instead
        /// of storing 0 when the JSON holds null, or a number above Int32.MaxValue (2147483647),
        /// for an int member. A key that is simply missing leaves 0.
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
        /// Declared as object, so any JSON shape binds. A string or number becomes the matching
        /// .NET primitive, an object or array becomes a JToken, and readers must check the runtime
        /// type before use. The same holds for video_thumbnail, closesign, desc and gold_process.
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

        /// <summary>
        /// Four separate online flags, one per client kind. Nothing here combines them, so an
        /// online-anywhere check must read each one.
        /// </summary>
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

        /// <summary>
        /// update_time is a string while ctime and utime are ints, so comparing them needs parsing
        /// first.
        /// </summary>
        [JsonProperty("update_time")]
        public string update_time { get; set; }

        [JsonProperty("lowerplay")]
        public int lowerplay { get; set; }

        [JsonProperty("lowerplayhonor")]
        public int lowerplayhonor { get; set; }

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

        [JsonProperty("diamond")]
        public int diamond { get; set; }

        [JsonProperty("username")]
        public string username { get; set; }

        /// <summary>
        /// currency is the only balance typed double, so a fractional amount survives here.
        /// diamond, money and coins are ints.
        /// </summary>
        [JsonProperty("currency")]
        public double currency { get; set; }

        [JsonProperty("money")]
        public int money { get; set; }

        [JsonProperty("cert_name")]
        public string cert_name { get; set; }

        [JsonProperty("cert_no")]
        public string cert_no { get; set; }

        [JsonProperty("bind")]
        public int bind { get; set; }

        [JsonProperty("bind_msg")]
        public string bind_msg { get; set; }

        [JsonProperty("person")]
        public int person { get; set; }

        /// <summary>
        /// Binds a nested CouponResponse object and stays null when the key is missing or null.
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

        /// <summary>
        /// The _str members (coins_str, number_str, diamond_str, currency_str) are separate server
        /// keys. Nothing here derives them from the numeric fields, so the number and its text can
        /// disagree.
        /// </summary>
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
        /// Only the code is carried here, without the error_msg text that the wrapper replies below
        /// include.
        /// </summary>
        [JsonProperty("error")]
        public int error { get; set; }
}

/// <summary>
/// Service listing entry in which every member is a string. price therefore keeps the server's
/// formatting and must be parsed before any arithmetic.
/// </summary>
public class WKServiceResponse
{
	    [JsonProperty("dtid")]
        public string dtid { get; set; }

        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("grading")]
        public string grading { get; set; }

        [JsonProperty("sid")]
        public string sid { get; set; }

        [JsonProperty("price")]
        public string price { get; set; }

        [JsonProperty("unit")]
        public string unit { get; set; }
}

/// <summary>
/// Standard error frame whose data is an object holding a single invite int.
/// </summary>
public class WKRoomLeaderInviteResponse
{
	    [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public WKRoomLeaderShowInviteData data { get; set; }
}

public class WKRoomLeaderShowInviteData
{
	[JsonProperty("invite")]
    public int invite { get; set; }
}

/// <summary>
/// Same frame as WKRoomLeaderInviteResponse, but data is a list of InviteUserInfo directly. An
/// empty JSON array gives an empty list, and a missing key gives null.
/// </summary>
public class WKRoomLeaderInviteListResponse
{
	    [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public List<InviteUserInfo> data { get; set; }
}

/// <summary>
/// Standard error frame whose data is a WKRoomInviteData object rather than a list.
/// </summary>
public class WKRoomInviteResponse
{
	    [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public WKRoomInviteData data { get; set; }
}

/// <summary>
/// Holds a user list plus two int flags for the whole reply. is_invite_im appears here and again on
/// each InviteUserInfo, so a list-level value and a per-user value can both be read.
/// </summary>
public class WKRoomInviteData
{
	[JsonProperty("userList")]
    public List<InviteUserInfo> userList { get; set; }

    [JsonProperty("is_invite_im")]
    public int is_invite_im { get; set; }

    [JsonProperty("is_invite_chat")]
    public int is_invite_chat { get; set; }
}

/// <summary>
/// One user entry shared by both invite replies above.
/// </summary>
public class InviteUserInfo
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("vipicon")]
    public string vipicon { get; set; }

    [JsonProperty("is_invite_im")]
    public int is_invite_im { get; set; }
}

/// <summary>
/// Share payload with a separate URL string per target plus a generic url. Each string is
/// independent, and none falls back to url when missing.
/// </summary>
public class WXShareData
{
	 [JsonProperty("pic")]
     public string pic { get; set; }

     [JsonProperty("title")]
     public string title { get; set; }

     [JsonProperty("content")]
     public string content { get; set; }

     [JsonProperty("qqurl")]
     public string qqurl { get; set; }

     [JsonProperty("qzoneurl")]
     public string qzoneurl { get; set; }

     [JsonProperty("wxzoneurl")]
     public string wxzoneurl { get; set; }

     [JsonProperty("wxurl")]
     public string wxurl { get; set; }

     [JsonProperty("weibourl")]
     public string weibourl { get; set; }

     [JsonProperty("tiebaurl")]
     public string tiebaurl { get; set; }

     [JsonProperty("url")]
     public string url { get; set; }
}

/// <summary>
/// Standard error frame wrapping one WXShareData.
/// </summary>
public class WXShareResponse
{
	    [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public WXShareData data { get; set; }
}

/// <summary>
/// Reply to sending a gift. Besides error and error_msg, it carries an id, the tradenoArr object, a
/// giftinfo object and a list of tips and remark pairs.
/// </summary>
public class WKSendGiftResponse
{
	  	[JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("tradenoArr")]
        public WKTradenoArr tradenoArr { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("giftinfo")]
        public WKGiftinfo giftinfo { get; set; }

        [JsonProperty("data")]
        public List<WKGiftDatum> data { get; set; }
}

/// <summary>
/// One text pair inside the gift reply's data list; list order follows the JSON array.
/// </summary>
public class WKGiftDatum
{
	[JsonProperty("tips")]
    public string tips { get; set; }

    [JsonProperty("remark")]
    public string remark { get; set; }
}

/// <summary>
/// Unlike the other replies, this one reports status through code and message keys, so error or
/// error_msg do not exist on it. data binds a PlayerEmojiResponse.
/// </summary>
public class WKSendEmojiResponse
{
	    [JsonProperty("code")]
        public int code { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        [JsonProperty("data")]
        public PlayerEmojiResponse data { get; set; }
}

public class WKTradenoArr
{
	  	/// <summary>
	  	/// The JSON key is a bare number, which is not a legal C# identifier, so the property takes
	  	/// an underscore prefix and the attribute maps it back. Under Newtonsoft's default
	  	/// settings, any other key in this object is ignored.
	  	/// </summary>
	  	[JsonProperty("3844140")]
        public string _3844140 { get; set; }
}

/// <summary>
/// One magic gift entry: media references (pic, gold_pic, gifpic, app_gif, video and vap URLs),
/// price, charm and diamond values, id fields and a uids list.
/// </summary>
public class WKMagicGiftItemResponse
{
	    [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("pic")]
        public string pic { get; set; }

        [JsonProperty("gold_pic")]
        public string gold_pic { get; set; }

        [JsonProperty("gifpic")]
        public string gifpic { get; set; }

        [JsonProperty("intro")]
        public string intro { get; set; }

        [JsonProperty("price")]
        public int price { get; set; }

        [JsonProperty("charm_score")]
        public int charm_score { get; set; }

        [JsonProperty("diamond")]
        public int diamond { get; set; }

        [JsonProperty("uuid")]
        public int uuid { get; set; }

        [JsonProperty("tuid")]
        public int tuid { get; set; }

        [JsonProperty("create_time")]
        public int create_time { get; set; }

        [JsonProperty("app_gif")]
        public string app_gif { get; set; }

        [JsonProperty("show_type")]
        public int show_type { get; set; }

        [JsonProperty("giftime")]
        public int giftime { get; set; }

        [JsonProperty("type")]
        public int type { get; set; }

        [JsonProperty("self")]
        public int self { get; set; }

        [JsonProperty("box_num")]
        public int box_num { get; set; }

        [JsonProperty("box_name")]
        public string box_name { get; set; }

        [JsonProperty("video_pc_url")]
        public string video_pc_url { get; set; }

        [JsonProperty("video_app_url")]
        public string video_app_url { get; set; }

        [JsonProperty("video_sound")]
        public int video_sound { get; set; }

        [JsonProperty("video_type")]
        public int video_type { get; set; }

        [JsonProperty("tips_type")]
        public int tips_type { get; set; }

        [JsonProperty("vap_pc_url")]
        public string vap_pc_url { get; set; }

        [JsonProperty("vap_pc_config")]
        public string vap_pc_config { get; set; }

        [JsonProperty("vap_app_url")]
        public string vap_app_url { get; set; }

        [JsonProperty("vap_app_md5")]
        public string vap_app_md5 { get; set; }

        [JsonProperty("gift_type")]
        public int gift_type { get; set; }

        /// <summary>
        /// Each WKAucItemUid pairs a uid with a num count. The list is null when the key is
        /// missing.
        /// </summary>
        [JsonProperty("uids")]
        public List<WKAucItemUid> uids { get; set; }

        [JsonProperty("tid")]
        public int tid { get; set; }
}

public class WKAucItemUid
{
	[JsonProperty("uid")]
	public int uid { get; set; }

	[JsonProperty("num")]
	public int num { get; set; }
}

/// <summary>
/// Standard error frame whose data is a list of gift entries; an empty array gives an empty list.
/// </summary>
public class WKMagicGiftResponse
{
	    [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public List<WKMagicGiftItemResponse> data { get; set; }
}

/// <summary>
/// One text segment with its own color string. A list of these, kept in JSON order, appears as
/// contentArr in the detail payload.
/// </summary>
public class WKContentArrResponse
{
	 [JsonProperty("txt")]
     public string txt { get; set; }

     [JsonProperty("color")]
     public string color { get; set; }
}

/// <summary>
/// Detail payload of WKMagicGiftInfoResponse. diamond and number each come as an int plus a
/// separate display string, alongside gold counts, a unit price, text segments and hit fields.
/// </summary>
public class WKMagicGiftInfoDataResponse
{
	 [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("diamond_str")]
    public string diamond_str { get; set; }

    [JsonProperty("number")]
    public int number { get; set; }

    [JsonProperty("number_str")]
    public string number_str { get; set; }

    /// <summary>
    /// The wire key is spelled glod_num, and the attribute must keep that spelling to bind.
    /// </summary>
    [JsonProperty("glod_num")]
    public int glod_num { get; set; }

    [JsonProperty("unit_price")]
    public int unit_price { get; set; }

    [JsonProperty("gold_total")]
    public int gold_total { get; set; }

    /// <summary>
    /// Typed object like the loose profile fields, so its value may be a primitive or a JToken.
    /// </summary>
    [JsonProperty("gold_process")]
    public object gold_process { get; set; }

    [JsonProperty("contentArr")]
    public List<WKContentArrResponse> contentArr { get; set; }

    [JsonProperty("remark")]
    public string remark { get; set; }

    [JsonProperty("is_hit")]
    public int is_hit { get; set; }

    [JsonProperty("hit_tips")]
    public string hit_tips { get; set; }
}

/// <summary>
/// Same frame as WKMagicGiftResponse, but data is one detail object rather than a list.
/// </summary>
public class WKMagicGiftInfoResponse
{
	    [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public WKMagicGiftInfoDataResponse data { get; set; }
}

/// <summary>
/// Uses public fields with no attributes. Newtonsoft still binds public fields by member name, so
/// JSON keys SkillName and SkillDes would fill them.
/// </summary>
public class TutorialSkillInfo
{
    public string SkillName;
    public string SkillDes;
}

/// <summary>
/// Tutorial role template. Each member except skillLst has an attribute, so skillLst binds only
/// from a skillLst key in the JSON and otherwise stays null; roleSkill text is not turned into it
/// here.
/// </summary>
public class TutorialTemplateRole
{
	/// <summary>
	/// Json自增id
	/// </summary>
    [JsonProperty("id")]
    public int id { set; get; }

	/// <summary>
	/// 身份码
	/// </summary>
    [JsonProperty("roleCode")]
    public int roleCode { set; get; }
	
	/// <summary>
	/// 身份名称
	/// </summary>
    [JsonProperty("roleName")]
    public string roleName { set; get; }
	
	/// <summary>
	/// 身份图标
	/// </summary>
    [JsonProperty("roleIcon")]
    public string roleIcon { set; get; }
	
	/// <summary>
	/// 身份简介
	/// </summary>
    [JsonProperty("roleDesc")]
    public string roleDesc { set; get; }
	
	/// <summary>
	/// 身份技能富文本
	/// </summary>
    [JsonProperty("roleSkill")]
    public string roleSkill { set; get; }
	
	/// <summary>
	/// 身份提示
	/// </summary>
    [JsonProperty("roleTip")]
    public string roleTip { set; get; }

	/// <summary>
	/// 阵营
	/// </summary>
    [JsonProperty("roleCamp")]
    public int roleCamp { set; get; }
	
	/// <summary>
	/// 身份类型
	/// </summary>
    [JsonProperty("roleType")]
    public int roleType { set; get; }
	
	/// <summary>
	/// 技能列表
	/// </summary>
	public List<TutorialSkillInfo> skillLst { set; get; }	
}

/// <summary>
/// Tutorial rule template: codes, name, icons, description, a tag string, a tip, a camp code and a
/// maximum player count. It also has two unattributed lists that bind by their own names.
/// </summary>
public class TutorialTemplateInfo
{
	/// <summary>
	/// Json自增id
	/// </summary>
    [JsonProperty("id")]
    public int id { set; get; }

	/// <summary>
	/// 牌局规则码
	/// </summary>
    [JsonProperty("templateCode")]
    public int templateCode { set; get; }
	
	/// <summary>
	/// 牌局规则名称
	/// </summary>
    [JsonProperty("templateName")]
    public string templateName { set; get; }
	
	/// <summary>
	/// 牌局规则图标
	/// </summary>
    [JsonProperty("templateIcon")]
    public string templateIcon { set; get; }
	
	/// <summary>
	/// 牌局规则简介
	/// </summary>
    [JsonProperty("templateDesc")]
    public string templateDesc { set; get; }
	
	/// <summary>
	/// 牌局规则详情图标
	/// </summary>
    [JsonProperty("templateDetailIcon")]
    public string templateDetailIcon { set; get; }
	
	/// <summary>
	/// 牌局规则标签，多个标签，隔开
	/// </summary>
    [JsonProperty("templateTag")]
    public string templateTag { set; get; }
	
	/// <summary>
	/// 牌局规则提示词
	/// </summary>
    [JsonProperty("templateTip")]
    public string templateTip { set; get; }
	
	/// <summary>
	/// 牌局模板阵营领袖码
	/// </summary>
    [JsonProperty("roleCamp")]
    public int roleCamp { set; get; }

	/// <summary>
	/// 牌局规则最多玩家数
	/// </summary>
    [JsonProperty("templatePlayers")]
    public int templatePlayers { set; get; }
	/// <summary>
	/// Nothing in this class fills tagLst from templateTag. It is null unless the JSON holds a
	/// tagLst array or other code assigns it.
	/// </summary>
	public List<string> tagLst { set; get; }
	
	/// <summary>
	/// 技能列表
	/// </summary>
	public List<TutorialSkillInfo> skillLst { set; get; }	
}
