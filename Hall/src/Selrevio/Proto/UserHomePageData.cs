/*
 * Shapes two user profile payloads for Newtonsoft.Json. UserHomePageData holds a profile with
 * photos, a voice clip and its duration, a VIP level and icon, follower and like counts, and share
 * texts. UserInfoEditData holds the editable fields together with full option lists built from
 * small types: Glamour, Tag, ProfessionList and Photo, each keyed by an int id. Glamour and Tag
 * mark the chosen options with a selected int. Any key missing from the JSON leaves its property
 * at 0 or null.
 */
using System.Collections.Generic;

namespace Selrevio.Proto
{
 public class UserHomePageData
 {
  [Newtonsoft.Json.JsonProperty("image_photo")]
  public List<string> image_photo { get; set; }
  
  [Newtonsoft.Json.JsonProperty("user_photo")]
  public string user_photo { get; set; }
  
  [Newtonsoft.Json.JsonProperty("age")]
  public int age { get; set; }
  
  [Newtonsoft.Json.JsonProperty("sex")]
  public int sex { get; set; }
  
  [Newtonsoft.Json.JsonProperty("nick_name")]
  public string nick_name { get; set; }
  
  /// <summary>
  /// ctime is kept as the raw string the server sends, and nothing here parses it into a date.
  /// </summary>
  [Newtonsoft.Json.JsonProperty("ctime")]
  public string ctime { get; set; }
  
  [Newtonsoft.Json.JsonProperty("city")]
  public string city { get; set; }
  
  [Newtonsoft.Json.JsonProperty("speech")]
  public string speech { get; set; }
  
  /// <summary>
  /// The key keeps the spelling speech_durtion, and the attribute must match it for the value to
  /// bind.
  /// </summary>
  [Newtonsoft.Json.JsonProperty("speech_durtion")]
  public int speech_durtion { get; set; }
  
  [Newtonsoft.Json.JsonProperty("vip_level")]
  public int vip_level { get; set; }
  
  [Newtonsoft.Json.JsonProperty("vip_icon")]
  public string vip_icon { get; set; }
  
  [Newtonsoft.Json.JsonProperty("uid")]
  public int uid { get; set; }
  
  [Newtonsoft.Json.JsonProperty("is_captain")]
  public int is_captain { get; set; }
  
  [Newtonsoft.Json.JsonProperty("is_uid")]
  public int is_uid { get; set; }
  
  [Newtonsoft.Json.JsonProperty("concern")]
  public int concern { get; set; }
  
  [Newtonsoft.Json.JsonProperty("is_apply_desc")]
  public int is_apply_desc { get; set; }
  
  [Newtonsoft.Json.JsonProperty("desc")]
  public string desc { get; set; }
  
  [Newtonsoft.Json.JsonProperty("fans_num")]
  public int fans_num { get; set; }
  
  [Newtonsoft.Json.JsonProperty("like_num")]
  public int like_num { get; set; }
  
  [Newtonsoft.Json.JsonProperty("share_title")]
  public string share_title { get; set; }
  
  [Newtonsoft.Json.JsonProperty("share_desc")]
  public string share_desc { get; set; }
  
  [Newtonsoft.Json.JsonProperty("bg_img")]
  public string bg_img { get; set; }
  
  [Newtonsoft.Json.JsonProperty("logo_img")]
  public string logo_img { get; set; }
  
  [Newtonsoft.Json.JsonProperty("app_name")]
  public string app_name { get; set; }
  
  [Newtonsoft.Json.JsonProperty("url_host")]
  public string url_host { get; set; }
  
  [Newtonsoft.Json.JsonProperty("msg")]
  public string msg { get; set; }
 }

 public class UserInfoEditData
 {
  [Newtonsoft.Json.JsonProperty("teacher")]
  public int teacher { get; set; }
  
  [Newtonsoft.Json.JsonProperty("avatar")]
  public string avatar { get; set; }
  
  [Newtonsoft.Json.JsonProperty("video")]
  public string video { get; set; }
  
  [Newtonsoft.Json.JsonProperty("video_check")]
  public int video_check { get; set; }
  
  /// <summary>
  /// Each Photo carries its own state int, so one profile can mix photos in different states.
  /// </summary>
  [Newtonsoft.Json.JsonProperty("photo")]
  public List<Photo> photo { get; set; }
  
  [Newtonsoft.Json.JsonProperty("nickname")]
  public string nickname { get; set; }
  
  /// <summary>
  /// age is carried separately from year, month and day. Nothing here derives one from the others
  /// or keeps them consistent.
  /// </summary>
  [Newtonsoft.Json.JsonProperty("age")]
  public int age { get; set; }
  
  [Newtonsoft.Json.JsonProperty("year")]
  public int year { get; set; }
  
  [Newtonsoft.Json.JsonProperty("month")]
  public int month { get; set; }
  
  [Newtonsoft.Json.JsonProperty("day")]
  public int day { get; set; }
  
  [Newtonsoft.Json.JsonProperty("qq")]
  public string qq { get; set; }
  
  [Newtonsoft.Json.JsonProperty("wx")]
  public string wx { get; set; }
  
  /// <summary>
  /// height and weight are strings here, while UserMainUserInfo types them as int. A JSON number
  /// still converts into these string properties, so a value such as 170 arrives as the text "170".
  /// </summary>
  [Newtonsoft.Json.JsonProperty("height")]
  public string height { get; set; }
  
  [Newtonsoft.Json.JsonProperty("weight")]
  public string weight { get; set; }
  
  /// <summary>
  /// professionList offers the options as id and name pairs, while profession holds the chosen
  /// value as a string. Nothing here ties that string to any entry's id or name.
  /// </summary>
  [Newtonsoft.Json.JsonProperty("professionList")]
  public List<ProfessionList> professionList { get; set; }
  
  [Newtonsoft.Json.JsonProperty("profession")]
  public string profession { get; set; }
  
  [Newtonsoft.Json.JsonProperty("interest")]
  public string interest { get; set; }
  
  /// <summary>
  /// Choices arrive as full option lists in which each Glamour flags itself with selected, rather
  /// than as a separate list of chosen ids. tags works the same way.
  /// </summary>
  [Newtonsoft.Json.JsonProperty("glamour")]
  public List<Glamour> glamour { get; set; }
  
  [Newtonsoft.Json.JsonProperty("sex")]
  public int sex { get; set; }
  
  [Newtonsoft.Json.JsonProperty("tags")]
  public List<Tag> tags { get; set; }
  
  [Newtonsoft.Json.JsonProperty("desc")]
  public string desc { get; set; }
  
  /// <summary>
  /// A single object, not a list. label_num and label_total_num are two separate counts, and
  /// nothing here checks that the first stays within the second.
  /// </summary>
  [Newtonsoft.Json.JsonProperty("label_data")]
  public LabelData label_data { get; set; }
  
  [Newtonsoft.Json.JsonProperty("is_apply_desc")]
  public int is_apply_desc { get; set; }
 }

 public class Glamour
 {
  [Newtonsoft.Json.JsonProperty("id")]
  public int id { get; set; }
  
  [Newtonsoft.Json.JsonProperty("name")]
  public string name { get; set; }
  
  [Newtonsoft.Json.JsonProperty("selected")]
  public int selected { get; set; }
 }

 public class LabelData
 {
  [Newtonsoft.Json.JsonProperty("label_num")]
  public int label_num { get; set; }
  
  [Newtonsoft.Json.JsonProperty("label_total_num")]
  public int label_total_num { get; set; }
  
  [Newtonsoft.Json.JsonProperty("is_true")]
  public int is_true { get; set; }
 }

 public class ProfessionList
 {
  [Newtonsoft.Json.JsonProperty("id")]
  public int id { get; set; }
  
  [Newtonsoft.Json.JsonProperty("name")]
  public string name { get; set; }
 }

 public class Tag
 {
  [Newtonsoft.Json.JsonProperty("id")]
  public int id { get; set; }
  
  [Newtonsoft.Json.JsonProperty("title")]
  public string title { get; set; }
  
  [Newtonsoft.Json.JsonProperty("selected")]
  public int selected { get; set; }
 }

 public class Photo
 {
  [Newtonsoft.Json.JsonProperty("id")]
  public int id { get; set; }
  
  [Newtonsoft.Json.JsonProperty("image")]
  public string image { get; set; }
  
  [Newtonsoft.Json.JsonProperty("state")]
  public int state { get; set; }
 }
}
