using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrevio.Proto
{
    /// <summary>
    /// Each property reads the JSON key named in its JsonProperty attribute, so the key text must
    /// match the server reply while the C# name may change. A missing key leaves the default: ints
    /// read 0, which for attent means not followed, and strings stay null. typeid and gameid are
    /// separate keys though both are described as a game ID; img_pc and img_cover are likewise both
    /// described as the cover.
    /// </summary>
    public class RoomItemResponse
    {
        /// <summary>
        /// cid is an int, so JSON null or non-numeric text under this key fails deserialization.
        /// </summary>
        [JsonProperty("cid")]
        public int cid { get; set; }

        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("title_simple")]
        public string title_simple { get; set; }

        [JsonProperty("title_naming")]
        public string title_naming { get; set; }

        [JsonProperty("title_ext")]
        public string title_ext { get; set; }
        /// <summary>
        /// 主播名称
        /// </summary>
        [JsonProperty("host")]
        public string host { get; set; }
        /// <summary>
        /// 主播ID
        /// </summary>
        [JsonProperty("host_uid")]
        public int host_uid { get; set; }
        /// <summary>
        /// 主播头像
        /// </summary>
        [JsonProperty("host_avatar")]
        public string host_avatar { get; set; }
        /// <summary>
        /// 游戏ID
        /// </summary>
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        /// <summary>
        /// 游戏名称
        /// </summary>
        [JsonProperty("channel_name")]
        public string channel_name { get; set; }
        /// <summary>
        /// 是否推荐
        /// </summary>
        [JsonProperty("is_rec")]
        public int is_rec { get; set; }
        /// <summary>
        /// 在线人数
        /// </summary>
        [JsonProperty("num")]
        public int num { get; set; }
        /// <summary>
        /// 房间图标
        /// </summary>
        [JsonProperty("img")]
        public string img { get; set; }
        /// <summary>
        /// 房间封面
        /// </summary>
        [JsonProperty("img_pc")]
        public string img_pc { get; set; }
        /// <summary>
        /// 房间封面
        /// </summary>
        [JsonProperty("img_cover")]
        public string img_cover { get; set; }
        /// <summary>
        /// 房间打开方式
        /// </summary>
        [JsonProperty("program")]
        public string program { get; set; }
        /// <summary>
        /// 游戏icon
        /// </summary>
        [JsonProperty("gameicon")]
        public string gameicon { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        [JsonProperty("tags")]
        public string tags { get; set; }
        /// <summary>
        /// 标签颜色
        /// </summary>
        [JsonProperty("tags_color")]
        public string tags_color { get; set; }
        /// <summary>
        /// 游戏ID
        /// </summary>
        [JsonProperty("gameid")]
        public int gameid { get; set; }
        /// <summary>
        /// 是否达标
        /// </summary>
        [JsonProperty("rec")]
        public int rec { get; set; }
        /// <summary>
        /// 0.未关注 1.已关注 2.相互关注
        /// </summary>
        [JsonProperty("attent")]
        public int attent { get; set; }
        /// <summary>
        /// 是否由云控数据
        /// </summary>
        [JsonProperty("data_from")]
        public string data_from { get; set; }
        /// <summary>
        /// tpl_id reads 0 when absent. The is_active below also reads 0 for a missing key, the same
        /// value that marks a ban. UserAvatars stays null, not empty, when its key is missing.
        /// </summary>
        [JsonProperty("tpl_id")]
        public int tpl_id { get; set; }
        /// <summary>
        /// 1：正常 0：封禁
        /// </summary>
        [JsonProperty("is_active")]
        public int is_active { get; set; }
        /// <summary>
        /// 房间用户的头像列表
        /// </summary>
        [JsonProperty("user_avatars")]
        public List<string> UserAvatars { get;set; }        
          
        [JsonProperty("group_img")]
        public string group_img { get; set; }
        /// <summary>
        /// 房间一样的组ID
        /// </summary>
        [JsonProperty("group_id")]
        public string group_id { get; set; }
        /// <summary>
        /// 房间一样的组名
        /// </summary>
        [JsonProperty("data_group")]
        public string data_group { get; set; }

    }
}
