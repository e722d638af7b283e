/*
 * Drives the in-game voice, hint and police-badge parts of the wolf-kill gaming dialog through one
 * shared static instance. The speak button works in one of two modes chosen by the table's speak
 * type. In hold mode the press and release handlers open and close the mic, and
 * `_isPressHoldState` stops repeated events from acting twice. In click mode each click toggles
 * the mic based on `mSpeakstatus`. Server payloads arrive as `object` event arguments and are cast
 * before use. They drive the skill-gain spine animation, the role-invite responses with their
 * barrages, and the per-seat police, PK and join-police icons. Game stage changes go through
 * `GameStageInfo`, whose setter calls back into the shared instance.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Serialization;
using WolfKill.Config;
using Object = UnityEngine.Object;

namespace WolfKill
{
    public partial class DlgWkGaming : DlgBase
    {
        /// <summary>
        /// Shared instance of the dialog; `GameStageInfo`'s setter calls `SetGameStageAction` on
        /// this instance, not on whichever object owns the stage info.
        /// </summary>
        public static DlgWkGaming _ins = new DlgWkGaming();
        private bool TestUseNewHintClear = true;
        private List<GameObject> _allFlyItem = new List<GameObject>();

        #region AudioHint 与聊天记录共用提示信息部分

        private List<GameObject> HintObj = new List<GameObject>();

        /// <summary>
        /// Holds a spawned hint object together with the skill id, clear type and seat id it was
        /// created for.
        /// </summary>
        class HintRecord
        {
            /// <summary>
            /// The hint GameObject this record belongs to.
            /// </summary>
            public GameObject hintGo;
            public int skillId;
            public int clearType;
            public int seatId;

            public HintRecord(GameObject hintGo, int skillId, int clearType, int seatId)
            {
                this.hintGo = hintGo;
                this.skillId = skillId;
                this.clearType = clearType;
                this.seatId = seatId;
            }
        }
        private List<HintRecord> _hintRecordList = new List<HintRecord>();

        private Queue<HintInfo> m_hintQueue = new Queue<HintInfo>();
        private Queue<HintInfo> m_compareQueue = new Queue<HintInfo>();

        #endregion

        private List<ResLoader> _resLoaders = new List<ResLoader>();

        //界面显示状态结构体
        enum EGameStage
        {
            NONE,
            SKILL, //技能选座界面
            VOTE, //投票界面
            PoliceChooseSpeak, //警长选择界面
            TrialVote, // 放逐投票
            Nominate, // 出局提名
            /// <summary>
            /// `NOMINATING` has the same value as `Nominate`, so the two names cannot be separate
            /// cases in one switch.
            /// </summary>
            NOMINATING = Nominate, // 提名中：可选座位
            /// <summary>
            /// `NOMINATE` has the same value as `NONE`, so a stage set to `NOMINATE` compares equal
            /// to `NONE` and behaves as "no selection".
            /// </summary>
            NOMINATE = NONE, // 提名结束：回到无选择
        }

        /// <summary>
        /// Holds the current UI stage plus its parameters; assigning `GameStage` stores the value
        /// and then immediately runs `SetGameStageAction`.
        /// </summary>
        class GameStageInfo
        {
            private EGameStage _gameStage;

            public EGameStage GameStage
            {
                get => _gameStage;
                // The action fires on every assignment, even when the value does not change.
                // Callers therefore set `Params` and `SeatID` first, as `DestroyOrGivePolice`
                // does, so they are in place when the action runs.
                set
                {
                    _gameStage = value;
                    _ins.SetGameStageAction();
                }
            }

            public object Params;
            /// <summary>
            /// -1 is the default meaning no seat is chosen.
            /// </summary>
            public int SeatID = -1;
        }

        private GameStageInfo _mGameStageInfo = new GameStageInfo();

        private delegate void SkillHandler();

        /// <summary>
        /// -1 means no seat is currently selected.
        /// </summary>
        private int curSltSeatId = -1;
        /// <summary>
        /// Keyed by seat id; the initial capacity of 12 only preallocates and does not cap the
        /// number of seats.
        /// </summary>
        private Dictionary<int, GameObject> mPlayerItemList = new Dictionary<int, GameObject>(12);
        private Dictionary<int, GamePlayerUIData> mPlayerUIDataDic = new Dictionary<int, GamePlayerUIData>(12);
        private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();
        public Dictionary<int, int> seatTagDic = new Dictionary<int, int>();
        private List<int> mCanClickLst = new List<int>();
        private List<int> _canClickForUniqueSeatIds = new List<int>();

        /// <summary>
        /// Release handler for hold-to-speak mode. It returns early when the mic feature is off
        /// (`SelfOpenMicing` &lt;= 0) or when no hold is active, so a release without a matching
        /// press does nothing.
        /// </summary>
        private void OnSpeakBtnPressHoldEnd(int a, object b)
        {
            //非陪玩模式未启用语音功能，不处理
            if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing <= 0)
                return;

            if (!_isPressHoldState)
                return;
            // The hold flag is cleared before the mode check, so a release still resets it even if
            // the mode has switched to click in the meantime.
            _isPressHoldState = false;

            if (!_isPressHoldSpeak)
            {
                return;
            }

            // The close sequence plays the end sound, sets the button to off, closes the Agora mic
            // and dispatches `XunfeiOpenMic` with 0; the matching open sequence dispatches 1.
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_speakTouchEnd);
            SetSpeakButtonStatus(false);
            IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleCloseAgoraMic();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("XunfeiOpenMic", 0);
        }

        /// <summary>
        /// Press handler for hold-to-speak mode. It mirrors the release handler, and the
        /// `_isPressHoldState` guard makes repeated hold events open the mic only once per press.
        /// </summary>
        private void OnSpeakBtnPressHold(int a, object b)
        {
            //非陪玩模式未启用语音功能，不处理
            if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing <= 0)
                return;

            if (!_isPressHoldSpeak)
            {
                return;
            }

            if (_isPressHoldState)
                return;

            _isPressHoldState = true;
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_speakTouchStart);
            SetSpeakButtonStatus(true);
            IxsaRa.Singleton<TableBoardMod>.Inst.SetClickSpeakReq();
            IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleOpenAgoraMic();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("XunfeiOpenMic", 1);
        }

        /// <summary>
        /// Click handler for tap-to-speak mode; it is ignored in hold mode so that only the hold
        /// handlers control the mic there.
        /// </summary>
        private void OnSpeakBtnClick(int a, object b)
        {
            //非陪玩模式未启用语音功能，不处理
            if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing <= 0)
                return;

            if (_isPressHoldSpeak)
            {
                return;
            }

            // Status 2 leads to the open sequence and any other status leads to the close
            // sequence. For example, tapping with status 2 plays the start sound and dispatches
            // `XunfeiOpenMic` 1.
            if (mSpeakstatus == 2)
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_speakTouchStart);
                SetSpeakButtonStatus(true);
                IxsaRa.Singleton<TableBoardMod>.Inst.SetClickSpeakReq();
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleOpenAgoraMic();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("XunfeiOpenMic", 1);
            }
            else
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_speakTouchEnd);
                SetSpeakButtonStatus(false);
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleCloseAgoraMic();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("XunfeiOpenMic", 0);
            }
        }

        private readonly string kTextDay = WkStrHelper.GetSafeStr(10190036);
        private readonly string kTextNight = WkStrHelper.GetSafeStr(10190037);
        private readonly string kTextHeart = WkStrHelper.GetSafeStr(10160200);

        /// <summary>
        /// Shows and configures the speak button when the mic feature is on and speaking is not
        /// automatic. When the feature is on and speaking is automatic, the UI is left unchanged.
        /// When the feature is off, the status is reset to 2 and the button root is hidden.
        /// </summary>
        private void ShowGameSpeakUI()
        {
            //非陪玩模式未启用语音功能，不处理
            if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing > 0)
            {
                int gameSpeakType = IxsaRa.Singleton<TableBoardMod>.Inst.GetGameSpeakType();
                bool isAutoSpeakType = IxsaRa.Singleton<TableBoardMod>.Inst.IsGameSpeakAuto();
                if (!isAutoSpeakType)
                {
                    Utils.SafeActive(mSpeakRoot, true);
                    // Speak type 1 selects hold-to-speak; any other value selects tap-to-speak.
                    _isPressHoldSpeak = gameSpeakType == 1;
                    mSpeakText.SetText(_isPressHoldSpeak ? "按住发言" : "点击发言");
                    if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfCanOpenMic)
                    {
                        //如果是警征选举阶段，需要特殊处理一下
                        if (mSpeakstatus == 1)
                        {
                            mWaveGo.SetActive(true);
                            imgMicObj.SetActive(false);
                        }
                        else
                        {
                            // In the other statuses hold mode shows the wave and tap mode shows
                            // the mic icon, so exactly one of the two is visible.
                            mWaveGo.SetActive(_isPressHoldSpeak);
                            imgMicObj.SetActive(!_isPressHoldSpeak);
                        }
                    }
                    else
                    {
                        // When the player cannot open the mic, only the idle mic icon is shown.
                        imgMicObj.SetActive(true);
                        mWaveGo.SetActive(false);
                    }

                    return;
                }
            }
            else
            {
                mSpeakstatus = 2;
                Utils.SafeActive(mSpeakRoot, false);
            }
        }

        /// <summary>
        /// Unlike `ShowGameSpeakUI`, this always resets the status to 2 and the idle mic icon. It
        /// recomputes the mode from the speak type even in automatic mode, where the button root is
        /// hidden.
        /// </summary>
        private void ReloadGameSpeakUI()
        {
            int gameSpeakType = IxsaRa.Singleton<TableBoardMod>.Inst.GetGameSpeakType();
            bool isAutoSpeakType = IxsaRa.Singleton<TableBoardMod>.Inst.IsGameSpeakAuto();
            _isPressHoldSpeak = gameSpeakType == 1;
            mSpeakText.SetText(_isPressHoldSpeak ? "按住发言" : "点击发言");
            mSpeakstatus = 2;
            if (!isAutoSpeakType)
            {
                // In manual mode the button is visible only while the mic feature is on.
                mSpeakRoot.SetActive(IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing > 0);
                imgMicObj.SetActive(true);
                mWaveGo.SetActive(false);
            }
            else
            {
                mSpeakRoot.SetActive(false);
            }
        }

        #region 陪玩开麦相关

        /// <summary>
        /// 监听发言类型变更
        /// </summary>
        private void RefreshSpeakTypeState(object b)
        {
            // A null event payload is ignored; otherwise the payload's content is not read and the
            // current speak type is queried instead.
            if (b == null)
            {
                return;
            }

            bool isAutoSpeakType = IxsaRa.Singleton<TableBoardMod>.Inst.IsGameSpeakAuto();
            // Switching to manual speaking closes an open mic so the player must press or tap
            // again. Switching to automatic opens it. Both happen only while the mic feature is
            // on.
            if (!isAutoSpeakType && IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing > 0)
            {
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleCloseAgoraMic();
            }
            else if (isAutoSpeakType && IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing > 0)
            {
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleOpenAgoraMic();
            }

            // The speak UI is reloaded only when `_isClickDrawBtn` is false.
            if (!_isClickDrawBtn)
            {
                ReloadGameSpeakUI();
            }
        }

        #endregion

        /// <summary>
        /// 处理比赛举报
        /// </summary>
         void OpenJinbiaosai_jb_sh(object obj)
        {
            Debugger.LogError("=============收到玩家审核举报消息========2222222222=======");
            if (obj == null)
            {
                return;
            }

            // The `as` cast yields null for any payload of another type, and that null is passed
            // on to `PreOpen`.
            var buildingCommonInfo = obj as SCContestComplaintResp;
            DlgWKJInBiaoSai_Shenhe._ins.PreOpen(null, null, buildingCommonInfo);
        }

        private void ShowRecordDlg(object O)
        {
            // The payload is ignored; the record dialog opens only once this dialog's `m_Dlg`
            // exists.
            if (m_Dlg == null)
            {
                return;
            }

            DlgWkRecord._ins.Open(null, recortRootTrans);
        }

        public GameObject GetProcessTextParent()
        {
            // The position getters below all return null while the dialog is closed; this one also
            // returns null when `gameTime` is missing.
            if (!_ins.m_OnOpen || gameTime == null)
                return null;
            return gameTime.TipsContent;
        }


        //拿到说话按钮 资源 
        public Transform GetSpeakBtnPos()
        {
            if (!_ins.m_OnOpen)
                return null;
            return mSpeakRoot.transform.GetChild(0);
        }

        //拿到投票按钮 资源 
        public Transform GetVoteConfirmBtnPos()
        {
            if (!_ins.m_OnOpen)
                return null;
            return mGameActionRoot.ConfirmGameObject.transform;
        }

        public Transform GetRiderFightBtnPos()
        {
            if (!_ins.m_OnOpen)
                return null;
            return fightBtn.transform;
        }

        //拿到 文本提示框
        public GameObject GetCommonTextPos()
        {
            if (!_ins.m_OnOpen)
                return null;
            // Returns the grandparent of the skip-speak button, which holds the common text
            // prompt.
            return skipSpeakBtn.transform.parent.parent.gameObject;
        }

        //拿到密聊按钮 资源 
        public Transform GetPrivateChatBtnPos()
        {
            if (!_ins.m_OnOpen)
                return null;
            return _privateChatEnterBtnGo.transform;
        }

        private void OnPirvateChatBtnClick(int a, object b)
        {
            DlgWKGamingPrivateChat._ins.Open();
        }

        /// <summary>
        /// The private-chat entry is shown only in the Bct game type and only for a seated player
        /// who is not in the audience. `SpawnGo` runs each time the entry is shown.
        /// </summary>
        private void CheckShowPrivateChatEnter()
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                TablePlayer curPlayer = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
                if (curPlayer != null && !curPlayer.IsAudience())
                {
                    _privateChatEnterBtnGo.SetActive(true);
                    _privateChatEnterBtnGo.GetComponent<WkSpawnPrefab>().SpawnGo();
                }
                else
                {
                    _privateChatEnterBtnGo.SetActive(false);
                }
            }
            else
            {
                _privateChatEnterBtnGo.SetActive(false);
            }
        }

        private void OnShowPartnershipList(SCHandingResultShow result)
        {
            DlgWKShowLovers._ins.Open(null, recortRootTrans, result);
        }

        #region 狼美人魅惑技能处理

        private void OnMuteSeat(object obj)
        {
            // The payload is unboxed to `int`: a null payload throws `NullReferenceException` and
            // a non-int payload throws `InvalidCastException`.
            int seatId = (int) obj;
            GamePlayerUIData uiData = GetPlayerDataBySeatId(seatId);
            if (uiData != null)
                uiData.SetMute(true);
        }

        #endregion

        #region 不屈技能表现

        private void OnShowGetSkillSpine(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // Non-null payloads of another type are also dropped.
            var schMsg = obj as SCHeadIconMiniText;
            if (schMsg == null)
            {
                return;
            }

            ShowGetSkillObj(schMsg.SeatId, schMsg.Str);
        }

        private void ShowGetSkillObj(int seatId, string desc)
        {
            // A new request is dropped, not queued, while a skill-gain animation is still playing.
            if (isPlayingGetSkillSpine)
            {
                return;
            }

            bool isLeft = IxsaRa.Singleton<RoomMod>.Inst.CheckSeatIDIsLeft(seatId);
            SetGetSkillSpineText(seatId, desc);
        }

        private void SetGetSkillSpineText(int seatId, string txtStr)
        {
            bool isLeft = IxsaRa.Singleton<RoomMod>.Inst.CheckSeatIDIsLeft(seatId);
            // The left or right node set, and spine animation "A" or "B", is chosen from the side
            // of the table the seat is on.
            GameObject nodeObj = isLeft ? _getSkillObj_L : _getSkillObj_R;
            UIText uiText = isLeft ? _getSkillText_L : _getSkillText_R;
            UIWkCarouselText rollingText = isLeft ? _getSkillRollingText_L : _getSkillRollingText_R;
            Spine.AnimationState animState = isLeft ? _getSkillAnimState_L : _getSkillAnimState_R;
            string animName = isLeft ? "A" : "B";
            
            Transform parent = GetPlayerDataBySeatId(seatId).rootTrans.transform;
            // The node is reparented under the seat's root and zeroed, so the animation plays on
            // that seat.
            nodeObj.transform.parent = parent;
            nodeObj.transform.localPosition = Vector3.zero;
            uiText.SetText(txtStr);
            nodeObj.SetActive(true);
            // The same text goes to both the static label and the rolling text component.
            rollingText.SetTextStr(txtStr, 1);
            PlayGetSkillSpine(animState, animName);
        }

        private void PlayGetSkillSpine(Spine.AnimationState animState, string animName)
        {
            // The flag is set before the track starts so that `ShowGetSkillObj` rejects
            // overlapping requests.
            isPlayingGetSkillSpine = true;
            // Plays on track 0 without looping, so `Complete` fires once per play.
            currentTrack = animState.SetAnimation(0, animName, false);
            currentTrack.Complete += OnGetSkillAnimationComplete;
        }

        private void OnGetSkillAnimationComplete(Spine.TrackEntry trackEntry)
        {
            // Only the completion of the latest track clears state. Both side nodes are hidden
            // because it is not recorded which side played.
            if (trackEntry == currentTrack)
            {
                currentTrack.Complete -= OnGetSkillAnimationComplete;
                _getSkillObj_L.SetActive(false);
                _getSkillObj_R.SetActive(false);
                isPlayingGetSkillSpine = false;
            }
        }
        #endregion

        #region 520技能测试和表现

        private void OnNowSpeakSeatChange(object obj)
        {
            object[] self = obj as object[];
            // The payload is read as an `object[]` whose first element is the new speaker's seat
            // id.
            if (self.Length < 1)
                return;
            int nowSpeakSeatId = (int)self[0];

            //技能交互失效
            if (mGameStageInfo.GameStage == EGameStage.SKILL && IxsaRa.Singleton<SkillMod>.Inst.InUseRoleInviteSkill)
            {
                CancelSkillAction();
            }

            //如果当前说话的座位和响应技能的目标座位，一致则显示技能
            CheckShowHideRoleInviteSkillBtn(nowSpeakSeatId);

            //回应技能响应
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIs520())
            {
                PBTimeStageEnum time = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.TimeStage;
                // Earlier response effects are stopped, and the test path runs, only for a
                // positive seat id.
                if (nowSpeakSeatId > 0)
                {
                    Debugger.Log($"StopAllRoleInviteResponse OnNowSpeakSeatChange {nowSpeakSeatId}");
                    StopAllRoleInviteResponse();

                    //次技能测试代码
                    if (EnableTestRoleInvite && time == PBTimeStageEnum.Heart)
                    {
                        TestRoleInvite(nowSpeakSeatId);
                    }
                }

            }
        }

        /// <summary>
        /// Only the first current skill is considered, and only when its config has
        /// `targetSelectType` 3. The button is shown when the speaker is a valid target and hidden
        /// otherwise.
        /// </summary>
        public void CheckShowHideRoleInviteSkillBtn(int speakingSeatId)
        {
            var skillInfos = IxsaRa.Singleton<SkillMod>.Inst.GetCurSkillInfos();
            if (skillInfos != null && skillInfos.Count > 0)
            {
                var skillInfo = skillInfos[0];
                var skillConfig = ConfTableRoleSkill.Get(skillInfo.SkillID);
                if (skillConfig != null && skillConfig.targetSelectType == 3)
                {
                    int seatId = speakingSeatId;
                    if (IsCanRoleInviteSeat(seatId, skillInfo))
                    {
                        //拥有当前演讲的座位id，备使用相同的技能时，显示技能按钮
                        if (IxsaRa.Singleton<SkillMod>.Inst.IsRoleInviteSkill(skillInfo.SkillID))
                        {
                            HandleRoleInviteSkill();
                        }
                    }
                    else
                    {
                        if (IxsaRa.Singleton<SkillMod>.Inst.IsRoleInviteSkill(skillInfo.SkillID))
                        {
                            HideRoleInviteSkill();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the seat is in the skill's valid list, is positive, is not the
        /// player's own seat and has a player. For example, with own seat 3 and valid seats {3, 5}:
        /// seat 3 gives false, and seat 5 gives true if a player sits there.
        /// </summary>
        public bool IsCanRoleInviteSeat(int seatID, SkillMod.SkillInfo skillInfo)
        {
            if (skillInfo.RoleInviteValidSeatIDs == null)
            {
                return false;
            }

            if (!skillInfo.RoleInviteValidSeatIDs.Contains(seatID))
            {
                return false;
            }

            var player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatID);
            if (seatID > 0 && seatID != IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.SeatID && player != null)
            {
                return true;
            }

            return false;
        }

        //技能响应弹幕
        void OnShowRoleInviteResponse(object obj)
        {
            SCRoleInviteResponse skillResp = obj as SCRoleInviteResponse;
            if (skillResp != null)
            {
                // When this player is the one responding, both the fight and role-invite skills
                // are disabled for them.
                if (skillResp.SeatId == IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.SeatID) //使用技能的是当前玩家自己，禁用技能图标
                {
                    _canUseFightSkill = false;
                    _canUseRoleInviteSkill = false;
                }

                // The animation and barrages play only when the response targets the seat that is
                // speaking now.
                if (skillResp.TargetSeatId == IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat) //只有响应的玩家才允许
                {
                    GamePlayerUIData uiData = GetPlayerDataBySeatId(skillResp.SeatId);
                    if (uiData != null)
                    {
                        uiData.PlayRoleInviteStart();
                        var player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(skillResp.SeatId);
                        if (player != null)
                        {
                            string msg = string.Format(WkStrHelper.GetSafeStr(10160271), skillResp.SeatId, skillResp.TargetSeatId);
                            // Three identical barrage events are dispatched for each response.
                            for (int i = 0; i < 3; i++)
                            {
                                PlayClientSkillBarrage(skillResp.SeatId, msg, player.HeadIcon, string.Empty);
                            }
                        }
                    }
                }
            }
        }

        //测试技能响应代码
        private void TestRoleInvite(int nowSpeakSeatId)
        {
            // Earlier pending test timers are cleared first, so a speaker change does not stack
            // timers from the previous speaker.
            ClearTestRoleInviteTimers();
            if (_testRoleInviteTimerList == null)
            {
                _testRoleInviteTimerList = new List<GmTimer>();
            }
            foreach (var playerUIData in mPlayerUIDataDic.Values)
            {
                // Each seat with a positive id is picked at random, with roughly half chance.
                if (RandomHelper.Get(0, 100) < 50)
                {
                    if (playerUIData.thisSeatId > 0)
                    {
                        // The delay is converted from milliseconds to seconds; for example, a draw
                        // of 1250 gives 1.25 s.
                        float waitTime = (float)(RandomHelper.Get(500, 2000)) / 1000.0f;
                        var timer = TimerManager.Instance.CreateTimer(TimerType.TimeOut, false, waitTime, () =>
                        {
                            // The lambda captures this loop's `playerUIData`, so each timer plays
                            // on its own seat.
                            TestPlayRoleInvite(playerUIData, nowSpeakSeatId);
                        });
                        _testRoleInviteTimerList.Add(timer);
                    }
                }
            }
        }

        private void TestPlayRoleInvite(GamePlayerUIData playerUIData, int nowSpeakSeatId)
        {
            playerUIData.PlayRoleInviteStart();
            var player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(playerUIData.thisSeatId);
            if (player != null)
            {
                string msg = string.Format(WkStrHelper.GetSafeStr(10160271), playerUIData.thisSeatId, nowSpeakSeatId);
                for (int i = 0; i < 3; i++)
                {
                    PlayClientSkillBarrage(playerUIData.thisSeatId, msg, player.HeadIcon, string.Empty);
                }
            }
        }

        /// <summary>
        /// Ends the role-invite animation on every seat's UI data.
        /// </summary>
        private void StopAllRoleInviteResponse()
        {
            foreach (var playerUIData in mPlayerUIDataDic.Values)
            {
                playerUIData.PlayRoleInviteEnd();
            }
        }

        private void PlayClientSkillBarrage(int seatId, string text, string headIcon, string headBoxIcon)
        {
            var data = new ILCode.WolfKill.UI.WkClientBarrageData();
            data.seatId = seatId;
            data.text = text;
            data.headIcon = headIcon;
            data.headBoxIcon = headBoxIcon;
            // The barrage is not drawn here; it is handed on through the
            // `ShowRoleInviteClientBarrage` event.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShowRoleInviteClientBarrage", data);
        }

        #endregion

        private List<GameObject> _skillSpineGoList = new List<GameObject>();
        private Dictionary<int, GameObject> _allSkillChooseFrame = new Dictionary<int, GameObject>();
        private Dictionary<int, GameObject> _allChooseSpineDic = new Dictionary<int, GameObject>();
        private List<GameObject> _allOutEffect = new List<GameObject>();

        #region 警长警徽相关
        #region 警长警徽声明
        //警徽状态 
        private bool CanBoom
        {
            get
            {
                return _canBoom;
            }
            // The setter forwards the value to `_policeRoot`; writing `_canBoom` directly would
            // leave the police UI out of sync.
            set
            {
                _canBoom = value;
                _policeRoot.SetCanBoom(_canBoom);                
            }
        }
        #endregion

        #region 警长处理


        /// 是否销毁警徽 或是转警徽
        private void DestroyOrGivePolice()
        {
            // `Params` is set before the stage so the choosable seats are already in place when
            // `SetGameStageAction` runs.
            mGameStageInfo.Params = IxsaRa.Singleton<WkPoliceMod>.Inst.CanChooseSeatIds;
            mGameStageInfo.GameStage = EGameStage.PoliceChooseSpeak;
        }

        #endregion


        private void ClearAllPkIcon()
        {
            // Clears PK icons on every seat; the third argument is always true here, whatever side
            // the seat is on.
            foreach (var kv in mPlayerUIDataDic)
            {
                GamePlayerUIDataPoliceHelper.SetPolicePk(kv.Value, false, true);
            }
        }

        private void ClearAllJoinPoliceIcon()
        {
            foreach (var info in mPlayerUIDataDic)
            {
                GamePlayerUIDataPoliceHelper.SetJoinPoliceIcon(info.Value, false, true);
            }
        }

        /// <summary>
        /// 上警玩家座位显示上墙
        /// </summary>
        public void OnSetSCSuperiorPolice(List<int> seatIds)
        {
            // Updates every seat, so seats missing from `seatIds` have their join-police icon
            // turned off.
            foreach (var info in mPlayerUIDataDic)
            {
                GamePlayerUIDataPoliceHelper.SetJoinPoliceIcon(info.Value, seatIds.Contains(info.Key), IxsaRa.Singleton<TablePlayerMod>.Inst.CheckSeatIDIsLeft(info.Key));
            }
        }

        /// <summary>
        /// 警长ICON 显示
        /// </summary>
        public void OnSCPublishPoliceInfo(int seatId)
        {
            // 播放警长动画
            if (mPlayerItemList.TryGetValue(seatId, out var go))
            {
                // The effect is parented by finding the "Boot" object by name on each call.
                PlayPolicePublishEffect(GameObject.Find("Boot").transform, "skillPerformance_BecomeSheriff_jinghui_1", 2f, go.transform);
            }

            ClearAllPkIcon();
            ClearAllJoinPoliceIcon();
        }

        /// <summary>
        ///  显示 警长ICON
        /// </summary>
        public void SetShowPoliceIcon()
        {
            // Only the seat equal to `PoliceSeat` shows the icon; all other seats are turned off.
            int policeSeat = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.PoliceSeat;
            foreach (var info in mPlayerUIDataDic)
            {
                GamePlayerUIDataPoliceHelper.SetPoliceIcon(info.Value, info.Key == policeSeat, IxsaRa.Singleton<TablePlayerMod>.Inst.CheckSeatIDIsLeft(info.Key));
            }
        }

        /// <summary>
        /// 警徽丢失回调
        /// </summary>
        public void OnSCBadgeLossInfo()
        {
            // Plays the broken-badge effect, offset by -0.5 on z, and then removes all
            // badge-related icons.
            _ins.PlayEffectAtHead(GameObject.Find("Boot").transform, "skillPerformance_NoSherif_jinghui_sui_3", 2f, new Vector3(0, 0, -0.5f));

            ClearAllPkIcon();
            ClearAllJoinPoliceIcon();
            // This loop reads `GamePlayerUIData` from each player item, unlike the other loops,
            // which use `mPlayerUIDataDic`.
            foreach (var info in mPlayerItemList)
            {
                GamePlayerUIDataPoliceHelper.SetPoliceIcon(info.Value.gameObject.GetComponent<GamePlayerUIData>(), false, true);
            }
        }

        /// <summary>
        /// 显示 PK警徽
        /// </summary>
        public void OnScPolicePkInfo(List<int> seatIds)
        {
            // Shows the PK badge on the listed seats and removes it from every other seat.
            foreach (var info in mPlayerUIDataDic)
            {
                GamePlayerUIDataPoliceHelper.SetPolicePk(info.Value, seatIds.Contains(info.Key),
                    IxsaRa.Singleton<TablePlayerMod>.Inst.CheckSeatIDIsLeft(info.Key));
            }
        }
        
        /// <summary>
        /// 流水
        /// </summary>
        public void OnSCPoliceWaterBreak(List<int> seatIds)
        {
            // Marks the listed seats with the water-break state and unmarks all others.
            foreach (var info in mPlayerUIDataDic)
            {
                GamePlayerUIDataPoliceHelper.SetCPoliceWaterBreak(info.Value, seatIds.Contains(info.Key));
            }
        }
        #endregion
    }
}
