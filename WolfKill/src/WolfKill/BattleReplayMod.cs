/*
 * Fetches a battle record over HTTP by uid and turns it into a ReplayData tree. That tree holds
 * the players grouped by camp, the skill-box stage and, for each day, time-ordered lists of skill
 * and vote entries. The response's data field is itself JSON, so it is deserialized twice before
 * DealReplayResponse builds the tree and the replay dialog opens. Players are built first because
 * GetAttchDatasNew, GetAttchDatasNewForSkillBox and CreatPlayerData resolve seat IDs against
 * data.allPlayers. The finished tree goes into replayData, and the win camp, game-over type,
 * surrender camp and day count are copied into fields. The getters, GetReplayPlayerData and isWolf
 * all reflect the most recent response.
 */
using IxsaRa;
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;
using Google.Protobuf;


namespace WolfKill
{

    /// <summary>
    /// One player's seat, role, camp, display name and icon. CreatPlayerData also makes placeholder
    /// instances with seatID -1 or -2 for casters and targets that are not real seats.
    /// </summary>
    public class ReplayPlayerData
    {
        public int roleId;
        public int changeRoleId;
        public int seatID;
        public int campID;
        public string name;
        public string iconStr;
    }

    public class VoteShow
    {
        public int seatId;
        public List<int> voteSeatIds = new List<int>();//投给的那个目标
    }

    /// <summary>
    /// One timeline entry, either a skill action or a vote. CompareTo orders entries by timeSpan
    /// ascending, so List.Sort puts a day's entries in time order.
    /// </summary>
    public class OneReplayData : IComparable<OneReplayData>
    {
        public EReplayType replayType;
        public int skillID;
        public int param;
        public string param2;
        public ReplayPlayerData voteTarget;//投票目标
        /// <summary>
        /// Casting players; CreatPlayerData fills it, so seats found in allPlayers share the same
        /// instance as the player list.
        /// </summary>
        public List<ReplayPlayerData> attacker = new List<ReplayPlayerData>();
        public List<ReplayPlayerData> skillTarget = new List<ReplayPlayerData>();
        public List<VoteShow> voteShows = new List<VoteShow>();
        public long timeSpan;
        /// <summary>
        /// Seats copied from the vote record's abandon list; only the non-BCT vote branch fills it.
        /// </summary>
        public List<int> voteSeatIds_giveUp = new List<int>();

        public int CompareTo(OneReplayData other)
        {
            // Any instance compares greater than null, so null entries sort first.
            if (other == null) { return 1; }
            return timeSpan.CompareTo(other.timeSpan);
        }
    }

    /// <summary>
    /// One day's replay. isWin is true only for the last day in response order.
    /// </summary>
    public class OneDayData
    {
        public int day;
        public bool safeNight;
        public bool safeDay;
        public bool isWin;
        /// <summary>
        /// After DealReplayResponse this holds the day's skill actions merged with the vote
        /// entries, sorted by timeSpan; the night list is not sorted.
        /// </summary>
        public List<OneReplayData> attackDatas_day = new List<OneReplayData>();
        public List<OneReplayData> attackDatas_night = new List<OneReplayData>();
        /// <summary>
        /// Stays null when the day's record has no trialVote.
        /// </summary>
        public TrialVote TrialVoteData;
    }

    public class SkillBoxStageData
    {
        public List<OneReplayData> skillBoxDatas = new List<OneReplayData>();
    }

    public class ReplayData
    {
        public int winCamp;
        public int tableId;
        public int gameOverType;
        public int surrenderCamp;
        public int endTimeStage;
        /// <summary>
        /// The three camp maps and allPlayers are keyed by seatID. A player whose campID is not 1,
        /// 3 or 4 appears only in allPlayers.
        /// </summary>
        public Dictionary<int, ReplayPlayerData> peopleCamp = new Dictionary<int, ReplayPlayerData>();
        public Dictionary<int, ReplayPlayerData> wolfCamp = new Dictionary<int, ReplayPlayerData>();
        public Dictionary<int, ReplayPlayerData> thirdCamp = new Dictionary<int, ReplayPlayerData>();
        public Dictionary<int, ReplayPlayerData> allPlayers = new Dictionary<int, ReplayPlayerData>();
        public SkillBoxStageData skillBoxStageData = new SkillBoxStageData();
        public List<OneDayData> dayDatas = new List<OneDayData>();
    }

    public class BattleReplayMod : ModuleBase<BattleReplayMod>
    {
        public ReplayData replayData;
        /// <summary>
        /// Number of days in the last processed response; 0 until one arrives.
        /// </summary>
        int maxDay = 0;
        int winCamp;
        int gameOverType;
        int surrenderCamp;

        /// <summary>
        /// True when the record's endTimeStage equals DayPhase.NIGHT.
        /// </summary>
        public bool EndInNight { get; set; }

        public override void Start()
        {
            base.Start();
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary> 请求对战记录 </summary>
        public void OnRequestBattleRecord(string _uid)
        {
            Debugger.Log("请求战斗记录 battleId  _uid  " + _uid);
            // The uid is formatted into the BattleReplayInfo URL, and the callback runs when the
            // async GET completes.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.BattleReplayInfo, _uid), "", (data) =>
             {
                 Debugger.Log("BattleReplayResponse response:" + data);
                 // The envelope's data field is a JSON string, so it is deserialized a second time
                 // into BattleReplayData.
                 BattleReplayData msgBag = JsonConvert.DeserializeObject<BattleReplayData>(JsonConvert.DeserializeObject<BattleReplayResponse>(data).data);
                 // Only the first day's daySkillAction is checked here. Later days pass through
                 // GetAttchDatasNew, which turns a null list into an empty one.
                 if (msgBag == null || msgBag.battleRecordDayInfo == null || msgBag.battleRecordDayInfo.Count == 0 || msgBag.battleRecordDayInfo[0] == null || msgBag.battleRecordDayInfo[0].daySkillAction == null)
                 {
                     CommonUIUtils.ShowToast(10190071);
                     return;
                 }
                 replayData = DealReplayResponse(msgBag);
                 DlgWkReplay._ins.Open(null, null, replayData);
             });
        }

        /// <summary>
        /// 处理返回的数据
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReplayData DealReplayResponse(BattleReplayData msg)
        {
            // Until the finished tree is assigned at the end, replayData is an empty instance, so
            // GetReplayPlayerData returns the -1 placeholder for any seat in the meantime.
            replayData = new ReplayData();
            ReplayData data = new ReplayData();
            data.winCamp = msg.winCamp;
            data.tableId = msg.tableId;
            data.gameOverType = msg.gameOverType;
            data.surrenderCamp = msg.surrenderCamp;
            data.endTimeStage = msg.endTimeStage;
            EndInNight = (data.endTimeStage == (int)DayPhase.NIGHT);
            winCamp = msg.winCamp;
            gameOverType = msg.gameOverType;
            surrenderCamp = msg.surrenderCamp;

            data.peopleCamp = new Dictionary<int, ReplayPlayerData>();
            data.wolfCamp = new Dictionary<int, ReplayPlayerData>();
            data.thirdCamp = new Dictionary<int, ReplayPlayerData>();
            data.allPlayers = new Dictionary<int, ReplayPlayerData>();
            // Seat IDs must be unique, because Dictionary.Add throws on a duplicate seatID in
            // either the camp map or allPlayers.
            for (int i = 0; i < msg.battleRecordReplayPlayerInfo.Count; i++)
            {
                ReplayPlayerData dataOne = new ReplayPlayerData();
                dataOne.roleId = msg.battleRecordReplayPlayerInfo[i].roleID;
                dataOne.changeRoleId = msg.battleRecordReplayPlayerInfo[i].changeRoleId;
                dataOne.seatID = msg.battleRecordReplayPlayerInfo[i].seatId;
                dataOne.campID = msg.battleRecordReplayPlayerInfo[i].campType;
                dataOne.name = msg.battleRecordReplayPlayerInfo[i].name;
                dataOne.iconStr = msg.battleRecordReplayPlayerInfo[i].iconUrl;

                switch (dataOne.campID)
                {
                    case 1:
                        data.peopleCamp.Add(dataOne.seatID, dataOne);
                        break;
                    case 3:
                        data.wolfCamp.Add(dataOne.seatID, dataOne);
                        break;
                    case 4:
                        data.thirdCamp.Add(dataOne.seatID, dataOne);
                        break;
                }

                data.allPlayers.Add(dataOne.seatID, dataOne);
            }

            // Each map is rebuilt by inserting entries in ascending seatID order. For example,
            // seats added as 7, 2, 5 are reinserted as 2, 5, 7.
            data.peopleCamp = data.peopleCamp.OrderBy(x => x.Value.seatID).ToDictionary(x => x.Key, x => x.Value);
            data.wolfCamp = data.wolfCamp.OrderBy(x => x.Value.seatID).ToDictionary(x => x.Key, x => x.Value);
            data.thirdCamp = data.thirdCamp.OrderBy(x => x.Value.seatID).ToDictionary(x => x.Key, x => x.Value);
            data.allPlayers = data.allPlayers.OrderBy(x => x.Value.seatID).ToDictionary(x => x.Key, x => x.Value);
            data.skillBoxStageData = new SkillBoxStageData();

            // When the record has no skill-box stage, skillBoxDatas stays the empty list created
            // just above.
            if (msg.skillBoxStageInfo != null)
            {
                data.skillBoxStageData.skillBoxDatas = GetAttchDatasNewForSkillBox(msg.skillBoxStageInfo.skillBoxAction, data);
            }
            data.dayDatas = new List<OneDayData>();
            for (int i = 0; i < msg.battleRecordDayInfo.Count; i++)
            {
                OneDayData dataOne = new OneDayData();
                dataOne.day = msg.battleRecordDayInfo[i].day;
                dataOne.safeNight = msg.battleRecordDayInfo[i].safeNight;
                dataOne.safeDay = msg.battleRecordDayInfo[i].safeDay;
                // For example, with three days only index 2 gets isWin true.
                dataOne.isWin = i == msg.battleRecordDayInfo.Count - 1;

                dataOne.attackDatas_day = GetAttchDatasNew(msg.battleRecordDayInfo[i].daySkillAction, data);
                dataOne.attackDatas_night = GetAttchDatasNew(msg.battleRecordDayInfo[i].nightSkillAction, data);
                if (msg.battleRecordDayInfo[i].trialVote != null)
                {
                    dataOne.TrialVoteData = msg.battleRecordDayInfo[i].trialVote;
                }
                // Vote records are turned into OneReplayData entries and appended to the day list.
                // BCT tables and other tables use different rules.
                List<SpeakVoteShow> allVoteShow = msg.battleRecordDayInfo[i].speakVoteShow;
                if (Singleton<RoomMod>.Inst.GetGameTypeIsBct(msg.tableId))
                {
                    for (int j = 0; j < allVoteShow.Count; j++)
                    {
                        OneReplayData dataTemp = new OneReplayData();
                        // A final vote becomes a SKILL_NORMAL entry timed 100 after its voteTime,
                        // for example 5000 becomes 5100. After sorting, it therefore follows any
                        // non-final vote recorded at 5000 to 5099.
                        dataTemp.replayType = allVoteShow[j].finalVote ? EReplayType.SKILL_NORMAL : EReplayType.VOTE_BCT;
                        dataTemp.timeSpan = allVoteShow[j].finalVote ? Convert.ToInt64(allVoteShow[j].voteTime) + 100 : Convert.ToInt64(allVoteShow[j].voteTime);
                        List<Select> allSelect = allVoteShow[j].select;
                        // A positive target must be a known seat, because the allPlayers indexer
                        // throws KeyNotFoundException otherwise.
                        if (allVoteShow[j].targetSeatID > 0)
                        {
                            dataTemp.voteTarget = data.allPlayers[allVoteShow[j].targetSeatID];
                            dataTemp.skillID = -11;
                        }

                        // A null select list leaves voteShows empty. Here the seat IDs are copied
                        // unsorted.
                        if (allSelect != null)
                        {
                            for (int i1 = 0; i1 < allSelect.Count; i1++)
                            {
                                VoteShow voteShow = new VoteShow();
                                voteShow.seatId = allSelect[i1].seatID;
                                voteShow.voteSeatIds = new List<int>();
                                for (int i2 = 0; i2 < allSelect[i1].seatIDs.Count; i2++)
                                {
                                    voteShow.voteSeatIds.Add(allSelect[i1].seatIDs[i2]);
                                }
                                dataTemp.voteShows.Add(voteShow);
                            }
                        }
                        dataOne.attackDatas_day.Add(dataTemp);
                    }
                }
                else
                {
                    // For each vote type, maps to the target of the first final vote with a
                    // positive target. Every entry of that type then shows this final target. For
                    // example, if type 1's final vote is seat 4, all type 1 entries get seat 4 as
                    // voteTarget.
                    Dictionary<int, int> dictionary = new Dictionary<int, int>();
                    for (int j = 0; j < allVoteShow.Count; j++)
                    {
                        if (allVoteShow[j].finalVote && allVoteShow[j].targetSeatID > 0 && !dictionary.ContainsKey(allVoteShow[j].type))
                        {
                            dictionary.Add(allVoteShow[j].type, allVoteShow[j].targetSeatID);
                        }
                    }

                    // Records the types already seen in response order. The first entry of a type
                    // becomes GUARD_SKILL_USE or VOTE_1, and later entries of that type become
                    // GUARD_SKILL_HELP or VOTE_2.
                    List<int> addList = new List<int>();
                    for (int j = 0; j < allVoteShow.Count; j++)
                    {
                        OneReplayData dataTemp = new OneReplayData();
                        var isNotContain = !addList.Contains(allVoteShow[j].type);
                        if (allVoteShow[j].type == 2)
                        {
                            dataTemp.replayType = isNotContain ? EReplayType.GUARD_SKILL_USE : EReplayType.GUARD_SKILL_HELP;
                            // A type 2 entry whose select list is empty gets skillID -2.
                            if (allVoteShow[j].select.Count <= 0)
                            {
                                dataTemp.skillID = -2;
                            }
                        }
                        else
                        {
                            dataTemp.replayType = isNotContain ? EReplayType.VOTE_1 : EReplayType.VOTE_2;
                        }

                        addList.Add(allVoteShow[j].type);

                        dataTemp.timeSpan = Convert.ToInt64(allVoteShow[j].voteTime);
                        // The final target of the type takes precedence, then the entry's own
                        // positive target. With neither, voteTarget stays null.
                        if (dictionary.ContainsKey(allVoteShow[j].type))
                        {
                            dataTemp.voteTarget = data.allPlayers[dictionary[allVoteShow[j].type]];
                        }
                        else if (allVoteShow[j].targetSeatID > 0)
                        {
                            dataTemp.voteTarget = data.allPlayers[allVoteShow[j].targetSeatID];
                        }
                        dataTemp.voteShows = new List<VoteShow>();
                        List<Select> allSelect = allVoteShow[j].select;
                        for (int i1 = 0; i1 < allSelect.Count; i1++)
                        {
                            VoteShow voteShow = new VoteShow();
                            voteShow.seatId = allSelect[i1].seatID;
                            voteShow.voteSeatIds = new List<int>();
                            for (int i2 = 0; i2 < allSelect[i1].seatIDs.Count; i2++)
                            {
                                voteShow.voteSeatIds.Add(allSelect[i1].seatIDs[i2]);
                            }
                            // Negative IDs are shifted by 100 so they sort after real seats. For
                            // example, [-1, 3, 1] compares as 99, 3, 1 and ends as [1, 3, -1].
                            // This ordering holds only while positive seats stay below the shifted
                            // values.
                            voteShow.voteSeatIds.Sort((int a, int b) =>
                            {
                                if (a < 0)
                                    a += 100;
                                if (b < 0)
                                    b += 100;
                                return a - b;
                            });
                            dataTemp.voteShows.Add(voteShow);
                        }
                        dataTemp.voteSeatIds_giveUp = new List<int>();
                        for (int i3 = 0; i3 < allVoteShow[j].abandon.Count; i3++)
                        {
                            dataTemp.voteSeatIds_giveUp.Add(allVoteShow[j].abandon[i3]);
                        }
                        dataOne.attackDatas_day.Add(dataTemp);
                    }
                }
                // This merges skill and vote entries by timeSpan. List.Sort is not stable, so
                // entries with equal timeSpan may change their relative order.
                dataOne.attackDatas_day.Sort();
                data.dayDatas.Add(dataOne);
            }
            maxDay = data.dayDatas.Count;

            replayData = data;
            // The event fires after replayData is assigned, so subscribers that read the module
            // already see the new tree.
            Events.BattleReplay.OnReceiveReplayData.SafeInvoke(data);
            return replayData;
        }

        /// <summary>
        /// 处理返回的数据  共用
        /// </summary>
        /// <param name="skillInfo"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private List<OneReplayData> GetAttchDatasNew(List<SkillAction> skillInfo, ReplayData data)
        {
            // Turns each SkillAction into a SKILL_NORMAL entry, resolving its caster and target
            // seats through CreatPlayerData. A null list yields an empty one.
            List<OneReplayData> dataList = new List<OneReplayData>();
            if (skillInfo == null)
            {
                return dataList;
            }
            for (int i = 0; i < skillInfo.Count; i++)
            {
                OneReplayData dataOne = new OneReplayData();
                dataOne.attacker = new List<ReplayPlayerData>();
                // A castSeatIds list, even an empty one, takes precedence over the single
                // castSeatId field.
                if (skillInfo[i].castSeatIds != null)
                {
                    for (int j = 0; j < skillInfo[i].castSeatIds.Count; j++)
                    {
                        ReplayPlayerData replayPlayerData = CreatPlayerData(skillInfo[i].castSeatIds[j], data.allPlayers);
                        dataOne.attacker.Add(replayPlayerData);
                    }
                }
                else
                {
                    //为了兼容一期的数据进行的判断
                    ReplayPlayerData replayPlayerData = CreatPlayerData(skillInfo[i].castSeatId, data.allPlayers);
                    dataOne.attacker.Add(replayPlayerData);
                }
                dataOne.skillID = skillInfo[i].skillSn;
                if (!string.IsNullOrWhiteSpace(skillInfo[i].param))
                {
                    // A null or blank param leaves param at 0. A non-numeric value makes
                    // Convert.ToInt32 throw FormatException.
                    dataOne.param = Convert.ToInt32(skillInfo[i].param);
                }
                if (!string.IsNullOrWhiteSpace(skillInfo[i].param2))
                {
                    dataOne.param2 = skillInfo[i].param2;
                }
                // castTime becomes the sort key that orders skill entries against vote entries.
                dataOne.timeSpan = skillInfo[i].castTime;
                dataOne.replayType = EReplayType.SKILL_NORMAL;
                dataOne.skillTarget = new List<ReplayPlayerData>();
                if (skillInfo[i].targetSeatIds != null)
                {
                    for (int j = 0; j < skillInfo[i].targetSeatIds.Count; j++)
                    {
                        ReplayPlayerData replayPlayerData = CreatPlayerData(skillInfo[i].targetSeatIds[j], data.allPlayers);
                        dataOne.skillTarget.Add(replayPlayerData);
                    }
                }
                dataList.Add(dataOne);
            }

            return dataList;
        }

        /// <summary>
        /// Same conversion as GetAttchDatasNew, but each entry is tagged SKILL_BOX_GET_SKILL and
        /// goes into the skill-box stage instead of a day list.
        /// </summary>
        private List<OneReplayData> GetAttchDatasNewForSkillBox(List<SkillAction> skillInfo, ReplayData data)
        {
            List<OneReplayData> dataList = new List<OneReplayData>();
            if (skillInfo == null)
            {
                return dataList;
            }
            for (int i = 0; i < skillInfo.Count; i++)
            {
                OneReplayData dataOne = new OneReplayData();
                dataOne.attacker = new List<ReplayPlayerData>();
                if (skillInfo[i].castSeatIds != null)
                {
                    for (int j = 0; j < skillInfo[i].castSeatIds.Count; j++)
                    {
                        ReplayPlayerData replayPlayerData = CreatPlayerData(skillInfo[i].castSeatIds[j], data.allPlayers);
                        dataOne.attacker.Add(replayPlayerData);
                    }
                }
                else
                {
                    //为了兼容一期的数据进行的判断
                    ReplayPlayerData replayPlayerData = CreatPlayerData(skillInfo[i].castSeatId, data.allPlayers);
                    dataOne.attacker.Add(replayPlayerData);
                }
                dataOne.skillID = skillInfo[i].skillSn;
                if (!string.IsNullOrWhiteSpace(skillInfo[i].param))
                {
                    dataOne.param = Convert.ToInt32(skillInfo[i].param);
                }
                if (!string.IsNullOrWhiteSpace(skillInfo[i].param2))
                {
                    dataOne.param2 = skillInfo[i].param2;
                }
                dataOne.timeSpan = skillInfo[i].castTime;
                dataOne.replayType = EReplayType.SKILL_BOX_GET_SKILL;
                dataOne.skillTarget = new List<ReplayPlayerData>();
                if (skillInfo[i].targetSeatIds != null)
                {
                    for (int j = 0; j < skillInfo[i].targetSeatIds.Count; j++)
                    {
                        ReplayPlayerData replayPlayerData = CreatPlayerData(skillInfo[i].targetSeatIds[j], data.allPlayers);
                        dataOne.skillTarget.Add(replayPlayerData);
                    }
                }
                dataList.Add(dataOne);
            }
            return dataList;
        }

        /// <summary>
        /// A positive seat returns the player object already stored in allPlayers and throws if the
        /// seat is missing. Seat -2 yields a placeholder with seatID -2 and roleId 0. Every other
        /// value, including 0 and -1, yields seatID -1 with roleId 3001.
        /// </summary>
        private ReplayPlayerData CreatPlayerData(int seatID, Dictionary<int, ReplayPlayerData> allPlayers)
        {
            ReplayPlayerData replayPlayerData = new ReplayPlayerData();
            if (seatID > 0)
            {
                replayPlayerData = allPlayers[seatID];
            }
            else if (seatID == -2)
            {
                replayPlayerData.seatID = -2;
                replayPlayerData.roleId = 0;
            }
            else
            {
                replayPlayerData.seatID = -1;
                replayPlayerData.roleId = 3001;
            }

            return replayPlayerData;
        }

        /// <summary>
        /// Unlike CreatPlayerData, an unknown seat here returns the -1/3001 placeholder instead of
        /// throwing. replayData must already be set.
        /// </summary>
        public ReplayPlayerData GetReplayPlayerData(int seatID)
        {
            ReplayPlayerData replayPlayerData = new ReplayPlayerData();
            if (replayData.allPlayers.TryGetValue(seatID, out var data))
            {
                replayPlayerData = data;
            }
            else
            {
                replayPlayerData.seatID = -1;
                replayPlayerData.roleId = 3001;
            }
            return replayPlayerData;
        }

        /// <summary>
        /// These getters return values copied by the last DealReplayResponse, or 0 before any
        /// response.
        /// </summary>
        public int GetMaxDay()
        {
            return maxDay;
        }

        public int GetWinCamp()
        {
            return winCamp;
        }

        public int GetGameOverType()
        {
            return gameOverType;
        }

        public int GetSurrenderCamp()
        {
            return surrenderCamp;
        }

        /// <summary>
        /// Uses the same campType value 3 that DealReplayResponse sorts into wolfCamp.
        /// </summary>
        public bool IsWolfCampType(int roleId)
        {
            return Config.ConfTableRoleBase.Get(roleId).campType == 3;
        }

        /// <summary>
        /// Non-positive seats are never wolves. Otherwise the check uses the seat's roleId, not
        /// changeRoleId, and throws if the seat is not in allPlayers.
        /// </summary>
        public bool isWolf(int seatId)
        {
            if (seatId <= 0) { return false; }
            return Config.ConfTableRoleBase.Get(replayData.allPlayers[seatId].roleId).campType == 3;
        }

        public override void OnStateChange()
        {
            base.OnStateChange();
        }
    }
}
