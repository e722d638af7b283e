/*
 * Shared JSON shapes for user data. Userinfo is the profile block that message types embed for a
 * user. ChatEnterMsgResponseData is the data of ChatEnterMsgResponse. WolfInvateDataResponse is a
 * record of channel, game and count fields plus a Userinfo. BubbleApp and Attr are also defined
 * here. Json.NET maps each member by its JsonProperty key, so renaming a C# member is harmless,
 * while changing a key string breaks the match. A member whose key is missing keeps its default: 0
 * for int, null for string, object and lists.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    using global::System.Collections.Generic;

    /// <summary>
    /// Embedded as userinfo in Msg36BaseData, the text and image message bodies, ChatDatum and
    /// WolfInvateDataResponse, so a change here affects all of them.
    /// </summary>
    public class Userinfo
    {
        [JsonProperty("age")]
        public int age { get; set; }
    
        [JsonProperty("uid")]
        public int uid { get; set; }
    
        [JsonProperty("name")]
        public string name { get; set; }
    
        [JsonProperty("nickname")]
        public string nickname { get; set; }
    
        [JsonProperty("viplevel")]
        public int viplevel { get; set; }
    
        [JsonProperty("vipuid")]
        public int vipuid { get; set; }
    
        [JsonProperty("teacher")]
        public int teacher { get; set; }
    
        [JsonProperty("medal")]
        public string medal { get; set; }
    
        [JsonProperty("vipicon")]
        public string vipicon { get; set; }
    
        [JsonProperty("color")]
        public string color { get; set; }
    
        [JsonProperty("name_color")]
        public string name_color { get; set; }
    
        [JsonProperty("pendant")]
        public string pendant { get; set; }
    
        [JsonProperty("bubble")]
        public int bubble { get; set; }
    
        /// <summary>
        /// Typed object, so a JSON object arrives as a JObject, which ToObject can turn into a
        /// typed class, while a scalar arrives as a boxed value.
        /// </summary>
        [JsonProperty("bubble_app")]
        public object bubble_app { get; set; }
    
        /// <summary>
        /// Elements are untyped: nested objects arrive as JObject instances and integers as long.
        /// </summary>
        [JsonProperty("guard")]
        public List<object> guard { get; set; }
    
        [JsonProperty("avatar")]
        public string avatar { get; set; }
    
        /// <summary>
        /// Typed object, so a number or a string both deserialize without error. A JSON integer
        /// comes back as a boxed long, so callers must check the runtime type before reading it.
        /// </summary>
        [JsonProperty("sex")]
        public object sex { get; set; }
    
        [JsonProperty("hat")]
        public string hat { get; set; }
    
        /// <summary>
        /// time is text here, unlike the int time in LoginSignRequest.
        /// </summary>
        [JsonProperty("time")]
        public string time { get; set; }
    
        [JsonProperty("platforms")]
        public string platforms { get; set; }
    
        [JsonProperty("isupdate")]
        public int isupdate { get; set; }
    
        [JsonProperty("face")]
        public int face { get; set; }
    }

    /// <summary>
    /// Plain string and int members; bgpc_height and bgpc_width default to 0 when their keys are
    /// absent.
    /// </summary>
    public class BubbleApp
    {
        [JsonProperty("bg")]
        public string bg { get; set; }
    
        [JsonProperty("bg2x")]
        public string bg2x { get; set; }
    
        [JsonProperty("bgpc")]
        public string bgpc { get; set; }
    
        [JsonProperty("bgpc_color")]
        public string bgpc_color { get; set; }
    
        [JsonProperty("bgpc_height")]
        public int bgpc_height { get; set; }
    
        [JsonProperty("bgpc_width")]
        public int bgpc_width { get; set; }
    
        [JsonProperty("id")]
        public int id { get; set; }
    
        [JsonProperty("text_color")]
        public string text_color { get; set; }
    }

    public class Attr
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
    
        [JsonProperty("skey")]
        public string skey { get; set; }
    
        [JsonProperty("index")]
        public int index { get; set; }
    }

    public class ChatEnterMsgResponseData
    {
        [JsonProperty("uid")]
        public int uid { get; set; }
    
        [JsonProperty("nickname")]
        public string nickname { get; set; }
    
        [JsonProperty("avatar")]
        public string avatar { get; set; }
    
        /// <summary>
        /// Typed object, so the value keeps whatever JSON type was sent, a JObject for a structured
        /// value.
        /// </summary>
        [JsonProperty("playvip")]
        public object playvip { get; set; }
    
        [JsonProperty("vipicon")]
        public string vipicon { get; set; }
    
        [JsonProperty("svga_pc")]
        public string svga_pc { get; set; }
    
        [JsonProperty("svga_app")]
        public string svga_app { get; set; }
    
        [JsonProperty("show_type")]
        public int show_type { get; set; }
    
        /// <summary>
        /// Each element is deserialized as AttrResponse. A missing or null attr key leaves the list
        /// null rather than empty.
        /// </summary>
        [JsonProperty("attr")]
        public List<AttrResponse> attr { get; set; }
    
        [JsonProperty("medal")]
        public string medal { get; set; }
    
        [JsonProperty("color")]
        public string color { get; set; }
    
        [JsonProperty("teacher")]
        public int teacher { get; set; }
    
        [JsonProperty("is_show")]
        public int is_show { get; set; }
    
        /// <summary>
        /// Entries are untyped. An entry shaped like ServiceResponse arrives as a JObject and needs
        /// converting to that class before its fields are read.
        /// </summary>
        [JsonProperty("services")]
        public List<object> services { get; set; }
    
        [JsonProperty("face")]
        public int face { get; set; }
    
        [JsonProperty("share_nickname")]
        public string share_nickname { get; set; }
    
        [JsonProperty("share_desc")]
        public string share_desc { get; set; }
    
        [JsonProperty("share_color")]
        public string share_color { get; set; }
    
        [JsonProperty("name_color")]
        public string name_color { get; set; }
    
        [JsonProperty("vap_pc_url")]
        public string vap_pc_url { get; set; }
    
        [JsonProperty("vap_pc_config")]
        public string vap_pc_config { get; set; }
    
        [JsonProperty("vap_app_url")]
        public string vap_app_url { get; set; }
    
        [JsonProperty("vap_app_md5")]
        public string vap_app_md5 { get; set; }
    
        [JsonProperty("is_full")]
        public int is_full { get; set; }
    
        [JsonProperty("brand_url")]
        public string brand_url { get; set; }
    
        [JsonProperty("title")]
        public string title { get; set; }
    
        [JsonProperty("size")]
        public int size { get; set; }
    }

    public class WolfInvateDataResponse
    {
        [JsonProperty("cid")]
        public int cid { get; set; }
    
        [JsonProperty("typeid")]
        public int typeid { get; set; }
    
        [JsonProperty("channel_name")]
        public string channel_name { get; set; }
    
        [JsonProperty("title")]
        public string title { get; set; }
    
        [JsonProperty("fid")]
        public int fid { get; set; }
    
        [JsonProperty("game_type")]
        public int game_type { get; set; }
    
        [JsonProperty("game_type_title")]
        public string game_type_title { get; set; }
    
        [JsonProperty("num")]
        public int num { get; set; }
    
        /// <summary>
        /// num and total are separate ints and numstr is text kept as sent; nothing here keeps the
        /// three in step.
        /// </summary>
        [JsonProperty("total")]
        public int total { get; set; }
    
        [JsonProperty("numstr")]
        public string numstr { get; set; }
    
        [JsonProperty("thumb")]
        public string thumb { get; set; }
    
        [JsonProperty("image")]
        public string image { get; set; }
    
        /// <summary>
        /// ratio is an int in this type, while ChatDatum uses a double for the same key.
        /// </summary>
        [JsonProperty("ratio")]
        public int ratio { get; set; }
    
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
    }
}
