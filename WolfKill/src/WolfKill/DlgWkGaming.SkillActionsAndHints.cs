/*
 * Drives the in-game dialog's skill prompts, its phase-hint banner, the nomination and vote panels
 * for Bct games, the avatar face list and the dialog's setup and teardown. Skill handlers hide the
 * general action root and either set it up for a normal skill through SetNormalSkill or show a
 * dedicated action root whose confirm and cancel callbacks come back into this dialog. Stage
 * notices become prioritised hints: CheckAndPlayHint filters m_hintQueue, and a coroutine hosted
 * on UIManager.instance shows one hint at a time through DisplayHint, then restores the phase text
 * and countdown with DisplayPhase. OnInit must run first, because it loads the themed time widget
 * that the hint and countdown code write to, and it starts a 30 Hz timer that polls UpdateTimer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using SelveVia;
using IxsaRa;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using WolfKill.Config;
using WolfKill.SpeicalUi;
using Random = UnityEngine.Random;

namespace WolfKill
{

    public partial class DlgWkGaming : DlgBase
    {
        #region 技能点击过程方法

        /**
         * 取消技能使用
         */
        void CancelSkillAction()
        {
            // Every dedicated action root below receives this method as its cancel callback, so
            // each of them cancels through DoCancelSkillAction with false.
            DoCancelSkillAction(false);
        }

        void SetBtnFightState()
        {
            // The flag is set by HandleFightSkill or by OnNominateStart; while it is false the
            // fight button keeps whatever gray state it already had.
            if (!_canUseFightSkill) return;
            List<SkillMod.SkillInfo> skillInfos =  Singleton<SkillMod>.Inst.GetCurSkillInfos();
            if (skillInfos != null && skillInfos.Count > 0)
            {
                // Only the first skill in the current list decides the button state; an empty or
                // null list leaves the button unchanged.
                SkillMod.SkillInfo aSkillInfo = skillInfos[0];
                // 预知梦境师不能用技能，显示灰色禁用按钮
                int groupId = Singleton<SkillMod>.Inst.GetSkillGroup(aSkillInfo.SkillID);
                if (groupId == (int)EConfRoleSkillGroup.Dreaming)
                {
                    // A canNotUseTips value above zero both grays the button and turns on
                    // showFightTip, and zero or below clears both; skills from any other group
                    // leave the button untouched.
                    bool b = aSkillInfo.canNotUseTips > 0;
                    btnFight.IsGray = b;
                    showFightTip = b;
                }
            }
        }

        /**
         * 普通技能发起
         */

        void HandleFightSkill()
        {
            // Set before SetBtnFightState is called, because that method returns at once while the
            // flag is false.
            _canUseFightSkill = true;
            mGameActionRoot.SetActive(false);
            // Every skill handler in this region passes this same triple of flags to the general
            // root before showing its own controls.
            mGameActionRoot.SetButtonRoot(false, true, false);
            mGameStageInfo.GameStage = EGameStage.NONE;
            fightBtn.SetActive(true);
            SetBtnFightState();
            SetPlayerDefaultBg(true);
        }

        void HandleRoleInviteSkill()
        {
            // Role-invite skills reuse the whole fight-skill flow and add only their own flag.
            _canUseRoleInviteSkill = true;
            HandleFightSkill();
        }

        void HandleBoomSkill()
        {
            // Goes through the same hiding steps as HandleFightSkill, but it does not show the
            // fight button or refresh its gray state.
            CanBoom = true;
            mGameActionRoot.SetActive(false);
            mGameActionRoot.SetButtonRoot(false, true, false);
            mGameStageInfo.GameStage = EGameStage.NONE;
            SetPlayerDefaultBg(true);
        }

        /**
        * 梦师技能发起
        */
        void HandleDreamerSkill()
        {
            // SpeicalSkillType records which dedicated root is open; SetNormalSkill sets it back
            // to 0.
            SpeicalSkillType = (int)TableBoardMod.SkillType.Dreamer;
            mGameActionRoot.SetActive(false);   
            mGameActionRoot.SetButtonRoot(false,true,false);
            
            // The root is given its callbacks before it is shown: cancel goes through
            // CancelSkillAction and confirm calls OnConfirmBtnClick(0, null). The sniper wolf,
            // possess, casting, dreamer wolf and choose card handlers follow the same pattern.
            mDreamerActionRoot.InitRoot(CancelSkillAction, ()=>{
                OnConfirmBtnClick(0, null);
            });
            mDreamerActionRoot.SetButtonRoot(true);
            mDreamerActionRoot.gameObject.SetActive(true);
        }
        
        /**
        * 狙击狼技能
        */
        void HandleSniperWolfSkill()
        {
            // Same sequence as HandleDreamerSkill, using the sniper wolf root and skill type.
            SpeicalSkillType = (int)TableBoardMod.SkillType.SniperWolf;
            mGameActionRoot.SetActive(false);   
            mGameActionRoot.SetButtonRoot(false,true,false);
            
            mSniperWolfActionRoot.InitRoot(CancelSkillAction, ()=>{
                OnConfirmBtnClick(0, null);
            });
            mSniperWolfActionRoot.SetButtonRoot(true);
            mSniperWolfActionRoot.gameObject.SetActive(true);
        }

        /**
         * 狼魂附体技能
         */

        void HandlePossessSkill()
        {
            // Same sequence as HandleDreamerSkill, using the possess root and skill type.
            SpeicalSkillType = (int)TableBoardMod.SkillType.Possess;
            mGameActionRoot.SetActive(false);   
            mGameActionRoot.SetButtonRoot(false,true,false);
            
            mPossessActionRoot.InitRoot(CancelSkillAction, ()=>{
                OnConfirmBtnClick(0, null);
            });
            mPossessActionRoot.SetButtonRoot(true);
            mPossessActionRoot.gameObject.SetActive(true);
        }
        
        /**
        * 吟唱师技能
        */
        void HandleCastingSkill()
        {
            // Same sequence as HandleDreamerSkill, using the casting root and skill type.
            SpeicalSkillType = (int)TableBoardMod.SkillType.Casting;
            mGameActionRoot.SetActive(false);   
            mGameActionRoot.SetButtonRoot(false,true,false);
            
            mCastingActionRoot.InitRoot(CancelSkillAction, ()=>{
                OnConfirmBtnClick(0, null);
            });
            mCastingActionRoot.SetButtonRoot(true);
            mCastingActionRoot.gameObject.SetActive(true);
        }
        
        /**
        * 梦师狼技能
        */
        void HandleDreamerWolfSkill()
        {
            // Same sequence as HandleDreamerSkill, using the dreamer wolf root and skill type.
            SpeicalSkillType = (int)TableBoardMod.SkillType.DreamerWolf;
            mGameActionRoot.SetActive(false);   
            mGameActionRoot.SetButtonRoot(false,true,false);
            
            mDreamerWolfActionRoot.InitRoot(CancelSkillAction, ()=>{
                OnConfirmBtnClick(0, null);
            });
            mDreamerWolfActionRoot.SetButtonRoot(true);
            mDreamerWolfActionRoot.gameObject.SetActive(true);
        }
        /**
        * 选牌技能
        */
        void HandleChooseCardSkill()
        {
            // Same sequence as HandleDreamerSkill, using the choose card root and skill type.
            SpeicalSkillType = (int)TableBoardMod.SkillType.ChooseCard;
            mGameActionRoot.SetActive(false);   
            mGameActionRoot.SetButtonRoot(false,true,false);
            
            mChooseCardActionRoot.InitRoot(CancelSkillAction, ()=>{
                OnConfirmBtnClick(0, null);
            });
            mChooseCardActionRoot.SetButtonRoot(true);
            mChooseCardActionRoot.gameObject.SetActive(true);
        }

        /**
         * 普通发动技能
         */
        private void SetNormalSkill(SkillMod.SkillInfo skillInfo, ConfTableRoleSkill skillConf)
        {
            // A self-boom skill returns before any state is touched, so the action root, the stage
            // info and SpeicalSkillType all keep their previous values.
            if (Singleton<SkillMod>.Inst.IsWolfSelfBoom(skillConf.sn))
            {
                //自爆狼丸子
                return;
            }
            // Clearing the special type marks that the general action root, not a dedicated one,
            // is in use for this skill.
            SpeicalSkillType = 0;
            mGameActionRoot.SetActive(true);
            //板车自爆不可弃票
            if (Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                mGameActionRoot.SetButtonRoot(true, false, false);      
            }
            else
            {
                // Outside Bct games the second flag is false only for skill sn 10191 and true for
                // every other skill.
                mGameActionRoot.SetButtonRoot(true, skillConf.sn != 10191, false);
            }
           
            mGameActionRoot.SetCancelText(0);    
            // Rider and role-invite skills put the stage into NONE, and every other skill uses
            // SKILL.
            if (Singleton<SkillMod>.Inst.IsRiderSkill(skillConf.sn))
            {
                mGameStageInfo.GameStage = EGameStage.NONE;   
            }
            else if (Singleton<SkillMod>.Inst.IsRoleInviteSkill(skillConf.sn))
            {
                mGameStageInfo.GameStage = EGameStage.NONE;   
            }
            else
            {
                mGameStageInfo.GameStage = EGameStage.SKILL;    
            }
            // Params carries the skill info for later clicks. SeatID starts at -1, so no seat is
            // chosen when the skill opens.
            mGameStageInfo.Params =  skillInfo;
            mGameStageInfo.SeatID = -1;
            // A list is created only when more than one target can be chosen. For example,
            // selectableCount 3 gives an empty list with capacity 3, while selectableCount 1 or 0
            // gives null.
            SkillChooseCount = skillConf.selectableCount > 1 ? new List<int>(skillConf.selectableCount) : null;
            ClearBuffInfo();
                
            // Target select type 1 auto-clicks the first offered seat through OnClickPlayer(100,
            // seat) and puts that seat into the tip as AimSeatID. If no seat is offered, the tip
            // is cleared. Every other type formats the tip with a null parameter.
            if (skillConf.targetSelectType == 1)
            {
                // 单次指针器技能自动选中第一个座位
                if (skillInfo.SeatIDs.Count > 0)
                {
                    int tempSeatID = skillInfo.SeatIDs[0];
                    OnClickPlayer(100, tempSeatID);
                    var param = new PhaseParamInfo() { AimSeatID = tempSeatID };
                    mGameActionRoot.SetTips(skillConf.actionTip.GetStrDictionary(param));
                }
                else
                {
                    mGameActionRoot.SetTips(string.Empty);
                }
                mGameActionRoot.SetActionText(skillConf.buttonStr);
            }
            else
            {
                mGameActionRoot.SetTips(skillConf.actionTip.GetStrDictionary(null));
                mGameActionRoot.SetActionText(skillConf.buttonStr);
            }
        }

        private void OnPhaseEnd(int configPhaseID, int id)
        {
            // At the end of a phase, the used-skill info is refreshed, the ticket items on every
            // player are cleared and the vote result dialog is closed.
            SetUseSkillInfo();
            ClearTicketItem();
            DlgWKVoteResult.Ins.Close();
        }

        void OnBuffDataChanged(bool isReconect = false)
        {
            SetBuffInfo(isReconect);
        }

        #endregion

        private void ClearTicketItem()
        {
            // mPlayerUIDataDic is keyed by seat ID and holds one UI data entry per seat.
            foreach (var item in mPlayerUIDataDic)
            {
                item.Value.ClearTicketItem();
            }
        }

        public GamePlayerUIData GetPlayerDataBySeatId(int seatId)
        {
            GamePlayerUIData uiData;
            // Returns null for a seat that has no entry. Some callers in this file use the result
            // without checking it.
            if (mPlayerUIDataDic.TryGetValue(seatId, out uiData))
            {
                return uiData;
            }

            return null;
        }
        
        #region 阶段提示队列

        /// <summary>
        /// Type 2 hints stay on screen for DelayTime seconds; other types use a fixed 4 or 2
        /// seconds, as set in DisplayHint. Priority is read by CheckAndPlayHint when it filters the
        /// queue.
        /// </summary>
        class HintInfo
        {
            public string Text;
            public float DelayTime;
            public int Type;// 1-语音文字 2-普通系统提示
            public string AudioPath;//音效路径
            public int Priority; //提示优先级
        }
        void ClearHintInfo()
        {
            // Resets the queues and display flags but does not stop m_hintCoroutine, so a running
            // loop keeps polling the now empty queue.
            m_hintQueue.Clear();
            m_compareQueue.Clear();
            m_currHintInfo = null;
            m_newPhaseShowText = null;
            m_isHintDisplaying = false;
            m_isCutdownTimeVisible = false;
            m_isCutdownVoteTimeVisible = false;
        }
        /// <summary>
        /// Polls once per frame and takes a hint only while none is displaying. The loop never ends
        /// by itself and stops only through StopCoroutine.
        /// </summary>
        IEnumerator ProcessHintQueue()
        {
            while (true)
            {
                if (m_hintQueue.Count > 0 && !m_isHintDisplaying)
                {
                    // Yielding the nested enumerator makes Unity finish the whole DisplayHint
                    // chain before the loop polls again.
                    yield return DisplayHint(m_hintQueue.Dequeue());
                }
                yield return null;
            }
        }

        IEnumerator DisplayHint(HintInfo hintInfo)
        {
            // Setting the flag first keeps ProcessHintQueue from starting a second display while
            // this one runs.
            m_isHintDisplaying = true;
            m_currHintInfo = hintInfo;
            if (gameTime != null)
            {
                gameTime.SetCarouseText(hintInfo.Text, true);
                gameTime.SetTimeVisible(false);
                gameTime.SetTipsAnchor();
            }
            // Hint audio is skipped while a skill spine animation is playing, but the text is
            // still shown.
            if (!string.IsNullOrEmpty(hintInfo.AudioPath) && !_isPlayingSkillSpine)
            {
                Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(hintInfo.AudioPath);
            }
            //跳过 或者 超时队列空闲 则直接显示默认内容
            if (m_hintQueue.Count == 0)
            {
                // The hold time depends on whether more hints wait. For example, a type 1 hint
                // with nothing queued after it stays 4 seconds, but only 2 seconds if another hint
                // is waiting. A type 2 hint always uses its DelayTime.
                yield return new WaitForSeconds(hintInfo.Type == 2 ? hintInfo.DelayTime : 4);
                m_isHintDisplaying = false;
                // The phase display is restored only if the phase text changed since it was last
                // shown, or if the countdown should be visible. Otherwise the last hint text stays
                // in place.
                if (m_newPhaseShowText != m_lastPhaseShowText || m_isCutdownTimeVisible)
                {
                    yield return new WaitForSeconds(0.1f);
                    DisplayPhase();
                }
            }
            else
            {
                // Uses the shorter hold because another hint is already queued.
                yield return new WaitForSeconds(hintInfo.Type == 2 ? hintInfo.DelayTime : 2);
                m_isHintDisplaying = false;
                if (m_hintQueue.Count > 0)
                {
                    // Chains straight into the next hint within the same coroutine. The chain ends
                    // in the empty-queue branch above, which restores the phase display.
                    var newHintInfo = m_hintQueue.Dequeue();
                    yield return DisplayHint(newHintInfo);
                }
            }
        }
        
        void DisplayPhaseVote(UITimeCountDown countDown)
        {
            // Shows the vote countdown and its parent only when the vote-time flag is set and
            // mTimerVote exists; in every other case it hides both.
            if (m_isCutdownVoteTimeVisible && mTimerVote != null)
            {
                countDown.transform.parent.gameObject.SetActive(true);
                countDown.gameObject.SetActive(true);
                countDown.SetTimer(mTimerVote.GetLeaveTimee(), null, m_audioAction);
                return;
            }
            countDown.gameObject.SetActive(false);
            countDown.transform.parent.gameObject.SetActive(false);
        }
        
        void DisplayPhase()
        {
            // The widget is null until RefreshGameTime has loaded it.
            if (gameTime == null) return;
            if (m_isCutdownTimeVisible && mTimer != null)
            {
                gameTime.SetTimeVisible(true);
                // The countdown starts from mTimer's remaining time, and the completion callback
                // re-anchors the tips.
                gameTime.SetTimeInfo(mTimer.GetLeaveTimee(), () =>
                {
                    gameTime.SetTipsAnchor();
                }, m_audioAction);
            }
            else
            {
                gameTime.SetTimeVisible(false);
            }
            gameTime.SetCarouseText(m_newPhaseShowText, false);
            // DisplayHint compares against this value to decide whether the phase text needs to be
            // shown again.
            m_lastPhaseShowText = m_newPhaseShowText;
            gameTime.SetTipsAnchor();
        }

        void EnqueueHint(string text, float delayTime, int type, string audioPath, int priority)
        {
            // New hints always go to the tail; the queue itself stays first-in first-out and is
            // never sorted by priority.
            m_hintQueue.Enqueue(new HintInfo
            {
                Text = text,
                DelayTime = delayTime,
                Type = type,
                AudioPath = audioPath,
                Priority = priority
            });
        }

        void StartHintCoroutine()
        {
            // The loop runs on UIManager.instance rather than on this dialog, so the old loop is
            // stopped first to keep two loops from taking hints from the same queue.
            if (m_hintCoroutine != null)
            {
                UIManager.instance.StopCoroutine(m_hintCoroutine);
            }
            m_hintCoroutine = UIManager.instance.StartCoroutine(ProcessHintQueue());
        }

        void CheckAndPlayHint(string str, float delayTime, int type, int priority, string soundName)
        {
            //清除低优先级提示
            m_compareQueue.Clear();
            // Drops queued hints whose priority is lower than the new one and keeps the rest in
            // order. For example, a queue with priorities 1, 3, 2 and a new priority 2 leaves 3,
            // 2, and after the new hint is added it becomes 3, 2, 2.
            while (m_hintQueue.Count > 0)
            {
                var info = m_hintQueue.Dequeue();
                if (info.Priority >= priority)
                {
                    m_compareQueue.Enqueue(info);
                }
            }

            // Swapping the two queue objects makes the filtered queue live and turns the old one,
            // now empty, into the next scratch queue.
            var myQueue = m_compareQueue;
            m_compareQueue = m_hintQueue;
            m_hintQueue = myQueue;

            EnqueueHint(str, delayTime, type, soundName, priority);
            // When idle, the loop starts and shows the queue head, which is the oldest kept hint
            // and not necessarily the new one.
            if (!m_isHintDisplaying)
            {
                //启动显示任务 会取出最高优先级进度显示
                StartHintCoroutine();
            }
            else
            {
                //精细判断时机打断
                if (priority > m_currHintInfo.Priority)
                {
                    // Only a strictly higher priority interrupts the current hint: the flag is
                    // cleared and the loop is restarted, so the next poll takes the queue head at
                    // once. Equal or lower priorities wait their turn.
                    m_isHintDisplaying = false;
                    StartHintCoroutine();
                }
            }
        }

        void UpdateTimer()
        {
            // Called about 30 times a second by m_checkTimer. A left mouse press while the
            // countdown is visible calls SetTimeCount on the widget.
            if (m_isCutdownTimeVisible && mTimer != null && Input.GetMouseButtonDown(0) && gameTime != null)
            {
                gameTime.SetTimeCount();
            }
        }

        #endregion

        private void OnNoticeStage(SCNoticeStageInfo info)
        {
            // An end time of 0 or less never expires; a positive end time already passed on the
            // server drops the whole notice, with no avatar change, hint or sound.
            long endTime = info.EndTime;
            if (TimerManager.ServerTime > endTime && endTime > 0)
            {
                //过期提示
                return;
            }
            
            // The first role entry is the actor; -1 means the notice names no one.
            int fromSeatId = -1;
            if (info.RoleInfo.Count > 0)
            {
                fromSeatId = info.RoleInfo[0].SeatID;
            }
            ConfTableTimeConfig cfg = ConfTableTimeConfig.Get(info.Id);
            // Avatar rules are -1 to hide all, 0 to show self, 1 to select the second role entry's
            // seat and 2 to select the actor. Any other value changes nothing. Rule 1 needs at
            // least two role entries.
            if (!Singleton<SkillMod>.Inst.InUseRiderSkill)
            {
                //骑士使用时不受影响
                 //-1 全隐藏
                if (cfg.avatarRule == -1)
                {
                    Singleton<TablePlayerMod>.Inst.HideAll();
                }   
                else if (cfg.avatarRule == 0)
                {
                    Singleton<TablePlayerMod>.Inst.ShowSelf();
                }
                else if (cfg.avatarRule == 1)
                {
                    Singleton<TablePlayerMod>.Inst.SelectTarget(info.RoleInfo[1].SeatID); 
                }
                else if (cfg.avatarRule == 2)
                {
                    Singleton<TablePlayerMod>.Inst.SelectTarget(fromSeatId);
                }
            }
            // A text ID of 0 means the notice shows no hint.
            if (cfg.text != 0)
            {
                string str;
                // SkillWolf text takes both the actor and the second role entry as target, and
                // SkillReplace text takes the death notice's seat. Other types use the actor if
                // there is one, or the plain string if not.
                if (cfg.type == (int) TimeConfigType.SkillWolf)
                {
                    var toSeatId = info.RoleInfo[1].SeatID;
                    var param = new PhaseParamInfo() { ActSeatID = fromSeatId, AimSeatID = toSeatId };
                    str = cfg.text.GetStrDictionary(param);
                }
                else if (cfg.type == (int) TimeConfigType.SkillReplace)
                {
                    var param = new PhaseParamInfo() {OutSeatIDs = new List<int>() { info.ScRoleDeathNotice.DeathSeatID }};
                    str = cfg.text.GetStrDictionary(param);
                }
                else if (fromSeatId != -1)
                {
                    var param = new PhaseParamInfo() {ActSeatID = fromSeatId};
                    str = cfg.text.GetStrDictionary(param);
                }
                else
                {
                    str = cfg.text.GetSafeStr();
                }
                // showTime is indexed 1-based by the room audio type, and an out-of-range type
                // falls back to 1. With 3 entries, type 2 reads showTime[1], while type 3 reads
                // showTime[2]. The value is divided by 1000, so 3500 becomes a 3.5 second display.
                int roomAudioType = Singleton<WkAudioMod>.Inst.NowRoomAudioType > cfg.showTime.Length ? 1 :
                    Singleton<WkAudioMod>.Inst.NowRoomAudioType;
                // Sent as type 2, so DisplayHint holds it for the configured seconds instead of
                // the fixed 4 or 2.
                CheckAndPlayHint(str, cfg.showTime[roomAudioType - 1] / 1000f, 2,  cfg.showPriority, null);
            }
            //播放阶段提示
            if (!string.IsNullOrEmpty(cfg.sound))
            {
                //指定了播放语音
                Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(cfg.sound);
            }
            else
            {
                // Only speech-time notices without a configured sound play the speaker audio;
                // fromSeatId is -1 here when no role entry was sent.
                if (cfg.type == (int) TimeConfigType.SpeechTime)
                {
                    //目前已知指定玩家发言时且没有指定语音需要播发
                    Singleton<WkAudioMod>.Inst.PlayerSpeakAudioPlay(fromSeatId);
                }
            }
        }
        
        void OnSkipSpeak(int seatID)
        {
            // The toast text is formatted with the skipped seat as the actor.
            CommonUIUtils.ShowToast(10190043.GetStrDictionary(new PhaseParamInfo() {ActSeatID = seatID}));
        }
        /**
         * 技能DA回调，比所有角色效果早一些播放
         */
        void OnFeedBackEffect()
        {
        }

        //全角色动画播放完毕回调
        void OnAllAnimationFinish()
        {
            // Called after every character animation has finished, so the next skill feedback can
            // be checked and played.
            Singleton<TableBoardMod>.Inst.CheckSkillFeedbackAndPlay(null);
        }
        void OnReadySpeak()
        {
            // The speak UI stays hidden while the draw button flag is set.
            if (!_isClickDrawBtn)
            {
                ShowGameSpeakUI();
            }
        }
        
        private void OnTrialVoteValid(int trialSeatID)
        {
            // Replaces the general action root with the trial vote panel; the stage Params then
            // holds the seat ID on trial as an int.
            mGameActionRoot.SetActive(false);
            _trialVote.gameObject.SetActive(true);
            _trialVote.InitRoot(trialSeatID);
            mGameStageInfo.Params = trialSeatID;
            mGameStageInfo.GameStage = EGameStage.TrialVote;
            
            // 显示游戏界面头像
            if (mPlayerItemList.ContainsKey(trialSeatID))
            {
                // The membership check is on mPlayerItemList, but the UI data is read from
                // mPlayerUIDataDic.
                var uiData = GetPlayerDataBySeatId(trialSeatID);
                uiData.SetSkillTips(true, "skillResultIcon_00001");
                uiData.SetBgFrame(true, "skillChosenFrame_05");
            }
        }

        private void OnTrialVoteResult()
        {
            // A fresh GameStageInfo resets the stage and its params together once the trial vote
            // result arrives.
            mGameStageInfo = new GameStageInfo();
            _trialVote.gameObject.SetActive(false);
            SetPlayerDefaultBg(true);
        }
        
        private void OnAvatarFaceBtnClick(int a, object b)
        {
            // A click while the list is open closes it. Otherwise the list opens only when the
            // local seat is the current speaker; a null local seat never matches and shows the
            // toast.
            if (_avatarFaceList.activeSelf)
            {
                HideFaceList();
                return;
            }

            int? selfSeat = Singleton<TablePlayerMod>.Inst.GetSelf()?.SeatID;
            int nowSpeakSeat = Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat;
            if (selfSeat == nowSpeakSeat)
            {
                OpenFaceList();
            } else
            {
                CommonUIUtils.ShowToast(10020012);
            }
        }
        public void OnSelfSpeakInto()
        {
            // Opens the list without the speaker check made in OnAvatarFaceBtnClick.
            OpenFaceList();
        }
        
        #region 板车

        void OnNominateResp(SCNominateResp b)
        {
            // Every nominate response clears the chosen nomination seat, even when the nominate
            // root is missing.
            Singleton<BctGameMod>.Inst._currentSelectNominateSeatId = 0;
            if (mNominateActionRoot != null)
            {
                Utils.SafeActive(mNominateActionRoot.gameObject, false);
                HideFightSkill();
                mGameStageInfo.GameStage = DlgWkGaming.EGameStage.NONE;
            }

            HideVoteText();
        }

        void OnNominatSelect(int b)
        {
            if (mGameStageInfo == null)
            {
                return;
            }

            _mGameStageInfo.Params = Singleton<BctGameMod>.Inst.CanNominateSeatIds;
            // Choice 1 enters NOMINATING with the allowed seats as Params. Any other value enters
            // NOMINATE and also clears the chosen seat and the player backgrounds.
            mGameStageInfo.GameStage = b == 1 ? EGameStage.NOMINATING : EGameStage.NOMINATE;
            if (b != 1)
            {
                Singleton<BctGameMod>.Inst._currentSelectNominateSeatId = 0;
                SetPlayerDefaultBg(true);
            }
        }
        void OnNominateStart(SCNotifyFreeSpeech b)
        {
            Singleton<BctGameMod>.Inst._currentSelectNominateSeatId = 0;
            // Audience members and a missing local player never see the nominate root, and nothing
            // else in this method runs for them.
            if (mNominateActionRoot != null && Singleton<TablePlayerMod>.Inst.GetSelf() != null && !Singleton<TablePlayerMod>.Inst.GetSelf().IsAudience())
            {
                Utils.SafeActive(mNominateActionRoot.gameObject, true);
                mNominateActionRoot.SetNominateState(b.NominateState);
                // Fight skills are enabled only when the message carries at least one skill info;
                // that info also replaces SkillMod's current skill info.
                if (b.AllowUseSkill != null && b.AllowUseSkill.SkillInfo.Count > 0)
                {
                    _canUseFightSkill = true;
                    Singleton<SkillMod>.Inst.ResetSkillInfo(b.AllowUseSkill);
                }
                else
                {
                    _canUseFightSkill = false;
                }

                mNominateActionRoot.SetSkillBtnState(b.AllowUseSkill);
                Singleton<BctGameMod>.Inst.CanNominateSeatIds = b.CanNominateSeatIds.ToList();
                // Any earlier polling timer is removed first, so at most one runs.
                if (nomanateTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(nomanateTimer);
                    nomanateTimer = null;
                }
                // In the Tickets state, a selection time still in the future starts a 1 second
                // poll and keeps the button enabled. If the time has already passed, nomination
                // selection fires at once and the button is disabled. Any other state just enables
                // the button.
                if (b.NominateState == (int)EBctNominateState.Tickets)
                {
                    if (Singleton<BctGameMod>.Inst._currentSelectNominateTime > TimerManager.ServerTime)
                    {
                        nomanateTimer = TimerManager.Instance.CreateTimer(TimerType.Interval, true, 1f, UpdateNotateTimer);
                        mNominateActionRoot.SetNominateBtnState(true);
                    }
                    else
                    {
                        Events.TableBoard.OnNominatSelect.SafeInvoke(1);
                        mNominateActionRoot.SetNominateBtnState(false);
                    }
                }
                else
                {
                    mNominateActionRoot.SetNominateBtnState(true);
                }
            }
        }
        /// <summary>
        /// BCT投票信息面板，动画开始播放
        /// </summary>
        private void BctVoteInfoPlayShowAnim()
        {
            // The panel's related objects are used by index: 6 is the spine, 7 the fade mask and 3
            // the player list. Inside each player node, children 6 and 7 are hidden here and faded
            // in later by the animation events.
            if (VoteInfo == null) return;
            GameObject[] items = VoteInfo.GetComponent<UIItem>().relatedGameObject;
            SkeletonGraphic spine = items[6].GetComponent<SkeletonGraphic>();
            if (spine != null)
            {
                _isPlayingVoteShowAnim = true;
                // Both track handlers are added to this entry and removed together in
                // OnBctVoteStartAnimationComplete. _isPlayingVoteShowAnim stays true until then.
                TrackEntry trackEntry = spine.AnimationState.SetAnimation(0, "start", false);
                // 监听动画完成回调
                trackEntry.Complete += OnBctVoteStartAnimationComplete;
                // 播放背景遮罩出现动画
                CanvasGroup mask = items[7].GetComponent<CanvasGroup>();
                if (mask != null)
                {
                    mask.alpha = 0;
                    // The mask fades from 0 to fully opaque over 0.3 seconds.
                    mask.DOFade(1f, 0.3f);
                }
                // 初始化玩家节点属性
                GameObject[] playerItems = items[3].transform.GetComponent<UIItem>().relatedGameObject;
                foreach (var playerItem in playerItems)
                {
                    var children = playerItem.GetComponent<UIItem>().relatedGameObject;
                    children[6].GetComponent<CanvasGroup>().alpha = 0;   // pos1
                    children[7].GetComponent<CanvasGroup>().alpha = 0;   // mask1
                }
                // 监听动画关键帧事件
                trackEntry.Event += OnBctVoteStartAnimationEvent;
            }
        }

        /// <summary>
        /// BCT投票信息面板，播放待机动画
        /// </summary>
        void OnBctVoteStartAnimationComplete(TrackEntry trackEntry)
        {
            // Unsubscribing from the same entry keeps the handlers from firing again when the idle
            // animation takes over.
            _isPlayingVoteShowAnim = false;
            trackEntry.Complete -= OnBctVoteStartAnimationComplete;
            trackEntry.Event -= OnBctVoteStartAnimationEvent;
            BctVoteInfoPlayIdleAnim();
        }
        
        /// <summary>
        /// BCT投票信息面板，处理动画关键帧事件
        /// </summary>
        void OnBctVoteStartAnimationEvent(TrackEntry trackEntry, Spine.Event e)
        {
            // Events shuzi1, shuzi2 and shuzi3 fade in player nodes 0, 1 and 2 over 0.2 seconds
            // each; any other event name is ignored. The list needs at least three player nodes.
            string eventName = e.Data.Name;
            if (VoteInfo == null) return;
            Transform mTheNode = VoteInfo.GetComponent<UIItem>().relatedGameObject[3].transform;
            GameObject[] items_player_list = mTheNode.GetComponent<UIItem>().relatedGameObject;
            // 定义一个局部函数来统一处理Tween动画
            void DoNodeFade(int index)
            {
                GameObject[] GO = items_player_list[index].GetComponent<UIItem>().relatedGameObject;
                GO[6].GetComponent<CanvasGroup>().DOFade(1f, 0.2f);
                GO[7].GetComponent<CanvasGroup>().DOFade(1f, 0.2f);
            }
            if (eventName == "shuzi1")
            {
                DoNodeFade(0);
            }
            else if (eventName == "shuzi2")
            {
                DoNodeFade(1);
            }
            else if (eventName == "shuzi3")
            {
                DoNodeFade(2);
            }
        }
        
        /// <summary>
        /// BCT投票信息面板，开始播放待机动画
        /// </summary>
        void BctVoteInfoPlayIdleAnim()
        {
            if (VoteInfo == null) return;
            GameObject[] items = VoteInfo.GetComponent<UIItem>().relatedGameObject;
            // A missing spine skips only the animation switch; the player nodes below are still
            // made visible.
            SkeletonGraphic spine = items[6].GetComponent<SkeletonGraphic>(); // skeleton
            if (spine != null)
            {
                // 先清除原有动画，避免动画卡住
                spine.AnimationState.ClearTrack(0);
                // 设置循环待机动画（loop=true）
                spine.AnimationState.SetAnimation(0, "idle", true);
            }
            // Every player node is set fully visible, including any node that no animation event
            // faded in.
            GameObject[] playerItems = items[3].transform.GetComponent<UIItem>().relatedGameObject;
            foreach (var playerItem in playerItems)
            {
                var children = playerItem.GetComponent<UIItem>().relatedGameObject;
                children[6].GetComponent<CanvasGroup>().alpha = 1f;   // pos1
                children[7].GetComponent<CanvasGroup>().alpha = 1f;   // mask1
            }
        }
        /// <summary>
        /// 板车提名阶段
        /// </summary>
        private void UpdateNotateTimer()
        {
            // Each tick before the selection time disables the nominate button. Once the time is
            // reached, the method plays the audio, fires selection 1, switches the button and
            // text, and removes its own timer, so this branch runs once.
            if (Singleton<BctGameMod>.Inst._currentSelectNominateTime > TimerManager.ServerTime)
            {
                mNominateActionRoot.SetNominateBtn(false);
            }
            else
            {
                Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("Bct_Into_Nominate");
                Events.TableBoard.OnNominatSelect.SafeInvoke(1);
                mNominateActionRoot.SetNominateBtnState(false);
                mNominateActionRoot.SetNominateBtn(true);
                mNominateActionRoot.SetNominateText(true);

                if (nomanateTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(nomanateTimer);
                    nomanateTimer = null;
                }
            }
        }
        void OnNominateEnd(SCNotifyFreeSpeech b)
        {
            // Resets the selection, drops the root's skill info, hides the root and stops polling.
            Singleton<BctGameMod>.Inst._currentSelectNominateSeatId = 0;
            mNominateActionRoot.SkillInfo = null;
            Utils.SafeActive(mNominateActionRoot.gameObject, false);
            HideFightSkill();

            if (nomanateTimer != null)
            {
                TimerManager.Instance.RemoveTimer(nomanateTimer);
                nomanateTimer = null;
            }
        }
        void OnRefrenshBuff()
        {
            // Only Bct games refresh the buff icons, and only for players still in the game; the
            // UI data lookup is used without a null check.
            if (Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                foreach (var item in Singleton<TablePlayerMod>.Inst.GetPlayersInGamIng())
                {
                    int seatid = item.Value.SeatID;
                    GetPlayerDataBySeatId(seatid).SetBuffIconActive();
                }
            }
        }
        //无票数投票通知
        void OnNovoteNotice(List<int> VoteIds, List<int> noVoteIds)
        {
            // Non-Bct games ignore the notice.
            if (!Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                return;
            }
            ClearAllGameObject();
            // Seats in noVoteIds are flagged as non-voting first. Seats in VoteIds are then
            // flagged as voting, so a seat in both lists ends up voting.
            for (int i = 0; i < noVoteIds.Count; i++)
            {
                var targetPlayer = Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(noVoteIds[i]);
                if (targetPlayer != null)
                {
                    targetPlayer.IsNovote = true;
                    int targetSeatID = targetPlayer.SeatID;
                    GetPlayerDataBySeatId(targetSeatID).SetVote(false);
                }
            }
            // Reset first, so it becomes true only when the local seat appears in VoteIds.
            Singleton<BctGameMod>.Inst.isHasVote = false;
            for (int i = 0; i < VoteIds.Count; i++)
            {
                if (Singleton<TablePlayerMod>.Inst.GetSelf().SeatID == VoteIds[i])
                {
                    Singleton<BctGameMod>.Inst.isHasVote = true;  
                }
                //还原
                var taregetPlayer = Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(VoteIds[i]);
                if (taregetPlayer != null)
                {
                    taregetPlayer.IsNovote = false;
                    GetPlayerDataBySeatId(taregetPlayer.SeatID).SetVote(true);
                }
            }
        }
        #endregion
        
        #region  玩家头像框
        
        
        /// <summary>
        /// 初始化表情表，防止叠加多次添加
        /// </summary>
        void InitFaceListOnShowDlg()
        {
            // Always handles exactly four child slots; slot i is bound to avatar action config
            // i+1, and a slot whose config is missing is skipped.
            for (int i = 0; i < 4; ++i)
            {
                Transform faceTr = _avatarFaceList.transform.GetChild(i);
                if (faceTr != null)
                {
                    ConfAvatarAction cfg = ConfAvatarAction.Get(i + 1);
                    if (cfg != null)
                    {
                        // An existing component is reused, so calling this on every show does not
                        // stack components.
                        GamingAvatarActionItem item = faceTr.gameObject.GetComponent<GamingAvatarActionItem>();
                        if (item == null)
                        {
                            item = faceTr.gameObject.AddComponent<GamingAvatarActionItem>();    
                        }
                        
                        item.InitItem(cfg.sn, OnClickAvatarActionItem);
                    }
                }
            }
        }
        void OnClickAvatarActionItem(int sn)
        {
            // The list closes before the animation request is sent.
            HideFaceList();
            Singleton<WolfKillAgoraMod>.Inst.CSPlayerAnim(sn);
        }

        void OpenFaceList()
        {
            _avatarFaceList.SetActive(true);
        }

        void HideFaceList()
        {
            _avatarFaceList.SetActive(false);
        }
        
        #endregion

        void OnGameResult(int camp, bool result, List<GameResultRoleInfo> roleInfos)
        {
            // The hint coroutine is stopped so that no queued hint overwrites the result text. The
            // queue itself is not cleared here.
            curSltSeatId = -1;
            gameTime.SetTipsContentVisible(true);
            if (m_hintCoroutine != null)
            {
                UIManager.instance.StopCoroutine(m_hintCoroutine);
                m_hintCoroutine = null;
            }
            gameTime.SetCarouseText(10190040.GetSafeStr(), false);
        }
        /// <summary>
        /// 开启无限使用角色邀请,测试使用
        /// </summary>
        public bool EnableTestRoleInvite
        {
            // A plain auto-property that nothing in this file reads.
            get;
            set;
        }
        public override void Open(Action closeF, Transform trs, object param)
        {
            // Loads the dialog prefab by name, passing the close callback and parent transform
            // through.
            LoadPrefab("DlgWkGaming", closeF, trs, "");
        }

        public override void Clear()
        {
            // Each timer is removed and its field set to null, so calling Clear twice does nothing
            // more.
            if (mTimerVote != null)
            {
                TimerManager.Instance.RemoveTimer(mTimerVote);
                mTimerVote = null;
            }
            if (mTimer != null)
            {
                TimerManager.Instance.RemoveTimer(mTimer);
                mTimer = null;
            }
            if (nomanateTimer != null)
            {
                TimerManager.Instance.RemoveTimer(nomanateTimer);
                nomanateTimer = null;
            }

            VoteInfo = null;
            VoteInfoParent = null;
            _isPlayingVoteShowAnim = false;
            isPlayingSpine = false;
            isPlayingGetSkillSpine = false;
            _isPlayingSkillSpine = false;
            _canClickForUniqueSeatIds.Clear();
            // Destroys the themed time widget loaded by RefreshGameTime, before the base class
            // clears the rest.
            UnityEngine.Object.Destroy(gameTimeObj);
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            // _resUtility must be set before InitUIObjs, because RefreshGameTime loads the time
            // widget through it.
            _resUtility = Go.GetComponent<ResModuleUtility>();
            InitUIEvent();
            InitUIObjs();

            // 初始化技能处理方法
            InitializeSkillHandlers();

            // 倒计时点击检测计时器
            m_checkTimer = TimerManager.Instance.CreateTimer(TimerType.Interval, true, 1f / 30f, UpdateTimer);
        }


        private void InitUIObjs()
        {
            // Child panel roots 1 and 2 are the record and top info areas.
            recortRootTrans = m_Dlg.relatedChildPanelRoots[1].transform;
            topInfoRootTrans = m_Dlg.relatedChildPanelRoots[2].transform;
            InitUITheme();
            InitUINormal();
            initBctData();
        }


        private void InitUITheme()
        {
            GameObject[] items = m_Dlg.relatedGameObject;
            // rootTimeTrans must be set before InitGameTime, because RefreshGameTime parents the
            // widget under it.
            rootTimeTrans = items[0].transform;
            InitGameTime();
        }

        private void InitGameTime()
        {
            // Loads the widget first, then blanks its texts and hides its tip, time and night
            // background parts.
            RefreshGameTime(null);
            gameTime.SetDayTextTime(string.Empty);
            gameTime.SetNightTextTime(string.Empty);
            gameTime.SetTipsText(string.Empty);
            gameTime.SetTipsContentVisible(false);
            gameTime.SetTimeContentVisible(false);
            gameTime.SetImgBgNightVisible(false);
        }

        private void RefreshGameTime(object obj)
        {
            // Removes any previous widget before loading the prefab named by the room's theme.
            Utils.ClearChild(rootTimeTrans);
            string res = Singleton<RoomMod>.Inst.GetThemeGameTimeName();
            gameTimeObj = _resUtility.LoadPrefab(res, true, false);
            // With no root, the new instance is destroyed and gameTime keeps its previous value.
            if (rootTimeTrans == null)
            {
                GameObject.Destroy(gameTimeObj);
                return;
            }

            // The widget is placed at the root's origin with unit scale, then its GameTimeContent
            // becomes gameTime.
            gameTimeObj.transform.parent = rootTimeTrans;
            gameTimeObj.transform.localPosition = Vector3.zero;
            gameTimeObj.transform.localScale = Vector3.one;
            gameTime = gameTimeObj.GetComponent<GameTimeContent>();
        }
    }
}
