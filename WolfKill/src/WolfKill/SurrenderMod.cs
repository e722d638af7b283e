/*
 * Runs the in-game surrender vote for the local player. ShowConfirmDlg checks eligibility through
 * CheckInitiate, and confirming sends a start request through SendStartVote. The server's
 * response, or a snapshot, then goes to HandleStartVote, which sets the UI stage, vote end time
 * and surrendering camp. SendSelfVote sends this player's yes or no and moves to SELF_VOTE_RESULT.
 * The result message moves to VOTE_RESULT. After each state change the surrender dialog is closed
 * and reopened, and Clear restores every field to its initial values.
 */
using System;
using Google.Protobuf;
using IxsaRa;
using UnityEngine;
using WolfKill.Config;

namespace WolfKill
{
    public class SurrenderMod : ModuleBase<SurrenderMod>
    {
        /// <summary>
        /// A value of -1 means no camp. OnConfirm sets it to the player's own camp, HandleStartVote
        /// sets it to the initiator's camp (or -1 if that seat is unknown), and HandleVoteResult
        /// overwrites it with the server's camp.
        /// </summary>
        public int SurrenderCamp { get; set; } = -1;
        
        public enum UIStage
        {
            NONE = 0,
            VOTE = 1,
            SELF_VOTE_RESULT = 2,
            VOTE_RESULT = 3
        }
        public enum SelfVoteResult
        {
            NONE = 0,
            CONFIRM = 1,
            REJECT = 2
        }
        public enum VoteResult
        {
            NONE = 0,
            SUCCESS = 1,
            FAIL = 2
        }
        
        public UIStage CurUIStage { get; private set; }
        public SelfVoteResult CurSelfVoteResult { get; private set; }
        public VoteResult CurVoteResult { get; private set; }
        
        /// <summary>
        /// Both end times are copied directly from the server messages with no conversion.
        /// </summary>
        public long VoteEndServerTime { get; private set; }
        public long VoteResultEndServerTime { get; private set; }


        public override void Init()
        {
            base.Init();
            // In luxury games no listeners are registered. Dispose tests the same flag so that it
            // unregisters only what Init registered.
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            MsgHandler.RegisterListener(MsgId.ScquickGameOverResponse,OnSCQuickGameOverResponse);
            MsgHandler.RegisterListener(MsgId.ScquickGameOverResult,OnSCQuickGameOverResult);
        }

        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                base.Dispose();
                return;
            }
            MsgHandler.UnRegisterListener(MsgId.ScquickGameOverResponse,OnSCQuickGameOverResponse);
            MsgHandler.UnRegisterListener(MsgId.ScquickGameOverResult,OnSCQuickGameOverResult);
            base.Dispose();
        }

        private void ResetData()
        {
            CurUIStage = UIStage.NONE;
            CurSelfVoteResult = SelfVoteResult.NONE;
            CurVoteResult = VoteResult.NONE;
            VoteEndServerTime = 0;
            VoteResultEndServerTime = 0;
            SurrenderCamp = -1;
        }
        
        public override void Clear()
        {
            ResetData();
            base.Clear();
        }

        /// <summary>
        /// Cycles the stage NONE→VOTE→SELF_VOTE_RESULT→VOTE_RESULT, and from VOTE_RESULT it wraps
        /// back to VOTE, skipping NONE. It fills both results so every stage has a value to show.
        /// </summary>
        public void TestChangeStage()
        {
            if (CurUIStage == UIStage.VOTE_RESULT)
            {
                CurUIStage = UIStage.VOTE;
            }
            else
            {
                CurUIStage += 1;
            }
            CurSelfVoteResult = SelfVoteResult.CONFIRM;
            CurVoteResult = VoteResult.SUCCESS;
        }
        
        /// <summary>
        /// 0可以投降 1投票局 -1无法投降
        /// </summary>
        /// <returns></returns>
        public int CheckInitiate()
        {
            // Returns -1 when there is no self player or the board disallows surrender. It returns
            // 0 only from day 3 onward during the day stage. For example, day 2 daytime or day 3
            // night gives 1.
            if (Singleton<TablePlayerMod>.Inst.GetSelf() == null)
            {
                return -1;
            }

            if (!IsBoardCanSurrender())
            {
                return -1;
            }

            var curDays = Singleton<TableBoardMod>.Inst.CurTableBoard.Days;
            var isDayTime = Singleton<TableBoardMod>.Inst.CurTableBoard.TimeStage == PBTimeStageEnum.Day;
            if (curDays >= 3 && isDayTime)
            {
                return 0;
            }

            return 1;
        }

        public bool IsBoardCanSurrender()
        {
            // A missing config counts as not allowed, and only allowSurrender equal to 1 permits
            // surrender.
            var conf = ConfTableBoardBase.Get(Singleton<RoomMod>.Inst.RoomTableBoardId);
            if (conf != null && conf.allowSurrender == 1)
            {
                return true;
            }

            return false;
        }

        public void ShowConfirmDlg()
        {
            // Only a result of 0 opens the confirm dialog, with OnCancel and OnConfirm as its
            // callbacks. A result of -1 gives a fixed toast and 1 gives a toast from string
            // 10180134.
            var checkRes = CheckInitiate();
            if (checkRes == 0)
            {
                var param = new DlgWkGamingSurrenderConfirm.ConfirmParam(OnCancel, OnConfirm);
                DlgWkGamingSurrenderConfirm._ins.Open(null, null, param);
            }
            else if (checkRes == -1)
            {
                CommonUIUtils.ShowToast("无法投降");
            }
            else if (checkRes == 1)
            {
                CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10180134));
            }
            else
            {
                CommonUIUtils.ShowToast("无法投降");
            }
        }

        public void OnConfirm()
        {
            Debugger.LogError("Surrender Confirm");
            // The own camp is recorded before the request is sent. This path is reached from the
            // confirm dialog, which opens only after CheckInitiate found a self player.
            SurrenderCamp = Singleton<TablePlayerMod>.Inst.GetSelf().CampType;
            SendStartVote();
        }

        public void OnCancel()
        {
            Debugger.LogError("Surrender Cancel");
        }

        public void OnSCQuickGameOverResponse(object obj)
        {
            var scData = obj as SCQuickGameOverResponse;
            HandleStartVote(scData);
        }

        public void OnSCQuickGameOverResult(object obj)
        {
            var scData = obj as SCQuickGameOverResult;
            // Server Result 0 maps to SUCCESS and any other value maps to FAIL.
            CurVoteResult = scData.Result == 0 ? VoteResult.SUCCESS : VoteResult.FAIL;
            HandleVoteResult(scData);
        }
        
        /// <summary>
        /// 获取自己的座位id 观众为0
        /// </summary>
        /// <returns></returns>
        private int GetSelfSeatId()
        {
            // Audience members and a missing player both yield 0.
            var res = 0;
            var self = Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null && !self.IsAudience())
            {
                res = self.SeatID;
            }

            return res;
        }
        
        /// <summary>
        /// 处理发起投降投票
        /// </summary>
        /// <param name="scData"></param>
        private void HandleStartVote(SCQuickGameOverResponse scData)
        {
            Debugger.Log("SurrenderMod HandleStartVote");
            var self = Singleton<TablePlayerMod>.Inst.GetSelf();
            // Spectators and clients without a self player ignore the vote and get no dialog.
            if (self == null)
            {
                return;
            }
            if (self.IsAudience())
            {
                return;
            }

            var camp = -1;
            var player = Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(scData.SeatId);
            if (player != null)
            {
                camp = player.CampType;
            }
            var endTime = scData.EndTime;
            var curStage = UIStage.VOTE; 
            // The initiator counts as having already voted yes, so they go straight to
            // SELF_VOTE_RESULT with CONFIRM. Every other player lands on VOTE.
            if (GetSelfSeatId() == scData.SeatId)
            {
                curStage = UIStage.SELF_VOTE_RESULT;
                CurSelfVoteResult = SelfVoteResult.CONFIRM;
            }

            CurUIStage = curStage;
            VoteEndServerTime = endTime;
            SurrenderCamp = camp;
            // All state is set before the confirm dialog closes and the surrender dialog is
            // reopened.
            DlgWkGamingSurrenderConfirm._ins.Close();
            DlgWkGamingSurrender._ins.Close();
            DlgWkGamingSurrender._ins.Open(null, null, null);
        }

        /// <summary>
        /// 本地处理自己投票
        /// </summary>
        private void HandleSelfVoted()
        {
            Debugger.Log("SurrenderMod HandleSelfVoted");
            // Only the stage changes here, because SendSelfVote already stored CurSelfVoteResult.
            var endStage = UIStage.SELF_VOTE_RESULT;
            CurUIStage = endStage;
            DlgWkGamingSurrender._ins.Close();
            DlgWkGamingSurrender._ins.Open(null, null, null);
        }
        
        /// <summary>
        /// 处理投降投票结果
        /// </summary>
        /// <param name="scData"></param>
        private void HandleVoteResult(SCQuickGameOverResult scData)
        {
            Debugger.Log("SurrenderMod HandleVoteResult");
            CurVoteResult = scData.Result == 0 ? VoteResult.SUCCESS : VoteResult.FAIL;
            var endTime = scData.EndTime;
            var endStage = UIStage.VOTE_RESULT;
            CurUIStage = endStage;
            VoteResultEndServerTime = endTime;
            // The camp from the result message replaces whatever camp was stored when the vote
            // started.
            SurrenderCamp = scData.CampType;
            DlgWkGamingSurrender._ins.Close();
            DlgWkGamingSurrender._ins.Open(null, null, null);
        }
        
        public void SendStartVote()
        {
            //请求投降
            var request = new CSQuickGameOverRequest();
            // The game id is read from PlayerPrefs under the key held by RoomMod. Type 0 requests
            // a new vote, while SendSelfVote uses 1 for agree and 2 for reject, all on message id
            // 986.
            request.GameId = PlayerPrefs.GetString(Singleton<RoomMod>.Inst.player_cur_game_id);
            request.Type = 0;
            Singleton<WebSocketManager>.Inst.Send(986, request.ToByteArray(), -100);
        }
        
        public void SendSelfVote(SelfVoteResult selfVote)
        {
            // The vote is stored before validation. Passing NONE stores NONE, then returns without
            // sending or changing the stage.
            CurSelfVoteResult = selfVote;
            var type = 2;
            if (selfVote == SelfVoteResult.CONFIRM)
            {
                type = 1;
            }
            else if(selfVote == SelfVoteResult.REJECT)
            {
                type = 2;
            }
            else
            {
                return;
            }
            //同意/拒绝
            var request = new CSQuickGameOverRequest();
            request.GameId = PlayerPrefs.GetString(Singleton<RoomMod>.Inst.player_cur_game_id);
            request.Type = type;
            Singleton<WebSocketManager>.Inst.Send(986, request.ToByteArray(), -100);
            // The local stage advances right after sending, without waiting for a server reply.
            HandleSelfVoted();
        }

        public void ShowLastGameSurrenderTips()
        {
            // String 10180112 is inserted into format string 10180116 and shown in a dialog with
            // only one button and no button actions.
            var surrenderText = string.Format(WkStrHelper.GetSafeStr(10180116), WkStrHelper.GetSafeStr(10180112));
            var data = new DialogCommonParam() { text = surrenderText, leftBtnAction = null, rightBtnAction = null, isShowLeft = false };
            DialogCommon._ins.Open(null, null, data);
        }
        
        /// <summary>
        /// 处理投降快照
        /// </summary>
        /// <param name="scData"></param>
        public void HandleSCSnapshot(SCQuickGameOverResponse scData)
        {
            // A snapshot takes the same path as a live start, so a rejoining player lands on VOTE
            // or SELF_VOTE_RESULT. CurSelfVoteResult is set only when this player is the
            // initiator.
            Debugger.Log("SurrenderMod HandleSCSnapshot");
            HandleStartVote(scData);
        }
    }
}
