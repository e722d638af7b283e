/*
 * Defines the JSON shapes for a message family. The envelope Msg117 carries a mark string and an
 * untyped data value, and alongside it sit several Msg117-prefixed classes, each with its own set
 * of keys. SongInfo is the song record nested in several of these classes, while JoinList and
 * VolumeList hold per-user entries keyed by an int uid. Every member is a public auto-property
 * bound through JsonProperty, so the key named in the attribute, not the C# name, decides what is
 * read and written. A trailing namespace block adds SongRoomTips, which holds a single content
 * string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio
{
    //原唱开关打开关闭
    public class Data
    {

        /// <summary>
        /// The original_switch key appears with the same int type on Msg117OriginalSwitch and
        /// Msg117NextSong, so a change to its type must be made in all three places.
        /// </summary>
        [JsonProperty("original_switch")]
        public int original_switch { get; set; }
    }
    
    public class Msg117
    {

        [JsonProperty("mark")]

        public string mark { get; set; }

        /// <summary>
        /// Because this is typed as object, Json.NET fills it with a raw JToken (an object, array
        /// or primitive) rather than a typed class; reading its fields first requires converting
        /// it, for example with ToObject, to a concrete class.
        /// </summary>
        [JsonProperty("data")]

        public object data { get; set; }
    }
    public class Msg117Stage
    {

        [JsonProperty("stage")]

        public int stage { get; set; }

        [JsonProperty("countdown")]

        public int countdown { get; set; }

        [JsonProperty("score_switch")]

        public int score_switch { get; set; }

        /// <summary>
        /// If song_info is missing or null in the JSON, this stays null, so check it for null
        /// before reading its fields.
        /// </summary>
        [JsonProperty("song_info")]
        public SongInfo song_info { get; set; }

        /// <summary>
        /// If join_list is absent or null in the JSON, this is left null, not empty.
        /// </summary>
        [JsonProperty("join_list")]

        public List<JoinList> join_list { get; set; }
    }
    
   

    public class Msg117NextSong
    {


        [JsonProperty("score_switch")]

        public int score_switch { get; set; }

        [JsonProperty("original_switch")]

        public int original_switch { get; set; }

        [JsonProperty("settlement_sign")]

        public int settlement_sign { get; set; }

        [JsonProperty("song_info")]
        public SongInfo song_info { get; set; }
    }

    public class Msg117Download
    {


        [JsonProperty("song_info")]
        public SongInfo song_info { get; set; }
    }

    public class Msg117Score
    {

        [JsonProperty("score")]

        public int score { get; set; }

        [JsonProperty("add_score")]

        public int add_score { get; set; }

        [JsonProperty("grade")]

        public int grade { get; set; }
    }

    public class Msg117VoicePrint
    {

        /// <summary>
        /// Each VolumeList item pairs an int uid with an int volume; the list stays null if
        /// volume_list is missing.
        /// </summary>
        [JsonProperty("volume_list")]

        public List<VolumeList> volume_list { get; set; }
    }

//分数开关控制
    public class Msg117ScoreSwitch
    {

        [JsonProperty("score_switch")]

        public int score_switch { get; set; }
    }

//原唱开关
    public class Msg117OriginalSwitch
    {

        [JsonProperty("original_switch")]

        public int original_switch { get; set; }
    }

//新增歌曲
    public class Msg117AddSong
    {

        /// <summary>
        /// id_list is a List&lt;int&gt;, so any non-integer element in the JSON array makes
        /// deserialization throw.
        /// </summary>
        [JsonProperty("id_list")]

        public List<int> id_list { get; set; }

        [JsonProperty("song_info")]
        public SongInfo song_info { get; set; }
    }

    public class Msg117DelSong
    {

        [JsonProperty("id_list")]

        public List<int> id_list { get; set; }

        /// <summary>
        /// Uses the same key and int type as SongInfo.order_id.
        /// </summary>
        [JsonProperty("order_id")]

        public int order_id { get; set; }
    }

    public class VolumeList
    {

        [JsonProperty("uid")]

        public int uid { get; set; }

        [JsonProperty("volume")]

        public int volume { get; set; }
    }

    /// <summary>
    /// Song record nested in Msg117Stage, Msg117NextSong, Msg117Download and Msg117AddSong. Its uid
    /// and duration are strings, unlike the int uid of JoinList and VolumeList and the int duration
    /// of Msg37SongProcess, so comparing or doing arithmetic across these types needs a parse
    /// first.
    /// </summary>
    public class SongInfo
    {

        [JsonProperty("order_id")]

        public int order_id { get; set; }

        [JsonProperty("song_code")]

        public string song_code { get; set; }

        [JsonProperty("name")]

        public string name { get; set; }

        [JsonProperty("singer")]

        public string singer { get; set; }

        [JsonProperty("uid")]

        public string uid { get; set; }

        [JsonProperty("nickname")]

        public string nickname { get; set; }

        [JsonProperty("avatar")]

        public string avatar { get; set; }

        [JsonProperty("duration")]

        public string duration { get; set; }

        [JsonProperty("score")]

        public int score { get; set; }

        [JsonProperty("lyric_url")]

        public string lyric_url { get; set; }

        [JsonProperty("song_url")]

        public string song_url { get; set; }

        /// <summary>
        /// grade_1 through grade_4 are four separate int properties bound to four keys rather than
        /// a list, so a new grade key would need a new property here.
        /// </summary>
        [JsonProperty("grade_1")]

        public int grade_1 { get; set; }

        [JsonProperty("grade_2")]

        public int grade_2 { get; set; }

        [JsonProperty("grade_3")]

        public int grade_3 { get; set; }

        [JsonProperty("grade_4")]

        public int grade_4 { get; set; }
    }

    /// <summary>
    /// One participant in Msg117Stage.join_list: an int uid plus nickname and avatar strings.
    /// </summary>
    public class JoinList
    {
        [JsonProperty("uid")]
        public int uid { get; set; }
        
        [JsonProperty("nickname")]
        public string nickname { get; set; }
        
        [JsonProperty("avatar")]
        public string avatar { get; set; }
    }
}

namespace Selrevio
{
    //点歌初始话展示的内容会有不同
    public class SongRoomTips
    {
        /// <summary>
        /// Single text field read from the content key; it is null when the key is absent.
        /// </summary>
        [JsonProperty("content")]
        public string content { get; set; }
        
    }
}
