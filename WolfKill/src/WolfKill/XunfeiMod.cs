/*
 * Starts and stops the speech recognizer XunfeiRecognition.ins according to who is speaking at the
 * table. Init registers message listeners and event-manager handlers and creates a repeating frame
 * timer that updates the recognizer. Speak and last-word notices store the speaker's seat in
 * cur_seatId and start recognition when speaking is automatic and the speaker is this client.
 * Vote-seat and phase messages reset cur_seatId to 0. Recognized text comes back through the
 * "SendXunFeiMsg" event and is sent over WebSocketManager. Credentials from SCXunfeiInfo or a
 * snapshot are passed to XunfeiAuth.
 */
using System.Text;
using Google.Protobuf;

namespace WolfKill
{
	public class XunfeiMod : IxsaRa.ModuleBase<XunfeiMod>
	{
		GmTimer mTimer;
		public int cur_seatId; //当前说话座位号
	
		public override void Init()
		{
            // Returns before base.Init and before any registration; Dispose returns early the same
            // way.
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
			base.Init();

            // Below app version 518, isOpen is set to false and no listeners or timer are set up.
            // Dispose still unregisters, which MsgHandler ignores for entries that are absent.
            if (Common.CommonUtils.GetAppVersion() < 518)
            {
                isOpen = false;
                return;
			}

            UnityEngine.Debug.Log("xunfei mod init!!!!!!!!!!!!");
			MsgHandler.RegisterListener(MsgId.ScspeakNotice, OnScspeakNotice);
			MsgHandler.RegisterListener(MsgId.ScvotableSeatIds, OnScVoteNotice);
			// Phase messages use the vote handler, so every phase message also resets cur_seatId
			// to 0.
			MsgHandler.RegisterListener(MsgId.ScphaseInfo, OnScVoteNotice);
			MsgHandler.RegisterListener(MsgId.SclastWordNotice, OnSclastWordNotice);
			MsgHandler.RegisterListener(MsgId.ScxunfeiInfo, OnScxunfeiInfo);

			LE_Single<LE_Event_Mgr>.Get().AddEvent("OnGameOver", OnGameOver);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("XunfeiOpenMic", OnOpenMic);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("SendXunFeiMsg", OnSendXunFeiMsg);

			// Removing an existing timer keeps a repeated Init from running two update timers.
			if (mTimer != null)
			{
				TimerManager.Instance.RemoveTimer(mTimer);
			}
            mTimer = TimerManager.Instance.CreateTimer(TimerType.FrameRepeat, true, 0, OnTimer);
		}

		public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
			MsgHandler.UnRegisterListener(MsgId.ScspeakNotice, OnScspeakNotice);
			MsgHandler.UnRegisterListener(MsgId.SclastWordNotice, OnSclastWordNotice);
			MsgHandler.UnRegisterListener(MsgId.ScxunfeiInfo, OnScxunfeiInfo);
			MsgHandler.UnRegisterListener(MsgId.ScvotableSeatIds, OnScVoteNotice);
			MsgHandler.UnRegisterListener(MsgId.ScphaseInfo, OnScVoteNotice);

			LE_Single<LE_Event_Mgr>.Get().DelEvent("OnGameOver", OnGameOver);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("XunfeiOpenMic", OnOpenMic);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("SendXunFeiMsg", OnSendXunFeiMsg);
			TimerManager.Instance.RemoveTimer(mTimer);
			mTimer = null;
			base.Dispose();
		}

		/// <summary>
		/// Only the version check clears this flag. OnScxunfeiInfo and OnSendXunFeiMsg do not check
		/// it.
		/// </summary>
		private bool isOpen = true;

		//收到业务配置下发
		public void OnSCSnapshotData(object obj)
		{
			SCSnapshotData sCSnapshotData = obj as SCSnapshotData;

			// The credentials are forwarded only when the snapshot carries them.
			if (sCSnapshotData != null && sCSnapshotData.XunfeiInfo != null)
			{
				UnityEngine.Debug.Log("!!!!!!!!!!!!Xunfei msg.AppId=" + sCSnapshotData.XunfeiInfo.AppId);
                Script.XunfeiAuth.Instance.OnServerMessage(sCSnapshotData.XunfeiInfo.AppId, sCSnapshotData.XunfeiInfo.AppSecret, sCSnapshotData.XunfeiInfo.AppKey);
			}
		}

		void OnTimer()
		{
			XunfeiRecognition.ins.Update();
		}

		void OnSendXunFeiMsg(object O)
		{
			CSVoiceRecognize cSVoiceRecognize = new CSVoiceRecognize();
			// The event payload must be a StringBuilder; the direct cast throws otherwise.
			StringBuilder sb = (StringBuilder)O;
			cSVoiceRecognize.Content = sb.ToString();
			IxsaRa.Singleton<WebSocketManager>.Inst.Send(504, cSVoiceRecognize.ToByteArray(), -100);

			UnityEngine.Debug.Log("SendXunFeiMsg = " + cSVoiceRecognize.Content);
		}

		void OnGameOver(object O)
		{
			if (!isOpen)
			{
				return;
			}

			UnityEngine.Debug.Log("XunfeiMod!!!!!!!!!!!!!!!!!!!!OnGameOver");

			XunfeiRecognition.ins.StopSpeech();
		}

		void OnOpenMic(object O)
		{
			if (!isOpen)
			{
				return;
			}

			// Any running recognition is stopped first, and only a value of 1 starts it again.
			int mic_state = System.Convert.ToInt32(O);
			UnityEngine.Debug.Log("OnOpenMic" + mic_state);
			// The check passes only while this client holds the current speaker's seat. After a
			// vote or phase message, cur_seatId is 0, so it matches only a self seat of 0.
			if (IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf() != null && IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf().SeatID == cur_seatId)
			{
				XunfeiRecognition.ins.StopSpeech();
				if (mic_state == 1)
				{
					XunfeiRecognition.ins.StartSpeech();
				}
			}
		}

		void OnScVoteNotice(object O)
		{
			if (!isOpen)
			{
				return;
			}

			cur_seatId = 0;
		}

		void OnScspeakNotice(object O)
		{
			if (!isOpen)
			{
				return;
			}

			SCSpeakNotice sc = O as SCSpeakNotice;
			if (sc != null)
			{
				var next_speak_pos = sc.SpeakerSeatID;
				cur_seatId = next_speak_pos;
				bool auto_mic = IxsaRa.Singleton<TableBoardMod>.Inst.IsGameSpeakAuto();
				// Recognition stops on every speak notice and restarts only for this client's own
				// turn when speaking is automatic.
				XunfeiRecognition.ins.StopSpeech();
				if (auto_mic && IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf() != null && IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf().SeatID == next_speak_pos)
				{
					XunfeiRecognition.ins.StartSpeech();
					UnityEngine.Debug.Log("XunfeiMod!!!!!!!!!!!!!!!!!!!!OnScspeakNotice");
				}
			}
		}

		void OnSclastWordNotice(object O)
		{
			if (!isOpen)
			{
				return;
			}

			SCLastWordNotice sc = O as SCLastWordNotice;
			if (sc != null)
			{
				var next_speak_pos = sc.SeatID;
				XunfeiRecognition.ins.StopSpeech();
				bool auto_mic = IxsaRa.Singleton<TableBoardMod>.Inst.IsGameSpeakAuto();
				cur_seatId = next_speak_pos;
				if (auto_mic && IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf() != null && IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf().SeatID == next_speak_pos)
				{
					XunfeiRecognition.ins.StartSpeech();
					UnityEngine.Debug.Log("XunfeiMod!!!!!!!!!!!!!!!!!!!!OnSclastWordNotice");
				}
			}
		}

		void OnScxunfeiInfo(object O)
		{
			UnityEngine.Debug.LogError("XunfeiMod!!!!!!!!!!!!!!!!!!!!OnScxunfeiInfo");
			// A payload of another type throws on this cast, while a null payload passes the cast
			// and is skipped below.
			SCXunfeiInfo sCXunfeiInfo = (SCXunfeiInfo)O;
			if (sCXunfeiInfo != null)
			{
				UnityEngine.Debug.Log("!!!!!!!!!!!!Xunfei msg.AppId=" + sCXunfeiInfo.AppId);
                Script.XunfeiAuth.Instance.OnServerMessage(sCXunfeiInfo.AppId, sCXunfeiInfo.AppSecret, sCXunfeiInfo.AppKey);
			}
		}
	}
}
