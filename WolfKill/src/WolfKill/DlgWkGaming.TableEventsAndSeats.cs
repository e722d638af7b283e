/*
 * Reacts to table events (player data changes, deaths, server mic changes, vote results, phase and
 * hint info, day/night stage changes) by rebuilding the seat items, the vote panel, the phase
 * countdown and the skill action UI of the gaming dialog. SetPlayerData collects the in-game
 * players, sorts them and creates seat items as needed, keyed by seat ID in mPlayerItemList and
 * mPlayerUIDataDic. Each item is then filled through SetPlayerItem, which adds head, identity and
 * police icons. Phase and vote countdowns keep one timer each in mTimer and mTimerVote, and each
 * new timer replaces the one before it. Skill handling moves mGameStageInfo.GameStage between
 * SKILL and NONE. SetPlayerDefaultBg does nothing while the stage is SKILL, so every reset path
 * sets NONE before clearing the seat backgrounds.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using WolfKill.Config;
using Object = UnityEngine.Object;

namespace WolfKill
{
    public partial class DlgWkGaming : DlgBase
    {
        /// <summary>
        /// Fills the vote panel slot by slot: slot i shows infolist[i], and slots past the end of
        /// the list are hidden. The default outSeatId of -1 means no seat gets the out stamp.
        /// Nothing happens when VoteInfo is null.
        /// </summary>
        private void SetVoteInfo(List<NominateInfo> infolist, int outSeatId = -1)
        {
            if (VoteInfo == null)
                return;
            // The first pass finds the highest VoteCount and whether it is tied. For counts 5,3,5
            // it ends with maxCount 5 and hasSame true. For 5,5,7 the 7 resets hasSame to false.
            // Because maxCount starts at 0, a list whose counts are all zero also ends with
            // hasSame true.
            int maxCount = 0;
            bool hasSame = false;
            for (int i = 0; i < infolist.Count; i++)
            {
                int count = infolist[i].VoteCount;
                if (count > maxCount)
                {
                    maxCount = count;
                    hasSame = false;
                }
                else if (count == maxCount)
                {
                    hasSame = true;
                }
            }

            if (gameTime != null)
            {
                gameTime.SetTipsAnchor();
                gameTime.SetTipsActive(false);
            }

            // The panel's visibility is read before the SetActive(true) below, so the show
            // animation plays only when the panel was hidden.
            if (!VoteInfo.activeSelf)
            {
                BctVoteInfoPlayShowAnim();
            }

            VoteInfo.SetActive(true);
            // The relatedGameObject arrays are read by position (bg[2], bg[3], child[0] to
            // child[9]). Reordering the prefab's UIItem lists changes which object each line
            // drives.
            GameObject[] bg = VoteInfo.GetComponent<UIItem>().relatedGameObject;
            bg[2].SetActive(true);
            GameObject[] characters = bg[3].transform.GetComponent<UIItem>().relatedGameObject;
            for (int i = 0; i < characters.Length; i++)
            {
                GameObject[] child = characters[i].GetComponent<UIItem>().relatedGameObject;
                GameObject noneVote = child[0];
                UIText nameTxt = child[1].GetComponent<UIText>();
                UIImage head = child[5].GetComponent<UIImage>();
                UIText numTxt = child[2].GetComponent<UIText>();
                SkeletonGraphic stamp = child[3].GetComponent<SkeletonGraphic>();
                UIImage full_screen_mask_black = child[4].GetComponent<UIImage>();
                GameObject grpFrontView = child[8];
                GameObject grpBackView = child[9];
                if (i < infolist.Count)
                {
                    noneVote.gameObject.SetActive(false);
                    // hasHead records whether the head was already shown before it is activated.
                    // The 0.2 second fade-in then runs only for a head that just appeared, and
                    // only while the panel's own show animation is not playing, so the two
                    // animations never overlap.
                    bool hasHead = head.gameObject.activeSelf;
                    head.gameObject.SetActive(true);
                    grpFrontView.SetActive(true);
                    string headName = string.Format("bct_vote_seat_{0}", infolist[i].TargetSeatId.ToString());
                    head.SetSprite(headName);
                    if (!_isPlayingVoteShowAnim && !hasHead)
                    {
                        CanvasGroup canvasGroup = child[6].GetComponent<CanvasGroup>();
                        canvasGroup.alpha = 0;
                        canvasGroup.DOFade(1, 0.2f);
                    }

                    // A negative VoteCount hides the count text and the back view for that slot.
                    // Zero or more shows the count, formatted through config string 10160174 with
                    // the number wrapped in a size tag.
                    if (infolist[i].VoteCount < 0)
                    {
                        numTxt.gameObject.SetActive(false);
                        numTxt.SetText("");
                        grpBackView.SetActive(false);
                    }
                    else
                    {
                        bool cachedActive = numTxt.gameObject.activeSelf;
                        numTxt.gameObject.SetActive(true);
                        grpBackView.SetActive(true);
                        string value = string.Format(ConfStrDictionary.Get(10160174).str,
                            "<size=43>" + infolist[i].VoteCount.ToString() + "</size>");
                        numTxt.SetText(value);
                        // Only a single, untied highest count gets the stronger colour. For counts
                        // 3,5,5 both fives get the normal colour, because hasSame is true.
                        if (!hasSame && maxCount == infolist[i].VoteCount)
                        {
                            numTxt.color = new Color32(255, 112, 26, 255);
                        }
                        else
                        {
                            numTxt.color = new Color32(232, 147, 126, 255);
                        }

                        // cachedActive plays the same role for the count group (child[7]) as
                        // hasHead does for the head group: it fades in only on its first
                        // appearance.
                        if (!_isPlayingVoteShowAnim && !cachedActive)
                        {
                            CanvasGroup canvasGroup = child[7].GetComponent<CanvasGroup>();
                            canvasGroup.alpha = 0;
                            canvasGroup.DOFade(1, 0.2f);
                        }
                    }

                    // The stamp and black mask show only when outSeatId is positive and equals
                    // this slot's target seat. Every other slot has both hidden.
                    if (outSeatId > 0 && outSeatId == infolist[i].TargetSeatId)
                    {
                        stamp.gameObject.SetActive(true);
                        full_screen_mask_black.gameObject.SetActive(true);
                        if (stamp != null)
                        {
                            // Queues the stamp's "start" animation on track 0, without looping and
                            // with no delay, after whatever that track is already playing.
                            stamp.AnimationState.AddAnimation(0, "start", false, 0);
                        }
                    }
                    else
                    {
                        stamp.gameObject.SetActive(false);
                        full_screen_mask_black.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Slots without data hide their name, head, views, mask, stamp and count. The
                    // noneVote object keeps whatever state it already had.
                    nameTxt.gameObject.SetActive(false);
                    head.gameObject.SetActive(false);
                    grpFrontView.SetActive(false);
                    full_screen_mask_black.gameObject.SetActive(false);
                    stamp.gameObject.SetActive(false);
                    numTxt.gameObject.SetActive(false);
                    grpBackView.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// While a skill show is running (InShowSkill set), notifications with paramId 0 are
        /// ignored. Any other paramId still rebuilds every seat through SetPlayerData.
        /// </summary>
        private void OnTablePlayerInfoChanged(int seatId, int paramId)
        {
            if (InShowSkill != null && paramId == 0)
                return;
            SetPlayerData();
            
        }

        /// <summary>
        /// During a skill show a death only logs an error and returns. Otherwise all seat frames
        /// and tips are cleared before the seats are rebuilt, so the dead player's icon replaces
        /// any leftover selection.
        /// </summary>
        private void OnRoleDeath(int seatId)
        {
            if (InShowSkill != null)
            {
                Debugger.LogError("无技能");
                return;
            }
            
            SetPlayerDefaultBg(true);
            SetPlayerData();
        }
        
        /// <summary>
        /// When the server opens the mic, the skip button is shown and any pending fight-skill
        /// action is cancelled before OnSelfSpeakInto runs. When the mic closes, the face list and
        /// the skip button are hidden.
        /// </summary>
        private void OnSeverOpenMic(bool micValue)
        {
            if (micValue)
            {
                skipSpeakBtn.SetActive(true);
                if (_canUseFightSkill)
                {
                    // The cancel path sets the skip button again from SelfOpenMicing. Because of
                    // the onServerOpenMic flag, it also keeps the fight button hidden when a
                    // role-invite skill is available.
                    CancelSkillActionForServerOpenMic();
                }
                OnSelfSpeakInto();
            }
            else
            {
                HideFaceList();
                skipSpeakBtn.SetActive(false);
            }
        }
        
        private void OnSkillPerformanceEnd(int PlayerUID, int _skillID)
        {
            // Only the local player with RoleID 1004 gets the seat backgrounds reset when a skill
            // performance ends. For everyone else this event is a no-op.
            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null && self.RoleID == 1004)
            {
                SetPlayerDefaultBg(true);
            }
        }
        
        private void OnVoteResult(int seatId, int days)
        {
            // Seat IDs of zero or below, and seats that have no item, are ignored. Otherwise only
            // that seat's background frame is turned off.
            if (seatId > 0 && mPlayerItemList.ContainsKey(seatId))
            {
                GamePlayerUIData uiData = GetPlayerDataBySeatId(seatId);
                uiData.SetBgFrame(false);
            }
        }
        
        
        private void OnPhaseParamInfo(int showTime, int strSN, PhaseParamInfo paramInfo)
        {
            // A negative phase config ID leaves topTitleDesc at 0. In Bct games a phase with a
            // non-zero topTitleDesc shows the nominate tip and skips the countdown handling below.
            int phaseTableID = IxsaRa.Singleton<TableBoardMod>.Inst.GetCurPhaseConfigID();
            int topTitleDesc = 0;
            if (phaseTableID >= 0)
            {
                topTitleDesc = ConfTableBoardPhase.Get(phaseTableID).topTitleDesc;
            }
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && topTitleDesc != 0)
            {
                OnNominateTextTip();
                return;
            }
            long endTimeStamp = paramInfo.EndTime;
            // A countdown runs only for a positive EndTime. Zero or less, or a timestamp whose
            // remaining time is not positive, hides the time display and resets the tips anchor.
            if (endTimeStamp > 0)
            {
                // The previous phase timer is removed before the new one is stored, so only one
                // phase timer is tracked. The completion callback removes mTimer and sets it to
                // null itself.
                TimerManager.Instance.RemoveTimer(mTimer);
                (GmTimer gmTimer, float timeLast) t = IxsaRa.Singleton<RoomMod>.Inst
                    .CreateTimerByTimeStampUseServerTime(false, endTimeStamp, () => { TimerManager.Instance.RemoveTimer(mTimer); mTimer = null; });
                mTimer = t.gmTimer;
                float phaseLastTime = t.timeLast;
                if (phaseLastTime > 0)
                {
                    // showTime 1 makes the countdown visible. Any other value hides the time but
                    // still shows the tips content and updates the phase text.
                    if (showTime == 1)
                    {
                        m_isCutdownTimeVisible = true;
                        // m_audioAction is cleared each time, so a previous phase's countdown
                        // audio check does not carry over. It is set again only when the audio
                        // module accepts this strSN and paramInfo.
                        m_audioAction = null;
                        if (IxsaRa.Singleton<WkAudioMod>.Inst.CheckParamIfPlayAudio(strSN, paramInfo))
                        {
                            m_audioAction = IxsaRa.Singleton<WkAudioMod>.Inst.CheckCountDownAudioAction;
                        }
                    }
                    else
                    {
                        m_isCutdownTimeVisible = false;
                        if (gameTime != null)
                        {
                            gameTime.SetTimeVisible(false);
                            gameTime.SetTipsAnchor();
                        }
                    }

                    if (gameTime != null)
                    {
                        gameTime.SetTipsContentVisible(true);
                    }

                    m_newPhaseShowText = WkStrHelper.GetStrDictionary(strSN, paramInfo);
                    // While a hint is displaying, the new phase text is only stored in
                    // m_newPhaseShowText, and DisplayPhase is not called from here.
                    if (!m_isHintDisplaying)
                    {
                        DisplayPhase();
                    }
                }
                else
                {
                    m_isCutdownTimeVisible = false;
                    if (gameTime != null)
                    {
                        gameTime.SetTimeVisible(false);
                        gameTime.SetTipsAnchor();
                    }
                }
            }
            else
            {
                m_isCutdownTimeVisible = false;
                if (gameTime != null)
                {
                    gameTime.SetTimeVisible(false);
                    gameTime.SetTipsAnchor();
                }
            }
        }

        /// <summary>
        /// Follows the same timer pattern as the phase countdown, but tracks mTimerVote and drives
        /// the given UITimeCountDown. When no time remains, both the countdown and its parent
        /// object are hidden.
        /// </summary>
        private void SetVoteTime(long endTime, UITimeCountDown countDown)
        {
            if (endTime > 0)
            {
                TimerManager.Instance.RemoveTimer(mTimerVote);
                (GmTimer gmTimer, float timeLast) t =
                    IxsaRa.Singleton<RoomMod>.Inst.CreateTimerByTimeStampUseServerTime(false, endTime,
                        () =>
                        {
                            TimerManager.Instance.RemoveTimer(mTimerVote);
                            mTimerVote = null;
                        });
                mTimerVote = t.gmTimer;
                float phaseLastTime = t.timeLast;
                if (phaseLastTime > 0)
                {
                    m_isCutdownVoteTimeVisible = true;
                    m_audioAction = null;
                    // Unlike the phase path, the vote path always installs the countdown audio
                    // check. m_audioAction is shared, so this replaces whatever the phase path had
                    // set.
                    m_audioAction = IxsaRa.Singleton<WkAudioMod>.Inst.CheckCountDownAudioAction;
                    DisplayPhaseVote(countDown);
                }
                else
                {
                    m_isCutdownVoteTimeVisible = false;
                    countDown.gameObject.SetActive(false);
                    countDown.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                m_isCutdownVoteTimeVisible = false;
                countDown.gameObject.SetActive(false);
                countDown.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Replaces the phase text and shows it at once with the countdown hidden. Unlike
        /// OnPhaseParamInfo, it does not check whether a hint is displaying.
        /// </summary>
        private void ChangePhaseParamInfo(int strSN, PhaseParamInfo paramInfo)
        {
            m_newPhaseShowText = WkStrHelper.GetStrDictionary(strSN, paramInfo);
            m_isCutdownTimeVisible = false;
            DisplayPhase();
        }
        
        private void OnHintParamInfo(int showTime, int strSN, PhaseParamInfo paramInfo)
        {
            long endTimeStamp = paramInfo.EndTime;
            // A hint is dropped once its positive EndTime has passed in server time. An EndTime of
            // zero or less never expires.
            if (TimerManager.ServerTime > endTimeStamp && endTimeStamp > 0)
            {
                Debugger.LogError("信息版信息过期了------");
                return;
            }

            string nextPhaseShowText = WkStrHelper.GetStrDictionary(strSN, paramInfo);

            CheckAndPlayHint(nextPhaseShowText, 4f, 1, 0, WkAudioConst.Wf3d_ui_prophesy);
        }
        
        /// <summary>
        /// Night clears per-day state. Resetting InShowSkill to null here lets OnRoleDeath and
        /// OnTablePlayerInfoChanged refresh seats again.
        /// </summary>
        private void OnTimeStageChanged()
        {
            PBTimeStageEnum stage = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.TimeStage;
            if (stage == PBTimeStageEnum.Night)
            {
                IxsaRa.Singleton<TablePlayerMod>.Inst.HideAll(true);
                ClearBuffInfo();
                InShowSkill = null;
                ResetTips();
                ClearAllGameObject();
            }
            SetTimeInfo();
            ClearTicketItem();
            // The feedback dialog is opened with stage id 3 for the Heart stage and 2 for every
            // other stage.
            int stageId = stage == PBTimeStageEnum.Heart ? 3 : 2;
            DlgWkSpineFeedback._ins.Open(null, null, stageId);

            // In 520 game types, every change to a stage other than Heart stops all role-invite
            // responses.
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIs520() && stage != PBTimeStageEnum.Heart)
            {
                Debugger.Log("StopAllRoleInviteResponse OnTimeStageChanged");
                StopAllRoleInviteResponse();
            }
        }

        /// <summary>
        /// Rebuilds every occupied seat from the in-game player map. Seat items are created but
        /// never removed here, so the item count only grows.
        /// </summary>
        private void SetPlayerData()
        {
            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();

            Dictionary<int, TablePlayer> playerInfoMap = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayersInGamIng();
            List<TablePlayer> tmpList = new List<TablePlayer>();
            foreach (var item in playerInfoMap)
            {
                tmpList.Add(item.Value);
            }

            Transform mListRoot = SetAndGetRoomPlayerList();
            // Without a list root the method returns before creating items or refreshing any seat,
            // and the empty-seat placeholders are not filled either.
            if (mListRoot == null)
                return;
            // New items are matched to positions in the sorted list. With 6 existing items and 9
            // players, instCount is 3, and the new items take the seat IDs of sorted entries 6, 7
            // and 8. Dictionary.Add throws if one of those seat IDs already has an item, so the
            // existing items must belong to the first sorted players.
            tmpList.Sort();
            int playerCount = playerInfoMap.Count;
            if (playerCount > mPlayerItemList.Count)
            {
                int instCount = playerCount - mPlayerItemList.Count;
                int startCount = mPlayerItemList.Count;
                for (int i = 0; i < instCount; i++)
                {
                    GameObject obj = GameObject.Instantiate(mPlayerItem, mListRoot);
                    obj.SetActive(true);
                    int index = startCount + i;
                    int seatID = tmpList[index].SeatID;
                    mPlayerItemList.Add(seatID, obj);
                    mPlayerUIDataDic.Add(seatID, obj.GetComponent<GamePlayerUIData>());
                    wheatPosDic[i] = obj.transform;
                }
            }

            // Each player's item is found by seat ID, not by list position. The left or right side
            // comes from TablePlayerMod for that seat.
            for (int i = 0; i < playerCount; i++)
            {
                TablePlayer player = tmpList[i];
                GamePlayerUIData uiData = GetPlayerDataBySeatId(player.SeatID);
                SetPlayerItem(uiData, player, IxsaRa.Singleton<TablePlayerMod>.Inst.CheckSeatIDIsLeft(player.SeatID));
            }

            // Empty seats are filled after the occupied ones, using the number of players in the
            // game.
            SetNullEmptyPlayerData(playerCount);
        }
        
        /// <summary>
        /// Adds empty-seat placeholders only at 9 or 10 players, for seat IDs count+1 through
        /// MAX_PLAYER. With 10 players the first placeholder is seat 11. Placeholders are created
        /// under mListRoot9 once and reused on later calls.
        /// </summary>
        private void SetNullEmptyPlayerData(int count)
        {
            if (count == 9 || count == 10)
            {
                for (int i = count + 1; i <= MAX_PLAYER; i++)
                {
                    GameObject obj;
                    if (!mPlayerItemList.TryGetValue(i, out obj))
                    {
                        obj = Object.Instantiate(mPlayerItem, mListRoot9);
                        mPlayerItemList.Add(i, obj);
                    }
                    obj.SetActive(true);

                    GamePlayerUIData uiData = obj.GetComponent<GamePlayerUIData>();
                    GamePlayerUIData mPlayerUiData;
                    if (!mPlayerUIDataDic.TryGetValue(i, out mPlayerUiData))
                    {
                        mPlayerUiData = obj.GetComponent<GamePlayerUIData>();
                        mPlayerUIDataDic.Add(i, uiData);
                    }
                    // Placeholders always pass null and false, so they get the NoPlayer state with
                    // a right-side head.
                    SetPlayerItem(uiData, null, false);
                }
            }
        }
        
        /// <summary>
        /// Picks the seat list root from the board's player count: 4 and 6 use mListRoot6, 9 and 10
        /// use mListRoot9, 12 uses mListRoot12, and any other count is logged and falls back to
        /// mListRoot6.
        /// </summary>
        private Transform SetAndGetRoomPlayerList()
        {
            int boardid = TableBoardMod.msCurBoardID;
            ConfTableBoardBase boardBase = ConfTableBoardBase.Get(boardid);
            if (boardBase == null)
            {
                Debugger.Log("板子ID错误" + boardid);
            }
            int boardNumber = boardBase.number;
            switch (boardNumber)
            {
                case 4: 
                    return mListRoot6;
                case 6: 
                    return mListRoot6;
                case 9:
                    return mListRoot9;
                case 12:
                    return mListRoot12;
                case 10:
                    return mListRoot9;
                default:
                    Debugger.Log("桌人数错误：" + boardNumber);
                    return mListRoot6;
            }
        }
        
                        
        /// <summary>
        /// A null player produces an empty NoPlayer seat that keeps only its side. Otherwise a
        /// SeatInfo is built from the table player and the room's seat record.
        /// </summary>
        private void SetPlayerItem(GamePlayerUIData uiData, TablePlayer tablePlayer, bool _isLeft)
        {
            if (tablePlayer == null)
            {
                SeatInfo seatInfo = new SeatInfo();
                seatInfo.seatStatus = ESeatStatus.NoPlayer;
                seatInfo.headType = _isLeft ? EHeadType.Left : EHeadType.Right;
                seatInfo.GrainUrl = "";
                seatInfo.Online = false;
                seatInfo.IsMuted = false;
                uiData.SetData_GameIng(seatInfo);
                return;
            }

            SeatInfo info = new SeatInfo();
            info.seatStatus = ESeatStatus.HasPlayer;
            info.seatId = tablePlayer.SeatID;
            info.headType = _isLeft ? EHeadType.Left : EHeadType.Right;
            info.HeadFrame = tablePlayer.HeadBoxIcon;
            info.UserID = tablePlayer.PlayerUID;

            SeatInfo seatInfoFromRoomMod =
                IxsaRa.Singleton<RoomMod>.Inst.GetSeatInfoByUid(tablePlayer.PlayerUID);
            // The room creator's head frame comes from the room seat record (null if there is
            // none) instead of the table player's HeadBoxIcon.
            if (IxsaRa.Singleton<RoomMod>.Inst.IsRoomCreatorByUid(tablePlayer.PlayerUID))
            {
                info.HeadFrame = seatInfoFromRoomMod != null ? seatInfoFromRoomMod.HeadFrame : null;
            }

            // Grain, online and muted come from the room seat record. Without one they fall back
            // to null, false and false.
            info.GrainUrl = seatInfoFromRoomMod != null ? seatInfoFromRoomMod.GrainUrl : null;
            info.Online = seatInfoFromRoomMod != null && seatInfoFromRoomMod.Online;
            info.IsMuted = seatInfoFromRoomMod != null && seatInfoFromRoomMod.IsMuted;

            uiData.SetData_GameIng(info);
            uiData.SetSeatIndex("seatIndex_" + tablePlayer.SeatID.ToString());
            uiData.SetSeatID(tablePlayer.SeatID);
            uiData.InitSoundItem(tablePlayer.PlayerUID);
            
            uiData.SetIsSelf(tablePlayer.IsSelf);
            uiData.SetPlayerMarkTag(tablePlayer.SeatID);
            uiData.SetPlayerMarkStatusTag(tablePlayer.SeatID);

            SetHeadIcon(uiData, tablePlayer);
            // These overrides come after SetData_GameIng, so for a dead player they win over the
            // online, frame and mute values just applied.
            if (tablePlayer.IsDead)
            {
                //去掉离线指示
                uiData.OnlineObject.SetActive(false);
                //去掉死亡影响显示
                uiData.SetHeadFrame(string.Empty);
                uiData.SetMute(false);
            }

            // Identity and police icons are set last. The police icon shows only on the seat that
            // matches the board's PoliceSeat.
            SetIdentity(uiData, tablePlayer, _isLeft);
            GamePlayerUIDataPoliceHelper.SetPoliceIcon(uiData,
                tablePlayer.SeatID == IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.PoliceSeat,
                IxsaRa.Singleton<TablePlayerMod>.Inst.CheckSeatIDIsLeft(tablePlayer.SeatID));
        }
        
        private void SetSpecialBuffIcon(GamePlayerUIData uiData, TablePlayer tablePlayer, bool _isLeft, bool isReconect = false)
        {
            // Only buff 3506111 has a visible icon here, taken from its skill-buff config.
            // isReconect is passed on only in that case, and any other player gets an empty icon.
            if (tablePlayer.IfContainsBuff(3506111))
            {
                ConfTableRoleSkillBuff conf = ConfTableRoleSkillBuff.Get(3506111);
                uiData.SetBuffIcon(conf.buffShowingIcon, isReconect);
            }
            else
            {
                uiData.SetBuffIcon("");
            }
        }
        
        private void SetSpecialIdentityIcon(GamePlayerUIData uiData, TablePlayer tablePlayer, bool _isLeft)
        {
            string buffIcon = tablePlayer.GetSpecialIdentityIcon();
            // A null or empty special identity icon hides the guards icon. Otherwise it is placed
            // on the player's side.
            if (string.IsNullOrEmpty(buffIcon))
            {
                uiData.HideGuardsIcon();
                return;
            }

            uiData.SetGuardsIcon(_isLeft, buffIcon);
        }
        
        private void HideFightSkill()
        {
            _canUseFightSkill = false;
            mGameActionRoot.SetActive(false);
            fightBtn.SetActive(false);
        }
            
        /// <summary>
        /// Clears the role-invite flag, then HideFightSkill also clears the fight flag and hides
        /// the action root and the fight button.
        /// </summary>
        private void HideRoleInviteSkill()
        {
            _canUseRoleInviteSkill = false;

            HideFightSkill();
        }
        
        private void SetHeadIcon(GamePlayerUIData uiData, TablePlayer tablePlayer)
        {
            // A dead player's icon depends on the death reason: Skill asks SkillMod, Vote uses
            // ConfParam 72, and any other reason gives an empty icon. IsNovote is passed along
            // only for the dead.
            if (tablePlayer.IsDead)
            {
                string icon = "";
                if (tablePlayer.DeathReason == PBDeathReasonEnum.Skill)
                {
                    icon = IxsaRa.Singleton<SkillMod>.Inst.GetDeathReasonIcon(tablePlayer);
                }
                else if (tablePlayer.DeathReason == PBDeathReasonEnum.Vote)
                {
                    icon = ConfParam.Get(72).value;
                }

                uiData.SetIcon(icon, true, tablePlayer.IsNovote);
            }
            else
            {
                uiData.SetIcon(tablePlayer.HeadIcon, false);
            }
        }
        
        /// <summary>
        /// Identity icon precedence is an ambiguous identity (ConfParam 127), then the role's own
        /// icon, then the camp, then the identity type. With RoleID 0 and CampType 3 the icon comes
        /// from ConfParam 66. If none of these is positive, the icon is empty.
        /// </summary>
        private void SetIdentity(GamePlayerUIData uiData, TablePlayer tablePlayer, bool _isLeft)
        {
            string identityIcon = "";
            int paramId = 0;
            if (tablePlayer.AmbiguousIdentityType > 0)
            {
                paramId = 127;
                identityIcon = ConfParam.Get(paramId).value;
            }
            else if (tablePlayer.RoleID > 0)
            {
                ConfTableRoleBase tableRoleBase = ConfTableRoleBase.Get(tablePlayer.RoleID);
                if (tableRoleBase != null)
                    identityIcon = tableRoleBase.roleIcon;
            }
            else if (tablePlayer.CampType > 0)
            {
                switch (tablePlayer.CampType)
                {
                    case 1:
                        paramId = 65;
                        break;
                    case 3:
                        paramId = 66;
                        break;
                    case 4:
                        paramId = 67;
                        break;
                    default:
                        // Camp types other than 1, 3 and 4 throw ArgumentOutOfRangeException,
                        // which stops the whole seat refresh.
                        throw new ArgumentOutOfRangeException();
                }
                identityIcon = ConfParam.Get(paramId).value;
            }
            else if (tablePlayer.IdentityType > 0)
            {
                switch (tablePlayer.IdentityType)
                {
                    case 1:
                        paramId = 68;
                        break;
                    case 2:
                        paramId = 69;
                        break;
                    case 3:
                        paramId = 70;
                        break;
                    case 4:
                        paramId = 71;
                        break;
                    default:
                        // Identity types outside 1 to 4 also throw, just as unknown camp types do.
                        throw new ArgumentOutOfRangeException();
                }
                identityIcon = ConfParam.Get(paramId).value;
            }
            
            // The identity icon is offset -41.7 on left-side seats and +41.7 on right-side seats.
            uiData.SetIdentity(identityIcon, _isLeft? -41.7f : 41.7f);
        }
        
        private void SetTimeInfo()
        {
             if (gameTime == null)
                return;
            int days = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.Days;
            PBTimeStageEnum timeStage = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.TimeStage;
            bool isDayTime = timeStage == PBTimeStageEnum.Day;
            bool isNightTime = timeStage == PBTimeStageEnum.Night;
            // Both backgrounds are turned off first, so a stage that is neither Day, Night nor
            // Heart shows the time content with no background.
            gameTime.SetTimeContentVisible(true);
            gameTime.SetImgBgDayVisible(false);
            gameTime.SetImgBgNightVisible(false);
            if (isDayTime || isNightTime)
            {
                SCPhaseInfo phaseInfo = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.CurPhaseInfo;
                // Phase 2020022 always gets the day background and a fixed title, even at night,
                // and returns before the day count is formatted.
                if (phaseInfo != null && phaseInfo.PhaseTableID == 2020022)
                {
                    gameTime.SetImgBgDayVisible(true);
                    gameTime.SetImgBgNightVisible(false);
                    gameTime.SetDayTextTime("心动时刻");
                    return;
                }
                gameTime.SetImgBgDayVisible(isDayTime);
                gameTime.SetImgBgNightVisible(isNightTime);
                switch (timeStage)
                {
                    case PBTimeStageEnum.Night:
                        gameTime.SetNightTextTime(string.Format(kTextNight, days));
                        break;
                    case PBTimeStageEnum.Day:
                        gameTime.SetDayTextTime(string.Format(kTextDay, days));
                        break;
                    // The default case cannot be reached, because the enclosing if only admits Day
                    // and Night.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }else if (timeStage == PBTimeStageEnum.Heart)
            {
                gameTime.SetImgBgDayVisible(true);
                gameTime.SetImgBgNightVisible(false);
                gameTime.SetDayTextTime(string.Format(kTextHeart));
            }
        }
        
        /// <summary>
        /// Clears the skill tips on every seat, then marks only the chosen seat with the skill's
        /// result icon. The seat must have an item, since its lookup result is used directly.
        /// </summary>
        private void SetSkillSelect(int _seatId, int _skillId)
        {
            curSltSeatId = _seatId;
            foreach (var item in mPlayerUIDataDic)
            {
                item.Value.SetSkillTips(false);
            }

            string icon = ConfTableRoleSkill.Get(_skillId).skillResultIcon;
            GetPlayerDataBySeatId(_seatId).SetSkillTips(true, icon);
            
            OnChooseSeatId(_seatId);
        }
        
        /// <summary>
        /// The multi-target version marks every listed seat but leaves curSltSeatId unchanged.
        /// </summary>
        private void SetSkillSelect(List<int> seats, int _skillId)
        {
            foreach (var item in mPlayerUIDataDic)
            {
                item.Value.SetSkillTips(false);
            }

            string icon = ConfTableRoleSkill.Get(_skillId).skillResultIcon;
            for (int i = 0; i < seats.Count; i++)
            {
                int _seatId = seats[i];
                GetPlayerDataBySeatId(_seatId).SetSkillTips(true, icon);
            }
            
            OnChooseSeatIds(seats);
        }
        
        /// <summary>
        /// Works like the single-seat skill selection, but the tip icon is passed in by the caller
        /// instead of read from skill config.
        /// </summary>
        private void SetVoteSelect(int _seatId, string _icon, string _bgFrame)
        {
            curSltSeatId = _seatId;
            foreach (var item in mPlayerUIDataDic)
            {
                item.Value.SetSkillTips(false);
            }
            GetPlayerDataBySeatId(_seatId).SetSkillTips(true, _icon);
            
            OnChooseSeatId(_seatId);
        }
        
        /// <summary>
        /// Does nothing while the stage is SKILL, so callers must set another stage first. With
        /// _isAll false it keeps the current selection and any seat in SkillChooseCount, where a
        /// null list counts as empty.
        /// </summary>
        private void SetPlayerDefaultBg(bool _isAll = true)
        {
            if (mGameStageInfo.GameStage == DlgWkGaming.EGameStage.SKILL) 
            {
                return;
            }
            
            foreach (var item in mPlayerUIDataDic)
            {
                GamePlayerUIData uiData = item.Value;
                if (_isAll)
                {
                    uiData.SetSkillTips(false);
                    uiData.SetBgFrame(false);
                }
                else
                {
                    if (curSltSeatId != item.Key && (SkillChooseCount == null || !SkillChooseCount.Contains(item.Key)))
                    {
                        uiData.SetBgFrame(false);
                        uiData.SetSkillTips(false);
                    }
                }
            }
        }
        
        private void OnSkillTargetSelected(int type, List<SkillMod.TicketSelectShow> _list)
        {
            // An empty target list only logs and returns, so existing ticket items stay on screen.
            if (_list.Count <= 0)
            {
                Debugger.Log("技能数据   空");
                return;
            }
            ClearTicketItem();
            for (int i = 0; i < _list.Count; i++)
            {
                // Each target uses the given type, except that a delude skill always uses type 2.
                int choosewpe = type;
                if (IxsaRa.Singleton<SkillMod>.Inst.IsDelude(_list[i].skillId))
                    choosewpe = 2;
                GetPlayerDataBySeatId(_list[i].seatId).RefreshTicketItem(choosewpe, _list[i].castSeatId);
            }
        }
  
        private void SetUseSkillInfo()
        {
            // Only the first current skill is used. A null or empty list clears all skill state. A
            // missing skill config logs and returns without clearing anything.
            List<SkillMod.SkillInfo> skillInfos = IxsaRa.Singleton<SkillMod>.Inst.GetCurSkillInfos();
            if (skillInfos != null && skillInfos.Count > 0)
            {
                SkillMod.SkillInfo skillInfo = skillInfos[0];
                Debugger.Log($"可以使用技能 SKILL ID {skillInfo.SkillID}");
                ConfTableRoleSkill conf = ConfTableRoleSkill.Get(skillInfo.SkillID);
                if (conf == null)
                {
                    Debugger.Log($"Can Not Find SkillID {skillInfo.SkillID}");
                    return;
                }
                // Order: normal skill setup, then group-specific buttons, then the per-skill
                // handler keyed by the config's sn (if one is registered).
                SetNormalSkill(skillInfo, conf);
                DealSkillGroup(skillInfo);
                if (_skillHandlers.TryGetValue(conf.sn, out var handler))
                {
                    handler?.Invoke();
                }
            }
            else
            {
                ClearSkillInfo();
            }
        }
        
        
        private void DealSkillGroup(SkillMod.SkillInfo skillInfo)
        {
            int skillGroup = IxsaRa.Singleton<SkillMod>.Inst.GetSkillGroup(skillInfo.SkillID);
            // Group 1 sets up the fight button, group 2 the boom skill, and group 6 the
            // role-invite button for the seat that is speaking now. Any other group adds nothing.
            switch (skillGroup)
            {
                case 1:
                    SetRiderBtnText(skillInfo.SkillID);
                    HandleFightSkill();
                    break;
                case 2:
                    HandleBoomSkill();
                    break;
                case 6:
                    SetRiderBtnText(skillInfo.SkillID);
                    CheckShowHideRoleInviteSkillBtn(IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat);
                    break;
            }
        }
        
        private void ClearSkillInfo()
        {
            SpeicalSkillType = 0;
            IxsaRa.Singleton<SkillMod>.Inst.SpecialSkillParam = null;
            _canBoom = false;
            _canUseFightSkill = false;
            _canUseRoleInviteSkill = false;
            fightBtn.SetActive(false);
            HideAllSkillActionUI();
            IxsaRa.Singleton<SkillMod>.Inst.InUseRiderSkill = false;
            IxsaRa.Singleton<SkillMod>.Inst.InUseRoleInviteSkill = false;
            SkillChooseCount = null;
            // The stage must become NONE before SetPlayerDefaultBg, which skips the reset during
            // SKILL.
            mGameStageInfo.GameStage = DlgWkGaming.EGameStage.NONE;
            SetPlayerDefaultBg(true);
            foreach (var item in mPlayerUIDataDic)
            {
                item.Value.SetSkillTips(false);
            }
        }
        
        private void HideAllSkillActionUI()
        {
            mGameActionRoot.SetActive(false);
            mDreamerActionRoot.gameObject.SetActive(false);
            mDreamerWolfActionRoot.gameObject.SetActive(false);
            mChooseCardActionRoot.gameObject.SetActive(false);
            mSniperWolfActionRoot.gameObject.SetActive(false);
            mPossessActionRoot.gameObject.SetActive(false);
            mCastingActionRoot.gameObject.SetActive(false);
        }
            
        
        /// <summary>
        /// Enters the SKILL stage and hides the nominate UI, applies the first current skill if
        /// there is one, then hands over to the fight button flow.
        /// </summary>
        private void OnClickCishaBtn(int id, object data)
        {
            mGameStageInfo.GameStage = DlgWkGaming.EGameStage.SKILL;
            Utils.SafeActive(mNominateActionRoot.gameObject, false);
            List<SkillMod.SkillInfo> skillInfos = IxsaRa.Singleton<SkillMod>.Inst.GetCurSkillInfos();
            if (skillInfos != null && skillInfos.Count > 0)
            {
                SkillMod.SkillInfo skillInfo = skillInfos[0];
                Debugger.Log($"可以使用技能 SKILL ID {skillInfo.SkillID}");
                ConfTableRoleSkill conf = ConfTableRoleSkill.Get(skillInfo.SkillID);
                SetNormalSkill(skillInfo, conf);
            }
            
            ShowTextContext(false);
            OnClickFightBtn(id, data);
        }
        
        private void OnClickFightBtn(int id, object data)
        {
            // The click does nothing unless a fight skill is available. While showFightTip is set,
            // it shows toast 10150057 instead.
            if (!_canUseFightSkill)
            {
                return;
            }

            if (showFightTip)
            {
                CommonUIUtils.ShowToast(10150057);
                return;
            }
            
            mGameStageInfo.GameStage = DlgWkGaming.EGameStage.SKILL;
            mGameActionRoot.SetActive(true);
            // Shows the action root in skill mode and hides the fight, skip-speak and add-time
            // buttons until the action is cancelled.
            mGameActionRoot.SetButtonRoot(true, true, false);
            mGameActionRoot.SetCancelText(1);
            fightBtn.SetActive(false);
            skipSpeakBtn.SetActive(false);
            AddTimeBtn.SetActive(false);
            List<SkillMod.SkillInfo> skillInfos = IxsaRa.Singleton<SkillMod>.Inst.GetCurSkillInfos();
            if (skillInfos != null && skillInfos.Count > 0)
            {
                SkillMod.SkillInfo skillInfo = skillInfos[0];
                ConfTableRoleSkill.Get(skillInfo.SkillID);
                // A role-invite skill sets InUseRoleInviteSkill. Any other skill, or having no
                // skill info, sets InUseRiderSkill.
                if (IxsaRa.Singleton<SkillMod>.Inst.IsRoleInviteSkill(skillInfo.SkillID))
                {
                    IxsaRa.Singleton<SkillMod>.Inst.InUseRoleInviteSkill = true;
                }
                else
                {
                    IxsaRa.Singleton<SkillMod>.Inst.InUseRiderSkill = true;
                }
            }
            else
            {
                IxsaRa.Singleton<SkillMod>.Inst.InUseRiderSkill = true;
            }
        }
        
        private void ResetNominateUI()
        {
            Utils.SafeActive(mNominateActionRoot.gameObject, true);
            ShowTextContext(true);
            // The nominate button is enabled again only when the stored nominate selection time is
            // earlier than server time.
            if (IxsaRa.Singleton<BctGameMod>.Inst._currentSelectNominateTime < TimerManager.ServerTime)
            {
                mNominateActionRoot.SetNominateBtnState(true);
                mNominateActionRoot.SetNominateBtn(true);
            }
        }
        
        private void CancelSkillActionForServerOpenMic()
        {
            DoCancelSkillAction(true);
        }
        
        /// <summary>
        /// Undoes a pending skill action. The fight-skill path restores the speaking-phase buttons,
        /// while any other skill is cancelled through SkillMod.
        /// </summary>
        private void DoCancelSkillAction(bool onServerOpenMic = false)
        {

            if (_canUseFightSkill)
            {
                IxsaRa.Singleton<SkillMod>.Inst.InUseRiderSkill = false;
                IxsaRa.Singleton<SkillMod>.Inst.InUseRoleInviteSkill = false;
                // NONE is set before SetPlayerDefaultBg, because that call does nothing during
                // SKILL.
                mGameStageInfo.GameStage = DlgWkGaming.EGameStage.NONE;
                SetPlayerDefaultBg(true);
                mGameActionRoot.SetActive(false);
                // In Bct games with a nominate skill, the nominate UI is restored and the method
                // returns, leaving the fight, skip-speak and add-time buttons as they were.
                if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && mNominateActionRoot.GetSkillInfo() != null)
                {
                    ResetNominateUI();
                    return;
                }
                else
                {
                    fightBtn.SetActive(true);
                    SetBtnFightState();
                    skipSpeakBtn.SetActive(IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing > 0);
                    SetAddTimeBtnShow(IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat);
                }
                
                // When the cancel comes from the server opening the mic and a role-invite skill is
                // available, the fight button shown above is hidden again.
                if (onServerOpenMic && _canUseRoleInviteSkill)
                {
                    fightBtn.SetActive(false);
                }
            }
            else
            {
                // This path requires mGameStageInfo.Params to hold a SkillMod.SkillInfo, because
                // the skill ID to cancel is read from it.
                SkillMod.SkillInfo skillInfo = (SkillMod.SkillInfo) mGameStageInfo.Params;
                IxsaRa.Singleton<SkillMod>.Inst.CancelSkill(skillInfo.SkillID);
                HideAllSkillActionUI();
                CommonUIUtils.ShowToast(10160006);
                mGameStageInfo.GameStage = DlgWkGaming.EGameStage.NONE;
                SetPlayerDefaultBg(true);
            }
        }
    }
}
