/*
 * Describes one magic gift item bound from JSON by Newtonsoft.Json: display fields (title,
 * pictures, intro), integer prices and scores, separate PC and app media URLs, and a list of
 * per-user entries. It uses the same JSON keys as OpenMagicResponse and differs only in the
 * element type of uids, so converting one into the other needs uids mapped separately.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Selrevio.Proto;

namespace Selrevio.Proto
{
    /// <summary>
    /// 魔法数据项
    /// </summary>
    public class MagicGiftItemResponse
    {
        [JsonProperty("id")] public int    id          { get; set; }
        [JsonProperty("title")] public string title     { get; set; }
        [JsonProperty("pic")] public string  pic        { get; set; }
        [JsonProperty("gold_pic")] public string gold_pic  { get; set; }
        [JsonProperty("gifpic")] public string gifpic    { get; set; }
        [JsonProperty("intro")] public string intro     { get; set; }
        /// <summary>
        /// price, charm_score and diamond are int, so a JSON null or a value beyond the int range
        /// makes deserialization fail instead of producing 0.
        /// </summary>
        [JsonProperty("price")] public int    price     { get; set; }
        [JsonProperty("charm_score")] public int    charm_score    { get; set; }
        [JsonProperty("diamond")] public int    diamond   { get; set; }
        [JsonProperty("uuid")] public int    uuid       { get; set; }
        [JsonProperty("tuid")] public int    tuid       { get; set; }
        [JsonProperty("create_time")] public int    create_time{ get; set; }
        [JsonProperty("app_gif")] public string app_gif    { get; set; }
        [JsonProperty("show_type")] public int    show_type  { get; set; }
        [JsonProperty("giftime")] public int    giftime    { get; set; }
        [JsonProperty("type")] public int    type       { get; set; }
        [JsonProperty("self")] public int    self       { get; set; }
        [JsonProperty("box_num")] public int    box_num    { get; set; }
        [JsonProperty("box_name")] public string box_name   { get; set; }
        /// <summary>
        /// The video_* and vap_* fields come in PC and app pairs, and each is bound independently,
        /// so one can be set while its counterpart is null.
        /// </summary>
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
        /// Elements are AucItemUid, whereas OpenMagicResponse.uids uses MagicUidResponse for the
        /// same key, so the per-user shape differs between the two classes.
        /// </summary>
        [JsonProperty("uids")] public List<AucItemUid>uids { get; set; }
        [JsonProperty("tid")] public int    tid        { get; set; }
    }
}
