/*
 * Defines the JSON shapes for magic gifts bound by Newtonsoft.Json: the opened-gift result, an
 * error-tip pair, a gift-record row and a per-user entry. OpenMagicResponse is the only class that
 * nests another, holding a list of MagicUidResponse under uids; the other three stand alone. All
 * fields bind by the key in their attribute, and a key missing from the payload leaves 0 or null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Selrevio.Proto;

namespace Selrevio.Proto
{
    /// <summary>
    /// 3.42 魔法礼物开启
    /// </summary>
    public class OpenMagicResponse
    {
        /// <summary>
        /// Shares its full key set with MagicGiftItemResponse, so the same JSON can bind to either
        /// class, apart from the element type of uids.
        /// </summary>
        [JsonProperty("id")] public int    id          { get; set; }
        [JsonProperty("title")] public string title     { get; set; }
        [JsonProperty("pic")] public string  pic        { get; set; }
        [JsonProperty("gold_pic")] public string gold_pic  { get; set; }
        [JsonProperty("gifpic")] public string gifpic    { get; set; }
        [JsonProperty("intro")] public string intro     { get; set; }
        [JsonProperty("price")] public int    price     { get; set; }
        [JsonProperty("charm_score")] public int    charm_score    { get; set; }
        [JsonProperty("diamond")] public int    diamond   { get; set; }
        [JsonProperty("uuid")] public int    uuid       { get; set; }
        [JsonProperty("tuid")] public int    tuid       { get; set; }
        /// <summary>
        /// create_time is an int, so a JSON value beyond the int range makes deserialization fail.
        /// </summary>
        [JsonProperty("create_time")] public int    create_time{ get; set; }
        [JsonProperty("app_gif")] public string app_gif    { get; set; }
        [JsonProperty("show_type")] public int    show_type  { get; set; }
        [JsonProperty("giftime")] public int    giftime    { get; set; }
        [JsonProperty("type")] public int    type       { get; set; }
        [JsonProperty("self")] public int    self       { get; set; }
        [JsonProperty("box_num")] public int    box_num    { get; set; }
        [JsonProperty("box_name")] public string box_name   { get; set; }
        [JsonProperty("video_pc_url")] public string video_pc_url     { get; set; }
        [JsonProperty("video_app_url")] public string video_app_url    { get; set; }
        [JsonProperty("video_sound")] public int    video_sound{ get; set; }
        [JsonProperty("video_type")] public int    video_type { get; set; }
        [JsonProperty("tips_type")] public int    tips_type  { get; set; }
        [JsonProperty("vap_pc_url")] public string vap_pc_url     { get; set; }
        [JsonProperty("vap_pc_config")] public string vap_pc_config  { get; set; }
        [JsonProperty("vap_app_url")] public string vap_app_url    { get; set; }
        [JsonProperty("vap_app_md5")] public string vap_app_md5    { get; set; }
        [JsonProperty("gift_type")] public int    gift_type  { get; set; }
        /// <summary>
        /// Null when the payload has no uids key, so callers that iterate it must check for null
        /// first.
        /// </summary>
        [JsonProperty("uids")] public List<MagicUidResponse> uids { get; set; }
        [JsonProperty("tid")] public int    tid        { get; set; }
    }

    /// <summary>
    /// “魔法礼物”赠送错误提示
    /// </summary>
    public class MagicResponseError
    {
        /// <summary>
        /// tips and remark are both plain strings, and either may be null independently of the
        /// other.
        /// </summary>
        [JsonProperty("tips")] public string tips { get; set; }
        [JsonProperty("remark")] public string remark { get; set; }
    }

    /// <summary>
    /// 34. 礼物记录
    /// </summary>
    public class MagicRecordResponse
    {
        /// <summary>
        /// dates stays as text, and nothing here parses it into a date value.
        /// </summary>
        [JsonProperty("dates")] public string dates     { get; set; }
        [JsonProperty("icon")] public string icon      { get; set; }
        [JsonProperty("icon_num")] public int    icon_num { get; set; }
        [JsonProperty("gift")] public string gift      { get; set; }
        [JsonProperty("gift_num")] public int    gift_num { get; set; }
    }

    /// <summary>
    /// One per-user entry inside OpenMagicResponse.uids, pairing a uid and nickname with a count
    /// and a color string.
    /// </summary>
    public class MagicUidResponse
    {
        [JsonProperty("uid")] public int uid { get; set; }

        [JsonProperty("nickname")] public string nickname { get; set; }

        [JsonProperty("num")] public int num { get; set; }

        /// <summary>
        /// color stays as text and is not checked or parsed here.
        /// </summary>
        [JsonProperty("color")] public string color { get; set; }
    }
}
