/*
 * Runs the client side of a vote to restart a game in progress. The owner's request must pass
 * CheckInitiate and a confirm dialog before SendStartVote sends it. Server messages arrive through
 * the two registered listeners, which set the UI stage, this player's vote, the outcome and the
 * server end times. They then reopen the restart dialog so it reads the new state. Seated players
 * vote through SendSelfVote, which also moves the local stage forward without waiting for the
 * server, and Clear returns all state to NONE and zero.
 */
using UnityEngine;
using WolfKill.Config;
using Google.Protobuf;
using System;
using IxsaRa;

namespace WolfKill
{
	public class RestartGameMod :ModuleBase<RestartGameMod>
	{
		public enum UIStage
		{
			NONE,  //不显示
			VOTE,  //投票中，显示在赞成和反对视角
			SELF_VOTE_RESULT, //自己视角的投票结果
			VOTE_RESULT //投票结果
		}
		public enum SelfVoteResult
		{
			NONE,
			CONFIRM,
			REJECT
		}
		public enum VoteResult
		{
			NONE,
			SUCCESS,
			FAIL
		}
		/// <summary>
		/// The restart dialog reads these after each Close and Open. They are set by the handlers
		/// below, ResetData and TestChangeStage.
		/// </summary>
		public UIStage CurUIStage{ get; private set; }
		public SelfVoteResult CurSelfVoteResult { get; private set; }
		public VoteResult CurVoteResult { get; private set; }

		/// <summary>
		/// End times are copied as-is from the server messages; no conversion happens here.
		/// </summary>
		public long VoteEndServerTime { get; private set; }
		public long VoteResultEndServerTime { get; private set; }

		public override void Init()
		{
			base.Init();
			MsgHandler.RegisterListener(MsgId.ScrestartGameResponse,OnSCRestartGameResponse);
			MsgHandler.RegisterListener(MsgId.ScrestartGameResult,OnSCRestartGameResult);

		}

		public override void Dispose()
		{
			MsgHandler.UnRegisterListener(MsgId.ScrestartGameResponse,OnSCRestartGameResponse);
			MsgHandler.UnRegisterListener(MsgId.ScrestartGameResult,OnSCRestartGameResult);
			base.Dispose();
		}

		private void ResetData()
		{
			CurUIStage = UIStage.NONE;
			CurSelfVoteResult = SelfVoteResult.NONE;
			CurVoteResult = VoteResult.NONE;
			VoteEndServerTime = 0;
			VoteResultEndServerTime = 0;
		}

		public override void Clear()
		{
			ResetData();
			base.Clear();
		}

		public void TestChangeStage()
		{
			// Cycles NONE to VOTE to SELF_VOTE_RESULT to VOTE_RESULT, then back to VOTE, never to
			// NONE. The +1 relies on the enum's declaration order.
			if(CurUIStage == UIStage.VOTE_RESULT)
			{
				CurUIStage = UIStage.VOTE;
			}
			else
			{
				CurUIStage = CurUIStage + 1;
			}

			CurSelfVoteResult = SelfVoteResult.CONFIRM;
			CurVoteResult = VoteResult.SUCCESS;
		}

        /// <summary>
        /// 检验前置条件。
        /// </summary>
        /// <returns> 常规前置返回值为：-1代表不满足条件， 0 代表满足条件 且为解散场次 ， 1代表满足条件 但是不为解散场次</returns>
        public int CheckInitiate()
		{
            //检验是否为发起人
            TablePlayer self = Singleton<TablePlayerMod>.Inst.GetSelf();
            // Returns -1 when the local player is missing or is not the game owner.
            if (self == null)
				return -1;

            if (self.PlayerUID != Singleton<TablePlayerMod>.Inst.GameOwnerID)
				return -1;

			//检验是否符合条件
			bool isAllowed = IsBoardCanRestart();
            if (!isAllowed)
				return -1;

			int days = Singleton<TableBoardMod>.Inst.CurTableBoard.Days;
			bool isDayStage = Singleton<TableBoardMod>.Inst.CurTableBoard.TimeStage == PBTimeStageEnum.Day;
			// For example, on Days 1 in the Day stage this returns 0, and ShowConfirmDlg opens the
			// confirm dialog. On Days 2, or in any other stage on day 1, it returns 1 and only a
			// toast is shown.
			if(days == 1 && isDayStage)
			{
				return 0;
			}
			else
			{ 
				return 1;
			}
		}

		public bool IsBoardCanRestart()
		{
			ConfTableBoardBase boardConf = ConfTableBoardBase.Get(Singleton<RoomMod>.Inst.RoomTableBoardId);
			// A board whose config is missing, or whose allowRestart is any value other than 1,
			// cannot be restarted.
			if(boardConf != null && boardConf.allowRestart == 1)
				return true;
			return false;
		}

		/// <summary>
		/// 弹出确认窗口
		/// </summary>
		public void ShowConfirmDlg()
		{
			int type = CheckInitiate();
			if(type == 0)
			{
				DlgWkGamingRestartGameConfirm.ConfirmParam param = new DlgWkGamingRestartGameConfirm.ConfirmParam(OnCancel, OnConfirm);
				DlgWkGamingRestartGameConfirm._ins.Open(null, null, param);
			}
			else if(type == -1)
            {
				CommonUIUtils.ShowToast("无法重开");
            }
			else if (type == 1)
			{
				CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10180133));

			}
			else
            {
				CommonUIUtils.ShowToast("无法重开");
			}
		}

		public void OnConfirm()
		{
			Debugger.LogError("Restart Confirm");
			SendStartVote();
		}

		public void OnCancel()
		{
			Debugger.LogError("Restart Cancel");
		}

		private void OnSCRestartGameResponse(object obj)
		{
			SCRestartGameResponse data = obj as SCRestartGameResponse;
			HandleStartVote(data);
		}
		private void OnSCRestartGameResult(object obj)
		{
			SCRestartGameResult data = obj as SCRestartGameResult;
			HandleVoteResult(data);
		}

		private int GetSelfSeatId()
		{
			int selfSeat = 0;
			TablePlayer self = Singleton<TablePlayerMod>.Inst.GetSelf();
			// Audience members and a missing player both give seat 0, which HandleStartVote
			// compares against the seat in the server message.
			if (self != null &&  !self.IsAudience())
			{
				selfSeat = self.SeatID;
			}
			return selfSeat;
		}

		private void HandleStartVote(SCRestartGameResponse scData)
		{
			Debugger.Log($"RestartGameMod HandleStartVote");
			long endServerTime = scData.EndTime;

			UIStage uiState = UIStage.VOTE;
			// When the response names this player's own seat, the player is shown as having
			// already confirmed and skips the voting view.
			if (GetSelfSeatId() == scData.SeatId)
			{
				uiState = UIStage.SELF_VOTE_RESULT;
				CurSelfVoteResult = SelfVoteResult.CONFIRM;
			}

			CurUIStage = uiState;
			VoteEndServerTime = endServerTime;

			// Closing before opening makes the dialog rebuild from the state just set, even if it
			// was already open.
			DlgWkGamingRestartGame._ins.Close();
			DlgWkGamingRestartGame._ins.Open();
		}

		private void HandleSelfVoted()
		{
			Debugger.Log($"RestartGameMod HandleSelfVoted");
			UIStage uiState = UIStage.SELF_VOTE_RESULT;
		
			CurUIStage = uiState;

			DlgWkGamingRestartGame._ins.Close();
			DlgWkGamingRestartGame._ins.Open();
		}
		
		private void HandleVoteResult(SCRestartGameResult scData)
		{
			Debugger.Log($"RestartGameMod HandleSelfVoted");
			// A result of 0 means SUCCESS; any other value is treated as FAIL.
			CurVoteResult = (scData.Result == 0) ? VoteResult.SUCCESS : VoteResult.FAIL;
			long endServerTime = scData.EndTime;
			UIStage uiState = UIStage.VOTE_RESULT;

			CurUIStage = uiState;
			VoteResultEndServerTime = endServerTime;
            DlgWkGamingRestartGame._ins.Close();
            DlgWkGamingRestartGame._ins.Open();
		}

		public void SendStartVote()
		{
			CSRestartGameRequest req = new CSRestartGameRequest();
			// The game id is read from PlayerPrefs under the key held in player_cur_game_id. Type
			// 0 starts a vote, while SendSelfVote sends 1 or 2.
			req.GameId = PlayerPrefs.GetString(Singleton<RoomMod>.Inst.player_cur_game_id);
			req.Type = 0; //发起
			Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsrestartGameRequest, req.ToByteArray());
		}

		public void SendSelfVote(SelfVoteResult selfVote)
		{
			TablePlayer self = Singleton<TablePlayerMod>.Inst.GetSelf();
			if (self == null || self.IsAudience())
				return;

			// The stored vote is updated before the type check, so passing NONE records NONE and
			// returns without sending.
			CurSelfVoteResult = selfVote;

			int type = 2;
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

			CSRestartGameRequest req = new CSRestartGameRequest();
			req.GameId = PlayerPrefs.GetString(Singleton<RoomMod>.Inst.player_cur_game_id);
			req.Type = type;
			Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsrestartGameRequest, req.ToByteArray());
			// The stage changes locally right after sending, without waiting for a server reply.
			HandleSelfVoted();
		}

		public void ShowLastGameRestartTips()
		{
			string str = string.Format(WkStrHelper.GetSafeStr(10180116), WkStrHelper.GetSafeStr(10180111));
			// Only the right button is shown and neither button has an action, so the dialog only
			// informs.
			DialogCommonParam param = new DialogCommonParam
			{
				text = str,
				leftBtnAction = null,
				rightBtnAction = null,
				isShowLeft = false
			};
			DialogCommon._ins.Open(null, null, param);
		}

		public void HandleSCSnapshot(SCRestartGameResponse scData)
		{
			Debugger.Log($"RestartGameMod HandleSCSnapshot");
			// Snapshot data reuses the start-vote path, so restored state shows the same vote view
			// as a live start message.
			HandleStartVote(scData);
		}
	}
}
