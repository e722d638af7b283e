/*
 * Json.NET shapes for a game stage update: GameTruthStageData holds stage, sub_stage, the current
 * game_id and a game_list whose entries pair a game_id with an icon.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class GameList
    {
        [JsonProperty("game_id")]
        public int game_id { get; set; }
        
        [JsonProperty("icon")]
        public string icon { get; set; }
    }
    
    public class GameTruthStageData
    {
        [JsonProperty("stage")]
        public int stage { get; set; }
        
        [JsonProperty("sub_stage")]
        public int sub_stage { get; set; }
        
        [JsonProperty("game_id")]
        public int game_id { get; set; }
        
        [JsonProperty("desc")]
        public string desc { get; set; }
        
        /// <summary>
        /// Stays null, not empty, when the game_list key is absent.
        /// </summary>
        [JsonProperty("game_list")]
        public List<GameList> game_list  { get; set; }
    }
}
