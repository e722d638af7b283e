/*
 * Plain data holders for one finished game's settlement: a result for each seat, scores and rating
 * levels before and after the update, coin and MVP flags, and the reward items shown. The types
 * hold no logic, and every field is public for other code to fill and read.
 */
using System.Collections.Generic;

namespace WolfKill
{
    /// <summary>
    /// One seat's line in the result, keyed by PlayerUid and SeatId, with its role, whether it
    /// survived, how it died, and its camp.
    /// </summary>
    public class GameResultRoleInfo
    {
        public int PlayerUid;
        public int SeatId;
        public int RoleId;
        public bool IsAlive;
        public PBDeathReasonEnum Reason;
        public int skillId;
        public string headFrame;
        public bool IsMvp;
        public int Camp;
    }

    public class GameResultInfo
    {
        /// <summary>
        /// One entry per seat in the game, and each entry keeps its own camp and MVP flag.
        /// </summary>
        public List<GameResultRoleInfo> roleInfos;
        public int actionScore;
        public int continueWinScore;
        public int ratingLevelScore;
        public int currentScore;
        //更新后积分所属的排位等级的星级范围，比如1星是90-99
        public int CurrentMinScore;
        /// <summary>
        /// CurrentMinScore and CurrentMaxScore bracket currentScore, and LastMinScore and
        /// LastMaxScore bracket LastScore, so the star range can be drawn both before and after the
        /// change.
        /// </summary>
        public int CurrentMaxScore;        
        public int LastScore;
        //更新前积分所属的排位等级的星级范围，比如1星是90-99
        public int LastMinScore;
        public int LastMaxScore;
        //更新后积分所属的排位等级
        public int currentRatingLevel;
        //更新前积分所属的排位等级
        public int lastRatingLevel;
        public int scoreReason;
        /// <summary>
        /// These are the reward items for the game; itemNumStr holds a display string alongside the
        /// numeric itemNum.
        /// </summary>
        public List<TempItem> items;
        public string battleId;
        public bool hasScoreDoubleBuff;
        public int CurRankLevel;
        public int LastRankLevel;
        public int LastStarCount;
        public int CurStarCount;
        public int ProtectScore;

        public int TotalScore;                //这局积分
        public int NewActionScore;            //行为积分
        public int CurFiveStarCount;          //当前五星上分场次
        public int LastFiveStarCount;         //上一赛季五星上分场次
        public SeasonInfo SeasonInfo;         //赛季信息

        public bool isMyWin;                  //我是不是赢了
        /// <summary>
        /// isNeedCoin, isMvp and coinsUpdate describe the local player's coin reward and MVP state,
        /// as separate from the per-seat IsMvp values.
        /// </summary>
        public bool isNeedCoin;
        public bool isMvp;
        public int coinsUpdate;

        public bool isNewUI;
        public bool combosAwardLimit;

        /// <summary>
        /// 该字段代表本局哪个阵营胜利
        /// </summary>
        public int victoryCamp = 1;

        //关联的大秀成就
        public int showAchievementId;
        
        //(兼容历史读档结算)局无效类型 0-无效局 1-有效局 2-玩家处决 3-技能退送    
        public int invalidType;
    }

    public class TempItem
    {
        public int itemId;
        public string itemName;
        public int itemNum;
        public string itemNumStr;
        public string iconUrl;
    }
}
