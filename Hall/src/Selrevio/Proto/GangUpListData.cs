/*
 * Describes, for Newtonsoft.Json, the JSON of a paged list and the shapes around it. The
 * JsonProperty strings decide the wire keys. GangUpListData wraps one page: its page number, the
 * total page count and a list of GangUpListItemData, and each item can carry GangUpGameTag
 * entries. GangUpFindPeopleData, GangUpGameTypeData, GangUpGameInfo, RightTopTagData and
 * RoomLevelInfoData are separate flat shapes. None of the classes has logic or initializers, so a
 * missing key leaves an int at 0 and a string or list null.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
namespace Selrevio.Proto
{
    /// <summary>
    /// page and totalPage are taken as sent, and nothing here checks one against the other. list is
    /// null rather than empty when the key is absent, so a caller that iterates it must check for
    /// null first.
    /// </summary>
    public class GangUpListData
    {
        [JsonProperty("page")]
        public int page { get; set; }

        [JsonProperty("totalPage")]
        public int totalPage { get; set; }
        [JsonProperty("list")]
        public List<GangUpListItemData> list { get; set; }

    }
    /// <summary>
    /// id is object, so a tag id sent as either a JSON number or a string deserializes. Newtonsoft
    /// stores an integer as long and text as string, so check the runtime type before comparing
    /// ids.
    /// </summary>
    public class GangUpGameTag
    {
        [JsonProperty("id")]
        public object id { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("color")]
        public string color { get; set; }
    }

    /// <summary>
    /// Every field is a plain scalar. A JSON null for any of the int fields makes Newtonsoft throw,
    /// because int is not nullable, while a null for a string field is simply kept as null.
    /// </summary>
    public class GangUpFindPeopleData
    {
        /// <summary>
        /// 房间ID
        /// </summary>
        [JsonProperty("cid")]
        public int cid { get; set; }

        /// <summary>
        /// 房间标题
        /// </summary>
        [JsonProperty("title")]
        public string title { get; set; }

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
        /// 0音视频房间 1纯语音房间 2游戏房间 3直播间 (非固定)
        /// </summary>
        [JsonProperty("data_type")]
        public int data_type { get; set; }

        /// <summary>
        /// 舰队ID
        /// </summary>
        [JsonProperty("fid")]
        public int fid { get; set; }

        /// <summary>
        /// 游戏房间ID
        /// </summary>
        [JsonProperty("channel")]
        public string channel { get; set; }

        /// <summary>
        /// 需要等待的人数 为0或-1的话代表已经满员 点修改就会有数据返回
        /// </summary>
        [JsonProperty("fleet_num")]
        public int fleet_num { get; set; }

        /// <summary>
        /// 来源房间 需要传递救援的token
        /// </summary>
        [JsonProperty("token")]
        public string token { get; set; }

        /// <summary>
        /// 房主UID 需要传递救援的token
        /// </summary>
        [JsonProperty("uid")]
        public int uid { get; set; }
    }

    /// <summary>
    /// icon_type and click_type are plain ints with no check here, so codes outside the documented
    /// ones pass through unchanged. icon is null whenever its key is missing, even if icon_type
    /// says it should be present.
    /// </summary>
    public class GangUpGameTypeData
    {
        /// <summary>
        /// 类型名称
        /// </summary>
        [JsonProperty("title")]
        public string title { get; set; }
        /// <summary>
        /// 游戏ID，非固定
        /// </summary>
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        /// <summary>
        /// 当前角标为列表状态时，显示人数
        /// </summary>
        [JsonProperty("total")]
        public int total { get; set; }
        /// <summary>
        /// 1人气 2皮肤
        /// </summary>
        [JsonProperty("icon_type")]
        public int icon_type { get; set; }
        /// <summary>
        /// icon type为1时必传
        /// </summary>
        [JsonProperty("icon")]
        public string icon { get; set; }
        /// <summary>
        /// 1人气 2皮肤
        /// </summary>
        [JsonProperty("click_type")]
        public int click_type { get; set; }
    }

    /// <summary>
    /// Uses the same key names roomDesc, total and roomLevelInfo as GangUpListItemData, but here
    /// roomLevelInfo is strongly typed, while the list item keeps that key as object.
    /// </summary>
    public class GangUpGameInfo
    {
        [JsonProperty("roomDesc")]
        public string roomDesc { get; set; }
        /// <summary>
        /// 当前角标为列表状态时，显示人数
        /// </summary>
        [JsonProperty("total")]
        public int total { get; set; }
        /// <summary>
        /// roomType为首页trends两个翻的话，显示排位设置值
        /// </summary>
        [JsonProperty("num")]
        public int num { get; set; }

        /// <summary>
        /// global:: makes the compiler resolve RoomLevelInfo from the root namespace, so it binds
        /// to that type and not to RoomLevelInfoData or to anything declared under Selrevio.
        /// </summary>
        [JsonProperty("roomLevelInfo")]
        public global::RoomLevelInfo roomLevelInfo { get; set; }

        [JsonProperty("deskType")]
        public string deskType { get; set; }
        [JsonProperty("areaNum")]
        public string areaNum { get; set; }
    }

    /// <summary>
    /// One entry of GangUpListData.list. Typed fields are mixed with object fields (channel_name,
    /// token, gameInfo, rightTopTag, roomLevelInfo), and those keep whatever JSON value arrives: a
    /// JObject for an object, a long for an integer, a string, or null.
    /// </summary>
    public class GangUpListItemData
    {
        [JsonProperty("data_type")]
        public int data_type { get; set; }
        [JsonProperty("data_from")]
        public string data_from { get; set; }
        [JsonProperty("ddGameid")]
        public int ddGameid { get; set; }
        [JsonProperty("played")]
        public int played { get; set; }
        [JsonProperty("speech")]
        public string speech { get; set; }

        /// <summary>
        /// Only the attribute string has to match the payload key. The C# property name can be
        /// changed without affecting deserialization.
        /// </summary>
        [JsonProperty("speech_durtion")]
        public int speech_durtion { get; set; }

        [JsonProperty("id")]
        public int id { get; set; }
        /// <summary>
        /// 游戏类型
        /// </summary>
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        /// <summary>
        /// channel_name is a string in GangUpFindPeopleData and MidPageGangUpListResponse, but
        /// object here, so read it by checking the type or by calling ToString.
        /// </summary>
        [JsonProperty("channel_name")]
        public object channel_name { get; set; }
        [JsonProperty("title")]
        public string title { get; set; }
        [JsonProperty("live")]
        public int live { get; set; }
        [JsonProperty("number")]
        public int number { get; set; }
        [JsonProperty("fid")]
        public int fid { get; set; }
        [JsonProperty("tcid")]
        public int tcid { get; set; }
        /// <summary>
        /// token is object here and a string in the other shapes that carry it, so an integer token
        /// arrives as a long.
        /// </summary>
        [JsonProperty("token")]
        public object token { get; set; }
        /// <summary>
        /// 所玩的游戏类型 例如："术士之王"等等
        /// </summary>
        [JsonProperty("gameid")]
        public int gameid { get; set; }
        /// <summary>
        /// 走语聊类型接口的话会返回，求组排位上限是多少，值是多少
        /// </summary>
        [JsonProperty("gameInfo")]
        public object gameInfo { get; set; }
        [JsonProperty("uid")]
        public int uid { get; set; }
        [JsonProperty("nickname")]
        public string nickname { get; set; }
        [JsonProperty("cover_img")]
        public string cover_img { get; set; }
        [JsonProperty("intro")]
        public string intro { get; set; }
        [JsonProperty("game_icon")]
        public string game_icon { get; set; }
        /// <summary>
        /// game_icon_list and user_avatars are null, not empty, when their keys are absent.
        /// </summary>
        [JsonProperty("game_icon_list")]
        public List<string> game_icon_list { get; set; }
        [JsonProperty("area_name")]
        public string area_name { get; set; }
        [JsonProperty("user_avatars")]
        public List<string> user_avatars { get; set; }
        [JsonProperty("game_type")]
        public int game_type { get; set; }
        [JsonProperty("type_name")]
        public string type_name { get; set; }
        [JsonProperty("type_color")]
        public int type_color { get; set; }
        [JsonProperty("type_icon")]
        public int type_icon { get; set; }
        [JsonProperty("score")]
        public int score { get; set; }
        [JsonProperty("fleet_num")]
        public int fleet_num { get; set; }
        /// <summary>
        /// Each element becomes a GangUpGameTag, whose id is object, unlike
        /// MidPageGangUpGameTagResponse, whose id is a string.
        /// </summary>
        [JsonProperty("game_tag")]
        public List<GangUpGameTag> game_tag { get; set; }
        /// <summary>
        /// When this holds a JObject with name and icon keys, it can be turned into RightTopTagData
        /// with JToken.ToObject; in the same way, roomLevelInfo below can be turned into
        /// RoomLevelInfoData.
        /// </summary>
        [JsonProperty("rightTopTag")]
        public object rightTopTag { get; set; }
        [JsonProperty("roomLevelInfo")]
        public object roomLevelInfo { get; set; }
        [JsonProperty("roomDesc")]
        public string roomDesc { get; set; }
        [JsonProperty("totalPlayers")]
        public int totalPlayers { get; set; }
    }

    public class RightTopTagData
    {
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("icon")]
        public string icon { get; set; }
    }

    /// <summary>
    /// roomLevel and tempStarLevel are object, so they accept numbers or strings. roomScore is an
    /// int, so a JSON null or a non-numeric string there makes deserialization fail.
    /// </summary>
    public class RoomLevelInfoData
    {
        /// <summary>
        /// 房间等级
        /// </summary>
        [JsonProperty("roomLevel")]
        public object roomLevel { get; set; }
        /// <summary>
        /// 房间等级名称
        /// </summary>
        [JsonProperty("roomLevelName")]
        public string roomLevelName { get; set; }
        /// <summary>
        /// 房间热度
        /// </summary>
        [JsonProperty("roomScore")]
        public int roomScore { get; set; }
        /// <summary>
        /// 房间星级
        /// </summary>
        [JsonProperty("tempStarLevel")]
        public object tempStarLevel { get; set; }
    }
}
