/*
 * Tracks which skills the local player may use right now and sends skill use, give-up and
 * target-preview requests over the websocket. It also turns the server's skill and vote messages
 * into game events. Init registers eight message handlers unless the game is in luxury mode, and
 * Dispose removes the same eight. An allow-use notice resets the preview state and rebuilds
 * `_skillInfos` from server data filtered by config. If both an antidote and a poison are offered,
 * the poison is dropped before OnSkillInfoChanged fires. Successful use responses play one at a
 * time: while InPlaySkill is set, later ones wait in InUseSkill until OnSkillUseFinishToPlaySkill
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Google.Protobuf;
using Google.Protobuf.Collections;
using UnityEngine;
using IxsaRa;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// Module singleton holding per-game skill state; all of it is wiped by Clear whenever the game
    /// state leaves GAME.
    /// </summary>
    public class SkillMod : ModuleBase<SkillMod>
    {
        /// <summary>
        /// Skills offered by the latest allow-use notice after config filtering. The list is
        /// rebuilt wholesale by ResetSkillInfo and emptied at phase end, on the local player's
        /// role-invite response and by Clear.
        /// </summary>
        public List<SkillInfo> _skillInfos = new List<SkillInfo>();
        /// <summary>
        /// Only Clear touches this list here, and List.Clear just drops the references; it does not
        /// destroy the GameObjects.
        /// </summary>
        public List<GameObject> specialHintList = new List<GameObject>();

        /// <summary>
        /// Set from the moment a use response starts playing until OnSkillUseFinishToPlaySkill;
        /// while set, new responses are queued instead of played.
        /// </summary>
        public bool InPlaySkill;
        /// <summary>
        /// FIFO of successful use responses that arrived while another was playing; drained one
        /// entry per finish call.
        /// </summary>
        public Queue<SCUseSkillResponse> InUseSkill = new Queue<SCUseSkillResponse>();
        /// <summary>
        /// -1 means no target; OnRiderSkillUnUseToShowAvtar only treats values above 0 as a target,
        /// so 0 also counts as none. Clear does not reset it.
        /// </summary>
        public int RiderSkillTargetSeatId = -1;

        /// <summary>
        /// One-shot extra payload for the next use or preview request; both UseSkill overloads set
        /// it back to null after sending.
        /// </summary>
        private string _specialSkillParam;

        public string SpecialSkillParam
        {
            get { return _specialSkillParam; }
            // Every assignment calls OnSetParamToSendTargetShow. Assigning null is a no-op there,
            // but a non-null value immediately resends any existing target preview with the new
            // param.
            set
            {
                _specialSkillParam = value;
                OnSetParamToSendTargetShow();
            }
        }

        /// <summary>
        /// `_skillInfos` is replaced before the luxury check, so in luxury mode the module still
        /// has an empty list but listens to nothing.
        /// </summary>
        public override void Init()
        {
            base.Init();
            _skillInfos = new List<SkillInfo>();
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }

            // Each handler registered here has a matching UnRegisterListener in Dispose; add or
            // remove them in pairs.
            MsgHandler.RegisterListener(MsgId.ScallowUseSkillNotice, OnSCAllowUseSkillNotice);
            MsgHandler.RegisterListener(MsgId.ScuseSkillResponse, OnSCUseSkillResponse);
            MsgHandler.RegisterListener(MsgId.ScskillSelectTargetShow, OnSCSKillTargetShow);
            MsgHandler.RegisterListener(MsgId.ScvoteTicketTypeShow, OnSCVoteTargetShow);
            MsgHandler.RegisterListener(MsgId.ScgiveUpSkillResponse, OnScGiveUpSkill);
            MsgHandler.RegisterListener(MsgId.SchandingResultShow, OnSchandingResultShow);
            MsgHandler.RegisterListener(MsgId.ScheadIconMiniText, OnScheadIconMiniText);
            MsgHandler.RegisterListener(MsgId.ScroleInviteResponse, OnScroleInviteResponse);
        }

        /// <summary>
        /// Returns before base.Dispose in luxury mode, mirroring Init, which registered nothing in
        /// that mode.
        /// </summary>
        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            MsgHandler.UnRegisterListener(MsgId.ScallowUseSkillNotice, OnSCAllowUseSkillNotice);
            MsgHandler.UnRegisterListener(MsgId.ScuseSkillResponse, OnSCUseSkillResponse);
            MsgHandler.UnRegisterListener(MsgId.ScskillSelectTargetShow, OnSCSKillTargetShow);
            MsgHandler.UnRegisterListener(MsgId.ScvoteTicketTypeShow, OnSCVoteTargetShow);
            MsgHandler.UnRegisterListener(MsgId.ScgiveUpSkillResponse, OnScGiveUpSkill);
            MsgHandler.UnRegisterListener(MsgId.SchandingResultShow, OnSchandingResultShow);
            MsgHandler.UnRegisterListener(MsgId.ScheadIconMiniText, OnScheadIconMiniText);
            MsgHandler.UnRegisterListener(MsgId.ScroleInviteResponse, OnScroleInviteResponse);
            base.Dispose();
        }

        /// <summary>
        /// Nulls the preview message before resetting SpecialSkillParam, so the setter finds
        /// nothing to resend while clearing.
        /// </summary>
        public override void Clear()
        {
            _skillInfos.Clear();
            specialHintList.Clear();
            _csSkillSelectTarget = null;
            SpecialSkillParam = null;
            InPlaySkill = false;
            InUseSkill.Clear();
            // Cancels whichever stage of the rider/prophet message timers is still pending.
            if (_specialSkillTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_specialSkillTimer);
            }

            base.Clear();
        }

        /// <summary>
        /// Sends a use request with exactly one target. Param falls back to an empty string because
        /// protobuf string fields do not accept null. The param is cleared afterwards so it applies
        /// to this request only.
        /// </summary>
        public void UseSkill(int seatID, int skillID, int type = 0)
        {
            var uildMessage = new CSUseSkillRequest();
            uildMessage.TargetSeatID.Clear();
            uildMessage.TargetSeatID.Add(seatID);
            uildMessage.SkillID = skillID;
            uildMessage.Type = type;
            uildMessage.Param = SpecialSkillParam ?? string.Empty;

            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsuseSkillRequest, uildMessage.ToByteArray(), -100);
            Debugger.Log(string.Format("Use Skill {0} SeatID {1}", skillID, seatID));

            SpecialSkillParam = null;
        }

        /// <summary>
        /// List form of UseSkill: seats are sent in list order, for example [2, 5] gives
        /// TargetSeatID [2, 5]. An empty list sends a request with no targets. Param handling is
        /// the same as in the single-seat form.
        /// </summary>
        public void UseSkill(List<int> seatList, int skillId,int type = 0)
        {
            var uildMessage = new CSUseSkillRequest();
            uildMessage.TargetSeatID.Clear();
            for (var i = 0; i < seatList.Count; i++)
            {
                var seatID = seatList[i];
                uildMessage.TargetSeatID.Add(seatID);
            }

            uildMessage.SkillID = skillId;
            uildMessage.Type = type;
            uildMessage.Param = SpecialSkillParam ?? string.Empty;

            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsuseSkillRequest, uildMessage.ToByteArray(), -100);
            Debugger.Log(string.Format("Use Skill {0} SeatIDCount: {1}", skillId, seatList.Count));

            SpecialSkillParam = null;
        }

        /// <summary>
        /// Sends only the give-up request; it leaves `_skillInfos` and SpecialSkillParam untouched.
        /// The server's reply is just logged by OnScGiveUpSkill.
        /// </summary>
        public void CancelSkill(int skillID)
        {
            var uildMessage = new CSGiveUpSkillRequest();
            uildMessage.SkillID = skillID;
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsgiveUpSkillRequest, uildMessage.ToByteArray(), -100);
        }

        /// <summary>
        /// Called when no target was chosen. An antidote gets its own toast and stops there; other
        /// skills fall through to the config-based check. A null skillInfo shows nothing.
        /// </summary>
        public void UnChooseTargetNoticeTips(SkillInfo skillInfo)
        {
            if (skillInfo != null)
            {
                // IsAntidote reads the config row without a null check, so the skill ID must exist
                // in ConfTableRoleSkill.
                if (Singleton<SkillMod>.Inst.IsAntidote(skillInfo.SkillID))
                {
                    CommonUIUtils.ShowToast(10160119);
                    return;
                }

                CheckShowToastSkillSelectedTargetInvalid(skillInfo.SkillID);
            }
        }

        /// <summary>
        /// Shows a toast only when the skill's selectableCountType is SelectedIlleg; a skill ID
        /// with no config row returns silently.
        /// </summary>
        public void CheckShowToastSkillSelectedTargetInvalid(int skillID)
        {
            var skillConf = ConfTableRoleSkill.Get(skillID);
            if (skillConf == null)
            {
                return;
            }

            if (skillConf.selectableCountType == (int)EConfRoleSkillSelectTargetTyep.SelectedIlleg)
            {
                CommonUIUtils.ShowToast(10160246);
            }
        }

        /// <summary>
        /// Reused preview message. Non-null means a target preview has been sent since the last
        /// allow-use notice or Clear, both of which reset it.
        /// </summary>
        private CSSkillSelectTargetSHow _csSkillSelectTarget;

        /// <summary>
        /// Resends the current preview carrying the newly set param. It needs both a non-null param
        /// and an existing preview, so setting the param before any SkillSelectTarget call sends
        /// nothing.
        /// </summary>
        public void OnSetParamToSendTargetShow()
        {
            if (SpecialSkillParam == null)
            {
                return;
            }

            if (_csSkillSelectTarget == null)
            {
                return;
            }

            _csSkillSelectTarget.Param = SpecialSkillParam ?? string.Empty;
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsskillSelectTargetShow, _csSkillSelectTarget.ToByteArray(), -100);
        }

        /// <summary>
        /// Creates the preview message lazily and reuses it afterwards. It clears TargetSeatID so a
        /// previous multi-seat selection does not linger next to the single SeatID.
        /// </summary>
        public void SkillSelectTarget(int seatID, int skillID)
        {
            if (_csSkillSelectTarget == null)
            {
                _csSkillSelectTarget = new CSSkillSelectTargetSHow();
            }

            _csSkillSelectTarget.TargetSeatID.Clear();
            _csSkillSelectTarget.SeatID = seatID;
            _csSkillSelectTarget.SkiilId = skillID;
            _csSkillSelectTarget.Param = SpecialSkillParam ?? string.Empty;
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsskillSelectTargetShow, _csSkillSelectTarget.ToByteArray(), -100);
            Debugger.Log(string.Format("SkillSelectTarget seatID :{0} skillID :{1}", seatID, skillID));
        }

        /// <summary>
        /// Multi-seat preview: SeatID is forced to 0 so a previous single-seat preview does not
        /// linger. Param is not reassigned, so the message carries whatever Param it last held.
        /// </summary>
        public void SkillSelectTarget(List<int> seatIds, int skillId)
        {
            if (_csSkillSelectTarget == null)
            {
                _csSkillSelectTarget = new CSSkillSelectTargetSHow();
            }

            _csSkillSelectTarget.SeatID = 0;
            _csSkillSelectTarget.TargetSeatID.Clear();
            _csSkillSelectTarget.TargetSeatID.Add(seatIds);
            _csSkillSelectTarget.SkiilId = skillId;
         
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsskillSelectTargetShow, _csSkillSelectTarget.ToByteArray(), -100);
            Debugger.Log(string.Format("SkillSelectTarget seatID :{0} skillID :{1}", seatIds, skillId));
        }

        /// <summary>
        /// True once any preview has been sent since the last reset, even if that preview targeted
        /// seat 0.
        /// </summary>
        public bool CheckIfSkillSelectTarget()
        {
            return _csSkillSelectTarget != null;
        }

        /// <summary>
        /// Only one case is refused: an antidote aimed at the local player's own seat. That is
        /// allowed only when the board config allows self-save and Days is at most 1. For example,
        /// on day 2 it shows toast 10150027 and returns false. Every other skill/seat pair returns
        /// true.
        /// </summary>
        public bool CheckSkillCanChoose(int skillId, int seatId)
        {
            //Check TableBoard
            var day = Singleton<TableBoardMod>.Inst.CurTableBoard.Days;
            if (IsAntidote(skillId))
            {
                // The board config row is dereferenced directly, so TableBoardMod.msCurBoardID
                // must have a row.
                var tableBoardBase = ConfTableBoardBase.Get(TableBoardMod.msCurBoardID);
                var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
                if (self?.SeatID == seatId)
                {
                    if (tableBoardBase.allowSaveSelf == (int) EConfTableBoardAllowSelf.Allow && day <= 1)
                    {
                        return true;
                    }

                    CommonUIUtils.ShowToast(10150027);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// At most one seat out of UniqueSeatIds may be picked. Example: UniqueSeatIds [1, 3],
        /// seatId 3, selectedSeatIds [1] gives false; seatId 4 gives true because it is outside the
        /// set. A null or empty UniqueSeatIds always allows the seat.
        /// </summary>
        public bool CheckSkillCanChooseForUniqueSeatIds(SkillInfo skillInfo, int seatId, List<int> selectedSeatIds,
            int selectedSeadId)
        {
            if (skillInfo.UniqueSeatIds != null && skillInfo.UniqueSeatIds.Count > 0)
            {
                if (!skillInfo.UniqueSeatIds.Contains(seatId))
                {
                    return true;
                }

                // With no list of selected seats, the single selectedSeadId is checked instead.
                if (selectedSeatIds != null)
                {
                    for (var i = 0; i < selectedSeatIds.Count; i++)
                    {
                        if (skillInfo.UniqueSeatIds.Contains(selectedSeatIds[i]))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (skillInfo.UniqueSeatIds.Contains(selectedSeadId))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the toast only for skill 30011 when the chosen seat is not in the allowed seats;
        /// every other skill does nothing.
        /// </summary>
        public void WolfSkillMessageInfo(int skillId, List<int> seats, int seat)
        {
            if (skillId == 30011 && !seats.Contains(seat))
            {
                CommonUIUtils.ShowToast(10160134);
            }
        }

        public void OnSCAllowUseSkillNotice(object obj)
        {
            var allowUseSkillNotice = obj as SCAllowUseSkillNotice;
            if (allowUseSkillNotice != null)
            {
                // Drops the old preview and param before rebuilding, so neither leaks into
                // requests for the newly allowed skills.
                _csSkillSelectTarget = null;
                SpecialSkillParam = null;
                SetSkillInfo(allowUseSkillNotice);
            }
        }

        /// <summary>
        /// A nonzero Result is only logged; it is not queued and InPlaySkill is unchanged.
        /// </summary>
        public void OnSCUseSkillResponse(object obj)
        {
            var useSkillResponse = obj as SCUseSkillResponse;
            if (useSkillResponse == null)
            {
                return;
            }

            if (useSkillResponse.Result == 0)
            {
                CheckToPlaySkillResponse(useSkillResponse);
            }
            else
            {
                Debugger.Log(string.Format("User Skill Error {0}", useSkillResponse.Result));
            }
        }

        /// <summary>
        /// Play gate: while a response is playing, this one waits in the queue. Otherwise the
        /// effect plays on the player at the last target seat; for example, targets [4, 7] play on
        /// seat 7. With no targets, or no player at that seat, only the text info and OnUseSkill
        /// fire. InPlaySkill stays set until OnSkillUseFinishToPlaySkill is called, so that call
        /// must follow every played response or all later ones stay queued.
        /// </summary>
        private void CheckToPlaySkillResponse(SCUseSkillResponse msg)
        {
            if (InPlaySkill)
            {
                InUseSkill.Enqueue(msg);
                return;
            }

            InPlaySkill = true;
            var targetSeatIDs = msg.TargetSeatID;
            var campType = msg.CampType;
            var identityType = msg.IdentityType;
            var param = msg.Param;
            if (targetSeatIDs.Count > 0)
            {
                var tablePlayer =
                    Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(targetSeatIDs[targetSeatIDs.Count - 1]);
                if (tablePlayer != null)
                {
                    tablePlayer.PlaySkillEffect(msg, campType, identityType, param);
                }
            }
            SetSkillTextInfo(msg);
            Events.TablePlayer.OnUseSkill.SafeInvoke(msg);
            Debugger.Log(
                string.Format("OnSCUseSkillResponse targetSeatId :{0} skillID : {1}", targetSeatIDs, msg.SkillID));
        }

        /// <summary>
        /// Copies StrInfo into a PhaseParamInfo, turning its repeated fields into plain lists, and
        /// publishes it under StrSn. When StrInfo is null, no event is raised.
        /// </summary>
        void SetSkillTextInfo(SCUseSkillResponse msg)
        {
            if (msg.StrInfo != null)
            {
                var phasePara = new PhaseParamInfo();
                phasePara.ActSeatID = msg.StrInfo.ActSeatId;
                phasePara.ActorName = msg.StrInfo.ActorName;
                phasePara.AimSeatID = msg.StrInfo.AimSeatId;
                phasePara.AimCamp = msg.StrInfo.AimCamp;
                phasePara.EndTime = msg.StrInfo.EndTime;
                phasePara.OutSeatIDs = msg.StrInfo.OutSeatID.ToList();
                phasePara.ActRoleName = msg.StrInfo.ActorRoleName.ToList();
                phasePara.AimSeatsID = msg.StrInfo.AimSeatsId.ToList();
                phasePara.ShowRoleName = msg.StrInfo.ShowRoleName.ToList();
                Events.TableBoard.ChangePhaseParamInfo.SafeInvoke(msg.StrInfo.StrSn, phasePara);
            }
        }

        /// <summary>
        /// Clears the flag before dequeuing so the recursive call plays the next response rather
        /// than queueing it again. Each call takes at most one queued entry.
        /// </summary>
        public void OnSkillUseFinishToPlaySkill()
        {
            InPlaySkill = false;

            SCUseSkillResponse queueSkillResponse;
            if (InUseSkill.TryDequeue(out queueSkillResponse))
            {
                CheckToPlaySkillResponse(queueSkillResponse);
            }
        }

        /// <summary>
        /// Routes a locally supplied response through the network handler, so the Result check and
        /// queueing still apply.
        /// </summary>
        public void DoUseSkillResponse(SCUseSkillResponse response)
        {
            OnSCUseSkillResponse(response);
        }

        /// <summary>
        /// Flattens each SelectSHow entry into a TicketSelectShow with its seat, skill and cast
        /// seats, then raises OnSkillTargetSelected with the select type. An empty SelectSHow still
        /// raises the event with an empty list.
        /// </summary>
        private void OnSCSKillTargetShow(object obj)
        {
            var scSkillTargetShow = obj as SCSkillSelectTargetSHow;
            if (scSkillTargetShow != null)
            {
                var selectType = scSkillTargetShow.SelectType;
                var lists = new List<TicketSelectShow>();
                for (int i = 0; i < scSkillTargetShow.SelectSHow.Count; i++)
                {
                    var ticketSelect = new TicketSelectShow();
                    ticketSelect.seatId = scSkillTargetShow.SelectSHow[i].SeatID;
                    ticketSelect.skillId = scSkillTargetShow.SelectSHow[i].SkiilId;
                    Debugger.Log(string.Format("scSkillTargetShow show index {0} seatId:{1} skillId:{2} selectType:{3}",
                        i, ticketSelect.seatId, ticketSelect.skillId, selectType));
                    for (int k = 0; k < scSkillTargetShow.SelectSHow[i].CastSeatID.Count; k++)
                    {
                        ticketSelect.castSeatId.Add(scSkillTargetShow.SelectSHow[i].CastSeatID[k]);
                        Debugger.Log(string.Format("scSkillTargetShow  show index {0} cast seatId:{1} skillId:{2}", i,
                            scSkillTargetShow.SelectSHow[i].CastSeatID[k], ticketSelect.skillId));
                    }

                    lists.Add(ticketSelect);
                }

                Events.TablePlayer.OnSkillTargetSelected.SafeInvoke(selectType, lists);
            }
        }

        /// <summary>
        /// Every vote result first clears PK icons and stops all background music. Only then does
        /// the Bct branch or WkRecordMod handle the rest.
        /// </summary>
        private void OnSCVoteTargetShow(object obj)
        {
            Debugger.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~投票  结果 ");
            var scvote = obj as SCVoteTicketTypeShow;
            if (scvote != null)
            {
                Events.WkPolice.ClearAllPkIcon.SafeInvoke();
                IxsaRa.Singleton<WkAudioMod>.Inst.StopAllBgm();
                if (Singleton<RoomMod>.Inst.GetGameTypeIsBct())
                {
                    //bct 无票
                    Events.TablePlayer.NoVoteChange.SafeInvoke(scvote.DieCanVoteSeatIDs.ToList(),
                        scvote.CantVoteSeatIDs.ToList());

                    //BCT结算
                    if (scvote.OutSeatID > 0)
                    {
                        // For a positive OutSeatID the audio key is built from the seat, for
                        // example seat 3 gives "Bct_Death_3". A negative OutSeatID plays nothing,
                        // but the nominate tip below still fires.
                        IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("Bct_Death_" + scvote.OutSeatID);
                    }
                    else if (scvote.OutSeatID == 0)
                    {
                        IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("Bct_SafeDay");
                        //平安日
                        DlgWkSpineFeedback._ins.Open(null, null, (int) EWkSpineFeedbackType.SafeDay);
                    }

                    Events.TableBoard.OnNominateTip.SafeInvoke(scvote.NominateInfo.ToList(), scvote.OutSeatID);
                }
                else
                {
                    Singleton<WkRecordMod>.Inst.OnSCVoteTargetShow(scvote);
                }
            }
        }

        /// <summary>
        /// Give-up responses are only logged; no skill state changes.
        /// </summary>
        private void OnScGiveUpSkill(object obj)
        {
            var top = obj as SCGiveUpSkillResponse;
            if (top != null)
            {
                Debugger.Log(string.Format("放弃使用技能，SkillId{0}", top.SkillID));
            }
        }

        /// <summary>
        /// Forwards the message unchanged to OnShowPartnershipList listeners.
        /// </summary>
        private void OnSchandingResultShow(object obj)
        {
            var msg = obj as SCHandingResultShow;
            if (msg == null)
            {
                return;
            }

            Events.TableBoard.OnShowPartnershipList.SafeInvoke(msg);
        }

        /// <summary>
        /// Every phase end empties the skill list; phase 2020026 also clears the
        /// skill-selected-target hint animation. The id argument is not read.
        /// </summary>
        public void OnPhaseEnd(int configPhaseID, int id)
        {
            _skillInfos.Clear();
            if (configPhaseID == 2020026)
            {
                Events.TableBoard.OnClearAnimationHint.SafeInvoke((int) EAudioEffect.skillSelectedTarget);
            }
        }

        public void ClearSkillInfos()
        {
            _skillInfos.Clear();
        }

        /// <summary>
        /// Goes through the full allow-use handler, so it also resets the preview and param and
        /// fires OnSkillInfoChanged.
        /// </summary>
        public void InitSkillInfo(SCAllowUseSkillNotice skillNotice)
        {
            OnSCAllowUseSkillNotice(skillNotice);
        }

        /// <summary>
        /// Rebuilds `_skillInfos` from a notice, keeping only skills that have a config row with
        /// IsAutoUseSkill &gt;= 0. A null notice leaves the current list untouched. Seat lists are
        /// copied into new lists, so later notices do not share storage with these entries.
        /// </summary>
        public void ResetSkillInfo(SCAllowUseSkillNotice skillNotice)
        {
            if (skillNotice == null)
            {
                return;
            }

            _skillInfos.Clear();
            var skillId = "";
            for (var i = 0; i < skillNotice.SkillInfo.Count; i++)
            {
                var skillInfo = skillNotice.SkillInfo[i];
                // Builds a dash-joined ID trail for the log line below; for example, IDs 101 and
                // 205 give "-101-205". Filtered-out skills are included in the trail.
                skillId += (string.Format("-{0}", skillInfo.SkillID));
                var skill = ConfTableRoleSkill.Get(skillInfo.SkillID);
                if (skill != null && skill.IsAutoUseSkill >= 0)
                {
                    var skillInfos = new SkillInfo();
                    skillInfos.SkillID = skillInfo.SkillID;
                    skillInfos.SeatIDs = new List<int>();
                    for (var seatIndex = 0; seatIndex < skillInfo.SeatIDs.Count; seatIndex++)
                    {
                        skillInfos.SeatIDs.Add(skillInfo.SeatIDs[seatIndex]);
                    }

                    skillInfos.costType = skillInfo.CostType;
                    skillInfos.costCoins = skillInfo.Coins;
                    skillInfos.costDiamond = skillInfo.Diamond;
                    skillInfos.canNotUseTips = skillInfo.CanNotUseTips;
                    if (skillInfo.SpecialSeatsIDs != null)
                    {
                        skillInfos.specialSeatsIDs = skillInfo.SpecialSeatsIDs.ToList();
                    }

                    if (skillInfo.UniqueSeatIds != null)
                    {
                        skillInfos.UniqueSeatIds = skillInfo.UniqueSeatIds.ToList();
                    }

                    // Only BoardInvitation-type skills get RoleInviteValidSeatIDs, a second copy
                    // of SeatIDs; every other skill has it null.
                    if (skill.targetSelectType == (int) EConfRoleSkillSelectTargetTyep.BoardInvitation)
                    {
                        skillInfos.RoleInviteValidSeatIDs = new List<int>();
                        for (var seatIDIndex = 0; seatIDIndex < skillInfo.SeatIDs.Count; seatIDIndex++)
                        {
                            skillInfos.RoleInviteValidSeatIDs.Add(skillInfo.SeatIDs[seatIDIndex]);
                        }
                    }
                    else
                    {
                        skillInfos.RoleInviteValidSeatIDs = null;
                    }

                    _skillInfos.Add(skillInfos);
                }
            }

            Debugger.LogError("Skill  Id===" + skillId);
        }

        /// <summary>
        /// The order matters: rebuild, then prune antidote/poison, then notify, so listeners see
        /// the final list.
        /// </summary>
        private void SetSkillInfo(SCAllowUseSkillNotice skillNotice)
        {
            ResetSkillInfo(skillNotice);
            HandleSpecialSkill(_skillInfos);
            Events.TableBoard.OnSkillInfoChanged.SafeInvoke();
        }

        /// <summary>
        /// When both an antidote and a poison are present, removes the poison. Example: [antidote,
        /// poison, other] becomes [antidote, other]. Only the last matching poison index is
        /// removed, and lists of 0 or 1 entries are left alone.
        /// </summary>
        private void HandleSpecialSkill(List<SkillInfo> allSkill)
        {
            if (allSkill.Count > 1)
            {
                var antidoteIndex = -1;
                var poisonIndex = -1;
                for (var i = 0; i < allSkill.Count; i++)
                {
                    var skillInfo = allSkill[i];
                    if (Singleton<SkillMod>.Inst.IsAntidote(skillInfo.SkillID))
                    {
                        antidoteIndex = i;
                    }

                    if (Singleton<SkillMod>.Inst.IsPoison(skillInfo.SkillID))
                    {
                        poisonIndex = i;
                    }
                }

                if (antidoteIndex != -1 && poisonIndex != -1)
                {
                    allSkill.RemoveAt(poisonIndex);
                }
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, or null when empty; callers must test for
        /// null, not Count.
        /// </summary>
        public List<SkillInfo> GetCurSkillInfos()
        {
            if (_skillInfos.Count > 0)
            {
                return _skillInfos;
            }

            return null;
        }

        /// <summary>
        /// Any state other than GAME wipes all skill state, and this repeats on each such change.
        /// </summary>
        public override void OnStateChange()
        {
            base.OnStateChange();
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                Clear();
            }
        }

        /// <summary>
        /// Picks a death icon name, starting from a default. An explicit DeathSkillIDForIcon wins
        /// with its self-view icon. Otherwise the self-view icon applies when the local player's
        /// UID is in attackUid, and the other-view icon applies if not. Rider skills get a camp
        /// suffix outside Bct. Exceptions are caught and reported through OnILCodeMainException,
        /// and the icon chosen so far is returned.
        /// </summary>
        public string GetDeathReasonIcon(SeatGameInfo tablePlayer)
        {
            string tempStr = "";
            string reasonIcon = "skillDeathIcon_00002";
            try
            {
                if (tablePlayer == null)
                {
                    tempStr += "tablePlayer==null,";
                    return reasonIcon;
                }

                if (tablePlayer.DeathSkillIDForIcon != null)
                {
                    reasonIcon = ConfTableRoleSkill.Get(tablePlayer.DeathSkillIDForIcon.SkillID).skillDeathIconOnSelfView;
                    return reasonIcon;
                }

                // A null attackUid is replaced with an empty list on the passed object itself, and
                // the diagnostic trail notes it.
                if (tablePlayer.attackUid == null)
                {
                    tempStr += "tablePlayer.attackUid==null,";
                    tablePlayer.attackUid = new List<int>();
                }

                if (tablePlayer.attackUid.Contains(Singleton<TablePlayerMod>.Inst.SelfUID))
                {
                    var skillConfig = ConfTableRoleSkill.Get(tablePlayer.DeadParam);
                    if (skillConfig != null)
                    {
                        reasonIcon = skillConfig.skillDeathIconOnSelfView;
                    }
                    else
                    {
                        Debugger.Log(string.Format("SkillConfig is nul=== ID:{0}", tablePlayer.DeadParam));
                    }
                }
                else
                {
                    var skillConfig = ConfTableRoleSkill.Get(tablePlayer.DeadParam);
                    if (skillConfig != null)
                    {
                        reasonIcon = ConfTableRoleSkill.Get(tablePlayer.DeadParam).skillDeathIconOnOtherView;
                    }
                    else
                    {
                        Debugger.Log(string.Format("SkillConfig is nul=== ID:{0}", tablePlayer.DeadParam));
                    }

                    //特殊逻辑 定制意识形态第一天被票出
                    if (skillConfig != null && skillConfig.sn == 10482 &&
                        tablePlayer.DeathDay == (int) EDayDeadType.DayOne)
                    {
                        reasonIcon = ConfParam.Get((int) EConfParamType.ClexIdeologyUserNoticeForVotOutFisrtDay).value;
                    }
                }


                // IsRiderSkill reads the config row directly. A DeadParam without a row throws
                // here, and the catch returns the icon chosen above.
                if (IsRiderSkill(tablePlayer.DeadParam))
                {
                    //是否是对决白狼王技能
                    if (Singleton<RoomMod>.Inst.GetGameTypeIsBct())
                    {
                        return reasonIcon;
                    }

                    // Camp 1 adds "_1" and any other camp adds "_3"; for example, an icon name n
                    // becomes n_1 for camp 1.
                    return tablePlayer.CampType == 1 ? reasonIcon + "_1" : reasonIcon + "_3";
                }
            }
            catch (Exception ex)
            {
                string error = "GetDeathReasonIcon err== " + tempStr + ex.ToString();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", error);
                return reasonIcon;
            }

            // The trail is also reported on the normal path when a fallback was hit, such as a
            // null attackUid.
            if (!String.IsNullOrEmpty(tempStr))
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", tempStr);
            }

            return reasonIcon;
        }

        /// <summary>
        /// Same selection rules as the SeatGameInfo overload, applied to a TablePlayer; changes to
        /// one overload need the same change in the other.
        /// </summary>
        public string GetDeathReasonIcon(TablePlayer tablePlayer)
        {
            string tempStr = "";
            string reasonIcon = "skillDeathIcon_00002";
            try
            {
                if (tablePlayer == null)
                {
                    tempStr += "tablePlayer==null,";
                    return reasonIcon;
                }

                if (tablePlayer.DeathSkillIDForIcon != null)
                {
                    reasonIcon = ConfTableRoleSkill.Get(tablePlayer.DeathSkillIDForIcon.SkillID).skillDeathIconOnSelfView;
                    return reasonIcon;
                }

                if (tablePlayer.attackUid == null)
                {
                    tempStr += "tablePlayer.attackUid==null,";
                    tablePlayer.attackUid = new List<int>();
                }

                if (tablePlayer.attackUid.Contains(Singleton<TablePlayerMod>.Inst.SelfUID))
                {
                    var skillConfig = ConfTableRoleSkill.Get(tablePlayer.DeadParam);
                    if (skillConfig != null)
                    {
                        reasonIcon = skillConfig.skillDeathIconOnSelfView;
                    }
                    else
                    {
                        Debugger.Log(string.Format("SkillConfig is nul=== ID:{0}", tablePlayer.DeadParam));
                    }
                }
                else
                {
                    var skillConfig = ConfTableRoleSkill.Get(tablePlayer.DeadParam);
                    if (skillConfig != null)
                    {
                        reasonIcon = ConfTableRoleSkill.Get(tablePlayer.DeadParam).skillDeathIconOnOtherView;
                    }
                    else
                    {
                        Debugger.Log(string.Format("SkillConfig is nul=== ID:{0}", tablePlayer.DeadParam));
                    }

                    //特殊逻辑 定制意识形态第一天被票出
                    if (skillConfig != null && skillConfig.sn == 10482 &&
                        tablePlayer.DeathDay == (int) EDayDeadType.DayOne)
                    {
                        reasonIcon = ConfParam.Get((int) EConfParamType.ClexIdeologyUserNoticeForVotOutFisrtDay).value;
                    }
                }


                if (IsRiderSkill(tablePlayer.DeadParam))
                {
                    //是否是对决白狼王技能
                    if (Singleton<RoomMod>.Inst.GetGameTypeIsBct())
                    {
                        return reasonIcon;
                    }

                    return tablePlayer.CampType == 1 ? reasonIcon + "_1" : reasonIcon + "_3";
                }
            }
            catch (Exception ex)
            {
                string error = "GetDeathReasonIcon err== " + tempStr + ex.ToString();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", error);
                return reasonIcon;
            }

            if (!String.IsNullOrEmpty(tempStr))
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", tempStr);
            }

            return reasonIcon;
        }

        /// <summary>
        /// Like the Is* checks below, this reads the config row without a null check, so an ID
        /// missing from ConfTableRoleSkill throws NullReferenceException.
        /// </summary>
        public int GetSkillGroup(int skillId)
        {
            return ConfTableRoleSkill.Get(skillId).skillGroup;
        }

        /// <summary>
        /// Each Is* check compares the skill's configured skillGroup with one group value; a skill
        /// belongs to exactly one group.
        /// </summary>
        public bool IsRiderSkill(int skillId)
        {
            return ConfTableRoleSkill.Get(skillId).skillGroup == (int) EConfRoleSkillGroup.Rider;
        }

        public bool IsWolfSelfBoom(int skillId)
        {
            return ConfTableRoleSkill.Get(skillId).skillGroup == (int) EConfRoleSkillGroup.wolfSelfBoom;
        }

        public bool IsAntidote(int skillId)
        {
            return ConfTableRoleSkill.Get(skillId).skillGroup == (int) EConfRoleSkillGroup.Antidote;
        }

        public bool IsPoison(int skillId)
        {
            return ConfTableRoleSkill.Get(skillId).skillGroup == (int) EConfRoleSkillGroup.Poison;
        }

        public bool IsDelude(int skillId)
        {
            return ConfTableRoleSkill.Get(skillId).skillGroup == (int) EConfRoleSkillGroup.Delude;
        }

        public bool IsRoleInviteSkill(int skillId)
        {
            return ConfTableRoleSkill.Get(skillId).skillGroup == (int) EConfRoleSkillGroup.RoleInvite;
        }


        /// <summary>
        /// Backing field for InUseRiderSkill; only the setter changes it, so the avatar side
        /// effects always run.
        /// </summary>
        private bool _inUseRiderSkill;

        public bool InUseRiderSkill
        {
            get { return _inUseRiderSkill; }

            // Any assignment while the flag is true restores avatars first; then setting true
            // hides all of them. Setting true while already true therefore shows and hides again.
            set
            {
                //对决白狼王技能结束
                if (_inUseRiderSkill)
                {
                    OnRiderSkillUnUseToShowAvtar();
                }

                _inUseRiderSkill = value;
                if (_inUseRiderSkill) ClearAvatarOnUseSkill();
            }
        }

        /// <summary>
        /// Plain flag with no side effects, unlike InUseRiderSkill.
        /// </summary>
        public bool InUseRoleInviteSkill { get; set; } = false;

        public void ClearAvatarOnUseSkill()
        {
            Singleton<TablePlayerMod>.Inst.HideAll(true);
        }

        /// <summary>
        /// With a rider target above 0 that is among the in-game players, only that seat is shown
        /// (with false). Otherwise every player currently speaking is shown (with true). A target
        /// seat that is not in game shows nobody.
        /// </summary>
        public void OnRiderSkillUnUseToShowAvtar()
        {
            var players = Singleton<TablePlayerMod>.Inst.GetPlayersInGamIng();
            if (RiderSkillTargetSeatId > 0)
            {
                if (players.ContainsKey(RiderSkillTargetSeatId))
                {
                    Singleton<TablePlayerMod>.Inst.ShowPlayer(RiderSkillTargetSeatId, false);
                }
            }
            else
            {
                foreach (var item in players)
                {
                    if (item.Value.IsSpeak)
                    {
                        Singleton<TablePlayerMod>.Inst.ShowPlayer(item.Value.SeatID, true);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the most recent message timer; the nested callbacks below overwrite it, so Clear
        /// cancels whichever stage is still pending.
        /// </summary>
        GmTimer _specialSkillTimer;

        public void StartHandleSpecialSkill(int skillId, int targetSeatID, int campType, int identityType)
        {
        }

        /// <summary>
        /// Success means the target is not in the wolf camp. After 1.53 seconds the success or fail
        /// message shows, then one second later the out-of-game line. The displayed number is the
        /// seat ID plus one: the target seat on success, the local player's seat on failure.
        /// Example: target seat 4 on success shows 5.
        /// </summary>
        private void HandleRiderSkill(int skillId, int targetSeatID, int campType, int identityType)
        {
            if (IsRiderSkill(skillId))
            {
                var succ = campType != (int) ECampType.Wolfkill;
                _specialSkillTimer = TimerManager.Instance.CreateTimer(TimerType.FPS, false, 1.53f, () =>
                {
                    var msg = succ
                        ? WkStrHelper.GetStrDictionary(10160023)
                        : WkStrHelper.GetStrDictionary(10160024);
                    DlgWkMessage._ins.Open(null, null, new object[] { msg, 1 });
                    _specialSkillTimer = TimerManager.Instance.CreateTimer(TimerType.FPS, false, 1f,
                        () =>
                        {
                            var self = Singleton<TablePlayerMod>.Inst.GetSelf();
                            if (self != null)
                            {
                                // Read when the inner timer fires, so the local player lookup
                                // reflects state at that moment, not at skill start.
                                var seatId = succ ? targetSeatID : self.SeatID;
                                DlgWkMessage._ins.Open(null, null, new object[] { string.Format("{0}号出局", seatId + 1), 1 });
                            }
                        });
                });
            }
        }

        /// <summary>
        /// Only skill IDs 10021 and 10132 trigger this. After 1.53 seconds the message shows string
        /// 10160052 for camp 1 or 10160053 otherwise, filled with the target seat.
        /// </summary>
        private void HandleProphetSkill(int skillId, int targetSeatID, int campType, int identityType)
        {
            if (skillId == 10021 || skillId == 10132)
            {
                _specialSkillTimer = TimerManager.Instance.CreateTimer(TimerType.FPS, false, 1.53f, () =>
                {
                    DlgWkMessage._ins.Open(null, null, new object[] {
                        WkStrHelper.GetStrDictionary(
                            campType == 1 ? 10160052 : 10160053, new PhaseParamInfo {AimSeatID = targetSeatID}),
                        1 });
                });
            }
        }

        /// <summary>
        /// Passes the message unchanged to ShowGetSkillSpine listeners.
        /// </summary>
        private void OnScheadIconMiniText(object obj)
        {
            var msg = obj as SCHeadIconMiniText;
            if (msg == null)
            {
                return;
            }

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShowGetSkillSpine", msg);
        }

        /// <summary>
        /// Broadcasts the response, then, if it concerns the local player's seat, empties the skill
        /// list. No OnSkillInfoChanged is raised for that clearing.
        /// </summary>
        public void OnScroleInviteResponse(object obj)
        {
            var msg = obj as SCRoleInviteResponse;
            if (msg == null)
            {
                return;
            }

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShowRoleInviteResponse", msg);
            var tablePlayer = Singleton<TablePlayerMod>.Inst.GetSelf();
            if (tablePlayer != null && msg.SeatId == tablePlayer.SeatID)
            {
                ClearSkillInfos();
            }
        }

        /// <summary>
        /// 抢技能调用
        /// </summary>
        /// <param name="obj"></param>
        public void OnScroleInviteResponseForSnap(object obj)
        {
            // Same broadcast as OnScroleInviteResponse, but it keeps `_skillInfos`. Init does not
            // register it, so it runs only when called directly.
            var msg = obj as SCRoleInviteResponse;
            if (msg == null)
            {
                return;
            }

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShowRoleInviteResponse", msg);
        }

        /// <summary>
        /// One usable skill as copied from the server notice. specialSeatsIDs and UniqueSeatIds
        /// stay null when the notice field is null, and RoleInviteValidSeatIDs is set only for
        /// BoardInvitation skills.
        /// </summary>
        public class SkillInfo
        {
            public int SkillID;
            public List<int> SeatIDs;
            public List<int> specialSeatsIDs;
            public List<int> UniqueSeatIds;
            public List<int> RoleInviteValidSeatIDs;
            public int costType;
            public int costCoins;
            public int costDiamond;
            public int canNotUseTips;
        }

        /// <summary>
        /// One entry of a target preview: the selecting seat, its skill and the seats it cast on.
        /// castSeatId starts empty, so it is never null.
        /// </summary>
        public class TicketSelectShow
        {
            public int seatId;
            public int skillId;
            public List<int> castSeatId = new List<int>();
        }

        /// <summary>
        /// seatIDs_abandon starts empty; ticketSelectShow has no initializer and is null until
        /// assigned.
        /// </summary>
        public class VoteTicketShow
        {
            public List<TicketSelectShow> ticketSelectShow;
            public List<int> seatIDs_abandon = new List<int>();
        }

        /// <summary>
        /// Like TicketSelectShow, but with a float TicketValue per entry; castSeatId starts empty.
        /// </summary>
        public class VoteTicket
        {
            public int seatId;
            public int skillId;
            public float TicketValue;
            public List<int> castSeatId = new List<int>();
        }

        /// <summary>
        /// votes has no initializer, so it is null until assigned.
        /// </summary>
        public class TrialVoteTicket
        {
            public int wardenSeatID;
            public int guilty;
            public List<int> votes;
        }
    }
}
