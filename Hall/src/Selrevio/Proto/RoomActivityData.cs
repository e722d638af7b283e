/*
 * Json.NET shapes for room activity entries. RoomActivityData carries separate app and pc names,
 * links, images, svga files and introductions, score against maxscore, activity ids and flags,
 * plus nested image and text groups. RoomActivityImage gathers named image slots (backgrounds,
 * buttons, arrows, take states, levels 1 to 5). RoomActivityTitleText groups a title, content,
 * color and size. ThumbData is a small separate shape.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    /// <summary>
    /// ThumbData has no JsonProperty attributes, so Json.NET matches its keys by property name,
    /// which on deserializing is case-insensitive.
    /// </summary>
    public class ThumbData
    {
        public string thumb { get; set; }
        public string image { get; set; }
        /// <summary>
        /// ratio is object, so it takes any JSON value; readers must check whether it arrived as a
        /// number, a string or another token.
        /// </summary>
        public object ratio { get; set; }
        
        public string medal { get; set; }
        
        public string nickname { get; set; }
    }
    
    public class RoomActivityData
    {
        [JsonProperty("activityid")]
        public int activityid { get; set; }
        
        [JsonProperty("appname")]
        public string appname { get; set; }
        
        [JsonProperty("appurl")]
        public string appurl { get; set; }
        
        [JsonProperty("appimg")]
        public string appimg { get; set; }
        
        [JsonProperty("appsvga")]
        public string appsvga { get; set; }
        
        [JsonProperty("appintroduce")]
        public string appintroduce { get; set; }
        
        /// <summary>
        /// close and the other int flags default to 0 when their key is absent; a JSON null for any
        /// int property makes Json.NET throw instead.
        /// </summary>
        [JsonProperty("close")]
        public int close { get; set; }
        
        [JsonProperty("pcname")]
        public string pcname { get; set; }
        
        [JsonProperty("pcurl")]
        public string pcurl { get; set; }
        
        [JsonProperty("pcimg")]
        public string pcimg { get; set; }
        
        [JsonProperty("pcsvga")]
        public string pcsvga { get; set; }
        
        [JsonProperty("pcintroduce")]
        public string pcintroduce { get; set; }
        
        /// <summary>
        /// score and maxscore are kept as raw ints and no ratio is derived here; for example, score
        /// 30 with maxscore 120 stays as those two numbers.
        /// </summary>
        [JsonProperty("score")]
        public int score { get; set; }
        
        [JsonProperty("maxscore")]
        public int maxscore { get; set; }
        
        [JsonProperty("order_str")]
        public string order_str { get; set; }
        
        [JsonProperty("title")]
        public string title { get; set; }
        
        [JsonProperty("pid")]
        public int pid { get; set; }
        
        [JsonProperty("type")]
        public int type { get; set; }
        
        [JsonProperty("act_type")]
        public int act_type { get; set; }
        
        [JsonProperty("grade")]
        public int grade { get; set; }
        
        [JsonProperty("show_webview")]
        public int show_webview { get; set; }
        
        [JsonProperty("act_id")]
        public int act_id { get; set; }
        
        [JsonProperty("act_stage")]
        public int act_stage { get; set; }
        
        [JsonProperty("window_type")]
        public int window_type { get; set; }
        
        /// <summary>
        /// red_dot is the only bool property in RoomActivityData; the other flags, such as close
        /// and is_update, are ints.
        /// </summary>
        [JsonProperty("red_dot")]
        public bool red_dot { get; set; }
        
        [JsonProperty("image")]
        public RoomActivityImage image { get; set; }
        
        [JsonProperty("text")]
        public RoomActivityText text { get; set; }
        
        /// <summary>
        /// extra_params is object, so its shape is left open; Json.NET yields a JObject or JArray
        /// for nested JSON, which readers must cast or query.
        /// </summary>
        [JsonProperty("extra_params")]
        public object extra_params { get; set; }
        
        [JsonProperty("h5_type")]
        public int h5_type { get; set; }
        
        [JsonProperty("is_update")]
        public int is_update { get; set; }
        
        /// <summary>
        /// class is a C# keyword, so the property is named classInt, and JsonProperty maps it back
        /// to the class key.
        /// </summary>
        [JsonProperty("class")]
        public int classInt { get; set; }
    }
    
    /// <summary>
    /// Each slot is a nested RoomActivityTextData that stays null when its key is missing from the
    /// image object; declaration order, such as level_5 after gift_bg, has no effect on key
    /// matching.
    /// </summary>
    public class RoomActivityImage
    {
        [JsonProperty("background")]
        public RoomActivityTextData background { get; set; }
        
        [JsonProperty("progress_background")]
        public RoomActivityTextData progress_background { get; set; }
        
        [JsonProperty("progress_cover")]
        public RoomActivityTextData progress_cover { get; set; }
        
        [JsonProperty("self_background")]
        public RoomActivityTextData self_background { get; set; }
        
        [JsonProperty("button_select")]
        public RoomActivityTextData button_select { get; set; }
        
        [JsonProperty("button_unselect")]
        public RoomActivityTextData button_unselect { get; set; }
        
        [JsonProperty("cp_avatar_heart")]
        public RoomActivityTextData cp_avatar_heart { get; set; }
        
        [JsonProperty("left_arrow")]
        public RoomActivityTextData left_arrow { get; set; }
        
        [JsonProperty("right_arrow")]
        public RoomActivityTextData right_arrow { get; set; }
        
        [JsonProperty("will_take")]
        public RoomActivityTextData will_take { get; set; }
        
        [JsonProperty("take")]
        public RoomActivityTextData take { get; set; }
        
        [JsonProperty("taked")]
        public RoomActivityTextData taked { get; set; }
        
        [JsonProperty("upgrade")]
        public RoomActivityTextData upgrade { get; set; }
        
        [JsonProperty("level_1")]
        public RoomActivityTextData level_1 { get; set; }
        
        [JsonProperty("level_2")]
        public RoomActivityTextData level_2 { get; set; }
        
        [JsonProperty("level_3")]
        public RoomActivityTextData level_3 { get; set; }
        
        [JsonProperty("level_4")]
        public RoomActivityTextData level_4 { get; set; }
        
        [JsonProperty("gift_bg")]
        public RoomActivityTextData gift_bg { get; set; }
        
        [JsonProperty("level_5")]
        public RoomActivityTextData level_5 { get; set; }
        
        [JsonProperty("select_task")]
        public RoomActivityTextData select_task { get; set; }
    }
    
    /// <summary>
    /// Display text with its color string and integer size; size defaults to 0 when absent.
    /// </summary>
    public class RoomActivityTitleText
    {
        [JsonProperty("title")]
        public string title { get; set; }
        
        [JsonProperty("content")]
        public string content { get; set; }
        
        [JsonProperty("color")]
        public string color { get; set; }
        
        [JsonProperty("size")]
        public int size { get; set; }
    }
}
