/*
 * Holds the client's view of one table: table and board ids, PoliceSeat, time stage, day count,
 * phase group and current phase. The constructor reads a full set of table messages, rebuilds the
 * TablePlayerMod player list and requests avatar data. If a current phase exists, it also opens
 * the choose UI. The Update methods compare incoming data with the stored values and raise
 * Events.TableBoard events only for the parts that changed. OnPhaseEnd and Clear drop the stored
 * phase, so the next phase update counts as a change.
 */
using System.Collections.Generic;
using System.Linq;
using WolfKill;
using IxsaRa;
using WolfKill.Config;

namespace WolfKill
{
    public class TableBoard
    {
        public int TableID { get; private set; } //该桌的桌号
        public int BoardId { get; private set; } // 牌谱Id
        public int PoliceSeat { get; set; } // 警长座位号
        public PBTimeStageEnum TimeStage { get; private set; } //牌桌阶段
        public int Days { get; private set; } //天数
        
        public int PhaseGroupID { get; private set; } //流程组ID
        public SCPhaseInfo CurPhaseInfo { get; private set; } //流程
        public SCPhaseStrDictionaryInfo CurPhaseStrInfo;//流程

        public TableBoard(SCTableInfo tableInfo, SCTimeStageInfo timeStageInfo, SCAllowUseSkillNotice allowUseSkillNotice, SCRoleBuffInfo roleBuffInfo, SCUseSkillResponse roleSkillResponse, SCPhaseStrDictionaryInfo strInfo)
        {
            TableID = tableInfo.TableId;
            BoardId = tableInfo.BoardID;
            // Every new board starts PoliceSeat at -100; nothing else in this class changes it, so
            // callers use the public setter.
            PoliceSeat = -100;
            TimerManager.SetServerTime(tableInfo.ServerTime);

            var selfUid = tableInfo.SelfId;
            // SelfUID is set before the player list is rebuilt.
            Singleton<TablePlayerMod>.Inst.SelfUID = selfUid;

            // The list is cleared first, so it is rebuilt only from this snapshot.
            Singleton<TablePlayerMod>.Inst.ClearAllTablePlayers();
            List<int> uidList = new List<int>();
            for (int i = 0; i < tableInfo.PlayerInfos.Count; i++)
            {
                // Entries with SeatID -1 are skipped, so no player is created for them and no
                // avatar data is requested for them.
                if (tableInfo.PlayerInfos[i].SeatID == -1)
                    continue;

                var id = tableInfo.PlayerInfos[i].PlayerUID;
                uidList.Add(id);
                var tablePlayer = Singleton<TablePlayerMod>.Inst.GetPlayer(id);
                if (tablePlayer == null)
                {
                    Singleton<TablePlayerMod>.Inst.CreateTablePlayer(tableInfo.PlayerInfos[i]);
                }
                else
                {
                    tablePlayer.Update(tableInfo.PlayerInfos[i]);
                }
            }
            Singleton<AvatarNetMod>.Inst.GetAvatarDataAll(uidList, true);

            TimeStage = timeStageInfo.TimeStageEnum;
            Days = timeStageInfo.Days;

            // With no phase group, PhaseGroupID stays 0 and CurPhaseInfo stays null.
            if (timeStageInfo.PhaseGroup != null)
            {
                PhaseGroupID = timeStageInfo.PhaseGroup.PhaseGroupID;
                CurPhaseInfo = timeStageInfo.PhaseGroup.CurrentPhase;
                
                if (CurPhaseInfo != null)
                {
                    var curPhaseInfo = timeStageInfo.PhaseGroup.CurrentPhase;
                    List<SCSelectRoleInfo> list = curPhaseInfo.SelectRoleInfos.ToList();
                    Singleton<TableBoardMod>.Inst.OpenChooseUIOrChooseShowUI(list);
                }
            }

            // A null strInfo leaves CurPhaseStrInfo null.
            if (strInfo != null)
            {
                CurPhaseStrInfo = strInfo;
            }
        }
        
        /// <summary>
        /// Unlike the constructor, this neither clears players nor skips SeatID -1. Players missing
        /// from the message stay in TablePlayerMod, and SelfUID and PoliceSeat are left unchanged.
        /// </summary>
        public void UpdateTableInfo(SCTableInfo tableInfo)
        {
            TableID = tableInfo.TableId;
            BoardId = tableInfo.BoardID;
            TimerManager.SetServerTime(tableInfo.ServerTime);
            //更新玩家
            List<int> uidList = new List<int>();
            for (int i = 0; i < tableInfo.PlayerInfos.Count; i++)
            {
                var id = tableInfo.PlayerInfos[i].PlayerUID;
                uidList.Add(id);
                var tablePlayer = Singleton<TablePlayerMod>.Inst.GetPlayer(id);
                if (tablePlayer == null)
                {
                    Singleton<TablePlayerMod>.Inst.CreateTablePlayer(tableInfo.PlayerInfos[i]);
                }
                else
                {
                    tablePlayer.Update(tableInfo.PlayerInfos[i]);
                }
            }
            Singleton<AvatarNetMod>.Inst.GetAvatarDataAll(uidList, true);
            
            // Raised after players and avatar requests are updated, so handlers see the new data.
            Events.TableBoard.OnTableBoardInfoChanged.SafeInvoke();
        }

        /// <summary>
        /// Each field is compared on its own, and events fire in this order: stage, days, group,
        /// phase. For example, if only Days goes from 2 to 3, only OnDaysChanged fires.
        /// </summary>
        public void UpdateTimeInfo(SCTimeStageInfo timeStageInfo)
        {
            if (TimeStage != timeStageInfo.TimeStageEnum)
            {
                TimeStage = timeStageInfo.TimeStageEnum;
                Events.TableBoard.OnTimeStageChanged.SafeInvoke();
            }

            if (Days != timeStageInfo.Days)
            {
                Days = timeStageInfo.Days;
                Events.TableBoard.OnDaysChanged.SafeInvoke();
            }

            if (timeStageInfo.PhaseGroup != null)
            {
                if (PhaseGroupID != timeStageInfo.PhaseGroup.PhaseGroupID)
                {
                    PhaseGroupID = timeStageInfo.PhaseGroup.PhaseGroupID;
                    Events.TableBoard.OnPhaseGroupIDChanged.SafeInvoke(PhaseGroupID);
                }

                // Here a phase change is detected by instance Id, while UpdatePhaseInfo compares
                // PhaseTableID. Two phases with the same PhaseTableID but different Ids therefore
                // still raise OnPhaseIDChanged here. The event carries the PhaseTableID.
                if (timeStageInfo.PhaseGroup.CurrentPhase != null && (CurPhaseInfo == null || timeStageInfo.PhaseGroup.CurrentPhase.Id != CurPhaseInfo.Id))
                {
                    CurPhaseInfo = timeStageInfo.PhaseGroup.CurrentPhase;
                    Events.TableBoard.OnPhaseIDChanged.SafeInvoke(CurPhaseInfo.PhaseTableID);
                }
            }
        }
        
        public void UpdatePhaseInfo(SCPhaseInfo phaseInfo)
        {
            // If the PhaseTableID matches, the stored object is kept and the new one is not
            // stored, yet OnAddNewPhase still fires with the new phaseInfo.
            if (CurPhaseInfo == null || CurPhaseInfo.PhaseTableID != phaseInfo.PhaseTableID)
            {
                CurPhaseInfo = phaseInfo;
                Events.TableBoard.OnPhaseIDChanged.SafeInvoke(CurPhaseInfo.PhaseTableID);
            }
            // If the config table has no entry for this id, an empty description is logged.
            Debugger.Log("环节变化通知: 当前环节ID:{0} Des:{1}", default(LogChannel), phaseInfo.PhaseTableID, ConfTableBoardPhase.Get(phaseInfo.PhaseTableID) != null ? ConfTableBoardPhase.Get(phaseInfo.PhaseTableID).des : "");
            Events.TableBoard.OnAddNewPhase.SafeInvoke(phaseInfo);
        }

        public void SetPhaseInfoEndTime(int phaseConfigID, int id, long endTime)
        {
            if (CurPhaseInfo == null)
            {
                return;
            }
            // The end time is written only when both the config id and the instance id match the
            // current phase; otherwise the call does nothing.
            if (CurPhaseInfo.PhaseTableID == phaseConfigID && CurPhaseInfo.Id == id)
            {
                CurPhaseInfo.EndTime = endTime;
            }
        }

        public long GetCurPhaseEndTimeByConfigID(int configID)
        {
            if (CurPhaseInfo == null)
            {
                // -1 is returned both when there is no current phase and when the current phase
                // has a different config id.
                return -1;
            }
            if (CurPhaseInfo.PhaseTableID == configID)
            {
                return CurPhaseInfo.EndTime;
            }
            return -1;
        }

        public bool CheckContainsPhaseByConfigID(int sn)
        {
            if (CurPhaseInfo == null)
            {
                return false;
            }
            return CurPhaseInfo.PhaseTableID == sn;
        }

        public void OnPhaseEnd()
        {
            if (CurPhaseInfo != null)
            {
                // Only the phase is dropped; PhaseGroupID keeps its value. Afterwards the getters
                // return -1 or false, and the next phase update always counts as a change.
                CurPhaseInfo = null;
            }
        }

        /// <summary>
        /// PoliceSeat and TimeStage are not reset here.
        /// </summary>
        public void Clear()
        {
            TableID = 0;
            BoardId = 0;
            Days = 0;
            PhaseGroupID = 0;
            CurPhaseInfo = null;
            CurPhaseStrInfo = null;
        }
    }
}
