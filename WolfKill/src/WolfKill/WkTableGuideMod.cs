/*
 * Shows first-time-player guide steps at the game table. Each room or table event handler selects
 * rows of ConfTableGuide whose trigger type, board mode, camp or role and the player's own play
 * counts allow them, and queues their sn values. Steps play one at a time: StartPlayGuideStep
 * waits the row's delayTime, shows a text bubble, button highlight animations and audio, and
 * dequeues the next step after showTime plus 0.2. Play counts arrive in OnUserPlayRoleInfo and
 * must be stored before any eligibility check can pass. Flags reset by day-change and snapshot
 * events limit the setting and other-move guides to once per day and force the skill lookup to be
 * rebuilt.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// Module singleton. When IsLuxury is set, Init and Dispose skip every subscription, so no
    /// handler here reacts to events. HandleScPhaseStrDictionaryInfo is public and is not affected
    /// by that check.
    /// </summary>
    public class WkTableGuideMod : IxsaRa.ModuleBase<WkTableGuideMod>
    {
        /// <summary>
        /// Chooses which count in _playTimeData a row's showLimit is compared against in
        /// CheckInGameGuideType. All uses the total game count. ByCamp and ByRole use targetId as
        /// the key and also require it to equal the player's own camp or role.
        /// </summary>
        public enum TargetType
        {
            All = 1,
            // 根据阵营
            ByCamp = 2,
            // 根据角色
            ByRole = 3,
        }

        /// <summary>
        /// Values of a row's tipsTypeId. Each event handler below accepts only rows of its own id,
        /// so a row fires only from the trigger that id belongs to.
        /// </summary>
        public enum TipsTypeId
        {
            RoomGuide = 1,
            FirstDaySetting = 2,
            SelfSpeak = 3,
            InitSkill = 4,
            OtherMove = 5,
            VoteGuide = 6,
            UseSkillResponse = 7,
            NominateStart = 8,
            NominateResp = 9,
            SelfRoleDead = 10,
            CanVoteOnDead = 11,
            SelfSpeakAfterNominate = 12,
            BctVoteGuide = 13,
            NominateSelect = 14
        }

        /// <summary>
        /// When true, OnUserPlayRoleInfo replaces all received counts with zero, so every row whose
        /// showLimit is above zero passes the count check.
        /// </summary>
        private bool TestForceGuide = false;
        /// <summary>
        /// When false, the handlers that check Bct mode return early in that mode. The nominate,
        /// nomination-select, nomination-response and role-death handlers check only this flag, so
        /// they return in every mode.
        /// </summary>
        private bool TestEnableBctGuide = true;
        /// <summary>
        /// Public switch read by PlayGuideAudio. Text and highlights still show when it is false.
        /// </summary>
        public bool IfPlayAudio = true;
        //普通玩家基础引导次数
        private const int GameCountKey = 0;
        // 是否在播放引导中
        public bool InGuideStep = false;

        /// <summary>
        /// Sn values of guide rows waiting to play. AddStepIntoGuide fills it,
        /// OnGuideStepEndToCheckNext takes one at a time, and OnSnapDataChanged empties it.
        /// </summary>
        private Queue<int> _needPlayQueue = new Queue<int>();
        /// <summary>
        /// Hides the current step's text and highlights. Every loaded prefab overwrites it, so
        /// ClearTableGuideRes can remove only the latest timer, while any of them that fires clears
        /// every loader.
        /// </summary>
        private GmTimer _allTimers;
        /// <summary>
        /// Fires showTime + 0.2 after a step appears and starts the next one. Clear removes it, so
        /// no queued step follows on its own.
        /// </summary>
        private GmTimer _nexStepTimers;
        /// <summary>
        /// Timer for the delay before a step appears. Clear removes it together with
        /// _nexStepTimers.
        /// </summary>
        private GmTimer _startDelay;
        /// <summary>
        /// Loaders for the text and highlight prefabs of the current step, released together in
        /// ClearTableGuideRes.
        /// </summary>
        private List<ResLoader> _resLoaders = new List<ResLoader>();

        /// <summary>
        /// Play counts for the current mode. Key GameCountKey (0) holds total games, keys 1 and 3
        /// hold the GoodCount and WolfCount values, and the other keys are role ids; configured
        /// roles never played are filled in as 0. In Bct mode the Bct counts are stored here.
        /// </summary>
        private Dictionary<int, int> _playTimeData = new Dictionary<int, int>();
        /// <summary>
        /// Holds only the non-Bct total under GameCountKey. Room guides read it even in Bct mode.
        /// </summary>
        private Dictionary<int, int> _totalPlayTimeData = new Dictionary<int, int>();
        // 1 房间阶段 自己游戏数量下播放 targetId对应配置表里的RoleBase id 找到对应角色下面的玩家游戏次数
        private Dictionary<int, List<int>> _allGuideData = new Dictionary<int, List<int>>();
        /// <summary>
        /// Maps a skill id to the sn of its InitSkill guide row. GameStartToInitAllSkillData builds
        /// it when first needed.
        /// </summary>
        private Dictionary<int, int> _skillGuideData = new Dictionary<int, int>();
        /// <summary>
        /// Lets CheckOtherMove queue its guides once per day; OnDaysChanged sets it back to true.
        /// </summary>
        private bool OneNight = true;
        /// <summary>
        /// Set when skill id 4 is used in Bct mode. While it is set, OnSelfSpeakToCheckGuide skips
        /// the after-nominate speak guide. CheckOtherMove, OnBctVoteStart, the nomination handlers
        /// and Clear reset it.
        /// </summary>
        private bool _bctIsShowingSelfRepresentation;

        public override void Init()
        {
            // base.Init runs even in luxury mode; only the subscriptions below are skipped.
            base.Init();
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            // Each handler added here must be removed in Dispose with the same delegate, or the
            // module keeps receiving events after disposal.
            MsgHandler.RegisterListener(MsgId.ScwwuserPlayRoleInfo, OnUserPlayRoleInfo);
            Events.TableBoard.OnSnapDataChanged += OnSnapDataChanged;
            Events.TableBoard.OnSkillInfoChanged += CheckSkillInfo;
            Events.TableBoard.OnSpeakNotice += OnSelfSpeakToCheckGuide;
            Events.TableBoard.OnVoteValide += OnVoteGuide;
            Events.TableBoard.OnDaysChanged += OnDaysChanged;
            Events.TablePlayer.OnUseSkill += OnUseSkill;
            Events.TableBoard.OnNominateStart += OnNominateStart;
            Events.TableBoard.OnNominatSelect += OnNominatSelect;
            Events.TableBoard.OnNominateResp += OnNominateResp;
            Events.TableBoard.OnRoleDeath += OnRoleDeath;
            Events.TableBoard.OnBctVoteStart += OnBctVoteStart;
        }

        public override void Dispose()
        {
            base.Dispose();
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            // Mirrors the list in Init. The same IsLuxury check decides both, so subscribing and
            // unsubscribing stay paired.
            MsgHandler.UnRegisterListener(MsgId.ScwwuserPlayRoleInfo, OnUserPlayRoleInfo);
            Events.TableBoard.OnSnapDataChanged -= OnSnapDataChanged;
            Events.TableBoard.OnSkillInfoChanged -= CheckSkillInfo;
            Events.TableBoard.OnSpeakNotice -= OnSelfSpeakToCheckGuide;
            Events.TableBoard.OnVoteValide -= OnVoteGuide;
            Events.TableBoard.OnDaysChanged -= OnDaysChanged;
            Events.TablePlayer.OnUseSkill -= OnUseSkill;
            Events.TableBoard.OnNominateStart -= OnNominateStart;
            Events.TableBoard.OnNominatSelect -= OnNominatSelect;
            Events.TableBoard.OnNominateResp -= OnNominateResp;
            Events.TableBoard.OnRoleDeath -= OnRoleDeath;
            Events.TableBoard.OnBctVoteStart -= OnBctVoteStart;
        }

        public override void Clear()
        {
            base.Clear();
            // Releases shown prefabs and the hide timer first, then the step timers.
            // _needPlayQueue is left as it is, so steps queued earlier can still start when a
            // later AddStepIntoGuide calls OnGuideStepEndToCheckNext.
            ClearTableGuideRes();
            if (_nexStepTimers != null)
            {
                TimerManager.Instance.RemoveTimer(_nexStepTimers);
                _nexStepTimers = null;
            }

            if (_startDelay != null)
            {
                TimerManager.Instance.RemoveTimer(_startDelay);
                _startDelay = null;
            }

            _bctIsShowingSelfRepresentation = false;
            // Reset so that the next AddStepIntoGuide starts playing at once instead of waiting
            // for a timer that no longer exists.
            InGuideStep = false;
        }

        // 检查该条目是否在当前局模式下启用
        private bool IsVaildInCurBoardMode(ConfTableGuide data)
        {
            // An empty validBoardMode means the row applies in every board mode; otherwise the
            // current mode must appear in it. For example, {2, 4} with mode 4 gives true, and with
            // mode 3 gives false.
            var validLength = data.validBoardMode.Length;

            // validBoardMode有数值，则检查当前局模式是否为其中一项
            if (validLength > 0)
            {
                var curBoardMode = IxsaRa.Singleton<RoomMod>.Inst.GetCurBoardMode();
                for (int i = 0; i < validLength; i++)
                {
                    if (data.validBoardMode[i] == curBoardMode)
                        return true;
                }
                return false;
            }

            // validBoardMode未设置，则默认符合
            return true;
        }

        private void InitAllRoomGuideData()
        {
            // Rebuilds the room guides each time counts arrive in the room state. Only RoomGuide
            // rows with targetType All are considered.
            _allGuideData.Clear();
            ConfTableGuide.ForEach(data =>
            {
                if (data.tipsTypeId != (int)TipsTypeId.RoomGuide || data.targetType != (int)TargetType.All)
                {
                    return;
                }

                if (!IsVaildInCurBoardMode(data))
                {
                    return;
                }

                // Uses the non-Bct total: a row with showLimit 3 plays for a player with 2 games
                // and not for one with 3. If no counts were received yet, the key is missing and
                // nothing is queued.
                if (_totalPlayTimeData.TryGetValue(GameCountKey, out var gameCount) &&
                    gameCount < data.showLimit)
                {
                    // Only a seated, non-audience player gets room guides. Rows with targetId 0 go
                    // to everyone; other rows skip the room owner.
                    var selfData =
                        IxsaRa.Singleton<RoomMod>.Inst.GetSeatInfoByUid(Store.userData.uid);
                    if (selfData != null)
                    {
                        if (!selfData.isAudience)
                        {
                            if (data.targetId == 0 || !selfData.RoomOwner)
                            {
                                AddStepIntoGuide(data.sn);
                            }
                        }
                    }
                }
            });
        }

        public void OnUserPlayRoleInfo(object obj)
        {
            // In Bct mode with Bct guides off, the counts are not updated and no room guides are
            // built.
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            // If the message is not SCWWUserPlayRoleInfo, the stored counts stay as they were, but
            // the state-based steps below still run.
            var info = obj as SCWWUserPlayRoleInfo;
            if (info != null)
            {
                _playTimeData.Clear();
                _totalPlayTimeData.Clear();
                // Bct mode stores its own total and camp counts under the same keys, so
                // CheckInGameGuideType needs no mode check.
                if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
                {
                    _playTimeData[GameCountKey] = info.BctTotalCount;
                    _playTimeData[1] = info.BctGoodCount;
                    _playTimeData[3] = info.BctWolfCount;
                }
                else
                {
                    _playTimeData[GameCountKey] = info.TotalCount;
                    _playTimeData[1] = info.GoodCount;
                    _playTimeData[3] = info.WolfCount;
                }

                // The total used by room guides always comes from the non-Bct count.
                _totalPlayTimeData[GameCountKey] = info.TotalCount;

                // Role counts are written after the totals and are keyed by RoleId.
                for (int i = 0; i < info.RolePlayCounts.Count; i++)
                {
                    UserPlayRoleCount data = info.RolePlayCounts[i];
                    _playTimeData[data.RoleId] = data.PlayCount;
                }

                // Fills every configured role missing from the message with 0. A ByRole row for a
                // never-played role then finds its key and passes while showLimit is above 0.
                ConfTableRoleBase.ForEach(data =>
                {
                    if (!_playTimeData.ContainsKey(data.sn))
                    {
                        _playTimeData.Add(data.sn, 0);
                    }
                });

                // Test override: rebuilds both dictionaries with zero counts and drops the
                // received values.
                if (TestForceGuide)
                {
                    _playTimeData.Clear();
                    _playTimeData[GameCountKey] = 0;
                    _playTimeData[1] = 0;
                    _playTimeData[3] = 0;
                    ConfTableRoleBase.ForEach(data =>
                    {
                        if (!_playTimeData.ContainsKey(data.sn))
                        {
                            _playTimeData.Add(data.sn, 0);
                        }
                    });
                    _totalPlayTimeData.Clear();
                    _totalPlayTimeData[GameCountKey] = 0;
                }
            }

            // In the game state, InitedSKill is cleared so the next CheckSkillInfo rebuilds the
            // skill lookup with the new counts. In the room state, room guides are queued right
            // away.
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                InitedSKill = false;
            }

            if (GameState.CurrentState.State == EWKStates.ROOM)
            {
                InitAllRoomGuideData();
            }
        }


        private void OnGuideStepEndToCheckNext()
        {
            // Cleared before dequeuing. StartPlayGuideStep sets it again only when it actually
            // schedules a step.
            InGuideStep = false;
            if (_needPlayQueue.Count <= 0)
            {
                return;
            }

            int sn = _needPlayQueue.Dequeue();
            StartPlayGuideStep(sn);
        }

        private void AddStepIntoGuide(int sn)
        {
            Debugger.Log($"#Guide# AddStepIntoGuide {sn}");
            // Starts playing only when nothing is playing; otherwise the running step's end timer
            // picks this sn up. A duplicate sn is queued and played again.
            _needPlayQueue.Enqueue(sn);
            if (!InGuideStep)
            {
                OnGuideStepEndToCheckNext();
            }
        }

        private void OnSnapDataChanged()
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            // A new snapshot drops the steps still waiting and forces the skill lookup to be
            // rebuilt. A step already scheduled keeps running until its timers end.
            OnGameStartClearQueue();
            InitedSKill = false;
        }

        private void OnGameStartClearQueue()
        {
            _needPlayQueue.Clear();
        }

        public void ClearTableGuideRes()
        {
            // Calls Clear on every loader of the current step, then empties the list and removes
            // the hide timer. Clear and every hide timer call this.
            for (int i = 0; i < _resLoaders.Count; i++)
            {
                _resLoaders[i].Clear();
            }

            _resLoaders.Clear();
            if (_allTimers != null)
            {
                TimerManager.Instance.RemoveTimer(_allTimers);
                _allTimers = null;
            }
        }

        // 播放一个被放入队列播放的引导，轮到时会检查一次当前状态是否合法，否则忽略这个不合法的并且播放一下个
        public void StartPlayGuideStep(int sn)
        {
            // A row that cannot be found, or a missing or dead player during the game, skips
            // straight to the next queued sn. This recurses through such entries until one plays
            // or the queue is empty.
            ConfTableGuide guide = ConfTableGuide.Get(sn);
            if (guide == null)
            {
                OnGuideStepEndToCheckNext();
                return;
            }

            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
                if (self == null||self.IsDead)
                {
                    OnGuideStepEndToCheckNext();
                    return;
                }
            }

            // Set before the delay starts, so AddStepIntoGuide calls during the delay only queue.
            InGuideStep = true;
            int delay = guide.delayTime;
            // The row's text, highlights and audio all start together when the delay ends. The
            // next step waits showTime + 0.2, so showTime 3 gives 3.2 before the queue advances.
            _startDelay = TimerManager.Instance.CreateTimer(TimerType.Normal, false, delay, () =>
            {
                ShowOneGuideText(guide);
                ShowAllGuideHighLight(guide);
                PlayGuideAudio(guide.audioName, guide.audioTime);
                _nexStepTimers = TimerManager.Instance.CreateTimer(TimerType.Normal, false, guide.showTime + 0.2f, () =>
                {
                    OnGuideStepEndToCheckNext();
                });
            });
        }

        // 过程高亮文字只需要生成一个，其他引导全部仅高亮
        private void ShowOneGuideText(ConfTableGuide guide)
        {
            // In Bct mode with Bct guides off, no text is shown; highlights and audio are not
            // checked here.
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            // showText picks the parent and offset through ans. An unknown value returns null and
            // no text is shown. showText 3 marks a settings text.
            GameObject basePos = ans(guide.showText, out var pos);
            if (basePos != null)
            {
                int showTextSn = guide.textId;
                // textId is resolved to a string through WkStrHelper.GetSafeStr, and the text
                // stays for showTime.
                LoadOneGuideText(basePos.transform, "TableGuideText", pos, WkStrHelper.GetSafeStr(showTextSn),
                    guide.showTime
                    , guide.showText == 3
                );
            }
        }

        private void ShowAllGuideHighLight(ConfTableGuide guide)
        {
            // One Spine highlight is loaded for each pair in showEffect, parented to its button
            // and playing the chosen animation.
            List<GuideHighLightData> posData = ShowBtnHighLight(guide);
            for (int i = 0; i < posData.Count; i++)
            {
                GuideHighLightData data = posData[i];
                LoadOneSpineAnimation(data.EffectParent, "GuideSpineBtn", Vector3.zero, guide.showTime,
                    data.EffectName);
            }
        }

        // 高亮按钮方式
        struct GuideHighLightData
        {
            /// <summary>
            /// Animation name played on the highlight's skeleton.
            /// </summary>
            public string EffectName;
            /// <summary>
            /// Button transform the highlight is attached to. It is null for an unknown target
            /// code, and the loaded prefab is then destroyed.
            /// </summary>
            public Transform EffectParent;
        }

        private List<GuideHighLightData> ShowBtnHighLight(ConfTableGuide guide)
        {
            // showEffect is read as pairs of [target, style], and an odd trailing value is
            // ignored. For example, {2, 1, 5, 3} gives the room speak button with animation b and
            // the vote confirm button with animation a.
            int[] hightLight = guide.showEffect;
            List<GuideHighLightData> key = new List<GuideHighLightData>(hightLight.Length / 2);
            for (int i = 0; i < hightLight.Length / 2; i++)
            {
                int index = i * 2;
                int type = hightLight[index];
                GuideHighLightData d = new GuideHighLightData();
                // Style 1 maps to b, style 2 to c, and 3 or any other value to a.
                switch (hightLight[index + 1])
                {
                    case 1:
                        d.EffectName = "b";
                        break;
                    case 2:
                        d.EffectName = "c";
                        break;
                    case 3:
                        d.EffectName = "a";
                        break;
                    default:
                        d.EffectName = "a";
                        break;
                }

                // Target codes pick a button from the room, top-info or gaming dialog. That
                // dialog's _ins is used without a check, so it must exist when the step shows.
                switch (type)
                {
                    //1房间准备
                    case 1:
                        var ben = DlgWkRoom._ins.GetRoomReadyTransform();
                        d.EffectParent = ben;
                        break;
                    //2说话
                    case 2:
                        var xhuaBen = DlgWkRoom._ins.GetSpeakBtnTransform();
                        d.EffectParent = xhuaBen;
                        break;
                    //3设置
                    case 3:
                        var sehzhiBen = DlgWkRoomTopInfo._ins.GetSettingBtnPos();
                        d.EffectParent = sehzhiBen;
                        break;
                    //4说话
                    case 4:
                        var speakBen = DlgWkGaming._ins.GetSpeakBtnPos();
                        d.EffectParent = speakBen;
                        break;
                    //5投票
                    case 5:
                        var voteConf = DlgWkGaming._ins.GetVoteConfirmBtnPos();
                        d.EffectParent = voteConf;
                        break;
                    //6骑士
                    case 6:
                        var RiderDefense = DlgWkGaming._ins.GetRiderFightBtnPos();
                        d.EffectParent = RiderDefense;
                        break;
                    case 7:
                        var tutoil = DlgWkRoomTopInfo._ins.GetTutorialBtnPos();
                        d.EffectParent = tutoil;
                        break;
                    case 8:
                        var priBen = DlgWkGaming._ins.GetPrivateChatBtnPos();
                        d.EffectParent = priBen;
                        break;
                    default:
                        d.EffectParent = null;
                        break;
                }

                key.Add(d);
            }

            return key;
        }

        private void PlayGuideAudio(string audioName, float audioTime = 0)
        {
            if (!IfPlayAudio)
            {
                return;
            }

            if (string.IsNullOrEmpty(audioName))
            {
                return;
            }

            // A positive audioTime goes through CheckAndPlayWkAudioShield with that duration. Zero
            // or less plays the clip directly with PlayAudio.
            if (audioTime > 0)
            {
                // 播放B超引导音频
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudioShield(audioName, audioTime);
            }
            else
            {
                // 播放狼人引导
                IxsaRa.Singleton<WkAudioMod>.Inst.PlayAudio(audioName, 0, true);
            }
        }

        private void LoadOneGuideText(Transform parent, string prefab, Vector3 pos, string showText, float showTime,
            bool isSettingText)
        {
            // The prefab loads asynchronously and the callback places it and starts the hide
            // timer. The loader is kept so ClearTableGuideRes can release it.
            ResLoader _resLoader = ResourceManager.instance.CreateLoader(AssetType.RESOURCE_PREFAB, prefab, prefab,
                delegate(Object obj)
                {
                    GameObject g1 = obj as GameObject;

                    // The parent can be gone when the load finishes. In that case the instance is
                    // destroyed and no hide timer is started.
                    if (parent == null)
                    {
                        Object.Destroy(g1);
                        return;
                    }

                    // Kept inactive while it is reparented and positioned, then activated once the
                    // text is set. The prefab must hold a UIText on its first child and a
                    // highlight image as that child's first child.
                    g1.SetActive(false);
                    g1.transform.SetParent(parent);
                    g1.transform.localScale = Vector3.one;
                    g1.transform.localPosition = pos;
                    g1.transform.GetChild(0).GetComponent<UIText>().text = showText;
                    g1.SetActive(true);
                    //过程中多展示里面的高亮图片
                    g1.transform.GetChild(0).GetChild(0).gameObject.SetActive(isSettingText);

                    // A settings text collapses the top-info extend group while it is shown, and
                    // the hide timer opens the group again.
                    if (isSettingText)
                    {
                        DlgWkRoomTopInfo._ins.OpenOrCloseExtendGroup(false);
                    }

                    _allTimers = TimerManager.Instance.CreateTimer(TimerType.Normal, false, showTime, () =>
                    {
                        ClearTableGuideRes();
                        if (isSettingText)
                        {
                            DlgWkRoomTopInfo._ins.OpenOrCloseExtendGroup(true);
                        }
                    });
                }, false);
            _resLoaders.Add(_resLoader);
        }

        private void LoadOneSpineAnimation(Transform parent, string prefab, Vector3 pos, float showTime,
            string animation)
        {
            ResLoader _resLoader = ResourceManager.instance.CreateLoader(AssetType.RESOURCE_PREFAB, prefab, prefab,
                delegate(Object obj)
                {
                    GameObject ga = obj as GameObject;
                    if (parent == null)
                    {
                        Object.Destroy(ga);
                        return;
                    }

                    // Activated before setup, unlike the text prefab. If the prefab has no
                    // SkeletonGraphic, it is placed but nothing animates.
                    ga.SetActive(true);
                    ga.transform.SetParent(parent);
                    ga.transform.localScale = Vector3.one;
                    ga.transform.localPosition = pos;
                    SkeletonGraphic skeletonGraphic = ga.GetComponent<SkeletonGraphic>();
                    if (skeletonGraphic != null)
                    {
                        // Queues the animation on track 0, looping, with no delay.
                        skeletonGraphic.AnimationState.AddAnimation(0, animation, true, 0);
                    }

                    // Each highlight also sets _allTimers. With the same showTime as the text, the
                    // first of these timers to fire clears every prefab of the step.
                    _allTimers = TimerManager.Instance.CreateTimer(TimerType.Normal, false, showTime, () => { ClearTableGuideRes(); });
                }, false);
            _resLoaders.Add(_resLoader);
        }


        private bool CheckInGameGuideType(ConfTableGuide data)
        {
            // A missing player or a missing count key makes a row ineligible. Rows outside the
            // current board mode are rejected before any count is read.
            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self == null || _playTimeData == null)
            {
                return false;
            }

            if (!IsVaildInCurBoardMode(data))
            {
                return false;
            }

            if (data.targetType == (int) TargetType.All)
            {
                if (!_playTimeData.ContainsKey(GameCountKey))
                {
                    return false;
                }

                // For All, showLimit 5 passes with 4 total games and fails with 5.
                return _playTimeData[GameCountKey] < data.showLimit;
            }
            else if (data.targetType == (int) TargetType.ByCamp)
            {
                if (!_playTimeData.ContainsKey(data.targetId))
                {
                    return false;
                }

                // For ByCamp, the row passes only when the player's camp equals targetId and that
                // camp's count is below showLimit.
                return self.CampType == data.targetId && _playTimeData[self.CampType] < data.showLimit;
            }
            else if (data.targetType == (int) TargetType.ByRole)
            {
                if (!_playTimeData.ContainsKey(data.targetId))
                {
                    return false;
                }

                // For ByRole, the same rule applies, using the player's role id as the key.
                return self.RoleID == data.targetId && _playTimeData[self.RoleID] < data.showLimit;
            }

            // Any other targetType value is ineligible.
            return false;
        }

        private void OnSelfSpeakToCheckGuide(int seatId, long endTime)
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();

            // In Bct mode, the after-nominate speak guide replaces the normal one when
            // ifNominateStage holds, the seat is the player's own and the self-representation flag
            // is off. If no such row is eligible, the normal speak guide below still runs.
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                var phaseMod = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.CurPhaseInfo;
                bool ifNominateStage = phaseMod != null && phaseMod.PhaseTableID == 3140002;
                if (ifNominateStage && (self?.SeatID == seatId) && !this._bctIsShowingSelfRepresentation)
                {
                    Debugger.Log("##Guide## nominate self speak");
                    if (OnNominateSelfSpeakToCheckGuide(seatId, endTime))
                    {
                        return;
                    }
                }
            }

            if (self?.SeatID == seatId)
            {
                int playSn = -1;

                // Picks one row: the kept row is replaced unless its priority is strictly higher,
                // so ties go to the later row. Priorities 5, 3, 5 in ForEach order keep the first,
                // skip the second, then take the third. If the kept row cannot be found, the
                // comparison is false and it is replaced.
                ConfTableGuide.ForEach(data =>
                {
                    if (data.tipsTypeId == (int) TipsTypeId.SelfSpeak && CheckInGameGuideType(data))
                    {
                        if (playSn != -1)
                        {
                            if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                            {
                                return;
                            }
                        }

                        playSn = data.sn;
                    }
                });

                if (playSn != -1)
                {
                    AddStepIntoGuide(playSn);
                }
            }
        }

        private bool OnNominateSelfSpeakToCheckGuide(int seatId, long endTime)
        {
            // Uses the same priority pick as the normal speak guide. It returns true only when a
            // step was queued, which tells the caller to skip the normal guide.
            int playSn = -1;

            ConfTableGuide.ForEach(data =>
            {
                if (data.tipsTypeId == (int) TipsTypeId.SelfSpeakAfterNominate && CheckInGameGuideType(data))
                {
                    if (playSn != -1)
                    {
                        if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                        {
                            return;
                        }
                    }

                    playSn = data.sn;
                }
            });

            if (playSn != -1)
            {
                AddStepIntoGuide(playSn);
                return true;
            }

            return false;
        }

        /// <summary>
        /// False until the skill lookup is built. New counts in the game state and new snapshots
        /// clear it, so the next skill update rebuilds the lookup.
        /// </summary>
        private bool InitedSKill = false;

        private void GameStartToInitAllSkillData()
        {
            // Set first, so the lookup is built only once per reset even when no row qualifies.
            InitedSKill = true;
            _skillGuideData.Clear();
            ConfTableGuide.ForEach(data =>
            {
                if (data.tipsTypeId == (int) TipsTypeId.InitSkill && CheckInGameGuideType(data))
                {
                    // Eligibility is fixed when the lookup is built, using the counts held at that
                    // time. Two eligible rows with the same skillId make Dictionary.Add throw.
                    _skillGuideData.Add(data.skillId, data.sn);
                }
            });
        }

        public void CheckSkillInfo()
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            if (!InitedSKill)
            {
                GameStartToInitAllSkillData();
            }

            // Only the first current skill is looked up; the others in the list get no guide.
            List<SkillMod.SkillInfo> allSkillInfo = IxsaRa.Singleton<SkillMod>.Inst.GetCurSkillInfos();
            if (allSkillInfo != null && allSkillInfo.Count > 0)
            {
                var skillInfo = allSkillInfo[0];
                if (_skillGuideData.ContainsKey(skillInfo.SkillID))
                {
                    // The entry is not removed, so each skill-info change that shows this skill
                    // queues the step again.
                    AddStepIntoGuide(_skillGuideData[skillInfo.SkillID]);
                }
            }
        }

        private void OnUseSkill(SCUseSkillResponse msg)
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            // Skill id 4 in Bct mode sets the self-representation flag that suppresses the
            // after-nominate speak guide.
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && msg.SkillID == 4)
            {
                _bctIsShowingSelfRepresentation = true;
            }

            int playSn = -1;

            ConfTableGuide.ForEach(data =>
            {
                if (data.tipsTypeId == (int) TipsTypeId.UseSkillResponse)
                {
                    if (data.skillId != msg.SkillID)
                    {
                        return;
                    }

                    // param 0 matches any camp; otherwise it must equal the camp in the response.
                    if (data.param != 0 && data.param != msg.CampType)
                    {
                        return;
                    }

                    if (CheckInGameGuideType(data))
                    {
                        if (playSn != -1)
                        {
                            if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                            {
                                return;
                            }
                        }

                        playSn = data.sn;
                    }
                }
            });

            if (playSn != -1)
            {
                AddStepIntoGuide(playSn);
            }
        }

        public void HandleScPhaseStrDictionaryInfo(SCPhaseStrDictionaryInfo info)
        {
            // Only the one string id checked for each mode starts the setting and other-move
            // checks. In Bct mode, TestEnableBctGuide must also be true.
            StrDictionaryInfo dicInfo = info.Info;
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                if (TestEnableBctGuide && dicInfo.StrSn == 10154059) // 你是{0}（{1})
                {
                    FirstDaysSetting(info);
                    CheckOtherMove(info);
                }
            }
            else
            {
                if (dicInfo.StrSn == 10150007) //你是身份
                {
                    FirstDaysSetting(info);
                    CheckOtherMove(info);
                }
            }
        }

        /// <summary>
        /// Limits the first-day setting guide to one attempt per day; OnDaysChanged clears it.
        /// </summary>
        private bool PlayedSetting = false;

        private void FirstDaysSetting(SCPhaseStrDictionaryInfo info)
        {
            if (PlayedSetting)
            {
                return;
            }

            // Set before the day check, so on later days the call only sets the flag.
            PlayedSetting = true;
            if (IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.Days == 1)
            {
                // After 0.5, reads row 6 and queues it only when it is a FirstDaySetting row the
                // player is eligible for.
                TimerManager.Instance.CreateTimer(TimerType.Normal, false, 0.5f, () =>
                {
                    ConfTableGuide data = ConfTableGuide.Get(6);
                    if (data.tipsTypeId == (int) TipsTypeId.FirstDaySetting && CheckInGameGuideType(data))
                    {
                        AddStepIntoGuide(data.sn);
                    }
                });
            }
        }

        private void CheckOtherMove(SCPhaseStrDictionaryInfo info)
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && TestEnableBctGuide)
            {
                // 进入正常阶段
                _bctIsShowingSelfRepresentation = false;
            }

            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self == null)
            {
                return;
            }

            // Only the first call per day goes on. A missing player returns before the flag is
            // cleared, so a later call that day can still run.
            if (!OneNight)
            {
                return;
            }

            OneNight = false;

            // When the roles named in the message do not include the player's role, every eligible
            // OtherMove row is queued, not only the one with the highest priority.
            if (!info.Info.RoleIds.Contains(self.RoleID))
            {
                ConfTableGuide.ForEach(data =>
                {
                    if (data.tipsTypeId == (int) TipsTypeId.OtherMove && CheckInGameGuideType(data))
                    {
                        AddStepIntoGuide(data.sn);
                    }
                });
            }
        }

        private void OnDaysChanged()
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            // Re-enables the once-per-day other-move and setting guides.
            OneNight = true;
            PlayedSetting = false;
        }

        private void OnVoteGuide(List<int> vote, long enTime, List<NominateInfo> info)
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            int playSn = -1;
            ConfTableGuide.ForEach(data =>
            {
                // Takes the highest-priority VoteGuide row, with the same tie rule as the speak
                // guide. The vote list, end time and nominate info are not used.
                if (data.tipsTypeId == (int) TipsTypeId.VoteGuide &&
                    CheckInGameGuideType(data))
                {
                    if (playSn != -1)
                    {
                        if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                        {
                            return;
                        }
                    }

                    playSn = data.sn;
                }
            });

            if (playSn != -1)
            {
                AddStepIntoGuide(playSn);
            }
        }

        private void OnBctVoteStart()
        {
            // 只有B超投票阶段可能被影响
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && !TestEnableBctGuide)
            {
                return;
            }

            int playSn = -1;
            // Only Bct mode picks a row. In other modes playSn stays -1 and nothing is queued.
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                _bctIsShowingSelfRepresentation = false;
                ConfTableGuide.ForEach(data =>
                {
                    // A dead player who still has a vote gets the CanVoteOnDead guide instead of
                    // BctVoteGuide. The choice is recomputed for each row but comes out the same
                    // for all of them.
                    int tipsTypeId = (int) TipsTypeId.BctVoteGuide;
                    var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
                    if (self != null && self.IsDead)
                    {
                        if (IxsaRa.Singleton<BctGameMod>.Inst.isHasVote)
                        {
                            Debugger.Log("##Guide## Vote on self death and has vote");
                            tipsTypeId = (int) TipsTypeId.CanVoteOnDead;
                        }
                    }

                    if (data.tipsTypeId == tipsTypeId && CheckInGameGuideType(data))
                    {
                        if (playSn != -1)
                        {
                            if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                            {
                                return;
                            }
                        }

                        playSn = data.sn;
                    }
                });
            }

            if (playSn != -1)
            {
                AddStepIntoGuide(playSn);
            }
        }

        // 角色提名开始
        private void OnNominateStart(SCNotifyFreeSpeech b)
        {
            // Checks only TestEnableBctGuide and not the game mode, so this runs in every mode
            // while that flag is true.
            if (!this.TestEnableBctGuide)
            {
                return;
            }
            this._bctIsShowingSelfRepresentation = false;

            // 从游戏规则角度来看，玩家即便是中途进入也应该考虑提名出局的情况
            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            // Audience members get no nomination guides.
            if (self != null && !self.IsAudience())
            {
                Debugger.Log("##Guide## nominate start");
                int playSn = -1;

                // 播放引导
                ConfTableGuide.ForEach(data =>
                {
                    if (data.tipsTypeId == (int) TipsTypeId.NominateStart && CheckInGameGuideType(data))
                    {
                        if (playSn != -1)
                        {
                            if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                            {
                                return;
                            }
                        }

                        playSn = data.sn;
                    }
                });

                if (playSn != -1)
                {
                    AddStepIntoGuide(playSn);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as OnNominateStart, but for NominateSelect rows. The selected
        /// value b is not used.
        /// </summary>
        private void OnNominatSelect(int b)
        {
            Debugger.Log("##Guide## nominate Select");
            if (!this.TestEnableBctGuide)
            {
                return;
            }
            this._bctIsShowingSelfRepresentation = false;

            // 从游戏规则角度来看，玩家即便是中途进入也应该考虑提名出局的情况
            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null && !self.IsAudience())
            {
                Debugger.Log("##Guide## nominate start");
                int playSn = -1;

                // 播放引导
                ConfTableGuide.ForEach(data =>
                {
                    if (data.tipsTypeId == (int) TipsTypeId.NominateSelect && CheckInGameGuideType(data))
                    {
                        if (playSn != -1)
                        {
                            if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                            {
                                return;
                            }
                        }

                        playSn = data.sn;
                    }
                });

                if (playSn != -1)
                {
                    AddStepIntoGuide(playSn);
                }
            }
        }

        private void OnNominateResp(SCNominateResp b)
        {
            Debugger.Log("##Guide## nominate Resp");
            if (!this.TestEnableBctGuide)
            {
                return;
            }

            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            // Only the player whose seat the response names gets the guide.
            if (self != null && !self.IsAudience() && self.SeatID == b.SeatId)
            {
                int playSn = -1;

                // 播放引导
                ConfTableGuide.ForEach(data =>
                {
                    if (data.tipsTypeId == (int) TipsTypeId.NominateResp && CheckInGameGuideType(data))
                    {
                        if (playSn != -1)
                        {
                            if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                            {
                                return;
                            }
                        }

                        playSn = data.sn;
                    }
                });

                if (playSn != -1)
                {
                    AddStepIntoGuide(playSn);
                }
            }
        }

        private void OnRoleDeath(int seatId)
        {
            Debugger.Log($"##Guide## OnRoleDeath {seatId}");
            if (!TestEnableBctGuide)
            {
                return;
            }

            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            // Seat ids of 0 or below are ignored. Only the player's own death queues a
            // SelfRoleDead step.
            if (seatId > 0 && self != null && self.SeatID == seatId)
            {
                Debugger.Log("##Guide## OnRoleDeath isSelf");
                int playSn = -1;

                // 播放引导
                ConfTableGuide.ForEach(data =>
                {
                    if (data.tipsTypeId == (int) TipsTypeId.SelfRoleDead && CheckInGameGuideType(data))
                    {
                        if (playSn != -1)
                        {
                            if (ConfTableGuide.Get(playSn)?.priority > data.priority)
                            {
                                return;
                            }
                        }

                        playSn = data.sn;
                    }
                });

                if (playSn != -1)
                {
                    AddStepIntoGuide(playSn);
                }
            }
        }

        /// <summary>
        /// Maps a showText code to a text parent and its local offset, returned through positon.
        /// Codes 1 and 5 depend on whether the room state is current, codes 3 and 4 share the
        /// top-info settings parent, and any other code returns null with a zero offset.
        /// </summary>
        internal static GameObject ans(int sn, out Vector3 positon)
        {
            positon = Vector3.zero;
            switch (sn)
            {
                case 1:
                {
                    if (GameState.CurrentState.State == EWKStates.ROOM)
                    {
                        positon = new Vector3(0, 200f, 0);
                        return DlgWkRoom._ins.GetRoomTextGameObject();
                    }
                    // Outside the room state, the in-game common text parent is used; code 1 gets
                    // a higher offset than code 5.
                    positon = new Vector3(0, 300f, 0);
                    return DlgWkGaming._ins.GetCommonTextPos();
                }
                case 2:
                {
                    positon = new Vector3(0, -155f, 0);
                    return DlgWkGaming._ins.GetProcessTextParent();
                }
                case 3:
                {
                    positon = new Vector3(0, -150f, 0);
                    return DlgWkRoomTopInfo._ins.GetSetTextParent().gameObject;
                }
                case 4:
                {
                    positon = new Vector3(0, -150f, 0);
                    return DlgWkRoomTopInfo._ins.GetSetTextParent().gameObject;
                }
                case 5:
                {
                    if (GameState.CurrentState.State == EWKStates.ROOM)
                    {
                        positon = new Vector3(0, 200f, 0);
                        return DlgWkRoom._ins.GetRoomTextGameObject();
                    }
                    positon = new Vector3(0, 220f, 0);
                    return DlgWkGaming._ins.GetCommonTextPos();
                }
                default:
                    return null;
            }
        }
    }
}
