/*
 * Maps the state message for a room mini-game: stage and sub-stage, the current game's icon, name
 * and texts, countdowns, the selectable game list, per-user numbers with pictures, the failed user
 * and a rank list. TruthGameInfo, TruthNumberList, TruthFailUser and TruthRankList each map one
 * nested JSON object of Msg33_82. GetTruthGameRedPackageResponse is a separate reply that carries
 * a diamond amount and an icon.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    
    /// <summary>
    /// GameRoomResponse has no members, so any payload deserialized into it yields an object with
    /// nothing set.
    /// </summary>
    public class GameRoomResponse
    {
    }
    
    public class TruthGameInfo
    {
        [JsonProperty("game_id")]
        public int game_id{get; set;} 
        [JsonProperty("icon")]
        public string icon{get; set;}
    }
    
    public class Msg33_82
    {
        /// <summary>
        /// There is no JsonProperty here, so Newtonsoft binds this public field only from a key
        /// spelled "isPrepare"; without that key it keeps its default of 0.
        /// </summary>
        public int isPrepare;
        [JsonProperty("stage")]
        public int stage{get; set;} 
        [JsonProperty("desc")]
        public string desc{get; set;}
        [JsonProperty("sub_stage")]
        public int sub_stage{get; set;} 
        [JsonProperty("game_id")]
        public int game_id{get; set;}
        
        [JsonProperty("game_list")]
        public List<TruthGameInfo> game_list{get; set;}
        [JsonProperty("game_icon")]
        public string game_icon{get; set;}
        [JsonProperty("game_name")]
        public string game_name{get; set;}
        [JsonProperty("game_desc")]
        public string game_desc{get; set;}
        [JsonProperty("game_explain")]
        public string game_explain{get; set;}
        [JsonProperty("countdown")]
        public int countdown{get; set;}
        [JsonProperty("wait_countdown")]
        public int wait_countdown{get; set;}
        [JsonProperty("is_halfway")]
        public int is_halfway{get; set;}
        [JsonProperty("number_list")]
        public List<TruthNumberList> number_list{get; set;}
        [JsonProperty("game_value")]
        public string game_value{get; set;}
        [JsonProperty("start_wheat")]
        public int start_wheat{get; set;}
        /// <summary>
        /// The property name differs from its key "fail_user", so renaming the property leaves the
        /// JSON mapping intact.
        /// </summary>
        [JsonProperty("fail_user")]
        public TruthFailUser TruthFailUser { get;set;}
        [JsonProperty("rank_list")]
        public List<TruthRankList> rank_list{get; set;}
    }

    public class TruthNumberList
    {
        [JsonProperty("uid")]
        public int uid{get; set;} 
        [JsonProperty("number")]
        public int number{get; set;}
        [JsonProperty("pic")]
        public string pic{get; set;}
    }
    
    public class TruthFailUser
    {
        [JsonProperty("uid")]
        public int uid{get; set;} 
        [JsonProperty("avatar")]
        public string avatar{get; set;}
        [JsonProperty("wheat_number")]
        public int wheat_number{get; set;}
        [JsonProperty("nickname")]
        public string nickname{get; set;}
        [JsonProperty("heads")]
        public string heads{get; set;}
        [JsonProperty("desc")]
        public string desc{get; set;}
    }
    
    public class TruthRankList
    {
        [JsonProperty("uid")]
        public int uid{get; set;} 
        [JsonProperty("avatar")]
        public string avatar{get; set;}
        [JsonProperty("nickname")]
        public string nickname{get; set;}
        [JsonProperty("num")]
        public int num{get; set;}
    }

    public class GetTruthGameRedPackageResponse
    {
        /// <summary>
        /// The diamond amount arrives as a string, so any arithmetic needs parsing first.
        /// </summary>
        [JsonProperty("diamond")]
        public string diamond{get; set;} 
        [JsonProperty("game_icon")]
        public string game_icon{get; set;} 
    }
}
