/*
 * Maps the national game message and its nested objects. Msg33_93_NationalGame is the root: stage,
 * game state and button text, two NationalGameTeam sides, popup flags with their award and final
 * rank lists, the backend GameInfo and a UserGame. Prizes everywhere reuse AwardList, and players
 * appear as UserList entries inside teams or as NationalGameUserInfo inside rank rows. BulletQuiz,
 * NationalGameInfo_BulletQuiz, TugOfWar and TreasureHuntBattle are separate per-game shapes that
 * share some keys but not all.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Selrevio.Proto
 {
     public class Msg33_93_NationalGame
     {
         [JsonProperty("stage")]
         public int Stage { get; set; }
         [JsonProperty("game_state")]
         public int GameState { get; set; }
         [JsonProperty("game_id")]
         public int GameId { get; set; }
         [JsonProperty("button_title")]
         public string ButtonTitle { get; set; }
         [JsonProperty("button_state")]
         public int ButtonState { get; set; }
         [JsonProperty("waiting_title")]
         public string WaitingTitle { get; set; }
         /// <summary>
         /// BaseId is a string, although GameId and ScoreActId are ints.
         /// </summary>
         [JsonProperty("base_id")]
         public string BaseId { get; set; }
         [JsonProperty("round_num")]
         public int RoundNum { get; set; }
         /// <summary>
         /// Both sides use the same NationalGameTeam shape under separate keys, and a side missing
         /// from the JSON leaves that property null.
         /// </summary>
         [JsonProperty("team1")]
         public NationalGameTeam Team1 { get; set; }
         [JsonProperty("team2")]
         public NationalGameTeam Team2 { get; set; }
         [JsonProperty("score_act_id")]
         public int ScoreActId { get; set; }
         /// <summary>
         /// 是否显示游戏奖励弹窗/是否显示巅峰榜弹窗 0-否;1-是
         /// </summary>
         [JsonProperty("popup_award")]
         public int PopupAward { get; set; }
         /// <summary>
         /// GameAward holds the entries for the award popup signalled by PopupAward.
         /// </summary>
         [JsonProperty("game_award")]
         public List<GameAward> GameAward { get; set; }
         /// <summary>
         /// PopupRank comes from its own key next to final_rank_data, while the summary on
         /// PopupAward also mentions the rank popup, so check which flag a caller reads.
         /// </summary>
         [JsonProperty("popup_rank")]
         public int PopupRank { get; set; }
         [JsonProperty("final_rank_data")]
         public List<FinalRankData> FinalRankData { get; set; }
         /// <summary>
         /// 后台状态
         /// </summary>
         [JsonProperty("game_info")]
         public GameInfo NationalGameInfo { get; set; }
         [JsonProperty("user_game")]
         public UserGame UserGame { get; set; }
     }
     
     /// <summary>
     /// Backend state for the current question round; countdown, end_time and wait_time are in
     /// seconds, per their summaries. total_number counts questions, while total_num is a separate
     /// find target, and the two find counters split players from audience.
     /// </summary>
     public class GameInfo
     {
         /// <summary>
         /// 问题id（最后一道题的time时间戳 加上speed 视为游戏结束）
         /// </summary>
         [JsonProperty("id")]
         public int id { get; set; }
         /// <summary>
         /// 问题序号
         /// </summary>
         [JsonProperty("number")]
         public int number { get; set; }
         /// <summary>
         /// 倒计时（秒）
         /// </summary>
         [JsonProperty("countdown")]
         public int countdown { get; set; }
         /// <summary>
         /// 游戏结束时间（秒）
         /// </summary>
         [JsonProperty("end_time")]
         public int end_time { get; set; }
         /// <summary>
         /// 题目等待时间（秒）
         /// </summary>
         [JsonProperty("wait_time")]
         public int wait_time { get; set; }
         /// <summary>
         /// 题目内容
         /// </summary>
         [JsonProperty("question")]
         public string question { get; set; }
         /// <summary>
         /// 问题总个数
         /// </summary>
         [JsonProperty("total_number")]
         public int total_number { get; set; }
         /// <summary>
         /// 回答总人数
         /// </summary>
         [JsonProperty("answer_num")]
         public int answer_num { get; set; }
         /// <summary>
         /// 答对人数
         /// </summary>
         [JsonProperty("right_num")]
         public int right_num { get; set; }
         /// <summary>
         /// 参与活动玩家数-triger
         /// </summary>
         [JsonProperty("player_find_num")]
         public int player_find_num { get; set; }

         /// <summary>
         /// 参与活动观众数-triger
         /// </summary>
         [JsonProperty("audience_find_num")]
         public int audience_find_num { get; set; }
         
         /// <summary>
         /// 游戏结束需要找到数量参与活动观众数-triger
         /// </summary>
         [JsonProperty("total_num")]
         public int total_num { get; set; }
     }
     
     /// <summary>
     /// One team's standing: an overall Score, per-game scores and counters, a head count and the
     /// player list.
     /// </summary>
     public class NationalGameTeam
     {
         /// <summary>
         /// 分数
         /// </summary>
         [JsonProperty("score")]
         public int Score { get; set; }
         /// <summary>
         /// Games 1 and 2 have win counts, game 3 has volume and support counts, and game 4 has a
         /// support count, each under its own key.
         /// </summary>
         [JsonProperty("game1_score")]
         public int Game1Score { get; set; }
         [JsonProperty("game2_score")]
         public int Game2Score { get; set; }
         [JsonProperty("game3_score")]
         public int Game3Score { get; set; }
         [JsonProperty("game1_win_num")]
         public int Game1WinNum { get; set; }
         [JsonProperty("game2_win_num")]
         public int Game2WinNum { get; set; }
         [JsonProperty("game3_volume_num")]
         public int Game3VolumeNum { get; set; }
         [JsonProperty("game3_support_num")]
         public int Game3SupportNum { get; set; }
         [JsonProperty("game4_score")]
         public int Game4Score { get; set; }
         [JsonProperty("game4_support_num")]
         public int Game4SupportNum { get; set; }
         /// <summary>
         /// PeopleNum is sent by the server rather than derived from UserList, so the two are
         /// separate values.
         /// </summary>
         [JsonProperty("people_num")]
         public int PeopleNum { get; set; }
         /// <summary>
         /// 玩家列表
         /// </summary>
         [JsonProperty("user_list")]
         public List<UserList> UserList { get; set; }
         /// <summary>
         /// 我的游戏中队的总分数
         /// </summary>
         [JsonProperty("my_score")]
         public int MyScore { get; set; }
     }
     
     /// <summary>
     /// One player inside a team, with a score and sub-channel details.
     /// </summary>
     public class UserList
     {
         [JsonProperty("uid")]
         public int uid { get; set; }
         [JsonProperty("avatar")]
         public string avatar { get; set; }
         [JsonProperty("nickname")]
         public string nickname { get; set; }
         [JsonProperty("score")]
         public int score { get; set; }
         
         /// <summary>
         /// sub_channel names the sub-channel and sub_channel_token is its token; both are per
         /// player and sit alongside an int sub_team_id.
         /// </summary>
         [JsonProperty("sub_channel")]
         public string sub_channel { get; set; } //子频道cname
         
         [JsonProperty("sub_channel_token")]
         public string sub_channel_token { get; set; }   //子频道token
         
         [JsonProperty("sub_team_id")]
         public int sub_team_id { get; set; }
     }

     /// <summary>
     /// Carries only a right_num count.
     /// </summary>
     public class UserGame
     {
         [JsonProperty("right_num")]
         public int RightNum { get; set; }
     }

     /// <summary>
     /// One answer option, an id with its text, listed under
     /// NationalGameInfo_BulletQuiz.AnswerList.
     /// </summary>
     public class AnswerList
     {
         [JsonProperty("id")]
         public int Id { get; set; }
         [JsonProperty("content")]
         public string Content { get; set; }
     }

     /// <summary>
     /// A prize display entry with a picture, a title and a title suffix, reused by GameAward,
     /// FinalRankData and NationalRankList.
     /// </summary>
     public class AwardList
     {
         [JsonProperty("pic")]
         public string Pic { get; set; }
         [JsonProperty("title")]
         public string Title { get; set; }
         [JsonProperty("title_suffix")]
         public string TitleSuffix { get; set; }
     }

     /// <summary>
     /// End-of-event result: the winning team number, the ranked rows and a common_award_list of
     /// prizes.
     /// </summary>
     public class FinalRankData
     {
         [JsonProperty("win_team")]
         public int WinTeam { get; set; }
         [JsonProperty("rank_list")]
         public List<NationalRankList> RankList { get; set; }
         [JsonProperty("common_award_list")]
         public List<AwardList> CommonAwardList { get; set; }
     }

     /// <summary>
     /// AwardUidList holds int uids, so matching a user against it means comparing ints.
     /// </summary>
     public class GameAward
     {
         //4-智清奖项:巅峰派对/1-知识竞拼/2-力拔山河/3-国战对抗
         [JsonProperty("award_game_id")]
         public int AwardGameId { get; set; }
         //排名 1-胜利者;2-失败者
         [JsonProperty("win_team")]
         public int WinTeam { get; set; }
         //用户UID 列表，将列表内的用户展示在第一行
         [JsonProperty("award_uid_list")]
         public List<int> AwardUidList { get; set; }
         //奖品列表
         [JsonProperty("award_list")]
         public List<AwardList> AwardList { get; set; }
     }
     
     /// <summary>
     /// Shape for the bullet quiz variant. It reads the question total from "total_question" and
     /// carries answer options, while BulletQuiz and GameInfo read "total_number", so these types
     /// cannot be swapped without losing that count.
     /// </summary>
     public class NationalGameInfo_BulletQuiz
     {
         /// <summary>
         /// 问题序号
         /// </summary>
         [JsonProperty("number")]
         public int Number { get; set; }
         /// <summary>
         /// 倒计时（秒）
         /// </summary>
         [JsonProperty("countdown")]
         public int Countdown { get; set; }
         /// <summary>
         /// 问题总个数
         /// </summary>
         [JsonProperty("total_question")]
         public int TotalQuestion { get; set; }
         /// <summary>
         /// 答对人数
         /// </summary>
         [JsonProperty("right_num")]
         public int RightNum { get; set; }
         /// <summary>
         /// 题目内容
         /// </summary>
         [JsonProperty("question")]
         public string Question { get; set; }
         [JsonProperty("answer_list")]
         public List<AnswerList> AnswerList { get; set; }
     }
     
     /// <summary>
     /// Has the same members and keys as TreasureHuntBattle: number, countdown, question and
     /// total_number, without answer options.
     /// </summary>
     public class BulletQuiz
     {
         /// <summary>
         /// 问题序号
         /// </summary>
         [JsonProperty("number")]
         public int Number { get; set; }
         /// <summary>
         /// 倒计时（秒）
         /// </summary>
         [JsonProperty("countdown")]
         public int Countdown { get; set; }
         /// <summary>
         /// 题目内容
         /// </summary>
         [JsonProperty("question")]
         public string Question { get; set; }
         /// <summary>
         /// 问题总个数
         /// </summary>
         [JsonProperty("total_number")]
         public int TotalNumber { get; set; }

     }

     /// <summary>
     /// Carries only a countdown.
     /// </summary>
     public class TugOfWar
     {
         [JsonProperty("countdown")]
         public int Countdown { get; set; }
     }

     /// <summary>
     /// Mirrors BulletQuiz member for member.
     /// </summary>
     public class TreasureHuntBattle
     {
         /// <summary>
         /// 问题序号
         /// </summary>
         [JsonProperty("number")]
         public int Number { get; set; }
         /// <summary>
         /// 倒计时（秒）
         /// </summary>
         [JsonProperty("countdown")]
         public int Countdown { get; set; }
         /// <summary>
         /// 题目内容
         /// </summary>
         [JsonProperty("question")]
         public string Question { get; set; }
         /// <summary>
         /// 问题总个数
         /// </summary>
         [JsonProperty("total_number")]
         public int TotalNumber { get; set; }
     }
     
     /// <summary>
     /// One row of the final ranking: a score, a rank from "order", the user and that row's prizes;
     /// the rank comes as data, not from list position.
     /// </summary>
     public class NationalRankList
     {
         /// <summary>
         /// 分数
         /// </summary>
         [JsonProperty("score")]
         public int Score { get; set; }
         /// <summary>
         /// 排名
         /// </summary>
         [JsonProperty("order")]
         public int Order { get; set; }
         /// <summary>
         /// 用户信息
         /// </summary>
         [JsonProperty("user_info")]
         public NationalGameUserInfo NationalGameUserInfo { get; set; }
         /// <summary>
         /// 奖品列表
         /// </summary>
         [JsonProperty("award_list")]
         public List<AwardList> AwardList { get; set; }
     }
     
     /// <summary>
     /// A minimal user identity for rank rows: uid, avatar and nickname.
     /// </summary>
     public class NationalGameUserInfo
     {
         [JsonProperty("uid")]
         public int Uid { get; set; }
         [JsonProperty("avatar")]
         public string Avatar { get; set; }
         [JsonProperty("nickname")]
         public string Nickname { get; set; }
     }
}
