/*
 * Runs the client side of a luxury-room game session. Init registers handlers for server messages
 * and for the web-socket open event, but returns early unless WolfKillGame reports IsLuxury;
 * ClearEvent removes the same set. Each handler casts the incoming object, updates state held here
 * (time stage, day, phase group, current phase, board id and mSeatGameInfoDic keyed by seat id),
 * then raises TableBoard or Room events for the UI. A snapshot rebuilds this state and replays its
 * death, speech and phrase notices. ClearRoomMod, EnterRoomEvent and StopLuxuryRoom dispose and
 * reinitialise the other room modules and the web socket, and ConnectRoom builds the connect
 * request from AppConst._gameParamInfo.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;
using Game;
using Google.Protobuf;
using LitJson;
using IxsaRa;
using UnityEngine;
using Debug = global::Debugger;

namespace WolfKill
{
	public class LuxuryGameMod : ModuleBase<LuxuryGameMod>
	{
		/// <summary>
		/// Copied from RoomMod.Inst.RoomID in EnterRoomEvent so that EnterLuxuryEvent can write it
		/// back after ClearRoomMod has disposed RoomMod.
		/// </summary>
		public int RoomId;
		/// <summary>
		/// Last phrase-dictionary message; set by OnSCPhaseStrDictionaryInfo or a snapshot, and
		/// cleared on game over.
		/// </summary>
		public SCPhaseStrDictionaryInfo CurPhaseStrInfo;
		/// <summary>
		/// UpdateTimeInfo compares incoming values against TimeStage, Days and PhaseGroupID so that
		/// change events are raised only when a value actually differs.
		/// </summary>
		public PBTimeStageEnum TimeStage { get; private set; }
		public int Days { get; private set; }
		public int PhaseGroupID { get; private set; }
		public SCPhaseInfo CurPhaseInfo { get; private set; }
		public int BoardId { get; private set; }
		
		/// <summary>
		/// Handle of the running stage-notice sequence, so a newer SCNoticeStage can stop the older
		/// sequence before its remaining stages play.
		/// </summary>
		private Coroutine m_noticeCoroutine;

		/// <summary>
		/// The IsLuxury guard skips base.Init and every registration; Dispose has the same guard,
		/// so the two stay paired. RoomMod's seat list is replaced with an empty list before any
		/// handler can run.
		/// </summary>
		public override void Init()
		{
			if(!WolfKillGame.Instance.IsLuxury)
			{
				return;
			}
			base.Init();
			RoomMod.Inst.SeatInfoList = new List<SeatInfo>();
			MsgHandler.RegisterListener(MsgId.SconConnect, OnRecvConnect);
			MsgHandler.RegisterListener(MsgId.ScsitDown, OnPlayerSitDown);
			MsgHandler.RegisterListener(MsgId.ScstandUp, OnPlayerStandUp);
			MsgHandler.RegisterListener(MsgId.ScsnapshotData, OnSCSnapshotData);
			MsgHandler.RegisterListener(MsgId.ScgameOver, OnSCGameOver);
			MsgHandler.RegisterListener(MsgId.SccouncilInfo, OnSccouncilInfo);
			MsgHandler.RegisterListener(MsgId.SccouncilInfoUpdate, OnSccouncilInfoUpdate);
			MsgHandler.RegisterListener(MsgId.SctimeStageInfo, OnSCTimeStageInfo);
			MsgHandler.RegisterListener(MsgId.ScphaseStrDictionaryInfo, OnSCPhaseStrDictionaryInfo);
			MsgHandler.RegisterListener(MsgId.ScroleDeathNotice, OnSCRoleDeathNotice);
			MsgHandler.RegisterListener(MsgId.ScroleDeathNoticeList, OnSCRoleDeathNoticeList);
			MsgHandler.RegisterListener(MsgId.ScnoticeStage, OnScnoticeStage);
			MsgHandler.RegisterListener(MsgId.ScphaseInfo, OnSCPhaseInfo);
			MsgHandler.RegisterListener(MsgId.ScstrDictionaryHintInfo, OnSCStrDictionaryHintInfo);
			MsgHandler.RegisterListener(MsgId.ScspeakNotice, OnSCSpeakNotice);
			MsgHandler.RegisterListener(MsgId.ScendOfSpeech, OnSCEndOfSpeech);
			MsgHandler.RegisterListener(MsgId.SclastWordNotice, OnSCLastWordNotice);
			
			Events.Net.OnWebSocketOpen += OnWebSocketOpen;
		}

		/// <summary>
		/// Removes this mod's handlers and the luxury chat room's handlers, then initialises the
		/// room modules in a fixed order. StopLuxuryRoom calls it after clearing IsLuxury, which
		/// hands control back to the regular room modules.
		/// </summary>
		public void EnterRoomEvent()
		{
			ClearEvent();
			LuxuryChatRoomMod.Inst.ClearEvent();
			RoomId = RoomMod.Inst.RoomID;
			AvatarNetMod.Inst.Init();
			BctGameMod.Inst.Init();
			BuffMod.Inst.Init();
			CreditScoreMode.Inst.Init();
			DrawerAndGiftPackMod.Inst.Init();
			GamingChatMod.Inst.Init();
			JinBiaoSaiMod.Inst.Init();
			PlayerStatusMod.Inst.Init();
			WkTrialVotableMod.Inst.Init();
			RoomMod.Inst.Init();
			SaishiMod.Inst.Init();
			SkillMod.Inst.Init();
			SurrenderMod.Inst.Init();
			TableBoardMod.Inst.Init();
			TablePlayerMod.Inst.Init();
			TaskMode.Inst.Init();
			WkBarrageMod.Inst.Init();
			WKNimMod.Inst.Init();
			WkPoliceMod.Inst.Init();
			
			// 各种mod回放录像解析到的数据会导致请求资源，所以最后再初始化
			WkRecordMod.Inst.Init();

			WkRoomAudioTeamMod.Inst.Init();
			WkTableGuideMod.Inst.Init();
		}
		/// <summary>
		/// Stops Agora effects and music and mutes remote audio, disposes each room module, and
		/// resets the socket state to Ready before disposing the socket. IsLuxury is set to true
		/// last so that the Init run later by InitLuxuryMod passes its guard.
		/// </summary>
		public void ClearRoomMod()
		{
			RoomMod.Inst.settleInfoDic.Clear();
			AgoraManager.inst.StopAllEffects();
			AgoraManager.inst.StopMusic();
			AgoraManager.inst.MuteAllRemoteAudioStreams(true);

			// 清理房间相关数据
			AvatarNetMod.Inst.Dispose();
			BctGameMod.Inst.Dispose();
			BuffMod.Inst.Dispose();
			CreditScoreMode.Inst.Dispose();
			DrawerAndGiftPackMod.Inst.Dispose();
			GamingChatMod.Inst.Dispose();
			JinBiaoSaiMod.Inst.Dispose();
			PlayerStatusMod.Inst.Dispose();
			WkTrialVotableMod.Inst.Dispose();
			RoomMod.Inst.Dispose();
			SaishiMod.Inst.Dispose();
			SkillMod.Inst.Dispose();
			SurrenderMod.Inst.Dispose();
			TableBoardMod.Inst.Dispose();
			TablePlayerMod.Inst.Dispose();
			TaskMode.Inst.Dispose();
			WkBarrageMod.Inst.Dispose();
			WKNimMod.Inst.Dispose();
			WkPoliceMod.Inst.Dispose();
			WkRecordMod.Inst.Dispose();
			WkRoomAudioTeamMod.Inst.Dispose();
			WkTableGuideMod.Inst.Dispose();
			
			WolfKillGame.Instance.ClearDlg();
			WebSocketManager.Inst.mState = WebGameSate.Ready;
			WebSocketManager.Inst.Dispose();
			WolfKillGame.Instance.IsLuxury = true;
		}


		/// <summary>
		/// Init must run with IsLuxury already true, or no handlers are registered. OpenLuxuryRank
		/// then either reconnects to a running game or shows the rank dialog.
		/// </summary>
		public void InitLuxuryMod(int toggle=0, int fromType=0)
		{
			Init();
			LuxuryChatRoomMod.Inst.Init();
			DlgWkMidPage._ins.Close();
			OpenLuxuryRank(toggle, fromType);
		}

		/// <summary>
		/// 进入旗舰房
		/// </summary>
		/// <param name="isResetEnterRoom"></param>
		/// <param name="toggle">0-请大佬喝茶，1-旗舰房</param>
		/// <param name="fromType">0-必杀首页，1-旗舰房页面，2-主页面，3-参数配置</param>
		public void EnterLuxuryEvent(bool isResetEnterRoom = true, int toggle = 0, int fromType = 0)
		{
			// Must come first: it disposes RoomMod and sets IsLuxury, which the RoomID restore and
			// InitLuxuryMod below depend on.
			ClearRoomMod();
			// When false, IsLuxuryEnterRoom keeps its previous value, and OpenLuxuryRank uses that
			// value to choose between reconnecting and opening the rank dialog.
			if(isResetEnterRoom)
			{
				WolfKillGame.Instance.IsLuxuryEnterRoom = true;
			}
			RoomMod.Inst.RoomID = RoomId;
			InitLuxuryMod(toggle, fromType);
		}

		/// <summary>
		/// Mirrors the registration list in Init, one for one. It has no IsLuxury guard, so
		/// EnterRoomEvent can call it whatever the flag is.
		/// </summary>
		public void ClearEvent()
		{
			MsgHandler.UnRegisterListener(MsgId.SconConnect, OnRecvConnect);
			MsgHandler.UnRegisterListener(MsgId.ScsitDown, OnPlayerSitDown);
			MsgHandler.UnRegisterListener(MsgId.ScstandUp, OnPlayerStandUp);
			MsgHandler.UnRegisterListener(MsgId.ScsnapshotData, OnSCSnapshotData);
			MsgHandler.UnRegisterListener(MsgId.ScgameOver, OnSCGameOver);
			MsgHandler.UnRegisterListener(MsgId.SccouncilInfo, OnSccouncilInfo);
			MsgHandler.UnRegisterListener(MsgId.SccouncilInfoUpdate, OnSccouncilInfoUpdate);
			MsgHandler.UnRegisterListener(MsgId.SctimeStageInfo, OnSCTimeStageInfo);
			MsgHandler.UnRegisterListener(MsgId.ScphaseStrDictionaryInfo, OnSCPhaseStrDictionaryInfo);
			MsgHandler.UnRegisterListener(MsgId.ScroleDeathNotice, OnSCRoleDeathNotice);
			MsgHandler.UnRegisterListener(MsgId.ScroleDeathNoticeList, OnSCRoleDeathNoticeList);
			MsgHandler.UnRegisterListener(MsgId.ScnoticeStage, OnScnoticeStage);
			MsgHandler.UnRegisterListener(MsgId.ScphaseInfo, OnSCPhaseInfo);
			MsgHandler.UnRegisterListener(MsgId.ScstrDictionaryHintInfo, OnSCStrDictionaryHintInfo);
			MsgHandler.UnRegisterListener(MsgId.ScspeakNotice, OnSCSpeakNotice);
			MsgHandler.UnRegisterListener(MsgId.ScendOfSpeech, OnSCEndOfSpeech);
			MsgHandler.UnRegisterListener(MsgId.SclastWordNotice,OnSCLastWordNotice);
			
			Events.Net.OnWebSocketOpen -= OnWebSocketOpen;
		}

		public override void Dispose()
		{
			if(!WolfKillGame.Instance.IsLuxury)
			{
				return;
			}
			// Room data is cleared before the handlers are removed.
			ClearData();
			ClearEvent();
			base.Dispose();
		}

		/// <summary>
		/// Clears queued audio effects and passes the message's time-card cost values to
		/// WolfKillAgoraMod before raising the speech events.
		/// </summary>
		public void OnSCSpeakNotice(object obj)
		{
			SCSpeakNotice msg = obj as SCSpeakNotice;
			if (msg != null)
			{
				Singleton<WkAudioMod>.Inst.PlayEffectList.Clear();
				int seatID = msg.SpeakerSeatID;
				long endTime = msg.EndTime;
				WolfKillAgoraMod.Inst.SetAddTimeValue(msg.CostType, msg.CostNum, msg.TimeCardCount, msg.IncrTimes, msg.ClosePopUp);
				// A non-zero PossessSeatID means the speaker is acting for another seat. TryAdd
				// maps the possessed player's user id to the speaker's user id and keeps any
				// mapping already there. The Agora notice goes to the possessed seat, and it is
				// not raised at all if either seat is missing from mSeatGameInfoDic.
				if (msg.PossessSeatID != 0)
				{
					// ContainsKey lookups are used on purpose: unlike GetPlayerBySeatID, they do
					// not add an empty entry for an unknown seat.
					SeatGameInfo posInfo = mSeatGameInfoDic.ContainsKey(msg.PossessSeatID) ? mSeatGameInfoDic[msg.PossessSeatID] : null;
					SeatGameInfo actInfo = mSeatGameInfoDic.ContainsKey(seatID) ? mSeatGameInfoDic[seatID] : null;
					if (posInfo != null && actInfo != null)//全用seatId
					{
						TablePlayerMod.Inst.PossessSeatID.TryAdd(posInfo.UserID, actInfo.UserID);
						Events.TableBoard.OnSpeakAgoraNotice.SafeInvoke(msg.PossessSeatID,endTime);
					}
				}
				else
				{
					Events.TableBoard.OnSpeakAgoraNotice.SafeInvoke(seatID,endTime);
				}
				// Raised for the speaker's own seat whether or not a possession was involved.
				Events.TableBoard.OnSpeakNotice.SafeInvoke(seatID, endTime);
				Debugger.Log(string.Format("Received OnSCSpeakNotice SeatID {0}", seatID));
			}
		}
		/// <summary>
		/// Same possession handling as OnSCSpeakNotice, except that with a possession the Agora
		/// notice takes the seat id and user id from the possessed seat's entry in mSeatGameInfoDic
		/// instead of from the message.
		/// </summary>
		private void OnSCLastWordNotice(object obj)
		{
			SCLastWordNotice msg = obj as SCLastWordNotice;
			if (msg != null)
			{
				int seatID = msg.SeatID;
				int uid = msg.Uid;
				long endTime = msg.EndTimeStamp;
				WolfKillAgoraMod.Inst.SetAddTimeValue(msg.CostType, msg.CostNum, msg.TimeCardCount, msg.IncrTimes, msg.ClosePopUp);
				if (msg.PossessSeatId != 0)
				{
					SeatGameInfo uidInfo = mSeatGameInfoDic.ContainsKey(msg.PossessSeatId) ? mSeatGameInfoDic[msg.PossessSeatId] : null;
					SeatGameInfo seatInfo = mSeatGameInfoDic.ContainsKey(seatID) ? mSeatGameInfoDic[seatID] : null;
					if (uidInfo != null && seatInfo != null)//全用seatId
					{
						TablePlayerMod.Inst.PossessSeatID.TryAdd(uidInfo.UserID, seatInfo.UserID);
						Events.TableBoard.OnLastWordAgoraNotice.SafeInvoke(uidInfo.SeatID,uidInfo.UserID,endTime);
					}
				}
				else
				{
					Events.TableBoard.OnLastWordAgoraNotice.SafeInvoke(seatID,uid,endTime);
				}
				Debugger.Log(string.Format("OnSCLastWordNotice SeatID: {0}", seatID));
				Events.TableBoard.OnLastWordNotice.SafeInvoke(seatID, uid, endTime);
			}
		}
		private void OnSCEndOfSpeech(object obj)//发言结束通知
		{
			var msg = obj as SCEndOfSpeech;
			if (msg == null) return;
			var seatID = msg.SeatID;
			Events.TableBoard.OnOtherSpeechEnd.SafeInvoke(seatID);
		}
		/// <summary>
		/// Builds the prompt through WkStrHelper and raises it with its show time and StrSn. Unlike
		/// OnSCPhaseStrDictionaryInfo, it does not store the message in CurPhaseStrInfo.
		/// </summary>
		private void OnSCStrDictionaryHintInfo(object obj)
		{
			SCStrDictionaryHintInfo msg = obj as SCStrDictionaryHintInfo;
			if (msg == null) return;
			//添加播报信息
			var promptInfo = WkStrHelper.GenPhaseParamInfo(msg.Info);
			var id = msg.Info.StrSn;

			Events.TableBoard.OnHintParamInfo.SafeInvoke(msg.Info.ShowTime, id,promptInfo);
		}
		

		/// <summary>
		/// Never returns null. On a miss it stores a new empty SeatGameInfo under that seat id, so
		/// looking up an unknown seat adds a lasting entry to mSeatGameInfoDic.
		/// </summary>
		public SeatGameInfo GetPlayerBySeatID(int seatID)
		{
			if (mSeatGameInfoDic.ContainsKey(seatID))
			{
				return mSeatGameInfoDic[seatID];
			}
			mSeatGameInfoDic[seatID] = new SeatGameInfo();
			return mSeatGameInfoDic[seatID];
		}

		#region 数据更新

		/// <summary>
		/// 服务器数据转换为游戏中使用的本地数据
		/// TableInfo -> SeatGameInfo?
		/// (存储各个座位的玩家信息)
		/// </summary>
		private void ConvertToGameData(SCTableInfo tableInfo)
		{
			//转换座位信息
			mSeatGameInfoDic.Clear();
			// Rebuilds the dictionary entirely from the table info. Players whose SeatID is zero
			// or negative are skipped, and if a seat id appears twice the later player overwrites
			// the earlier one.
			foreach (PBPlayerInfo pbPlayerInfo in tableInfo.PlayerInfos)
			{
				if (pbPlayerInfo.SeatID <= 0)
				{
					continue;
				}
				SeatGameInfo gameInfo = new SeatGameInfo();
				// Both spellings of the seat and head-icon fields are filled with the same value.
				gameInfo.seatId = pbPlayerInfo.SeatID;
				gameInfo.SeatID = pbPlayerInfo.SeatID;
				gameInfo.UserID = pbPlayerInfo.PlayerUID;
				gameInfo.HeadImg = pbPlayerInfo.HeadIcon;
				gameInfo.headIcon = pbPlayerInfo.HeadIcon;
				// If RoleInfo is missing, CampType keeps the SeatGameInfo default.
				if (pbPlayerInfo.RoleInfo != null)
				{
					gameInfo.CampType = pbPlayerInfo.RoleInfo.CampType;
				}
				
				gameInfo.DeathReason = pbPlayerInfo.Reason;
				gameInfo.NickName = pbPlayerInfo.PlayerName;
				gameInfo.isDead = !pbPlayerInfo.IsAlive;
				mSeatGameInfoDic[pbPlayerInfo.SeatID] = gameInfo;
			}
		}

		/// <summary>
		/// Resets only isDead. DeathReason, DeadParam and attackUid keep their values.
		/// </summary>
		private void ClearAllDeadState()
		{
			foreach (var seatGameInfo in mSeatGameInfoDic)
			{
				seatGameInfo.Value.isDead = false;
			}
		}

		/// <summary>
		/// Alive clears the death fields. Fake-dead and dead write the same fields, so both show as
		/// isDead. Any other state leaves the fields untouched, but HandleDeathSkill still runs.
		/// </summary>
		public void SetDeadStatus(SCRoleDeathNotice deathNotice, SeatGameInfo info)
		{
			if (info == null)
			{
				Debugger.LogError("SetDeadStatus info = null");
				return;
			}

			if (deathNotice.DeathStateEnum == PBDeathStateEnum.DeathStateAlive)
			{
				info.isDead = false;
				info.DeadParam = 0;
				info.DeathReason = PBDeathReasonEnum.None;
			}
			else if (deathNotice.DeathStateEnum == PBDeathStateEnum.DeathStateFakeDead)
			{
				info.isDead = true;
				info.DeathReason = deathNotice.DeathReason;
				info.DeadParam = deathNotice.SkillID;
				// ToList takes a separate copy of the attacker uids, so later changes to the
				// message do not reach the seat info.
				info.attackUid = deathNotice.AttackUids.ToList();
				info.DeathDay = deathNotice.DeathMoment;
			}
			else if (deathNotice.DeathStateEnum == PBDeathStateEnum.DeathStateDead)
			{
				info.isDead = true;
				info.DeathReason = deathNotice.DeathReason;
				info.DeadParam = deathNotice.SkillID;
				info.attackUid = deathNotice.AttackUids.ToList();
				info.DeathDay = deathNotice.DeathMoment;
			}
			HandleDeathSkill(deathNotice, info);
		}

		/// <summary>
		/// Stores the first icon entry whose AttackUid equals the local user's uid. If none
		/// matches, the field is set to null, which removes an icon left from an earlier notice.
		/// </summary>
		private void HandleDeathSkill(SCRoleDeathNotice deathNotice, SeatGameInfo info)
		{
			for (int i = 0; i < deathNotice.IconDeathSkill.Count; i++)
			{
				var icon = deathNotice.IconDeathSkill[i];
				if (icon.AttackUid == Selrevio.Const.Store.userData.uid)
				{
					info.DeathSkillIDForIcon = icon;
					return;
				}
			}
			info.DeathSkillIDForIcon = null;
		}

		private void OnSCRoleDeathNotice(object obj)
		{
			SCRoleDeathNotice deathNotice = obj as SCRoleDeathNotice;
			if (deathNotice != null)
			{
				int seatId = deathNotice.DeathSeatID;
				SeatGameInfo info = GetPlayerBySeatID(seatId);
				SetDeadStatus(deathNotice, info);
				Events.TableBoard.OnRoleDeathLx.SafeInvoke(seatId);
			}
		}

		/// <summary>
		/// Each entry goes through the single-notice handler, so OnRoleDeathLx is raised once per
		/// death.
		/// </summary>
		private void OnSCRoleDeathNoticeList(object obj)
		{
			SCRoleDeathNoticeList datas=obj as SCRoleDeathNoticeList;
			if (datas == null)
			{
				return;
			}

			for (int i = 0; i < datas.List.Count; i++)
			{
				SCRoleDeathNotice deathNotice = datas.List[i];
				OnSCRoleDeathNotice(deathNotice);
			}
		}

		private void OnScnoticeStage(object obj)
		{
			var msg = obj as SCNoticeStage;
			if (msg!=null)
			{
				// Stopping the previous coroutine prevents two stage sequences from interleaving
				// their notices; both run on Boot.instance.
				if (m_noticeCoroutine!=null)
				{
					Boot.instance.StopCoroutine(m_noticeCoroutine);
				}
				m_noticeCoroutine = Boot.instance.StartCoroutine(OnScNoticeStage(msg));
			}
		}
		
		/// <summary>
		/// Shows each stage and then waits its delay before the next one, including after the last.
		/// Example: three stages of 2 s each finish after 6 s.
		/// </summary>
		private IEnumerator OnScNoticeStage(SCNoticeStage msg)
		{
			for (int i = 0; i < msg.Stages.Count; i++)
			{
				GiveOutSingleNotice(msg.Stages[i],out float delayTime);
				yield return new WaitForSeconds(delayTime);
			}
		}

		private void GiveOutSingleNotice(SCNoticeStageInfo notice, out float delayTime)
		{
			// Stage delay comes from config showTime in milliseconds, picked by the room audio
			// type. An audio type past the array length falls back to 1. Example: with
			// showTime {1500, 3000} and audio type 2, the delay is 3 s.
			WolfKill.Config.ConfTableTimeConfig config = WolfKill.Config.ConfTableTimeConfig.Get(notice.Id);
			if (config==null)
			{
				// If the table has no entry for this stage id, the delay is 2 s.
				delayTime = 2000 / 1000f;
				return;
			}
			//获取当前音效类型
			var audioType = Singleton<WkAudioMod>.Inst.NowRoomAudioType > config.showTime.Length
				? 1
				: Singleton<WkAudioMod>.Inst.NowRoomAudioType;
			//根据音效类型进行延迟处理
			delayTime = config.showTime[audioType - 1] / 1000f;
			//提前处理死亡
			if (config.type == (int)PBStageShowType.DieWords)
			{
				// Applies the death and raises OnRoleDeathLx before the stage notice, so listeners
				// of OnNoticeStageLx see the seat already dead.
				var seatId = notice.ScRoleDeathNotice.DeathSeatID;
				var info = GetPlayerBySeatID(seatId);
				SetDeadStatus(notice.ScRoleDeathNotice, info);
				Events.TableBoard.OnRoleDeathLx.SafeInvoke(seatId);
			}
			Events.TableBoard.OnNoticeStageLx.SafeInvoke(notice);
		}

		private void OnSCPhaseInfo(object obj)
		{
			SCPhaseInfo msg = obj as SCPhaseInfo;
			if (msg != null)
			{
				UpdatePhaseInfo(msg);
			}
		}

		/// <summary>
		/// CurPhaseInfo is replaced and OnPhaseIDChanged raised only when PhaseTableID differs.
		/// OnAddNewPhase is raised on every call, even when the id repeats.
		/// </summary>
		public void UpdatePhaseInfo(SCPhaseInfo phaseInfo)
		{
			if (CurPhaseInfo == null || CurPhaseInfo.PhaseTableID != phaseInfo.PhaseTableID)
			{
				CurPhaseInfo = phaseInfo;
				Events.TableBoard.OnPhaseIDChanged.SafeInvoke(CurPhaseInfo.PhaseTableID);
			}

			Debug.Log(
				$"环节变化通知: 当前环节ID:{phaseInfo.PhaseTableID} Des:{WolfKill.Config.ConfTableBoardPhase.Get(phaseInfo.PhaseTableID)?.des ?? ""}");
			Events.TableBoard.OnAddNewPhase.SafeInvoke(phaseInfo);
		}

		private void OnSCPhaseStrDictionaryInfo(object obj)
		{
			var msg = obj as SCPhaseStrDictionaryInfo;
			if (msg != null)
			{
				// Stored before being converted. Repeated fields are copied into new lists on the
				// PhaseParamInfo raised to the board.
				CurPhaseStrInfo = msg;
				PhaseParamInfo promptInfo = new PhaseParamInfo();
				StrDictionaryInfo info = msg.Info;
				promptInfo.ActSeatID = info.ActSeatId;
				promptInfo.ActorName = info.ActorName;
				promptInfo.AimSeatID = info.AimSeatId;
				promptInfo.AimCamp = info.AimCamp;
				promptInfo.EndTime = info.EndTime;
				promptInfo.OutSeatIDs = info.OutSeatID.ToList();
				promptInfo.ActRoleName = info.ActorRoleName.ToList();
				promptInfo.AimSeatsID = info.AimSeatsId.ToList();
				promptInfo.ShowRoleName = info.ShowRoleName.ToList();
				Events.TableBoard.OnPhaseParamInfoLx.SafeInvoke(info.ShowTime,info.StrSn,promptInfo);
			}
		}

		/// <summary>
		/// Resets dead flags, day count and phase state, but TimeStage and PhaseGroupID keep their
		/// last values. It returns the client to the ROOM state and unmutes remote audio through
		/// WolfKillAgoraMod.
		/// </summary>
		private void OnSCGameOver(object obj)
		{
			ClearAllDeadState();
			Days = 0;
			CurPhaseInfo = null;
			CurPhaseStrInfo = null;
			GameState.EnterState(EWKStates.ROOM);
			Events.Room.OnRoomGameStop.SafeInvoke();
			WolfKillAgoraMod.Inst.LeaveGameOpenAllRemote();
		}
		public void StopLuxuryRoom()
		{
			// While IsSaiji is set, the call only clears that flag: audio, socket and dialog are
			// left as they are.
			if (WolfKillGame.Instance.IsSaiji)
			{
				WolfKillGame.Instance.IsSaiji = false;
				return;
			}
			AgoraManager.inst.StopAllEffects();
			AgoraManager.inst.StopMusic();
			AgoraManager.inst.MuteAllRemoteAudioStreams(true);
			NetManagerUtils.DisConnectSocket();
			DlgWkLuxuryRoom_Main._ins.Close();
			//恢复旗舰房内置设置
			if (WolfKillGame.Instance.IsLuxury)
			{
				WolfKillGame.Instance.IsLuxury = false;
				WolfKillGame.Instance.IsLuxuryEnterRoom = false;
				LuxuryGameMod.Inst.EnterRoomEvent();
			}
			WebSocketManager.Inst.mState = WebGameSate.Ready;
			NetMod.Inst.StopHeartBeat();
			WebSocketManager.Inst.Dispose();
		}
		/// <summary>
		/// Hands the council data to the record dialog, then dispatches "ShowRecordDlg" with the
		/// original message object.
		/// </summary>
		public void OnSccouncilInfo(object obj)
		{
			SCCouncilInfo msg = obj as SCCouncilInfo;
			if (msg != null)
			{
				DlgWKLxRecord._ins.SetInfo(msg);
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShowRecordDlg", obj);
			}
		}
		
		public void OnSccouncilInfoUpdate(object obj)
		{
			var msg = obj as SCCouncilInfoUpdate;
			if (msg == null)
			{
				return;
			}

			// Wraps the single updated entry in an SCCouncilInfo so that WkRecordMod.GetRecords
			// converts it the same way as a full list.
			var scCouncilInfo = new SCCouncilInfo();
			scCouncilInfo.Info.Add(msg.Info);
			var datas = Singleton<WkRecordMod>.Inst.GetRecords(scCouncilInfo);
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RecordInfoUpdate", datas);
		}

		private void OnSCTimeStageInfo(object obj)
		{
			SCTimeStageInfo msg = obj as SCTimeStageInfo;
			if (msg != null)
			{
				UpdateTimeInfo(msg);
			}
		}

		/// <summary>
		/// Latest snapshot, kept so that HandleGameSnapShot can replay its notices.
		/// </summary>
		SCSnapshotData _scSnapshot;
		/// <summary>
		/// 处理快照中的各种通知
		/// </summary>
		public void OnSCSnapshotData(object obj)
		{
			SCSnapshotData msg = obj as SCSnapshotData;
			if (msg != null)
			{
				_scSnapshot = msg;
				if (msg.TableInfo != null)
				{
					BoardId = msg.TableInfo.BoardID;
					TimerManager.SetServerTime(msg.TableInfo.ServerTime);
				}
				var timeStageInfo = msg.TimeStageInfo;
				if (timeStageInfo != null)
				{
					TimeStage = msg.TimeStageInfo.TimeStageEnum;
					Days = msg.TimeStageInfo.Days;
					if (timeStageInfo.PhaseGroup != null)
					{
						PhaseGroupID = timeStageInfo.PhaseGroup.PhaseGroupID;
						CurPhaseInfo = timeStageInfo.PhaseGroup.CurrentPhase;
					}
					if (msg.StrInfo != null)
					{
						CurPhaseStrInfo = msg.StrInfo;
					}
				}
				GameState.EnterState(EWKStates.GAME);
				WkRecordMod.Inst.SendCsCouncilInfo();
				// Without table info the old seat entries stay. The dead flags set from the table
				// info are then reset, and HandleGameSnapShot reapplies deaths from the snapshot's
				// death notices.
				if (msg.TableInfo != null)
				{
					ConvertToGameData(msg.TableInfo);
				}
				ClearAllDeadState();
				// Possession mappings from before the snapshot are dropped; later speech notices
				// add them again.
				TablePlayerMod.Inst.PossessSeatID.Clear();
				HandleGameSnapShot();
				Events.Room.OnRoomGameStart.SafeInvoke();
			}
		}
		
		/// <summary>
		/// 断线重连后, 快照数据中各种通知进行处理
		/// </summary>
		public void HandleGameSnapShot()
		{
			/* 有的通知在面板未初始化前进行移除的 容易报错 这里根据界面是否打开做判断 */
			if (!DlgWkLuxuryGaming._ins.m_OnOpen)
			{
				return;
			}
			var scSnapshot = _scSnapshot;
			for (var i = 0; i < scSnapshot.DeathNotice.Count; i++)
			{
				OnSCRoleDeathNotice(scSnapshot.DeathNotice[i]);
			}
			
			if (scSnapshot.ScSpeakNotice != null)
			{
				OnSCSpeakNotice(scSnapshot.ScSpeakNotice);
			}

			if (scSnapshot.StrInfo != null)
			{
				OnSCPhaseStrDictionaryInfo(scSnapshot.StrInfo);
			}
			
			Events.TableBoard.OnTimeStageChangedLx.SafeInvoke();
		}

		/// <summary>
		/// Each field is checked on its own. Example: same stage, days going from 2 to 3, same
		/// group: only OnDaysChangedLx is raised. A missing PhaseGroup leaves both the group and
		/// the phase unchanged.
		/// </summary>
		public void UpdateTimeInfo(SCTimeStageInfo timeStageInfo)
		{
			if (TimeStage != timeStageInfo.TimeStageEnum)
			{
				TimeStage = timeStageInfo.TimeStageEnum;
				Events.TableBoard.OnTimeStageChangedLx.SafeInvoke();
				Events.TableBoard.OnTimeStageChangedBgmLx.SafeInvoke();
			}

			if (Days != timeStageInfo.Days)
			{
				Days = timeStageInfo.Days;
				Events.TableBoard.OnDaysChangedLx.SafeInvoke();
			}

			if (timeStageInfo.PhaseGroup != null)
			{
				if (PhaseGroupID != timeStageInfo.PhaseGroup.PhaseGroupID)
				{
					PhaseGroupID = timeStageInfo.PhaseGroup.PhaseGroupID;
					Events.TableBoard.OnPhaseGroupIDChanged.SafeInvoke(PhaseGroupID);
				}

				// The current phase is compared by Id here, while UpdatePhaseInfo compares
				// PhaseTableID.
				if (timeStageInfo.PhaseGroup.CurrentPhase != null && (CurPhaseInfo == null || timeStageInfo.PhaseGroup.CurrentPhase.Id != CurPhaseInfo.Id))
				{
					CurPhaseInfo = timeStageInfo.PhaseGroup.CurrentPhase;
					Events.TableBoard.OnPhaseIDChanged.SafeInvoke(CurPhaseInfo.PhaseTableID);
				}
			}
		}
		#endregion

		/// <summary>
		/// Sets RoomMod's seat list and uid map to null after clearing them; OnRecvConnect checks
		/// both for null before using them.
		/// </summary>
		public void ClearData()
		{
			if (RoomMod.Inst.mSeatInfoList != null)
			{
				RoomMod.Inst.mSeatInfoList.Clear();
				RoomMod.Inst.mSeatInfoList = null;
			}

			if (RoomMod.Inst.UidForPlayer != null)
			{
				RoomMod.Inst.UidForPlayer.Clear();
				RoomMod.Inst.UidForPlayer = null;
			}

			mSeatGameInfoDic.Clear();
			ClearAllDeadState();
			RoomMod.Inst.RoomID = 0;
		}

		private void OnPlayerSitDown(object obj)
		{
			RoomMod.Inst.OnPlayerSitDown(obj);
		}

		private void OnPlayerStandUp(object obj)
		{
			RoomMod.Inst.OnPlayerStandUp(obj);
		}

		/// <summary>
		/// Adds no clearing of its own beyond the base class.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// 打开旗舰房界面
		/// </summary>
		/// <param name="toggle">0-挑战赛，1-旗舰房</param>
		/// <param name="fromType">0-旗舰房，1-必杀首页/主页/参数界面 </param>
		public void OpenLuxuryRank(int toggle=0, int fromType=0)
		{
			// 正在游戏中, 则直接重连房间
			if (WolfKillGame.Instance.IsLuxuryEnterRoom)
			{
				// Reconnect path: reads "pcid" from the game parameters, opens the main room
				// dialog and sets the socket state to Room before connecting. Once the socket
				// opens, OnWebSocketOpen sends the room connect request.
				var pcid = (int)AppConst._gameParamInfo["pcid"];
				LuxuryChatRoomMod.Inst.Cid = pcid;
				DlgWkLuxuryRoom_Main._ins.Open(null, null, null);
				WebSocketManager.Inst.mState = WebGameSate.Room;
				NetMod.Inst.ConnectGame();
			}
			else
			{
				// The rank dialog is closed first so that it reopens with the new toggle and
				// source values.
				DlgWkLuxuryRoom_Rank._ins.Close();
				var param = new DlgWkLuxuryRoom_Rank_Param
				{
					openToggle = toggle,
					fromType = fromType
				};
				DlgWkLuxuryRoom_Rank._ins.Open(null, null, param);
			}
		}

		/// <summary>
		/// Seat id to seat game info for the current table, filled by ConvertToGameData and
		/// GetPlayerBySeatID. It starts with a capacity of 12.
		/// </summary>
		public Dictionary<int, SeatGameInfo> mSeatGameInfoDic = new Dictionary<int, SeatGameInfo>(12);
		
		
		#region 旗舰房配置房间
        
		/// <summary>
		/// Clears the reconnect status and reports the reconnect as successful before sending the
		/// connect request for RoomMod's current room.
		/// </summary>
		private void OnWebSocketOpen()
		{
			WebSocketManager.Inst.ReconnectedStatus = EReconnectedStatus.NONE;
			ReConnectMod.Inst.OnReconnectedSuccess();
			ConnectRoom();
		}
        
        
		public void ConnectRoom()
		{
			// Each value is cast straight from the game parameter table, and RoomMod.Inst.RoomID
			// supplies the room id.
			var arg = AppConst._gameParamInfo;
			var gameArea = (string)arg["gameArea"];
			var roleNum = (int)arg["roleNum"];
			var seatNum = (int)arg["roomSeatNum"];
			var cid = (int)arg["cid"];
			var roomType = (int)arg["roomType"];
			var entype = (int)arg["entrance_type"];

			SendCSOnConnect(RoomMod.Inst.RoomID, gameArea, roleNum, cid, roomType, entype);
		}
		public void SendCSOnConnect(int rId, string rGa, int rNm, int cId, int roomType,int entype)
		{
			var subchannel = (string)AppConst._gameParamInfo["subchannel"];
			if (string.IsNullOrEmpty(subchannel))
			{
				subchannel = "123456";
			}
			CSOnConnect data = new CSOnConnect();
			data.UserId = Selrevio.Const.Store.userData.uid;
			data.SeatId = (int)AppConst._gameParamInfo["roomSeatNum"];

			// The token is the text after the first '=' in the cookie value, or the whole value if
			// there is none. Examples: "sid=abc" gives "abc", and "a=b=c" gives "b".
			var array = Selrevio.Const.Store.CookieValue.Split('=');
			var token = "";
			if (array.Length >1)
				token = array[1];
			else
				token = array[0];

			data.Token = token;
			data.RoomId = rId;
			data.ToRoomInfo = new ToRoomInfo();
			data.ToRoomInfo.GameTypeId = 1;
			data.ToRoomInfo.GameArea = rGa;
			data.JoinAudience = 1;//0:玩家, 默认不传, 1:观众

			// Role count picks the room type: nine gives 2, twelve gives 4, anything else gives 1.
			// A non-zero roomType argument then replaces that choice.
			if (rNm == (int)RoomTypeNum.NineType)
			{
				data.ToRoomInfo.RoomType = 2;
			}
			else if (rNm == (int)RoomTypeNum.TwleveType)
			{
				data.ToRoomInfo.RoomType = 4;
			}
			else
			{
				data.ToRoomInfo.RoomType = 1;
			}

			if (roomType != 0)
			{
				data.ToRoomInfo.RoomType = roomType;
			}

			data.ClientType = (int)PBClientType.PbclientPhone;
			data.GameType = (int)PBGameType.PBGameTypeWolkill; //1-必杀
			data.ToRoomInfo.Cid = cId;
			data.ToRoomInfo.FollowUid = 0;
			data.Phonemodel = SystemInfo.deviceModel;
			data.Platform = AppConst.platform.ToString();
			data.Umengcode = string.IsNullOrEmpty(AppConst.umengcode) ? "123456" : AppConst.umengcode;
			data.Subchannel = subchannel;
			data.AppType = 0;
			data.UserInfo = RoomMod.Inst.GetUserInfo();
			data.ToRoomInfo.EntranceType = entype;//0:模拟房间，1:games_matching， 2:games_deeplink
			// The request is sent as protobuf bytes under CsonConnectV2.
			WebSocketManager.Inst.Send((int)MsgId.CsonConnectV2, data.ToByteArray());
			Debug.Log("链接房间 发送--------------------" + MsgId.CsonConnectV2);
		}

		/// <summary>
		/// Clears RoomMod's uid map and seat list without setting them to null, stores the snapshot
		/// and takes the room id from it before SetMSnapshotData runs. Any exception is turned into
		/// a string and dispatched as "OnILCodeMainException" instead of propagating.
		/// </summary>
		void OnRecvConnect(object obj)
		{
			SCOnConnect msg = obj as SCOnConnect;
			if (msg != null)
			{
				try
				{
					if (RoomMod.Inst.UidForPlayer != null)
					{
						RoomMod.Inst.UidForPlayer.Clear();
					}

					if (RoomMod.Inst.mSeatInfoList != null)
					{
						RoomMod.Inst.mSeatInfoList.Clear();
					}

					RoomMod.Inst.mSnapshotData = msg.PbSnapshot;
					RoomMod.Inst.RoomID = RoomMod.Inst.mSnapshotData.RoomInfo.RoomId;
					UnityEngine.Debug.Log("OnRecvConnect room id = " + RoomMod.Inst.mSnapshotData.RoomInfo.RoomId);
					//切换房间服务器
					RoomMod.Inst.SetMSnapshotData();
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Wolf_OnRecvConnect");
				}
				catch (System.Exception e)
				{
					var str = "RoomMod.OnRecvConnect err== " + e;
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", str);
				}
			}
		}
		#endregion
    }
}
