/*
 * Keeps the client's view of a running game table in step with the server. Init registers a
 * handler for each game message, unless the game is in luxury mode. Each handler casts the
 * message, updates the current TableBoard, the TablePlayer objects or other modules, and raises
 * Events for the UI. A reconnect snapshot is applied in two stages: HandleSnapshotData rebuilds
 * board and player state, then HandleSCSnapshotDataWhenDlgOpen replays the UI-facing parts once
 * the gaming dialog is open and then drops the stored snapshot. Outgoing requests reuse cached
 * protobuf objects and go to the logic server through WebSocketManager. Game over builds a
 * GameResultInfo and passes it through a chain of dialogs that ends at the settlement screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using DG.Tweening;
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Linq;
using LitJson;
using IxsaRa;
using UnityEngine;
using WolfKill.Config;
using WolfKill.Config;
using WolfKill.Config;
using WolfKill.Config;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// Module singleton built on ModuleBase; other code reaches it, as this file does itself,
    /// through IxsaRa.Singleton&lt;TableBoardMod&gt;.Inst. State is per game and is wiped by Clear
    /// when the game state leaves GAME.
    /// </summary>
    public class TableBoardMod : ModuleBase<TableBoardMod>
    {
        /// <summary>The special skills the gaming page answers with their own action root (0: none).</summary>
        public enum SkillType
        {
            None = 0,
            Dreamer = 1,
            SniperWolf = 2,
            Possess = 3,
            Casting = 4,
            DreamerWolf = 5,
            ChooseCard = 6,
        }

        /// <summary>
        /// Created only in HandleSnapshotData and set to null in Clear. OnSCTableInfo,
        /// OnSCTimeStageInfo and the phase handlers skip their update while it is null, so those
        /// messages are dropped if they arrive before the first snapshot.
        /// </summary>
        TableBoard _curTableBoard;
        public TableBoard CurTableBoard
        {
            get { return _curTableBoard; }
        }

        /// <summary>
        /// Cached request messages shared across calls: each send method overwrites the field it
        /// needs and serializes with ToByteArray, so the bytes sent reflect the values at that
        /// moment. Clear resets only the role and vote requests to null, and the next send
        /// recreates them.
        /// </summary>
        static CSSelectRoleRequest _selecteRoleReq;
        static CSVoteRequest _voteReq;
        static CSEndOfSpeech _endOfSpeechReq;
        static CSAbandonVote _csAbandonVoteReq;

        /// <summary>
        /// Reset to false in Init and set from the RunStatus of SCGameOver, where false RunStatus
        /// means maintenance.
        /// </summary>
        public bool IsServerMaintenance = false;//服务器维护状态

        public const int VOTE_LOGICTYPE = 8; //OperateLogicType枚举中投票表启ID

        /// <summary>
        /// Handle of the coroutine started on Boot.instance by OnScnoticeStage, kept so that a
        /// newer notice sequence or Clear can stop the running one. This means only one sequence
        /// plays at a time.
        /// </summary>
        Coroutine m_noticeCoroutine;

        /// <summary>
        /// Board ID copied from the snapshot's TableInfo. Being static, it keeps its value across
        /// instances until the next snapshot.
        /// </summary>
        public static int msCurBoardID;

        // 是否是断线重连
        public static bool isNewGame;

        /// <summary>
        /// Set by HandleSnapshotData and read by HandleSCSnapshotDataWhenDlgOpen. That method sets
        /// it to null only after a full replay, so a snapshot received while the gaming dialog is
        /// closed stays pending until the method is called again.
        /// </summary>
        public SCSnapshotData _scSnapshot; // 快照数据

        #region 技能反馈 及反馈特效数据

        /// <summary>
        /// Feedback effects waiting to be shown. OnScwwfeedBackEffectId enqueues and
        /// CheckSkillFeedbackAndPlay drains. Both lock on this same queue instance.
        /// </summary>
        private Queue<SCWWFeedBackEffectID> m_skillFeedbackQueue = new Queue<SCWWFeedBackEffectID>();

        #endregion

        /// <summary>
        /// Returns the field itself, so locking on this property in CheckSkillFeedbackAndPlay takes
        /// the same lock as the enqueue in OnScwwfeedBackEffectId.
        /// </summary>
        public Queue<SCWWFeedBackEffectID> SkillFeedbackQueue
        {
            get { return m_skillFeedbackQueue; }
        }

        /// <summary>
        /// Reset to 0 by Clear.
        /// </summary>
        public int BgmOption { get; set; }

        /// <summary>
        /// Copied from the snapshot in HandleSnapshotData and reset to an empty string by Clear.
        /// </summary>
        public string GameId = "";

        #region 服务器下发定制的选角信息
        /// <summary>
        /// Replaced with a copy of the role IDs each time SCTableRoleInfoToWolf arrives, either
        /// live or from the snapshot. Clear does not reset it.
        /// </summary>
        public List<int> RoleChooseInfo;
        #endregion

        /// <summary>
		/// 初始化消息监听
		/// </summary>
		public override void Init()
        {
            // base.Init runs before the luxury check, so in luxury mode the module is initialised
            // but registers no listener and receives no game messages. Dispose makes the same
            // check, so registration and removal stay paired.
            base.Init();
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }

            // Each registration here has a matching UnRegisterListener in Dispose. A new message
            // needs both lines, or its handler would stay attached after Dispose.
            MsgHandler.RegisterListener(MsgId.SctableInfo, OnSCTableInfo);
            MsgHandler.RegisterListener(MsgId.SctimeStageInfo, OnSCTimeStageInfo);
            MsgHandler.RegisterListener(MsgId.ScphaseInfo, OnSCPhaseInfo);
            MsgHandler.RegisterListener(MsgId.ScselectRoleNotice, OnSCSelectRoleNotice);
            MsgHandler.RegisterListener(MsgId.ScselectRoleResponse, OnSCSelectRoleResponse);
            MsgHandler.RegisterListener(MsgId.ScvoteResultNotice, OnSCVoteResultNotice);
            MsgHandler.RegisterListener(MsgId.ScgameOver, OnSCGameOver);
            MsgHandler.RegisterListener(MsgId.ScspeakNotice, OnSCSpeakNotice);
            MsgHandler.RegisterListener(MsgId.ScroleDeathNotice, OnSCRoleDeathNotice);
            MsgHandler.RegisterListener(MsgId.ScroleDeathNoticeList, OnSCRoleDeathNoticeList);
            MsgHandler.RegisterListener(MsgId.SclastWordNotice, OnSCLastWordNotice);
            MsgHandler.RegisterListener(MsgId.ScvotableSeatIds, OnSCVotableSeatIds);
            MsgHandler.RegisterListener(MsgId.ScroleInfo, OnSCRoleInfo);
            MsgHandler.RegisterListener(MsgId.ScroleNotify, OnScRoleNotify);
            MsgHandler.RegisterListener(MsgId.ScphaseStrDictionaryInfo, OnSCPhaseStrDictionaryInfo);
            MsgHandler.RegisterListener(MsgId.ScendOfSpeech, OnSCEndOfSpeech);
            MsgHandler.RegisterListener(MsgId.ScstrDictionaryHintInfo, OnSCStrDictionaryHintInfo);
            MsgHandler.RegisterListener(MsgId.ScspeechChannel, OnScspeechChannel);
            MsgHandler.RegisterListener(MsgId.ScphaseEndTimeModifyNotice, OnSCphaseEndTimeModifyNotice);
            MsgHandler.RegisterListener(MsgId.ScphaseEndInfo, OnSCPhaseEndInfo);
            MsgHandler.RegisterListener(MsgId.ScdrawRoleInfo, OnScDrawRoleInfo);
            MsgHandler.RegisterListener(MsgId.ScnoticeStage, OnScnoticeStage);
            MsgHandler.RegisterListener(MsgId.ScwwfeedBackEffectId, OnScwwfeedBackEffectId);
            MsgHandler.RegisterListener(MsgId.SctableRoleInfoToWolf, OnSCTableRoleInfoToWolf);
            MsgHandler.RegisterListener(MsgId.ScclickSpeakResp, OnSCClickSpeak);
            MsgHandler.RegisterListener(MsgId.ScsetSpeakTypeResp, OnScsetSpeakType);
            MsgHandler.RegisterListener(MsgId.SctableGoodRoleNoSelect, OnSctableGoodRoleNoSelect);
            MsgHandler.RegisterListener(MsgId.ScgetChestSkill, OnSCGetChestSkill);
            MsgHandler.RegisterListener(MsgId.ScmuteUser, OnSCMuteUser);
            MsgHandler.RegisterListener(MsgId.ScgameNotifyMsg, OnSCGameNotifyMsg);
            // Any code that raises Events.TableBoard.OnEndOfSpeech makes this module send
            // CSEndOfSpeech through EndOfSpeechReq.
            Events.TableBoard.OnEndOfSpeech += EndOfSpeechReq;
            IsServerMaintenance = false;
        }

        public override void Dispose()
        {
            // Mirrors the luxury check in Init. In that mode nothing was registered, so there is
            // nothing to remove, and base.Dispose is skipped as well.
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            MsgHandler.UnRegisterListener(MsgId.SctableInfo, OnSCTableInfo);
            MsgHandler.UnRegisterListener(MsgId.SctimeStageInfo, OnSCTimeStageInfo);
            MsgHandler.UnRegisterListener(MsgId.ScphaseInfo, OnSCPhaseInfo);
            MsgHandler.UnRegisterListener(MsgId.ScselectRoleNotice, OnSCSelectRoleNotice);
            MsgHandler.UnRegisterListener(MsgId.ScselectRoleResponse, OnSCSelectRoleResponse);
            MsgHandler.UnRegisterListener(MsgId.ScvoteResultNotice, OnSCVoteResultNotice);
            MsgHandler.UnRegisterListener(MsgId.ScgameOver, OnSCGameOver);
            MsgHandler.UnRegisterListener(MsgId.ScspeakNotice, OnSCSpeakNotice);
            MsgHandler.UnRegisterListener(MsgId.ScroleDeathNotice, OnSCRoleDeathNotice);
            MsgHandler.UnRegisterListener(MsgId.ScroleDeathNoticeList, OnSCRoleDeathNoticeList);
            MsgHandler.UnRegisterListener(MsgId.SclastWordNotice, OnSCLastWordNotice);
            MsgHandler.UnRegisterListener(MsgId.ScvotableSeatIds, OnSCVotableSeatIds);
            MsgHandler.UnRegisterListener(MsgId.ScroleInfo, OnSCRoleInfo);
            MsgHandler.UnRegisterListener(MsgId.ScroleNotify, OnScRoleNotify);
            MsgHandler.UnRegisterListener(MsgId.ScphaseStrDictionaryInfo, OnSCPhaseStrDictionaryInfo);
            MsgHandler.UnRegisterListener(MsgId.ScendOfSpeech, OnSCEndOfSpeech);
            MsgHandler.UnRegisterListener(MsgId.ScstrDictionaryHintInfo, OnSCStrDictionaryHintInfo);
            MsgHandler.UnRegisterListener(MsgId.ScspeechChannel, OnScspeechChannel);
            MsgHandler.UnRegisterListener(MsgId.ScphaseEndTimeModifyNotice, OnSCphaseEndTimeModifyNotice);
            MsgHandler.UnRegisterListener(MsgId.ScphaseEndInfo, OnSCPhaseEndInfo);
            MsgHandler.UnRegisterListener(MsgId.ScdrawRoleInfo, OnScDrawRoleInfo);
            MsgHandler.UnRegisterListener(MsgId.ScnoticeStage, OnScnoticeStage);
            MsgHandler.UnRegisterListener(MsgId.ScwwfeedBackEffectId, OnScwwfeedBackEffectId);
            MsgHandler.UnRegisterListener(MsgId.SctableRoleInfoToWolf, OnSCTableRoleInfoToWolf);
            MsgHandler.UnRegisterListener(MsgId.ScclickSpeakResp, OnSCClickSpeak);
            MsgHandler.UnRegisterListener(MsgId.ScsetSpeakTypeResp, OnScsetSpeakType);
            MsgHandler.UnRegisterListener(MsgId.SctableGoodRoleNoSelect, OnSctableGoodRoleNoSelect);
            MsgHandler.UnRegisterListener(MsgId.ScgetChestSkill, OnSCGetChestSkill);
            MsgHandler.UnRegisterListener(MsgId.ScmuteUser, OnSCMuteUser);
            MsgHandler.UnRegisterListener(MsgId.ScgameNotifyMsg, OnSCGameNotifyMsg);
            // Unhooked before base.Dispose, so a disposed module no longer sends end-of-speech
            // requests.
            Events.TableBoard.OnEndOfSpeech -= EndOfSpeechReq;
            base.Dispose();
        }

        public override void Clear()
        {
            // Dropping the board means the phase getters return -1 until the next snapshot builds
            // a new one.
            _curTableBoard = null;
            _selecteRoleReq = null;
            _voteReq = null;
            GoodRoleNoSelectIds.Clear();
            
            if (SkillFeedbackQueue != null)
                SkillFeedbackQueue.Clear();
            BgmOption = 0;
            GameId = "";
            // Stops the notice sequence so queued stages from the old game are not shown after
            // leaving it.
            if (m_noticeCoroutine != null)
            {
                Boot.instance.StopCoroutine(m_noticeCoroutine);
            }
            base.Clear();
        }

        #region SendMsg
        /// <summary>
        /// Public entry point for a raw snapshot object; it is not registered in Init. A failed
        /// cast is ignored here, so only a non-null SCSnapshotData reaches HandleSnapshotData.
        /// </summary>
        public void OnSCSnapshotData(object obj)
        {
            SCSnapshotData msg = obj as SCSnapshotData;
            if (msg != null)
            {
                HandleSnapshotData(msg);
            }
        }

        /// <summary>
        /// Rebuilds table state from a full snapshot. The board is replaced, death, role, police,
        /// buff, wolf, good-role and mute state are restored, the voice channels are handed to the
        /// Agora module, and then the UI replay is attempted.
        /// </summary>
        public void HandleSnapshotData(SCSnapshotData msg)
        {
            IxsaRa.Singleton<RoomMod>.Inst.WxCodeInfo = null;
            // Stored before the null check, so a null message also discards any snapshot still
            // pending from earlier.
            _scSnapshot = msg;

            if (msg == null)
            {
                Debugger.LogError("快照数据 SCSnapshotData 为空！！");
                DlgWkMessage._ins.Open(null, null,"服务器数据异常！");
                return;
            }
            GameId = _scSnapshot.GameId;
            // The old board is cleared before the reference is replaced, so nothing keeps working
            // on its data.
            if (_curTableBoard != null)
            {
                _curTableBoard.Clear();
            }

            // The possession map is emptied here. Speak, last-word and speech-channel messages
            // fill it again for the new game.
            IxsaRa.Singleton<TablePlayerMod>.Inst.PossessSeatID.Clear();

            msCurBoardID = msg.TableInfo.BoardID;
            IxsaRa.Singleton<TablePlayerMod>.Inst.GameOwnerID = msg.OwnerId;
            // The board gets the table info, time stage, allowed-skill notice, buffs, skill
            // response and string info straight from the snapshot.
            _curTableBoard = new TableBoard(msg.TableInfo, msg.TimeStageInfo, msg.AllowUseSkillNotice, msg.RoleBuffInfo, msg.SkillResponse,msg.StrInfo);
            if (_curTableBoard == null)
            {
                Debugger.LogError("创建 _curTableBoard 失败!!! board id =" + msCurBoardID);
            }
            else
            {
                Debugger.LogError("创建 _curTableBoard 成功!!! board id ="+msCurBoardID);
            }

            // The game ID of the last game seen is kept in PlayerPrefs. If the snapshot names a
            // different game, player marks are cleared and isNewGame is true. If it is the same
            // game, as on a reconnect, marks are kept and isNewGame is false. The new ID is then
            // saved for the next comparison.
            string old = PlayerPrefs.GetString(IxsaRa.Singleton<RoomMod>.Inst.player_cur_game_id);
            if (old != msg.GameId)
            {
                IxsaRa.Singleton<RoomMod>.Inst.ClearPlayerMarkTag();
            }
            isNewGame = old != msg.GameId;
            PlayerPrefs.SetString(IxsaRa.Singleton<RoomMod>.Inst.player_cur_game_id, msg.GameId);

            //--------------Start--------------------------
            // 使用死亡讯息恢复死亡状态， 然后update roleInfo， 然后再使用其他信息恢复其他状态
            // 不要修改顺序， 不然可能会出现 死亡状态被覆盖的问题。
            for (int i = 0; i < msg.DeathNotice.Count; i++)
            {
                // Each notice goes through OnSCRoleDeathNotice, which also raises OnRoleDeath per
                // seat. The same notices are replayed again in HandleSCSnapshotDataWhenDlgOpen.
                OnSCRoleDeathNotice(msg.DeathNotice[i]);
            }
            if (msg.DrawRoleInfo != null)
            {
                
                // Draw role info is applied only after the deaths, as the surrounding marker
                // comments require.
                HandleSCDrawRoleInfo(msg.DrawRoleInfo);
            }
            //--------------End--------------------------
            if (msg.HasPoliceSeatId)
            {
                // The Has check tells a missing police seat from one that is present, so a
                // snapshot without it leaves PoliceSeat as the new board set it.
                IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.PoliceSeat = msg.PoliceSeatId;
            }

            // Buffs are keyed by player UID. A UID with no matching TablePlayer is skipped without
            // error.
            for (int i = 0; i < msg.RoleBuffInfo.Buffs.Count; i++)
            {
                RoleBuffInfo buffInfo = msg.RoleBuffInfo.Buffs[i];
                int playerUid = buffInfo.PlayerUID;
                TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayer(playerUid);
                if (player != null)
                {
                    player.AddBuff(buffInfo.BuffInfo.ToList());
                }
            }

            //连接断开断线重连需要判断
            if (msg.ScTableRoleInfoToWolf != null) //狼队可以互相看到彼此角色身份
            {
                // The same handler as the live message, so RoleChooseInfo is rebuilt from the
                // snapshot.
                OnSCTableRoleInfoToWolf(msg.ScTableRoleInfoToWolf);
            }

            if (msg.GoodRoleNoSelect != null)
            {
                OnSctableGoodRoleNoSelect(msg.GoodRoleNoSelect);
            }

            //--------------------
            //处理禁言用户
            if (msg.MuteUser != null)
            {
                for (int i = 0; i < msg.MuteUser.Count; i++)
                {
                    // The snapshot variant is used here because, unlike OnSCMuteUser, it also
                    // shows a toast when the muted seat is the local player.
                    OnSCMuteUserSnap(msg.MuteUser[i]);
                }
            }
            
            //处理禁言用户
            //--------------------


            Events.TableBoard.OnSnapDataChanged.SafeInvoke();

            // The whole speech channel list goes to the Agora module so it can restore the wolf
            // team channel after the state above has been rebuilt and OnSnapDataChanged raised.
            var speechChannel= msg.SpeechChannel.ToList();
            IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleWolfChannelOnSnapData(speechChannel);

            // Runs last. If the gaming dialog is not open, it returns at once and the snapshot
            // stays stored for a later call.
            HandleSCSnapshotDataWhenDlgOpen();

            Debugger.Log("======================接收到 快照=====222======== Received OnSCSnapshotData");
        }

        /// <summary>
        /// Replays the parts of _scSnapshot that drive the gaming UI: deaths, skills, speaking,
        /// votes, police flows, chat, restart and surrender requests, chest skill, invites, and
        /// finally the timer. It returns without consuming the snapshot when the dialog is closed,
        /// when none is pending, or when the local player cannot be found while a skill notice is
        /// present.
        /// </summary>
        public void HandleSCSnapshotDataWhenDlgOpen()
        {
            if (!DlgWkGaming._ins.m_OnOpen) //界面没打开 Close重置调用了
            {
                return;
            }

            if (_scSnapshot == null)
            {
                return;
            }

            SCSnapshotData msg = _scSnapshot;

            int i;
           
            // The deaths were already applied in HandleSnapshotData. They are replayed so the
            // OnRoleDeath events reach the dialog that is now open.
            for (i = 0; i < msg.DeathNotice.Count; i++)
            {
                OnSCRoleDeathNotice(msg.DeathNotice[i]);
            }

            if (msg.AllowUseSkillNotice != null)
            {
                // This return happens before skills, speech and votes are restored and before
                // _scSnapshot is cleared, so the whole replay can run again on the next call.
                if (IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf() == null)
                {
                    Debugger.LogError("Can Not Find Self");
                    return;
                }
                IxsaRa.Singleton<SkillMod>.Inst.InitSkillInfo(msg.AllowUseSkillNotice);
            }
            if (msg.ScSpeakNotice != null)
            {
                // Goes through the same public handler as the live speak message, so the
                // possession mapping and speak events are rebuilt the same way.
                IxsaRa.Singleton<TableBoardMod>.Inst.OnSCSpeakNotice(msg.ScSpeakNotice);
            }

            if (msg.SkillResponse != null)
            {
                IxsaRa.Singleton<SkillMod>.Inst.DoUseSkillResponse(msg.SkillResponse);
            }

            if (msg.NotifyFreeSpeech != null)
            {
                IxsaRa.Singleton<BctGameMod>.Inst.DoSCStartTotalNotice(msg.NotifyFreeSpeech);
            }

            // The buff event fires only when the snapshot holds at least one buff. The buffs
            // themselves were attached in HandleSnapshotData.
            if (msg.RoleBuffInfo.Buffs.Count > 0)
            {
                Events.Buff.OnBuffDataChanged.SafeInvoke(true);
            }

            SCVotableSeatIDs votableSeatIDs = msg.VoteSeatIDs;
            if (votableSeatIDs != null)
            {
                // The vote event needs a non-empty seat list. A votable message with no seats
                // restores nothing.
                var vids = votableSeatIDs.VoteSeatIDs;
                if (vids != null && vids.Count > 0)
                {
                    Events.TableBoard.OnVoteValide.SafeInvoke(msg.VoteSeatIDs.VoteSeatIDs.ToList(),
                        msg.VoteSeatIDs.EndTime, msg.VoteSeatIDs.NominateInfo.ToList());
                }
            }

            if (msg.JoinPoliceSeatIds != null)
            {
                // Water-break seats are appended to the join list for the police panel. For
                // example, join [1,4] and water break [6] give [1,4,6]. The water-break event
                // below then fires separately with [6].
                List<int> JoinPoliceSeatIds = msg.JoinPoliceSeatIds.ToList();
                if (msg.WaterBreakSeatIds != null)
                {
                    JoinPoliceSeatIds.AddRange(msg.WaterBreakSeatIds);
                }
             
                Events.WkPolice.OnSCSuperiorPolice.SafeInvoke(JoinPoliceSeatIds);//打开投警上警界面
            }

            if (msg.WaterBreakSeatIds != null)
            {
                List<int> WaterBreakSeatIds = msg.WaterBreakSeatIds.ToList();
                Events.WkPolice.SCPoliceWaterBreak.SafeInvoke(WaterBreakSeatIds);
            }

            //补发投票快照
            if (msg.TrialVotableSeatIds != null)
            {
                IxsaRa.Singleton<WkTrialVotableMod>.Inst.OnSctrialVotableSeatIds(msg.TrialVotableSeatIds);
            }

            //补发环节要执行的操作
            if (msg.OptType != null)
            {
                // Each pending operation is a string, and every string is checked against all
                // three forms, which are not chained with else. "1" and "2" open panels. A string
                // starting with "3" carries seat IDs after an underscore. For example, "3_2,5,x"
                // gives seats [2,5], because entries that fail TryParse are dropped.
                for (int x = 0; x < msg.OptType.Count; x++)
                {
                    string opt = msg.OptType[x];
                    if (opt == "1")
                    {
                        Events.WkPolice.AbandonChoosePolice.SafeInvoke(); //打开弃警界面
                    }

                    if (opt == "2")
                    {
                        Events.WkPolice.CanJoinChoosePolice.SafeInvoke();//打开可以竞选警长界面
                    }
                    if (opt.StartsWith("3"))
                    {
                        try
                        {
                            // A "3" string with no underscore has no element at index 1. The
                            // exception is caught below and the loop moves on to the next
                            // operation.
                            string[] strs = opt.Split("_")[1].Split(',');
                            List<int> seatIds = new List<int>();

                            for (int s = 0; s < strs.Length; s++)
                            {
                                int seat;
                                bool result = int.TryParse(strs[s], out seat);
                                if (result)
                                    seatIds.Add(seat);
                            }

                            // The parsed seats are set on WkPoliceMod before the event fires, so
                            // the panel opened by the event can read them.
                            IxsaRa.Singleton<WkPoliceMod>.Inst.CanChooseSeatIds = seatIds;

                            Events.WkPolice.DestroyOrGivePolice.SafeInvoke();//打开继承警长界面
                        }
                        catch (Exception e)
                        {
                            string errorDetail= "Onmsg.OptType Dataa ==3 断线重连选择继承警长 err== "+e;
                            // Errors are reported through the OnILCodeMainException event instead
                            // of being thrown, so the rest of the snapshot is still restored.
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", errorDetail);
                        }

                        
                    }
                }
            }


            //快照私聊信息
            if (msg.PrivateChat != null)
            {
                IxsaRa.Singleton<GamingChatMod>.Inst.HandleSCSnapshotPrivateChat(msg.PrivateChat);
            }

            //快照提名
            if (msg.NominateInfo != null && msg.NominateInfo.ToList().Count > 0)
            {
                Events.TableBoard.OnNominateTip.SafeInvoke(msg.NominateInfo.ToList(), -1);
            }

            //房主请求重新开始游戏
            if (msg.ScRestartGameResponse != null)
            {
                IxsaRa.Singleton<RestartGameMod>.Inst.HandleSCSnapshot(msg.ScRestartGameResponse);
            }

            // 房主或者观察者，发起结算
            if (msg.ScQuickGameOverResponse != null)
            {
                IxsaRa.Singleton<SurrenderMod>.Inst.HandleSCSnapshot(msg.ScQuickGameOverResponse);
            }

            if (msg.ChestSkill != null)
            {
                OnSCGetChestSkill(msg.ChestSkill);
            }

            if (msg.InviteInfo != null)
            {
                // Each invite is logged with the seat currently speaking in Agora and then handed
                // to SkillMod's snapshot variant of the invite response.
                for (var n = 0; n < msg.InviteInfo.Count; n++)
                {
                    var info = msg.InviteInfo[n];
                    var speakingSeatId = IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat;
                    Debugger.Log($"Snap OnScroleInviteResponse seatId:{info.SeatId} targetSeatId:{info.TargetSeatId} nowSpeakingSeatId:{speakingSeatId}");
                    IxsaRa.Singleton<SkillMod>.Inst.OnScroleInviteResponseForSnap(msg.InviteInfo[n]);
                }
            }


            // After the timer event the snapshot is released. A later call then returns at the
            // null check instead of replaying the snapshot twice.
            Events.TableBoard.OnSnapSetTimeStage.SafeInvoke();//计时器设置在最后

            _scSnapshot = null;
        }

        /// <summary>
        /// Live table info. It is applied only when a board exists and is dropped otherwise.
        /// </summary>
        void OnSCTableInfo(object obj)
        {
            SCTableInfo Info = obj as SCTableInfo;
            if (Info != null)
            {
                if (_curTableBoard != null)
                {
                    _curTableBoard.UpdateTableInfo(Info);
                    Debugger.Log("Received OnSCTableInfo");
                }
            }
        }

        /// <summary>
        /// Live time stage. It is applied only when a board exists.
        /// </summary>
        void OnSCTimeStageInfo(object obj)
        {
            SCTimeStageInfo tsInfo = obj as SCTimeStageInfo;
            if (tsInfo != null)
            {
                if (_curTableBoard != null)
                {
                    _curTableBoard.UpdateTimeInfo(tsInfo);
                    Debugger.Log("Received OnSCTimeStageInfo");
                }
            }
        }

        /// <summary>
        /// Live phase info. It is ignored until a snapshot has created the board.
        /// </summary>
        void OnSCPhaseInfo(object obj)
        {
            SCPhaseInfo pInfo = obj as SCPhaseInfo;
            if (pInfo != null)
            {
                if (_curTableBoard != null)
                {
                    _curTableBoard.UpdatePhaseInfo(pInfo);
                }
            }
        }

        /// <summary>
        /// 选择角色列表
        /// </summary>
        /// <param name="obj"></param>
        void OnSCSelectRoleNotice(object obj)
        {
            // The role list is copied out of the protobuf field and passed to
            // OpenChooseUIOrChooseShowUI, which ignores an empty list.
            SCSelectRoleNotice msg = obj as SCSelectRoleNotice;
            if (msg != null)
            {
                List<SCSelectRoleInfo> roleList = msg.SelectRoleInfos.ToList();
                Debugger.Log("OnSCSelectRoleNoticeCount:" + roleList.Count);
                 OpenChooseUIOrChooseShowUI(roleList);
            }
        }

        /// <summary>
        ///选角结果消息
        /// </summary>
        /// <param name="obj"></param>
        void OnSCSelectRoleResponse(object obj)
        {
            // Only a successful result changes anything. Any other result code is only logged.
            SCSelectRoleResponse msg = obj as SCSelectRoleResponse;
            if (msg != null)
            {
                //选角结果 成功 result==0
                if (msg.Result == (int)PBErrorCode.PbSuccess)
                {
                    int roleId = msg.RoleID;
                    int uId = msg.Uid;
                    // The role is set on whichever player made the pick. The camp comes from
                    // ConfTableRoleBase only when that role has a config entry; otherwise the old
                    // camp stays.
                    TablePlayer owner = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayer(uId);
                    if (owner != null)
                    {
                        owner.RoleID = roleId;
                        ConfTableRoleBase cRoleBase = ConfTableRoleBase.Get(roleId);
                        if (cRoleBase != null)
                        {
                            owner.CampType = cRoleBase.campType;
                        }
                        Events.TablePlayer.OnTablePlayerInfoChanged.SafeInvoke(owner.SeatID, (int)ETablePlayerInfoType.UpdateRole);
                    }
                    //自己选中角色
                    if (msg.Uid == IxsaRa.Singleton<TablePlayerMod>.Inst.SelfUID)
                    {
                        Events.TableBoard.OnSelectedRoleResult.SafeInvoke(msg.Result,msg.RoleID);
                        DlgWkChooseShowRole._ins.Open(null,null,msg.RoleID);
                    }

                    IxsaRa.Singleton<WkCurrencyMod>.Inst.GetWallInfo();

                }
                
                Debugger.Log("Received OnSCSelectRoleResponse");
                
            }
        }
        

        void OnSCVoteResultNotice(object obj)
        {
            // Passes the voted-out seat and the day count straight to OnVoteResult.
            SCVoteResultNotice msg = obj as SCVoteResultNotice;
            if (msg != null)
            {
                int seatId = msg.OutSeatID;
                int days = msg.Days;
                Events.TableBoard.OnVoteResult.SafeInvoke(seatId,days);
                Debugger.Log("Received OnSCVoteResultNotice");
            }
        }

        /// <summary>
        /// Clears the room's WxCodeInfo, dispatches OnGameOver and clears isInGame before the
        /// message is cast, so these three steps happen even when the cast fails.
        /// </summary>
        void OnSCGameOver(object obj)
        {
            IxsaRa.Singleton<RoomMod>.Inst.WxCodeInfo = null;

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnGameOver",null);

            RoomMod roomMod = Singleton<RoomMod>.Inst;
            roomMod.isInGame = false;
            SCGameOver msg = obj as SCGameOver;
            if (msg != null)
            {
                // Players are hidden and remote audio reopened before the result data is built.
                IxsaRa.Singleton<TablePlayerMod>.Inst.HideAll(true);//隐藏所有玩家 不要有角色的尸体在哪不动了
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.LeaveGameOpenAllRemote();//离开当前房间 再打开远程扬声
                //解析战局数据
                List<GameResultRoleInfo> resultList = new List<GameResultRoleInfo>();
                // Each settlement entry from the server is copied into a GameResultRoleInfo.
                // resultList keeps the server order and is used below to find the local player.
                for (int i = 0, count = msg.RoleInfos.Count; i < count; i++)
                {
                    PBSettlementRoleInfo pRoleInfo = msg.RoleInfos[i];
                    GameResultRoleInfo item = new GameResultRoleInfo
                    {
                        PlayerUid = pRoleInfo.PlayerUID,
                        SeatId = pRoleInfo.SeatID,
                        RoleId = pRoleInfo.RoleID,
                        IsAlive = pRoleInfo.IsAlive,
                        Reason = pRoleInfo.Reason,
                        skillId = pRoleInfo.SkillID,
                        headFrame = pRoleInfo.HeadBoxIcon,
                        IsMvp = pRoleInfo.Mvp,
                        Camp = pRoleInfo.Camp,
                    };
                    resultList.Add(item);
                }
                GameResultInfo resultInfos = new GameResultInfo();
                resultInfos.victoryCamp = msg.VictoryCamp;
                resultInfos.invalidType = msg.InvalidType;


                // The dialog copy is ordered by seat. For example, seats 7, 2, 5 become 2, 5, 7.
                resultInfos.roleInfos =
                    resultList.OrderBy(o => o.SeatId).ToList<GameResultRoleInfo>(); //解析战局的座位角色数据
                resultInfos.showAchievementId = msg.ShowAchievementId;

                TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
                // Score, rank and item fields are filled only for a seated local player. For an
                // audience member, or when the local player is missing, they keep their default
                // values.
                if (self != null && !self.IsAudience())
                {
                    RoleScoreInfo scoreInfo = msg.RoleScoreInfo;
                    resultInfos.combosAwardLimit = scoreInfo.CombosAwardLimit;
                    resultInfos.actionScore = scoreInfo.ActionScore;
                    resultInfos.continueWinScore = scoreInfo.ContinueWinScore;
                    resultInfos.ratingLevelScore = scoreInfo.RatingLevelScore;
                    resultInfos.currentScore = scoreInfo.CurrentScore;
                    resultInfos.currentRatingLevel = scoreInfo.CurrentRatingLevel;
                    resultInfos.TotalScore = scoreInfo.TotalScore;
                    // A last rating level of zero or less becomes 1. For example, 0 with a current
                    // level of 2 gives 1 < 2, so CheckDuanweiResult opens the rank dialog.
                    if (scoreInfo.LastRatingLevel <= 0)
                    {
                        resultInfos.lastRatingLevel = 1;
                    }
                    else
                    {
                        resultInfos.lastRatingLevel = scoreInfo.LastRatingLevel;
                    }

                    resultInfos.scoreReason =
                        scoreInfo.ScoreReason;
                    resultInfos.hasScoreDoubleBuff =
                        scoreInfo.HasScoreDoubleBuff;
                    resultInfos.CurrentMinScore = scoreInfo.CurrentRatingLevelStartScore;
                    resultInfos.CurrentMaxScore = scoreInfo.CurrentRatingLevelMaxScore;
                    resultInfos.LastStarCount = scoreInfo.LastStarCount;
                    resultInfos.CurStarCount = scoreInfo.CurStarCount;
                    resultInfos.ProtectScore = scoreInfo.ProtectScore;
                    
                    resultInfos.NewActionScore = scoreInfo.FeedbackScore;
                    resultInfos.LastScore = scoreInfo.LastScore;
                    resultInfos.LastMinScore = scoreInfo.LastRatingLevelStartScore;
                    resultInfos.LastMaxScore = scoreInfo.LastRatingLevelMaxScore;
                    resultInfos.CurRankLevel = scoreInfo.CurrentGradingRank;
                    resultInfos.LastRankLevel = scoreInfo.LastGradingRank;
                    resultInfos.CurFiveStarCount = scoreInfo.CurFiveStarCount;
                    resultInfos.LastFiveStarCount = scoreInfo.LastFiveStarCount;
                    resultInfos.SeasonInfo= scoreInfo.SeasonInfo;

                    // 解析战局结算background数据
                    resultInfos.items = new List<TempItem>();
                    // Each reward item from the score info becomes a TempItem with name, amount
                    // text and icon URL.
                    for (int i = 0, count = scoreInfo.Item.Count; i < count; i++)
                    {
                        TempItem item = new TempItem
                        {
                            itemName = scoreInfo.Item[i].ItemName,
                            itemNumStr = scoreInfo.Item[i].ItemNum,
                            iconUrl = scoreInfo.Item[i].ItemIcon
                        };
                        resultInfos.items.Add(item);
                    }
                }

                resultInfos.battleId = msg.GameId;
                resultInfos.isNewUI = msg.NewUI;
                //判断是否MVP
                GameResultRoleInfo myInfo = resultList.Find(delegate(GameResultRoleInfo a) { return a.PlayerUid == IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.UserID; });
                
                resultInfos.isMvp = (myInfo != null && myInfo.IsMvp);
                resultInfos.isMyWin = myInfo != null && resultInfos.victoryCamp == myInfo.Camp;
                // The coin flag depends only on whether GameRewardCoins is present in the message.
                if (msg.GameRewardCoins != null)
                {
                    resultInfos.isNeedCoin = true;
                    resultInfos.coinsUpdate = msg.GameRewardCoins.CoinsUpdate; // 胜场奖励累计
                }
                else
                {
                    resultInfos.isNeedCoin = false;
                }


                Debugger.Log($"OnSCGameOver result.roleInfos.Count={resultList.Count}");
                Debugger.Log($"OnSCGameOver gameResultInfo.roleInfos.Count={resultInfos.roleInfos.Count}");

                // Gameplay dialogs are closed and the top bar switched to its over state before
                // any result dialog opens.
                DlgWKVoteResult.Ins.Close();
                DlgWkGaming._ins.Close();
                DlgWkRecord._ins.Close();
                DlgWkGameNotifyMsg._ins.Close();
                DlgWkUseCoinConfirm._ins.Close();
                DlgWkRoomTopInfo._ins.SetRoomTopStatus(DlgWkRoomTopInfo.RoomTopStatus.Over);
                DlgWkRoomTopInfo._ins.SetOverShow();
                // Queued skill feedback is shown first, with this lambda passed as its callback.
                // With an empty queue the lambda runs at once. The lambda sends invalidType -1, -3
                // and -4 straight to settlement; any other value opens the result tip unless it is
                // already open.
                CheckSkillFeedbackAndPlay(() =>
                {
                    if (resultInfos.invalidType != -1 && resultInfos.invalidType != -3 && resultInfos.invalidType != -4) //异常结算时不弹赛季结算、天梯结算、反馈弹窗
                    {
                        if (!DlgWkGamingSettlementResultTip._ins.m_OnOpen)
                        {
                            ShowResultTip(resultInfos);
                        }
                    }
                    else
                    {
                        ShowSettlement(resultInfos);
                    }
                });
                // Set outside the callback, so the maintenance toast can appear while the result
                // dialogs are still queued.
                IsServerMaintenance = !msg.RunStatus;
                if (IsServerMaintenance)
                {
                    CommonUIUtils.ShowToast("服务器维护中");
                }

                Events.Room.OnTopInfo_watchBattleChanged.SafeInvoke(false);
                Debugger.Log("Received OnSCGameOver");
            }
        }

        /// <summary>
        /// Opens the result tip and passes CheckDuanweiResult as its callback argument, which
        /// continues the chain toward settlement.
        /// </summary>
        void ShowResultTip(GameResultInfo resultInfos)
        {
            DlgWkGamingSettlementResultTip._ins.Open(() => { CheckDuanweiResult(resultInfos); }, null, resultInfos);
        }

        /// <summary>
        /// Picks the next dialog: season stars when SeasonInfo exists; otherwise the rank dialog
        /// when the level rose from a non-zero level, for example 3 to 4; otherwise settlement
        /// directly. For a level of 4 to 4 it goes straight to settlement. Each dialog gets
        /// ShowSettlement as its callback, so every path ends there.
        /// </summary>
        void CheckDuanweiResult(GameResultInfo resultInfos)
        {
            if (resultInfos.SeasonInfo != null)
            {
                //有赛季星级则展示赛季星级结算，没有则展示赛季积分结算
                DlgWkSeasonStarResult._ins.Open(() => { ShowSettlement(resultInfos); }, null, resultInfos);
                return;
            }
            if (resultInfos.lastRatingLevel < resultInfos.currentRatingLevel && resultInfos.lastRatingLevel != 0)
            {
                DlgWkDuanweiResult._ins.Open(() => { ShowSettlement(resultInfos); }, null, resultInfos);
                return;
            }

            ShowSettlement(resultInfos);
        }

        /// <summary>
        /// Closing before opening makes a settlement dialog that is already open show the new
        /// result data. The achievement dialog is added only for an achievement ID above zero.
        /// </summary>
        void ShowSettlement(GameResultInfo resultInfos)
        {
            DlgWkGamingSettlement._ins.Close();
            DlgWkGamingSettlement._ins.Open(null, null, resultInfos);
            if (resultInfos.showAchievementId > 0)
            {
                DlgWkGamingSettlement_CJ._ins.Open(null, null, resultInfos.showAchievementId);
            }
        }

        /// <summary>
        /// Public so the snapshot replay can reuse it. The audio effect list is cleared and the
        /// add-time values are set before any speak event fires.
        /// </summary>
        public void OnSCSpeakNotice(object obj)
        {
            SCSpeakNotice msg = obj as SCSpeakNotice;
            if (msg != null)
            {
                Singleton<WkAudioMod>.Inst.PlayEffectList.Clear();
                int seatId = msg.SpeakerSeatID;
                long endTime = msg.EndTime;
                
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SetAddTimeValue(msg.CostType, msg.CostNum, msg.TimeCardCount,
                    msg.IncrTimes, msg.ClosePopUp);
                
                //代扣者日志
                if (msg.PossessSeatID != 0)
                {
                    TablePlayer beSpeaker = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(msg.PossessSeatID);
                    TablePlayer speaker = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId);
                    if (beSpeaker != null && speaker != null)
                    {
                        IxsaRa.Singleton<TablePlayerMod>.Inst.PossessSeatID.TryAdd(beSpeaker.PlayerUID, speaker.PlayerUID);
                        Events.TableBoard.OnSpeakAgoraNotice.SafeInvoke(msg.PossessSeatID, endTime);
                    }
                }
                else
                {
                    Events.TableBoard.OnSpeakAgoraNotice.SafeInvoke(seatId, endTime);
                }

                Events.TableBoard.OnSpeakNotice.SafeInvoke(seatId, endTime);
            }
        }


        /// <summary>
        /// Marks the player on that seat dead from the full notice. OnRoleDeath is raised with the
        /// seat even when no player sits there.
        /// </summary>
        void OnSCRoleDeathNotice(object obj)
        {
            SCRoleDeathNotice msg = obj as SCRoleDeathNotice;
            if (msg != null)
            {
                int deathSeatId = msg.DeathSeatID;
                TablePlayer owner = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(deathSeatId);
                if (owner != null)
                {
                    owner.SetDeadStatus(msg);
                }
                Debugger.Log(string.Format("Received OnSCRoleDeathNotice SeatId :{0}", deathSeatId));
                Events.TableBoard.OnRoleDeath.SafeInvoke(deathSeatId);
            }
        }

        /// <summary>
        /// Applies each notice in list order through the single-notice handler, so each one raises
        /// its own OnRoleDeath.
        /// </summary>
        void OnSCRoleDeathNoticeList(object obj)
        {
            SCRoleDeathNoticeList msg = obj as SCRoleDeathNoticeList;
            if (msg == null)
            {
                return;
            }

            for (int i = 0, count = msg.List.Count; i < count; i++)
            {
                SCRoleDeathNotice notice = msg.List[i];
                OnSCRoleDeathNotice(notice);
            }
        }

        /// <summary>
        /// Same flow as OnSCSpeakNotice. With possession, the Agora notice uses the possessed
        /// player's seat and UID. OnLastWordNotice always gets the seat and UID from the message.
        /// </summary>
        void OnSCLastWordNotice(object obj)
        {
            SCLastWordNotice msg = obj as SCLastWordNotice;
            if (msg != null)
            {
                int seatId = msg.SeatID;
                int uId = msg.Uid;
                long endTime = msg.EndTimeStamp;
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SetAddTimeValue(msg.CostType, msg.CostNum, msg.TimeCardCount,
                    msg.IncrTimes, msg.ClosePopUp);
                
                //代扣者日志
                if (msg.PossessSeatId != 0)
                {
                    TablePlayer beSpeaker = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(msg.PossessSeatId);
                    TablePlayer speaker = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId);
                    if (beSpeaker != null && speaker != null)
                    {
                        IxsaRa.Singleton<TablePlayerMod>.Inst.PossessSeatID.TryAdd(beSpeaker.PlayerUID, speaker.PlayerUID);
                        Events.TableBoard.OnLastWordAgoraNotice.SafeInvoke(beSpeaker.SeatID, beSpeaker.PlayerUID, endTime);
                    }
                }
                else
                {
                    Events.TableBoard.OnLastWordAgoraNotice.SafeInvoke(seatId, uId, endTime);
                }

                Debugger.Log(string.Format("OnSCLastWordNotice SeatID: {0}", seatId));
                Events.TableBoard.OnLastWordNotice.SafeInvoke(seatId,uId,endTime);
            }
        }
        
        /// <summary>
        /// The nomination tip is raised before the forbid check, so it still shows when voting is
        /// forbidden. A forbid string greater than zero stops before the vote event.
        /// </summary>
        void OnSCVotableSeatIds(object obj)
        {
            SCVotableSeatIDs msg = obj as SCVotableSeatIDs;
            if (msg != null)
            {
                Events.TableBoard.OnNominateTip.SafeInvoke(msg.NominateInfo.ToList(), -1);
                if (msg.VoteForbidStrSn > 0)
                {
                    //收到禁票提示小纸条
                    return;
                }

                RepeatedField<int> votableSeatIds = msg.VoteSeatIDs;
                // Used only for the log. Seats 3, 5 and 7 produce "-3-5-7".
                string str = "";
                if (votableSeatIds != null && votableSeatIds.Count > 0)
                {
                    List<int> seats = new List<int>();
                    for (int i = 0, length = votableSeatIds.Count; i < length; i++)
                    {
                        seats.Add(votableSeatIds[i]);
                        str = str + $"-{votableSeatIds[i]}";
                    }

                    Events.TableBoard.OnVoteValide.SafeInvoke(seats,msg.EndTime, msg.NominateInfo.ToList());
                }
                Debug.LogError("OnSCVotableSeatIds==="+str+"    msg.VoteForbidStrSn==="+msg.VoteForbidStrSn);
            }
        }

        /// <summary>
        /// Applies each role info in the batch through OnSCRoleInfo, in message order.
        /// </summary>
        void OnScRoleNotify(object obj)
        {
            SCRoleNotify msg = obj as SCRoleNotify;
            if (msg == null )
            {
                return;
            }

            RepeatedField<SCRoleInfo> roleInfos = msg.RoleInfos;
            for (int i = 0; i < roleInfos.Count; i++)
            {
                OnSCRoleInfo(roleInfos[i]);
            }
        }

        /// <summary>
        /// Updates the role info of the player on the message's seat, and only logs when that seat
        /// has no player.
        /// </summary>
        void OnSCRoleInfo(object obj)
        {
            SCRoleInfo msg = obj as SCRoleInfo;
            if (msg == null)
            {
                return;
            }

            int seatId = msg.SeatID;
            Debugger.Log(string.Format("OnSCRoleInfoOnSCRoleInfo {0}", seatId));

            TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId);
            if (player != null)
            {
                player.UpdateRoleInfo(msg);
            }
            else
            {
                Debugger.Log("table Player is null===");
            }
        }

        /// <summary>
        /// Thin wrapper so the same draw handling serves both the live message and
        /// HandleSnapshotData.
        /// </summary>
        void OnScDrawRoleInfo(object obj)
        {
            SCDrawRoleInfo msg = obj as SCDrawRoleInfo;
            if (msg == null)
            {
                return;
            }

            HandleSCDrawRoleInfo(msg);
        }

        /// <summary>
        /// Applies each drawn role to its seat. Seats without a player are skipped without a log.
        /// </summary>
        void HandleSCDrawRoleInfo(SCDrawRoleInfo msg)
        {
            foreach (var roleInfo in msg.RoleInfos)
            {
                int seatId = roleInfo.SeatID;
                TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId);
                if (player != null)
                {
                    player.UpdateRoleInfo(roleInfo);
                }
            }
        }

        /// <summary>
        /// The raw message is kept on the board when one exists, and is copied into a
        /// PhaseParamInfo for listeners. The protobuf lists are turned into List copies.
        /// </summary>
        void OnSCPhaseStrDictionaryInfo(object obj)
        {
            SCPhaseStrDictionaryInfo msg = obj as SCPhaseStrDictionaryInfo;
            if (msg != null)
            {
                if (CurTableBoard != null)
                {
                    CurTableBoard.CurPhaseStrInfo = msg;
                }
                
                PhaseParamInfo pInfo = new PhaseParamInfo();
                StrDictionaryInfo info = msg.Info;
                pInfo.ActSeatID = info.ActSeatId;
                pInfo.ActorName = info.ActorName;
                pInfo.AimSeatID = info.AimSeatId;
                pInfo.AimCamp = info.AimCamp;
                pInfo.EndTime = info.EndTime;
                pInfo.OutSeatIDs = info.OutSeatID.ToList();
                pInfo.ActRoleName = info.ActorRoleName.ToList();
                pInfo.AimSeatsID = info.AimSeatsId.ToList(); //播报需要使用的目标角色列表
                pInfo.ShowRoleName = info.ShowRoleName.ToList();

                Debugger.Log(string.Format("OnSCPhaseStrDictionaryInfo======{0}====", info.StrSn));

                // The guide module sees the message before OnPhaseParamInfo is raised.
                IxsaRa.Singleton<WkTableGuideMod>.Inst.HandleScPhaseStrDictionaryInfo(msg);
                
                Events.TableBoard.OnPhaseParamInfo.SafeInvoke(msg.Info.ShowTime, msg.Info.StrSn, pInfo);
            }
        }

        /// <summary>
        /// A hint goes one of two ways, chosen by ConfigClient for its string ID: record animation
        /// text plus optional audio, or the OnHintParamInfo event. It never goes both ways.
        /// </summary>
        void OnSCStrDictionaryHintInfo(object obj)
        {
            SCStrDictionaryHintInfo msg = obj as SCStrDictionaryHintInfo;
            if (msg == null )
            {
                return;
            }
            PhaseParamInfo param = WkStrHelper.GenPhaseParamInfo(msg.Info);
            int strId = msg.Info.StrSn;

            if (ConfigClient.GetShowRecordAnim(strId))
            {
                DlgWkRecordAnimation.ShowInfo = WkStrHelper.GetStrDictionary(strId, param);
                PlayBctRoleAudio(strId);
            }
            else
            {
                Events.TableBoard.OnHintParamInfo.SafeInvoke(msg.Info.ShowTime, strId, param);
                Debugger.Log(string.Format("OnSCStrDictionaryHintInfo--------{0}-----------", strId));
            }
        }

        /// <summary>
        /// Plays the string's configured audio only in a Bct game and only when the local player's
        /// role is 3505. Entries with an empty audio field play nothing.
        /// </summary>
        void PlayBctRoleAudio(int strId)
        {
            if (!IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
                return;
            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self == null || self.RoleID !=3505)
                return;
            var dic = ConfStrDictionary.Get(strId);
            if (!string.IsNullOrEmpty(dic.AudioWithString))
            {
                Debug.LogError("config.AudioWithString==="+dic.AudioWithString);
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(dic.AudioWithString, 4000);
            }
        }

        /// <summary>
        /// Server-side end of a seat's speech. The talk animation stops and IsSpeak is cleared
        /// before the Agora module and listeners are told.
        /// </summary>
        void OnSCEndOfSpeech(object obj)
        {
            SCEndOfSpeech msg = obj as SCEndOfSpeech;
            if (msg == null )
            {
                return;
            }

            int seatId = msg.SeatID;
            TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId);
            if (player != null)
            {
                player.StopTalkAnim();
                player.IsSpeak = false;
            }
            // A skipped speech raises OnSkipSpeak in addition to the normal end events.
            if (msg.Skip)
            {
                Events.TableBoard.OnSkipSpeak.SafeInvoke(seatId);
            }

            IxsaRa.Singleton<WolfKillAgoraMod>.Inst.ServerEndSpeakStatus(seatId);
            Events.TableBoard.OnOtherSpeechEnd.SafeInvoke(seatId);
        }

        /// <summary>
        /// Records the possession mapping from possessor UID to possessed UID only when the
        /// possessed player is at the table, then hands the channel to DealAgoraChannel.
        /// </summary>
        public void OnScspeechChannel(object obj)
        {
            SCSpeechChannel msg = obj as SCSpeechChannel;
            if (msg == null)
            {
                return;
            }

            var tempType = msg.Type;
            var tempName = msg.Name;
            var tempToken = msg.Token;
            var tempUids = msg.Uids.ToList();

            if (msg.PossessUid != 0 && IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayer(msg.BePossessUid) !=null)
            {
                IxsaRa.Singleton<TablePlayerMod>.Inst.PossessSeatID.TryAdd(msg.PossessUid, msg.BePossessUid);
            }

            DealAgoraChannel(msg);
        }

        /// <summary>
        /// Joins or switches the voice channel named in the message. The channel is marked as the
        /// clan's own when Type is CLAN.
        /// </summary>
        private void DealAgoraChannel(SCSpeechChannel msg)
        {
            var mine = msg.Type == (int)ERoomType.CLAN;
            var tempName = msg.Name;
            var tempToken = msg.Token;
            var tempUids = msg.Uids.ToList();
            //是否接收其他人的声音
            var receivePrivateVoice = false; 
            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null)
            {
                if (!msg.SilentUids.Contains(self.PlayerUID))
                {
                    receivePrivateVoice = true;
                }
            }

            //1：主发言频道 2：加入助手私聊频道 3：加入队友私聊频道（狼队） ;4切换频道
            if (msg.SpeechType == (int)ESpeechChannelType.MainChannel)
            {
                Events.WkAgora.ScOnConnect.SafeInvoke(tempName, tempToken);
            }
            else if (msg.SpeechType == (int)ESpeechChannelType.MyMainChannel
                || msg.SpeechType == (int)ESpeechChannelType.ChangeChannel)
            {
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.IntoOtherMainSpeakChannel(mine, tempName, tempToken, tempUids, receivePrivateVoice);
            }
            else if (msg.SpeechType == (int)ESpeechChannelType.AssistantChannel)
            {
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.AddChannelEx(mine, tempName, tempToken, receivePrivateVoice);
            }
            else if (msg.SpeechType == (int)ESpeechChannelType.TeamChannel)
            {
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.AddChannelEx(mine, tempName, tempToken, receivePrivateVoice);
            }
        }
        
        /// <summary>
        /// Moves the end time of the phase matched by phase ID and ID. It is ignored without a
        /// board.
        /// </summary>
        void OnSCphaseEndTimeModifyNotice(object obj)
        {
            SCPhaseEndTimeModifyNotice msg = obj as SCPhaseEndTimeModifyNotice;
            if (msg == null)
            {
                return;
            }

            Debugger.Log("SCPhaseEndTimeModifyNoticeSCPhaseEndTimeModifyNotice");
            int phaseId = msg.PhaseID;
            int id = msg.Id;
            long endtime = msg.EndTime;
            if (_curTableBoard != null)
            {
                _curTableBoard.SetPhaseInfoEndTime(phaseId, id, endtime);
            }
        }
        /// <summary>
        /// Ends the current phase on the board, then notifies SkillMod, TablePlayerMod and
        /// listeners in that order.
        /// </summary>
        void OnSCPhaseEndInfo(object obj)
        {
            SCPhaseEndInfo msg = obj as SCPhaseEndInfo;
            if (msg == null)
            {
                return;
            }

            if (_curTableBoard != null)
            {
                _curTableBoard.OnPhaseEnd();
            }

            int pTableId = msg.PhaseTableID;
            // CanUpdateRoleInfo becomes true again only here, for phase table IDs at or above
            // 2010002. OpenChooseUIOrChooseShowUI is what sets it false.
            if (pTableId >= 2010002)//投票后 才开始走更新角色信息   
            {
                CanUpdateRoleInfo = true;
            }
            int id = msg.Id;
            IxsaRa.Singleton<SkillMod>.Inst.OnPhaseEnd(pTableId, id);
            IxsaRa.Singleton<TablePlayerMod>.Inst.OnPhaseEnd();
            Events.TableBoard.OnPhaseEnd.SafeInvoke(pTableId,id);
            Debugger.Log("环节结束: 环节ID:{0} Des:{1}", default(LogChannel), pTableId,ConfTableBoardPhase.Get(pTableId)!= null?ConfTableBoardPhase.Get(pTableId).des: "");
        }

        /// <summary>
        /// Stops any sequence still running before starting the new one, so stages from two
        /// messages never interleave.
        /// </summary>
        void OnScnoticeStage(object obj)
        {
            SCNoticeStage msg = obj as SCNoticeStage;
            if (msg == null)
            {
                return;
            }

            if (m_noticeCoroutine != null)
            {
                Boot.instance.StopCoroutine(m_noticeCoroutine);
            }
            m_noticeCoroutine = Boot.instance.StartCoroutine(OnScNoticeStage(msg));
        }

        /// <summary>
        /// Enqueued under the queue lock, then OnFeedBackEffect is raised. The queue is drained
        /// later by CheckSkillFeedbackAndPlay, for example at game over.
        /// </summary>
        void OnScwwfeedBackEffectId(object obj)
        {
            SCWWFeedBackEffectID msg = obj as SCWWFeedBackEffectID;
            if (msg == null)
                return;

            Debugger.LogError($"OnScwwfeedBackEffectId msg.EffectId={msg.EffectId}");
            lock (m_skillFeedbackQueue)
            {
                m_skillFeedbackQueue.Enqueue(msg);
            }

            Events.TableBoard.OnFeedBackEffect.SafeInvoke();
        }

        /// <summary>
        /// new List&lt;int&gt; copies the repeated field, so later changes to the message do not
        /// affect RoleChooseInfo.
        /// </summary>
        void OnSCTableRoleInfoToWolf(object obj)
        {
            SCTableRoleInfoToWolf msg = obj as SCTableRoleInfoToWolf;
            if (msg != null)
            {
                RoleChooseInfo = new List<int>(msg.RoleID);
            }
        }

        /// <summary>
        /// Shows each stage in order and waits its delay before the next. The wait also runs after
        /// the last stage, so the coroutine ends only after that stage's delay.
        /// </summary>
        IEnumerator OnScNoticeStage(SCNoticeStage msg)
        {
            for (int i = 0; i < msg.Stages.Count; i++)
            {
                GiveOutSingleNotice(msg.Stages[i], out float t);
                yield return new WaitForSeconds(t);
            }
        }

        /// <summary>
        /// Shows one notice stage and returns through delayTime how long to wait before the next
        /// one.
        /// </summary>
        void GiveOutSingleNotice(SCNoticeStageInfo notice, out float delayTime)
        {
            ConfTableTimeConfig config = ConfTableTimeConfig.Get(notice.Id);
            if (config == null)
            {
                Debugger.LogError(string.Format("ConfTableTimeConfig not found id {0} ",notice.Id));
 
                // Without a config the stage is only logged. The sequence still waits 2 seconds
                // before the next stage, and no stage event is raised.
                delayTime = 2000/1000f;
                return;
            }

            // The sound type selects which showTime entry to use. Values past the array
            // length fall back to 1, the first entry. The entry is in milliseconds: 3000 becomes a
            // 3 second wait.
            var playType = IxsaRa.Singleton<WkAudioMod>.Inst.NowRoomAudioType; //1:真人，2：机器人
            if (playType > config.showTime.Length)
                playType = 1;
            delayTime = config.showTime[playType - 1]/1000f;
            // At most two role infos are applied: the first with true and the second with false.
            // Any further entries are ignored.
            if (config.type == (int) EnumTableTimeType.RoleInfo && notice.RoleInfo.Count > 0)
            {
                IxsaRa.Singleton<TablePlayerMod>.Inst.UpdateRoleInfo(notice.RoleInfo[0], true);
                if (notice.RoleInfo.Count > 1)
                    IxsaRa.Singleton<TablePlayerMod>.Inst.UpdateRoleInfo(notice.RoleInfo[1], false);
            }

            // A death stage marks the player dead and raises OnRoleDeath with 0, not the seat ID.
            // Neither happens when no player sits on that seat.
            if (config.type == (int)EnumTableTimeType.RoleDeath)
            {
                TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(notice.ScRoleDeathNotice.DeathSeatID);
                if (player != null)
                {
                    player.SetDeadStatus(notice.ScRoleDeathNotice);
                    Events.TableBoard.OnRoleDeath.SafeInvoke(0);
                }
            }
            // Raised for every stage whose config exists, after any role or death change above.
            Events.TableBoard.OnNoticeStage.SafeInvoke(notice);
        }

        /// <summary>
        /// Sends the chosen role ID. The answer comes back as SCSelectRoleResponse.
        /// </summary>
        public void SelectRoleReq(int roleID)
        {
            if (_selecteRoleReq == null)
            {
                _selecteRoleReq = new CSSelectRoleRequest();
            }

            _selecteRoleReq.RoleID = roleID;
            IxsaRa.Singleton<WebSocketManager>.Inst.Send((int) MsgId.CsselectRoleRequest, _selecteRoleReq.ToByteArray(), WebSocketManager.SERVER_ID_LOGIC);
        }

        /// <summary>
        /// Sends the target seat in the shared vote request. The result comes back through the vote
        /// notices.
        /// </summary>
        public void VoteReq(int seatID)
        {
            if (_voteReq == null)
            {
                _voteReq = new CSVoteRequest();
            }

            _voteReq.TargetSeatID = seatID;
            IxsaRa.Singleton<WebSocketManager>.Inst.Send((int) MsgId.CsvoteRequest, _voteReq.ToByteArray(), WebSocketManager.SERVER_ID_LOGIC);
            Debugger.Log(string.Format("Vote {0}",seatID));
        }

        /// <summary>
        /// Handler for Events.TableBoard.OnEndOfSpeech. It sends the speak type, then stops the
        /// local talk animation at once instead of waiting for the server's SCEndOfSpeech.
        /// </summary>
        void EndOfSpeechReq(PBSpeakTypeEnum speakTypeEnum)
        {
            if(_endOfSpeechReq==null)
            {
                _endOfSpeechReq = new CSEndOfSpeech();
            }
            //判断是否是自己提前完成发言环节
            _endOfSpeechReq.SpeakType = speakTypeEnum;
            IxsaRa.Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsendOfSpeech, _endOfSpeechReq.ToByteArray(), WebSocketManager.SERVER_ID_LOGIC);

            TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if(player != null)
            {
                player.StopTalkAnim();
                player.IsSpeak = false;
            }
        }

        /// <summary>
        /// Placeholder is set to true because protobuf omits fields left at their default; this way
        /// the message body is not empty.
        /// </summary>
        public void AbandonVoteReq()
        {
            if (_csAbandonVoteReq == null)
            {
                _csAbandonVoteReq = new CSAbandonVote();
            }

            _csAbandonVoteReq.Placeholder = true;
            IxsaRa.Singleton<WebSocketManager>.Inst.Send((int) MsgId.CsabandonVote, _csAbandonVoteReq.ToByteArray(), WebSocketManager.SERVER_ID_LOGIC);
        }

        #endregion

        /// <summary>
        /// Returns the phase table ID, or -1 when there is no board or no current phase.
        /// </summary>
        public int GetCurPhaseConfigID()
        {
            if (_curTableBoard == null)
            {
                return -1;
            }
            
            if (_curTableBoard.CurPhaseInfo != null)
            {
                return _curTableBoard.CurPhaseInfo.PhaseTableID;
            }

            return -1;
        }

        /// <summary>
        /// Returns the current phase's ID, or -1 when there is no board or no current phase.
        /// </summary>
        public int GetCurPhaseID()
        {
            if (_curTableBoard == null)
            {
                return -1;
            }
            if (_curTableBoard.CurPhaseInfo != null)
            {
                return _curTableBoard.CurPhaseInfo.Id;
            }

            return -1;
        }

        /// <summary>
        /// Opens the choose dialog and raises OnSelectedRoles only for a non-empty list while the
        /// dialog is closed, so a repeated notice does not reopen it.
        /// </summary>
        public void CheckAndOpenDlgChooseRole(List<SCSelectRoleInfo> data)
        {
            if (data != null && data.Count > 0 && !DlgWkChooseRole._ins.m_OnOpen)
            {
                DlgWkChooseRole._ins.Open(null,null,data);
                Events.TableBoard.OnSelectedRoles.SafeInvoke(data);

            }
        }
        /// <summary>
        /// 打开 选角界面 或者选角结果 界面
        /// </summary>
        /// <param name="_roleList"></param>
        public void OpenChooseUIOrChooseShowUI(List<SCSelectRoleInfo> _roleList)
        {
            if (_roleList == null||_roleList.Count<=0)
            {
                Debugger.Log("没有选角数据 ");
                return;
            }
            
            //有时候 还在弹 继承警长 选角界面 还没有重置这个值
            
            CanUpdateRoleInfo = false;
            
            // A single entry of the Queen type opens the reveal dialog with 1 instead of the
            // choose dialog. Every other list goes to CheckAndOpenDlgChooseRole.
            if (_roleList.Count == 1 && _roleList[0].Type == (int) EnumSelectRoleType.Queen)
            {
                DlgWkChooseShowRole._ins.Open(null, null, 1);
            }
            else
            {
                CheckAndOpenDlgChooseRole(_roleList);
            }
        }
        /// <summary>
        /// Any state other than GAME clears all table data, including the running notice sequence
        /// and the queued feedback.
        /// </summary>
        public override void OnStateChange()
        {
            base.OnStateChange();
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                //从游戏中退出后 清除桌子相关的功能数据
                Clear();
            }
        }

        /// <summary>
        /// 本局板子号
        /// </summary>
        public int GetCurBoardNumber()
        {
            int curBoardId = CurTableBoard.BoardId;
            var boardConfig = ConfTableBoardBase.Get(curBoardId);
            if (boardConfig == null)
            {
                Debugger.LogError("板子ID错误"+curBoardId);
                return -1;
            }

            return boardConfig.number;
        }

        #region 技能反馈 弹框相关
        /// <summary>
        /// Runs action directly when no feedback is queued. Otherwise it hands all queued effects
        /// and action to the feedback dialog. All of this happens inside the queue lock, so no
        /// effect can be enqueued halfway through.
        /// </summary>
        public void CheckSkillFeedbackAndPlay(System.Action action = null)
        {
            lock (SkillFeedbackQueue)
            {
                if (SkillFeedbackQueue.Count <= 0)
                {
                    if (action != null)
                        action();
                }
                else
                {
                    try
                    {
                        List<SCWWFeedBackEffectID> data = new List<SCWWFeedBackEffectID>();
                        //可以直接打开按队列顺序播放  把队列读完
                        while (SkillFeedbackQueue.Count > 0)
                        {
                            SCWWFeedBackEffectID des = SkillFeedbackQueue.Dequeue();
                            data.Add(des);
                        }
                    
                        DlgWkSkillFeedback._ins.Open(action,null, data);
                    }
                    catch (Exception e)
                    {
                        // If the dialog fails, the error is reported and action still runs, so the
                        // game-over flow goes on. The effects already dequeued are not shown.
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", new Pair<string, string>("CheckSkillFeedbackAndPlay", e.ToString()));
                        if(action!=null)
                            action();
                        
                    }
                }
            }
        }
        #endregion

        #region 自动发言模式消息
        /// <summary>
        /// 连接开始时发送设置发言类型消息
        /// </summary>
        public void SetClickSpeakReq()
        {
            // Builds a new empty request on each call and sends it to the logic server. The reply
            // is only logged by OnSCClickSpeak.
            CSClickSpeakReq req = new CSClickSpeakReq();
            IxsaRa.Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsclickSpeakReq, req.ToByteArray(), WebSocketManager.SERVER_ID_LOGIC);
        }

        /// <summary>
        /// Only logs that the click-speak reply arrived.
        /// </summary>
        void OnSCClickSpeak(object obj)
        {
            if (obj is SCClickSpeakResp)
            {
                Debugger.LogError("OnSCClickSpeak Result");
            }
        }

        /// <summary>
        /// Only logs the result code of a set-speak-type reply.
        /// </summary>
        void OnScsetSpeakType(object obj)
        {
            SCSetSpeakTypeResp msg = obj as SCSetSpeakTypeResp;
            if (msg != null)
            {
                int result = msg.Result;
                Debugger.LogError($"OnScsetSpeakType Result = {result}");
            }
        }

        /// <summary>
        /// 房间游戏中读取缓存的发言类型 默认手动发言
        /// </summary>
        /// <returns></returns>
        public int GetGameSpeakType()
        {
            // Read from PlayerPrefs on each call. When no value has been saved, Default is
            // returned.
            int speakType = PlayerPrefs.GetInt(RoomSettingConst.SpeakType, (int)RoomSettingConst.SettingSpeakType.Default);
            return speakType;
        }

        /// <summary>
        /// 自动发言
        /// </summary>
        /// <returns></returns>
        public bool IsGameSpeakAuto()
        {
            // True only for the Sequence setting. Default and every other value count as manual.
            return GetGameSpeakType() == (int)RoomSettingConst.SettingSpeakType.Sequence;
        }

        #endregion

        #region 好角色未达云培养人数
        /// <summary>
        /// Replaced with a new list on each SCTableGoodRoleNoSelect. Clear empties it when leaving
        /// the game.
        /// </summary>
        public List<int> GoodRoleNoSelectIds = new List<int>();
        void OnSctableGoodRoleNoSelect(object obj)
        {
            SCTableGoodRoleNoSelect msg = obj as SCTableGoodRoleNoSelect;
            if (msg != null)
            {
                // The old list is emptied before the field points to a new copy of the message's
                // role IDs.
                GoodRoleNoSelectIds.Clear();
                GoodRoleNoSelectIds = msg.RoleID.ToList();
            }
        }
        #endregion

        void OnSCGetChestSkill(object obj)
        {
            SCGetChestSkill msg = obj as SCGetChestSkill;
            if (msg != null)
            {
                int skillId = msg.SkillSn;
                Debugger.Log("OnSCGetChestSkill:" + skillId);
                // The chest skill box opens only when the board has phase config 2020024 or
                // 2020025. Otherwise the skill ID is only logged.
                if (CurTableBoard.CheckContainsPhaseByConfigID(2020024) ||
                    CurTableBoard.CheckContainsPhaseByConfigID(2020025))
                {
                    ShowSkillBox(skillId);
                }
                else
                {
                    Debugger.Log("OnSCGetChestSkil not correct phase");
                }
                
            }
        }
        
        /// <summary>
        /// Does nothing while the skill box is already open, so a second skill does not replace the
        /// one on screen.
        /// </summary>
        void ShowSkillBox(int skillId)
        {
            if (!DlgWkShowSkillBox._ins.m_OnOpen)
            {
                DlgWkShowSkillBox._ins.Open(null, null, skillId);
            }
        }

        /// <summary>
        /// Marks the seat as muted in RoomMod and dispatches MuteSeat with the seat ID. A seat with
        /// no SeatInfo returns before the event.
        /// </summary>
        void OnSCMuteUser(object obj)
        {
            SCMuteUser msg = obj as SCMuteUser;
            if (msg == null)
                return;

            int seatId = msg.SeatId;
            Debugger.Log(string.Format("OnSCMuteUser:{0}", seatId));
            SeatInfo info =IxsaRa.Singleton<RoomMod>.Inst.GetSeatInfoBySeatId(seatId);
            if (info == null)
            {
                return;
            }

            info.IsMuted = true;

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MuteSeat", seatId);
        }

        /// <summary>
        /// Same as OnSCMuteUser, but also shows a toast when the muted seat is the local player's.
        /// HandleSnapshotData calls it for each muted seat.
        /// </summary>
        void OnSCMuteUserSnap(object obj)
        {
            SCMuteUser msg = obj as SCMuteUser;
            if (msg == null)
                return;

            int seatId = msg.SeatId;
            Debugger.Log(string.Format("OnSCMuteUserSnap:{0}", seatId));
            SeatInfo info =IxsaRa.Singleton<RoomMod>.Inst.GetSeatInfoBySeatId(seatId);
            if (info == null)
            {
                return;
            }

            info.IsMuted = true;

            bool showToast = false;
            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null)
            {
                if (seatId == self.SeatID)
                {
                    showToast = true;
                }
            }

            if (showToast)
            {
                CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr((int)QuickStrID.Def_Err_10190085));
            }

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MuteSeat", seatId);
        }

        /// <summary>
        /// Opens the notify dialog with the server text and show time. A failed cast does nothing.
        /// </summary>
        void OnSCGameNotifyMsg(object obj)
        {
            SCGameNotifyMsg notifyMsg = obj as SCGameNotifyMsg;
            if (notifyMsg == null)
                return;
            DlgWkGameNotifyMsg.UIOpenParam param = new DlgWkGameNotifyMsg.UIOpenParam()
            {
                text = notifyMsg.Text,
                time = notifyMsg.ShowTimes,
            };
            DlgWkGameNotifyMsg._ins.Open(null, null, param);
        }

        /// <summary>
        /// Starts true, is cleared when the choose UI is opened, and is set true again at phase end
        /// for phase table IDs at or above 2010002.
        /// </summary>
        public bool CanUpdateRoleInfo=true;
    }
}
