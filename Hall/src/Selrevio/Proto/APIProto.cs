/*
 * Plain data classes that Newtonsoft.Json fills from HTTP API replies. JsonProperty binds each
 * property to a fixed JSON key, so renaming a C# property does not change the name on the wire.
 * The envelope types read different keys: some take their status from code and others from error,
 * and their text from msg, message or error_msg, so a reply must be parsed with the class whose
 * keys match it. Envelopes keep their payload as object, so its shape is not checked when the
 * envelope is parsed. Keys absent from the JSON leave ints at 0 and strings and lists null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrevio.Proto {
    /// <summary>
    /// Status is read from code and text from msg. Because data is typed as object, Newtonsoft
    /// hands it over as a JToken (a JObject for a JSON object, a JArray for an array) rather than
    /// as a typed class.
    /// </summary>
    public class LoginResponse {
        [JsonProperty("code")]
        public int code { get; set; }

        [JsonProperty("msg")]
        public string msg { get; set; }

        [JsonProperty("data")]
        public object data { get; set; }
    }

    /// <summary>
    /// There is no data key, so Newtonsoft's default handling drops any payload in the upload reply
    /// and only code and msg are kept.
    /// </summary>
    public class AvatarUploadResponse {
        [JsonProperty("code")]
        public int code { get; set; }

        [JsonProperty("msg")]
        public string msg { get; set; }
    }

    /// <summary>
    /// Unlike AvatarUploadResponse, the status key here is error, not code. A reply that sends only
    /// code leaves error at its default 0.
    /// </summary>
    public class PhotoUploadResponse {
        [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("msg")]
        public string msg { get; set; }
    }

    /// <summary>
    /// This has the same shape as LoginResponse except that the text key is message instead of msg.
    /// A reply that uses msg therefore leaves message null.
    /// </summary>
    public class RootMessageData
    {
        [JsonProperty("code")]
        public int code { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        [JsonProperty("data")]
        public object data { get; set; }
    }

    /// <summary>
    /// This pairs error with error_msg. RootResponse2 below keeps error_msg but reads its status
    /// from code, so the two classes cannot be swapped for each other.
    /// </summary>
    public class RootResponse {
        [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public object data { get; set; }
    }

    public class RootResponse2 {
        [JsonProperty("code")]
        public int code { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public object data { get; set; }
    }
      /// <summary>
    /// 足迹类型 足迹信息
    /// </summary>
    public class FootListResponse {
        /// <summary>
        /// 房间Id
        /// </summary>
        [JsonProperty("cid")]
        public int cid { get; set; }

        /// <summary>
        /// 房间标题
        /// </summary>
        [JsonProperty("title")]
        public string title { get; set; }

        /// <summary>
        /// 频道昵称
        /// </summary>
        [JsonProperty("channel_name")]
        public string channel_name { get; set; }

        /// <summary>
        /// 频道类型
        /// </summary>
        [JsonProperty("typeid")]
        public int typeid { get; set; }

        /// <summary>
        /// 封面
        /// </summary>
        [JsonProperty("img_cover")]
        public string img_cover { get; set; }

        /// <summary>
        /// 观看时间
        /// </summary>
        [JsonProperty("time")]
        public string time { get; set; }

        /// <summary>
        /// 频道游戏图标
        /// </summary>
        [JsonProperty("game_icon")]
        public string game_icon { get; set; }

        /// <summary>
        /// 主播头像
        /// </summary>
        [JsonProperty("host")]
        public string host { get; set; }
    }

        /// <summary>
        /// A single selectable label. is_true is kept as an int flag, so code that tests it
        /// compares against 0 and 1 rather than treating it as a bool.
        /// </summary>
        public class LabelList {
        /// <summary>
        /// 游戏标签id
        /// </summary>
        [JsonProperty("id")]
        public int id { get; set; }

        /// <summary>
        /// 游戏标签名
        /// </summary>
        [JsonProperty("label_name")]
        public string label_name { get; set; }

        /// <summary>
        /// 0取消 1选中
        /// </summary>
        [JsonProperty("is_true")]
        public int is_true { get; set; }
    }

    /// <summary>
    /// Groups labels under one type id, name and icon. label_list nests LabelList entries, which
    /// makes a reply a two-level tree of types and their labels.
    /// </summary>
    public class LabelSuitList {
        /// <summary>
        /// 游戏标签类型id
        /// </summary>
        [JsonProperty("label_type_id")]
        public int label_type_id { get; set; }

        /// <summary>
        /// 游戏标签类型名称
        /// </summary>
        [JsonProperty("label_type_name")]
        public string label_type_name { get; set; }

        /// <summary>
        /// 游戏标签类型图标
        /// </summary>
        [JsonProperty("label_type_icon")]
        public string label_type_icon { get; set; }

        /// <summary>
        /// This is null, not an empty list, when the key is absent, so iterating it needs a null
        /// check.
        /// </summary>
        [JsonProperty("label_list")]
        public List<LabelList> label_list { get; set; }
    }

    /// <summary>
    /// The top of the label reply. list holds the LabelSuitList groups, while label_total_num and
    /// label_num are counts taken exactly as the server sends them and are not compared with each
    /// other here.
    /// </summary>
    public class GameLabelListResponse {
        /// <summary>
        /// 最多能能选标签个数
        /// </summary>
        [JsonProperty("label_total_num")]
        public int label_total_num { get; set; }

        /// <summary>
        /// 已选择的标签
        /// </summary>
        [JsonProperty("label_num")]
        public int label_num { get; set; }

        [JsonProperty("list")]
        public List<LabelSuitList> list { get; set; }
    }


    public class RoomPet {
        /// <summary>
        /// 宠物图片地址
        /// </summary>
        [JsonProperty("src")]
        public string src { get; set; }

        /// <summary>
        /// 宠物跳转链接H5
        /// </summary>
        [JsonProperty("url")]
        public string url { get; set; }

        /// <summary>
        /// 宠物链接跳转浏览器方式 1 游戏内部浏览器 2 外部浏览器 3 web浏览器
        /// </summary>
        [JsonProperty("jumpType")]
        public int jumpType { get; set; }

        /// <summary>
        /// 宠物类型  1 一般宠物点击有tips 2 点击直接跳转宠物链接
        /// </summary>
        [JsonProperty("type")]
        public int type { get; set; }

        /// <summary>
        /// jumpType为3 webview 请求的 cookie 组合 url地址
        /// </summary>
        [JsonProperty("animateFlow")]
        public List<string> animateFlow { get; set; }

        /// <summary>
        /// Kept as the raw string from the reply; nothing in this class computes or checks it.
        /// </summary>
        [JsonProperty("vapMD5")]
        public string vapMD5 { get; set; }

        /// <summary>
        /// 头像挂件动画
        /// </summary>
        [JsonProperty("vapConfig")]
        public string vapConfig { get; set; }
    }

    /// <summary>
    /// One entry in CustomGame.game_list. game_desc and intro are separate text keys, and each
    /// stays null if it is missing.
    /// </summary>
    public class RoomGameList {
        [JsonProperty("game_id")]
        public int game_id { get; set; }

        /// <summary>
        /// 游戏名称
        /// </summary>
        [JsonProperty("game_name")]
        public string game_name { get; set; }

        [JsonProperty("game_desc")]
        public string game_desc { get; set; }

        [JsonProperty("intro")]
        public string intro { get; set; }
    }


    /// <summary>
    /// Holds the game list plus the button text and the two team names. team1_name and team2_name
    /// are separate strings rather than a list, so exactly two teams are named.
    /// </summary>
    public class CustomGame {
        [JsonProperty("game_list")]
        public List<RoomGameList> game_list { get; set; }

        [JsonProperty("button_desc")]
        public string button_desc { get; set; }

        [JsonProperty("team1_name")]
        public string team1_name { get; set; }

        [JsonProperty("team2_name")]
        public string team2_name { get; set; }

        /// <summary>
        /// 首场返回h5 链接
        /// </summary>
        [JsonProperty("h5_url")]
        public string h5_url { get; set; }
    }
}
