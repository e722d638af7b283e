/*
 * Maps activity display settings from JSON with Newtonsoft.Json. RoomActivityText holds one
 * RoomActivityTitleText for each area: top banner, progress, button, ranking, head frame, and the
 * mini game's name, side buttons and colours. RoomActivityTextData carries a title and a pic
 * string. JsonProperty fixes each wire key, so renaming a C# property does not change the JSON it
 * reads.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class RoomActivityText 
    {
        /// <summary>
        /// 动态图-送出礼物后 频道内-顶部通知栏
        /// </summary>
        [JsonProperty("main")]
        public RoomActivityTitleText main { get; set; }
        
        /// <summary>
        /// 活动进度-爆破数
        /// </summary>
        [JsonProperty("progress_text")]
        public RoomActivityTitleText progress_text { get; set; }
        
        /// <summary>
        /// 活动按钮
        /// </summary>
        [JsonProperty("button_text")]
        public RoomActivityTitleText button_text { get; set; }
        
        /// <summary>
        /// 排行榜
        /// </summary>
        [JsonProperty("rank_text")]
        public RoomActivityTitleText rank_text { get; set; }
        
        /// <summary>
        /// Bound to the head_frame key. As with every property here, a key missing from the JSON
        /// leaves the value null, so callers must check before using it.
        /// </summary>
        [JsonProperty("head_frame")]
        public RoomActivityTitleText head_frame { get; set; }
        
        /// <summary>
        /// 小游戏 内->产品名称
        /// </summary>
        [JsonProperty("app_name_text")]
        public RoomActivityTitleText app_name_text { get; set; }
        
        /// <summary>
        /// 小游戏 内->左侧按钮文本
        /// </summary>
        [JsonProperty("app_left_text")]
        public RoomActivityTitleText app_left_text { get; set; }
        
        /// <summary>
        /// 小游戏 内->右侧按钮文本
        /// </summary>
        [JsonProperty("app_right_text")]
        public RoomActivityTitleText app_right_text { get; set; }
        
        /// <summary>
        /// 小游戏 内->进度条进度更改替换颜色
        /// </summary>
        [JsonProperty("app_progress_color")]
        public RoomActivityTitleText app_progress_color { get; set; }
        
        /// <summary>
        /// 小游戏 内->遮罩颜色
        /// </summary>
        [JsonProperty("app_cover_color")]
        public RoomActivityTitleText app_cover_color { get; set; }
    }

    /// <summary>
    /// Holds a title and a pic value, both plain strings filled from the JSON keys of the same
    /// names.
    /// </summary>
    public class RoomActivityTextData
    {
        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("pic")]
        public string pic { get; set; }
    }
}
