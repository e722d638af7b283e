/*
 * Defines the JSON shapes for season, player profile, season ranking and novice-task responses,
 * deserialized with Newtonsoft.Json through the JsonProperty names. Most responses wrap a payload
 * in a data object next to an integer code and a message string. The nested classes mirror the
 * JSON nesting, so a value is read by walking from the response down to the section that holds it.
 * A key missing from the JSON leaves its property at the default: 0 for numbers, and null for
 * strings, lists and objects, so readers must check nested sections before using them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WolfKill
{
    /*** 时间赛季信息 ***/
    // 时间赛季响应
    public class SeasonInfoResponse
    {
        [JsonProperty("code")] public int code { get; set; }

        [JsonProperty("message")] public string message { get; set; }

        [JsonProperty("data")] public SeasonInfoData data { get; set; }
    }

    /// <summary>
    /// The season window's startTime and endTime are held as 64-bit integers, and this class
    /// converts neither of them.
    /// </summary>
    public class SeasonInfoData
    {
        [JsonProperty("seasonId")] public int seasonId { get; set; }
        [JsonProperty("startTime")] public long startTime { get; set; }
        [JsonProperty("endTime")] public long endTime { get; set; }
    }

    /*** 玩家游戏信息 ***/
    // 请求个人信息响应
    public class UserGameInfoResponse
    {
        [JsonProperty("code")] public int code { get; set; }

        [JsonProperty("message")] public string message { get; set; }

        [JsonProperty("data")] public UserGameInfoData data { get; set; }
    }

    /// <summary>
    /// Groups the profile sections; a section is null when the response omits its key.
    /// </summary>
    public class UserGameInfoData
    {
        // 代币信息
        [JsonProperty("coinsInfo")] public CoinsInfo coinsInfo { get; set; }
        // 段位信息
        [JsonProperty("ratingInfo")] public RatingInfo ratingInfo { get; set; }
        // 赛季信息
        [JsonProperty("userSeasonInfo")] public UserSeasonInfo userSeasonInfo { get; set; }
        // 战绩信息
        [JsonProperty("gameRecordInfo")] public GameRecordInfo gameRecordInfo { get; set; }
        // 芝麻信息
        [JsonProperty("creditInfo")] public CreditInfo creditInfo { get; set; }
        // 赛季通行证信息
        [JsonProperty("userSeasonPassportInfo")] public UserSeasonPassportInfo userSeasonPassportInfo { get; set; }
    }

    /// <summary>
    /// Coin balances arrive as two separate integers, owned coins and lendCoins.
    /// </summary>
    public class CoinsInfo
    {
        [JsonProperty("coins")] public int coins { get; set; }
        [JsonProperty("lendCoins")] public int lendCoins { get; set; }
    }

    /// <summary>
    /// Carries an integer score together with creditUrl as a plain string.
    /// </summary>
    public class CreditInfo
    {
        [JsonProperty("score")] public int score { get; set; }
        [JsonProperty("creditUrl")] public string creditUrl { get; set; }
    }

    /// <summary>
    /// Every statistic except seasonId arrives as a string, counts and rates included. Callers must
    /// parse them before any arithmetic, and each rate is displayed in whatever format the server
    /// sent.
    /// </summary>
    public class GameRecordInfo
    {
        [JsonProperty("likedCount")] public string likedCount { get; set; }
        [JsonProperty("mvpCount")] public string mvpCount { get; set; }
        [JsonProperty("count")] public string count { get; set; }
        [JsonProperty("winCount")] public string winCount { get; set; }
        [JsonProperty("winRate")] public string winRate { get; set; }
        [JsonProperty("aliveRate")] public string aliveRate { get; set; }
        [JsonProperty("goodWinRate")] public string goodWinRate { get; set; }
        [JsonProperty("wolfWinRate")] public string wolfWinRate { get; set; }
        [JsonProperty("otherWinRate")] public string otherWinRate { get; set; }
        [JsonProperty("voteRightRate")] public string voteRightRate { get; set; }
        [JsonProperty("seasonId")] public int seasonId { get; set; }
        [JsonProperty("seasonName")] public string seasonName { get; set; }
    }

    /// <summary>
    /// Holds the rank tier id and name alongside several separate integer score totals and the
    /// current star level.
    /// </summary>
    public class RatingInfo
    {
        [JsonProperty("ratingId")] public int ratingId { get; set; }
        [JsonProperty("ratingName")] public string ratingName { get; set; }
        //活跃积分
        [JsonProperty("score")] public int score { get; set; }
        //总积分
        [JsonProperty("ratingScore")] public int ratingScore { get; set; }
        //星级最大数
        [JsonProperty("maxLevel")] public int maxLevel { get; set; }
        //当前星级
        [JsonProperty("seasonRankLevel")] public int seasonRankLevel { get; set; }
        //结算总积分
        [JsonProperty("seasonsScore")] public int seasonsScore { get; set; }
    }


    /// <summary>
    /// curRankBeginScore and nextRankBeginScore bound the current star level, so progress can be
    /// placed between them: score 150 with bounds 100 and 200 is halfway.
    /// </summary>
    public class UserSeasonInfo
    {
        //当前积分
        [JsonProperty("score")] public int score { get; set; }

        //当前星级起始积分
        [JsonProperty("curRankBeginScore")] public int curRankBeginScore { get; set; }

        //下一个星级起始积分
        [JsonProperty("nextRankBeginScore")] public int nextRankBeginScore { get; set; }

        //赛季名称
        [JsonProperty("rankName")] public string rankName { get; set; }

        //赛季icon
        [JsonProperty("rankIcon")] public string rankIcon { get; set; }

        //是否可以升到五星
        [JsonProperty("fiveStar")] public int fiveStar { get; set; }

        //outlineColor
        [JsonProperty("outlineColor")] public string outlineColor { get; set; }

        //gradualFrom
        [JsonProperty("gradualFrom")] public string gradualFrom { get; set; }

        //gradualTo
        [JsonProperty("gradualTo")] public string gradualTo { get; set; }
        [JsonProperty("starSlot")] public int starSlot { get; set; } // 星槽
        [JsonProperty("starCount")] public int starCount { get; set; } // 星级数
    }

    /// <summary>
    /// Passport progress. Comparing finishTaskCount with totalTaskCount gives completion, such as 3
    /// of 12 tasks.
    /// </summary>
    public class UserSeasonPassportInfo
    {
        [JsonProperty("userId")] public int userId { get; set; }
        [JsonProperty("score")] public int score { get; set; }
        [JsonProperty("level")] public int level { get; set; }
        [JsonProperty("passportUrl")] public string passportUrl { get; set; }
        [JsonProperty("totalTaskCount")] public int totalTaskCount { get; set; }
        [JsonProperty("finishTaskCount")] public int finishTaskCount { get; set; }
    }

    /*** 赛季排行榜相关 ***/
    //赛季排行回包
    public class SeasonRankResponse
    {
        [JsonProperty("code")] public int code { get; set; }

        [JsonProperty("message")] public string message { get; set; }

        [JsonProperty("data")] public RankData data { get; set; }
    }

    /// <summary>
    /// One ranking page: the requesting user's own entry in userInfo, the list of rows in rankList,
    /// and the reward table in rankReward.
    /// </summary>
    public class RankData
    {
        [JsonProperty("userInfo")] public RankDetail userInfo { get; set; }

        [JsonProperty("rankList")] public List<RankDetail> rankList { get; set; }

        [JsonProperty("rankReward")] public SaijiRankWeekRewardResponse rankReward { get; set; }
    }

    /// <summary>
    /// myRank and compareRank are both RankDetail, so the two entries can be drawn by the same
    /// code.
    /// </summary>
    public class SeasonRankPersonalResponse
    {
        [JsonProperty("code")] public int code { get; set; }

        [JsonProperty("message")] public string message { get; set; }

        [JsonProperty("data")] public SeasonPersonalRankData data { get; set; }
    }

    public class SeasonPersonalRankData
    {
        [JsonProperty("myRank")] public RankDetail myRank { get; set; }

        [JsonProperty("compareRank")] public RankDetail compareRank { get; set; }
    }

    /// <summary>
    /// One ranking row. inRank and rank are separate integers, and value is a string, so it is
    /// shown as the server formatted it.
    /// </summary>
    public class RankDetail
    {
        [JsonProperty("inRank")]
        public int inRank { get; set; }
        
        [JsonProperty("rank")]
        public int rank { get; set; }

        [JsonProperty("headImg")]
        public string headImg { get; set; }

        [JsonProperty("userNick")]
        public string userNick { get; set; }

        [JsonProperty("levelName")]
        public string levelName { get; set; }

        [JsonProperty("value")]
        public string value { get; set; }

        [JsonProperty("userId")]
        public int userId { get; set; }

        [JsonProperty("playvip")] public int playvip { get; set; }
        [JsonProperty("rankIcon")] public string rankIcon { get; set; }
        [JsonProperty("starSlot")] public int starSlot { get; set; }
        [JsonProperty("fiveStar")] public int fiveStar { get; set; }
        [JsonProperty("starCount")] public int starCount { get; set; }
        [JsonProperty("seasonRankLevel")] public int seasonRankLevel { get; set; }
        [JsonProperty("seasonsScore")] public int seasonsScore { get; set; }
    }
    
    /// <summary>
    /// Reward schedule: a settlement time held as a 64-bit integer, a description text, and
    /// rewardList entries keyed by rank spans.
    /// </summary>
    public class SaijiRankWeekRewardResponse
    {
        [JsonProperty("rankId")] public int rankId { get; set; }
        [JsonProperty("settlementTime")] public long settlementTime { get; set; }
        [JsonProperty("settlementDesc")] public string settlementDesc { get; set; }
        [JsonProperty("rewardList")] public List<SaijiRankWeekReward> rewardList { get; set; }
    }

    /// <summary>
    /// Each entry pairs a span from startRank to endRank with conditionDesc text and the items
    /// granted for it.
    /// </summary>
    public class SaijiRankWeekReward
    {
        [JsonProperty("startRank")] public int startRank { get; set; }
        [JsonProperty("endRank")] public int endRank { get; set; }
        [JsonProperty("conditionDesc")] public string conditionDesc { get; set; }
        [JsonProperty("rewardItems")] public List<WKCommonGoodsItem> rewardItems { get; set; }
    }

    /*** 新手任务 ***/
    // 任务进度信息
    public class SeasonTaskInfoResponse
    {
        [JsonProperty("code")] public int code { get; set; }
        [JsonProperty("message")] public string message { get; set; }
        [JsonProperty("data")] public SeasonTaskData data { get; set; }
    }

    /// <summary>
    /// Both reward lists arrive in one payload, so the client can choose between them by roleType
    /// without sending another request.
    /// </summary>
    public class SeasonTaskData
    {
        /// <summary>
        /// 默认奖励（默认角色）
        /// </summary>
        [JsonProperty("defaultReward")] public List<TaskRewardData> defaultReward { get; set; }
        /// <summary>
        /// 队长奖励（队长角色）
        /// </summary>
        [JsonProperty("teamLeaderReward")] public List<TaskRewardData> teamLeaderReward { get; set; }
        /// <summary>
        /// 任务进度
        /// </summary>
        [JsonProperty("progress")] public List<TaskProgressData> progress { get; set; }
        /// <summary>
        /// 角色类型，1默认奖励，2队长奖励
        /// </summary>
        [JsonProperty("roleType")] public int roleType { get; set; }
        /// <summary>
        /// 任务状态，1进行中，2已完成
        /// </summary>
        [JsonProperty("taskStatus")] public int taskStatus { get; set; }
    }

    /// <summary>
    /// One displayable reward entry: item id, name, count, icon name, type label and description.
    /// </summary>
    public class TaskRewardData
    {
        [JsonProperty("itemId")] public int itemId { get; set; }
        [JsonProperty("itemName")] public string itemName { get; set; }
        [JsonProperty("count")] public int count { get; set; }
        [JsonProperty("icon")] public string icon { get; set; }
        [JsonProperty("goodTypeName")] public string goodTypeName { get; set; }
        [JsonProperty("desc")] public string desc { get; set; }
    }

    /// <summary>
    /// Progress as a pair of integers; when totalProgress is 0, no ratio can be formed, so display
    /// code needs its own handling for that case.
    /// </summary>
    public class TaskProgressData
    {
        [JsonProperty("curProgress")] public int curProgress { get; set; }   //当前进度
        [JsonProperty("totalProgress")] public int totalProgress { get; set; }//总进度
    }
        
        
    /// <summary>
    /// Unlike the other responses, data here is the reward list itself rather than a wrapper
    /// object.
    /// </summary>
    public class SeasonTaskRewardResponse
    {
        [JsonProperty("code")] public int code { get; set; }
        [JsonProperty("message")] public string message { get; set; }
        [JsonProperty("data")] public List<TaskRewardData> data { get; set; }
    }
}
