/*
 * Message bodies for a spot-the-difference game, bound from JSON by Newtonsoft.Json with each
 * PascalCase property mapped to its snake_case key. Msg33_98 carries the team scores along with
 * the nested NationalGameData and NationalGameInfo. Msg33_102 carries the picture and its list of
 * NationalItemList items, and Msg33_103 a single item found by a team and a user. Items in
 * Msg33_102 and the find event in Msg33_103 use the same id and find_team keys.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrevio.Proto
{
    /// <summary>
    /// 全民找茬开始
    /// </summary>
    public class Msg33_98
    {
        [JsonProperty("my_team_id")]
        public int MyTeamId { get; set; } // 我的队伍 1: 1队 2: 2队

        [JsonProperty("team1_score")]
        public int Team1Score { get; set; } // 1队总分数

        [JsonProperty("team2_score")]
        public int Team2Score { get; set; } // 2队总分数

        /// <summary>
        /// Changes are ints and can be negative. They are stored separately from the totals, and
        /// nothing here adds one to the other.
        /// </summary>
        [JsonProperty("team1_score_change")]
        public int Team1ScoreChange { get; set; } // 1队分数变化

        [JsonProperty("team2_score_change")]
        public int Team2ScoreChange { get; set; } // 2队分数变化

        [JsonProperty("game_data")]
        public NationalGameData GameData { get; set; }

        [JsonProperty("game_info")]
        public NationalGameInfo GameInfo { get; set; }
    }

    /// <summary>
    /// Nested under game_data. All counts are ints, and ToastContent is text that is null when its
    /// key is missing.
    /// </summary>
    public class NationalGameData
    {
        [JsonProperty("number")]
        public int Number { get; set; }

        [JsonProperty("right_num")]
        public int RightNum { get; set; }

        [JsonProperty("total_right_num")]
        public int TotalRightNum { get; set; }

        [JsonProperty("toast_content")]
        public string ToastContent { get; set; }

        [JsonProperty("game_id")]
        public int GameId { get; set; }
    }

    /// <summary>
    /// Countdown and the find counts are raw ints. Nothing here relates PlayerFindNum plus
    /// AudienceFindNum to TotalNum.
    /// </summary>
    public class NationalGameInfo
    {
        [JsonProperty("countdown")]
        public int Countdown { get; set; }

        [JsonProperty("player_find_num")]
        public int PlayerFindNum { get; set; }

        [JsonProperty("audience_find_num")]
        public int AudienceFindNum { get; set; }

        [JsonProperty("total_num")]
        public int TotalNum { get; set; }
    }

    /// <summary>
    /// 全民找茬 加载找茬图片
    /// </summary>
    public class Msg33_102
    {
        [JsonProperty("pic")]
        public string Pic { get; set; }

        [JsonProperty("width")]
        public int Width { get; set; }

        [JsonProperty("height")]
        public int Height { get; set; }

        [JsonProperty("item_list")]
        public List<NationalItemList> ItemList { get; set; }
    }

    /// <summary>
    /// One item of the picture. FindTeam has no default set here, so an item with no find_team key
    /// reads as 0.
    /// </summary>
    public class NationalItemList
    {

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("img_url")]
        public string ImgUrl { get; set; }

        [JsonProperty("find_team")]
        public int FindTeam { get; set; }
    }

    /// <summary>
    /// 全民找茬 双方找到不同图片
    /// </summary>
    public class Msg33_103
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("find_team")]
        public int FindTeam { get; set; }

        /// <summary>
        /// FindUid is an int, so a user id beyond the int range makes Newtonsoft throw during
        /// deserialization.
        /// </summary>
        [JsonProperty("find_uid")]
        public int FindUid { get; set; }
    }
}
