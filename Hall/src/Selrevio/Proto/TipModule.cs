/*
 * Describes the tips reply that Newtonsoft.Json fills. TipResponse carries the error code, a list
 * of TipInfo entries, sleep_time and jump values and an optional Youths block, which can also
 * appear on each TipInfo. Each TipInfo turns its raw data token into a TipDetail, whose
 * operate_info is an OperateInfo with the room, channel and game fields for the jump. Keys are
 * bound by the JsonProperty strings, so renaming a C# property leaves binding intact but changing
 * a string breaks it.
 */
using System.Collections.Generic;

namespace Selrevio.Proto
{
    public class TipResponse
    {
        //获取数据接口返回码
        [Newtonsoft.Json.JsonProperty("error")]
        public int error { get; set; }

        // 返回错误信息
        [Newtonsoft.Json.JsonProperty("error_msg")]
        public string error_msg { get; set; }

        // 返回具体数据
        [Newtonsoft.Json.JsonProperty("data")]
        public List<TipInfo> data { get; set; }

        /// <summary>
        /// DataH5 declares no members, so any keys inside dataH5 are dropped. The only thing kept
        /// is whether the key was present: it is null when absent and an empty instance when it is
        /// an object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dataH5")]
        public DataH5 dataH5 { get; set; }

        [Newtonsoft.Json.JsonProperty("sleep_time")]
        public int sleep_time { get; set; }

        [Newtonsoft.Json.JsonProperty("jump")]
        public int jump { get; set; }

        /// <summary>
        /// A Youths block may come at this level or inside each TipInfo. The two are deserialized
        /// independently, and nothing here merges them.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("youths")]
        public Youths youths { get; set; }
        
    }

    //{"error":0,"error_msg":"","data":[{"tips_type":7,"operate":5,"data":[],"stay_time":0,"tips_id":0}],"sleep_time":0,"jump":0}
    public class DataH5
    {
        
    }
    public class TipDetail
    {
        /// <summary>
        /// Stays null when the data object has no operate_info key, so anything reading
        /// TipDetail.operate_info gets null in that case.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("operate_info")]
        public OperateInfo operate_info { get; set; }

        [Newtonsoft.Json.JsonProperty("id")] public int id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("tipsReportId")] public int tipsReportId { get; set; }

    }

    //跳转拉取房间请求
    public class OperateInfo
    {
        //频道名
        [Newtonsoft.Json.JsonProperty("channel_name")]
        public string channel_name { get; set; }
        //房间类型

        [Newtonsoft.Json.JsonProperty("typeid")]
        public int typeid { get; set; }

        //是否正在直播 1：直播  2：补录
        [Newtonsoft.Json.JsonProperty("live")]
        public int live { get; set; }
        //房间id

        [Newtonsoft.Json.JsonProperty("fid")]
        public string fid { get; set; }

        //跳转类型看ActionDispatch 用于拉取
        [Newtonsoft.Json.JsonProperty("verTypeid")]
        public int verTypeid { get; set; }

        //房间id 用于打开榜单
        [Newtonsoft.Json.JsonProperty("room_id")]
        public string room_id { get; set; }

        //站内消息自带
        [Newtonsoft.Json.JsonProperty("cid")]
        public int cid { get; set; }
        
        //游戏id 用于上报房间数据
        [Newtonsoft.Json.JsonProperty("game_id")]
        public int game_id { get; set; }

        //房间icon
        [Newtonsoft.Json.JsonProperty("game_icon")]
        public string game_icon { get; set; }

        //房间名
        [Newtonsoft.Json.JsonProperty("msg")]
        public string msg { get; set; }

        //游戏类型
        [Newtonsoft.Json.JsonProperty("game_type")]
        public int game_type { get; set; }

        //是否是U3D游戏 0否 1是（废弃 server返回的online标识）
        [Newtonsoft.Json.JsonProperty("is_u3d")]
        public int is_u3d { get; set; }
    }

    /// <summary>
    /// The key "data" is read through the private data setter into TipDetail: an object fills it,
    /// and the empty list of a tip without jump data leaves it null.
    /// </summary>
    public class TipInfo
    {
        // 运营类型 1 弹窗，2 横幅 ,3 左侧垂直固定图文，7 活动预告 8游戏消息
        [Newtonsoft.Json.JsonProperty("tips_type")]
        public int tips_type { get; set; }
        // 操作类型 1: 关闭 ,2 跳转调整
        [Newtonsoft.Json.JsonProperty("operate")]
        public int operate { get; set; }
        // 跳转数据
        [Newtonsoft.Json.JsonProperty("data")]
        private Newtonsoft.Json.Linq.JToken data { set { TipDetail = (value as Newtonsoft.Json.Linq.JObject)?.ToObject<TipDetail>(); } }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft maps it by its own name. Serializing a TipInfo writes
        /// the parsed detail under TipDetail and never writes data, because that property has no
        /// getter.
        /// </summary>
        public TipDetail TipDetail { get; set; }

        // 停留时间
        [Newtonsoft.Json.JsonProperty("stay_time")]
        public int stay_time { get; set; }

        [Newtonsoft.Json.JsonProperty("tips_id")]
        public int tips_id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("youths")]
        public Youths youths { get; set; }
    }

    public class Youths
    {
        [Newtonsoft.Json.JsonProperty("open")]
        public int open { get; set; }
        
        [Newtonsoft.Json.JsonProperty("pwd")]
        public int pwd { get; set; }

        /// <summary>
        /// desc_open and desc_close are separate text lists. Either one stays null if its key is
        /// missing and is empty if the server sends an empty array.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("desc_open")]
        public List<string> desc_open { get; set; }
        
        [Newtonsoft.Json.JsonProperty("desc_close")]
        public List<string> desc_close { get; set; }
        
        [Newtonsoft.Json.JsonProperty("card_auth")]
        public int card_auth { get; set; }
        
        [Newtonsoft.Json.JsonProperty("force_tips")]
        public int force_tips { get; set; }
    }
}
