/*
 * Shows a skill use on the game table: selection frames and spines over seats, hint bubbles,
 * flying action messages and the police badge publish effect. OnUseSkill stores the server
 * response in InShowSkill, which every later step reads, then runs special-case handling, bubbles
 * and a delayed, timer-driven launch of fly items toward the target seats. Each prefab is loaded
 * through a ResourceManager loader kept in _resLoaders, and each created object goes into a
 * collection: the frame and spine dictionaries keyed by seat, _allOutEffect or _allFlyItem.
 * CleatFlyAnimationItem nulls InShowSkill and removes the timers, objects and loaders. The two
 * shared timer fields hold only the most recently created timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using LitJson;
using System;
using Spine.Unity;
using Spine;
using DG.Tweening;
using Cinemachine;
using WolfKill.Config;

namespace WolfKill
{
    public partial class DlgWkGaming : DlgBase
    {
        /// <summary>
        /// Holds the pending timer of PlayPolicePublishEffect, LoadFlyImage or SetFlyAnimation,
        /// whichever was created last; ClearTimer removes the one stored here.
        /// </summary>
        private GmTimer _flyAnimationTimer;
        /// <summary>
        /// The skill response being shown; null means no skill display is active, and most methods
        /// below return early in that case.
        /// </summary>
        private SCUseSkillResponse InShowSkill;
        private bool _isPlayingSkillSpine;
        private GmTimer _delayDestroySkillSpineGoTimer;
        /// <summary>
        /// skillSignRemoveType of the shown skill's config; in the old hint mode ClearHintObj only
        /// clears when asked for this type or for -1.
        /// </summary>
        private int ClearHintType;
        /// <summary>
        /// Starts at the number of target seats of the shown skill and drops by one for each target
        /// that gets no fly item.
        /// </summary>
        private int FinishCount;
        private Coroutine _delayClearHintForSkillEndCo;
        private Coroutine _delayClearSkillSpineCo;
        private GmTimer _clearAllOutTimer;
        private List<int> SkillChooseCount;
        private GmTimer mTimer;
        private GmTimer mTimerVote;
        private GmTimer nomanateTimer;
        private const int MAX_PLAYER = 12;
        private bool _canUseFightSkill;
        private bool _canUseRoleInviteSkill;
        private bool showFightTip;
        private Dictionary<int, SkillHandler> _skillHandlers;
        private HintInfo m_currHintInfo;
        private bool m_isHintDisplaying;
        private string m_newPhaseShowText;
        private string m_lastPhaseShowText;
        private bool m_isCutdownTimeVisible;
        private bool m_isCutdownVoteTimeVisible;
        private Action<float> m_audioAction;
        private Coroutine m_hintCoroutine;
        private GmTimer m_checkTimer;
        private List<GmTimer> _testRoleInviteTimerList;
        private int SpeicalSkillType;
        private ResModuleUtility _resUtility;
        private Transform rootTimeTrans;
        private GameObject gameTimeObj;
        private GameTimeContent gameTime;
        private GameObject mPlayerItem;
        private Transform mListRoot6;
        private Transform mListRoot9;
        private Transform mListRoot12;
        private UIText mActionText;
        private GameActionRoot mGameActionRoot;
        private UIText skipSpeakText;
        private GameObject skipSpeakBtn;
        private UIImage imgSkipSpeak;
        private GameObject ticket_abandon;
        private Transform rootJubaoTrans;
        private GameObject btnOpenRecord;
        private GameObject btnCloseRecord;
        private GameObject fightBtn;
        private UIButton btnFight;
        private UIImage imgBtnFight;
        private WkPoliceRoot _policeRoot;
        private Transform dlgWkBarrageRoot;
        private Transform dlgWkClientSkillBarrageRoot;
        private DreamerActionRoot mDreamerActionRoot;
        private DreamerWolfActionRoot mDreamerWolfActionRoot;
        private ChooseCardActionRoot mChooseCardActionRoot;
        private SniperWolfActionRoot mSniperWolfActionRoot;
        private PossessActionRoot mPossessActionRoot;
        private NominateActionRoot mNominateActionRoot;
        private CastingActionRoot mCastingActionRoot;
        private GameAddTimeBtn AddTimeBtn;
        private GameObject Effect;
        private Drawer_InRoom drawer_inRoom;
        private GameObject drawerIcon;
        private GameObject drawerBtn_redPoint;
        private GameObject VoteInfo;
        private GameObject VoteInfoPrfab;
        private GameObject VoteInfoParent;
        private GameObject mSpeakRoot;
        private GameObject imgMicObj;
        private UIImage imgSpeakBtn;
        private UIImage imgMicPhone;
        private GameObject mWaveGo;
        private SkeletonAnimation waveSpine;
        private UIText mSpeakText;
        private TrialVoteActionRoot _trialVote;
        private GameObject _avatarFaceList;
        private Transform recortRootTrans;
        private Transform topInfoRootTrans;
        private GameObject _speakRoot;
        private GameObject fakeDeathObj_L;
        private Spine.AnimationState _animState_L;
        private UIText fakeDeathText_L;
        private GameObject fakeDeathObj_R;
        private Spine.AnimationState _animState_R;
        private UIText fakeDeathText_R;
        private GameObject _getSkillObj_L;
        private Spine.AnimationState _getSkillAnimState_L;
        private UIText _getSkillText_L;
        private UIWkCarouselText _getSkillRollingText_L;
        private GameObject _getSkillObj_R;
        private Spine.AnimationState _getSkillAnimState_R;
        private UIText _getSkillText_R;
        private UIWkCarouselText _getSkillRollingText_R;
        private bool _isPlayingVoteShowAnim;
        private TrackEntry currentTrack;
        private bool isPlayingSpine;
        private bool isPlayingGetSkillSpine;
        private bool _isPressHoldSpeak;
        private bool _isPressHoldState;
        private int mSpeakstatus;
        private bool _isClickDrawBtn;
        private GameObject _privateChatEnterBtnGo;
        private bool _canBoom;

        /// <summary>
        /// 选择页面seatId
        /// </summary>
        /// <param name="seatId"></param>
        private void OnChooseSeatId(int seatId)
        {
            // Each frame prefab has a plain frame as child 0 and a highlighted frame as child 1;
            // exactly the seat equal to seatId shows child 1, e.g. seatId 5 highlights only the
            // frame keyed 5, and a seat with no frame leaves every frame plain.
            foreach (KeyValuePair<int, GameObject> pair in _allSkillChooseFrame)
            {
                Transform item = pair.Value.transform;
                Transform frame_01 = item.GetChild(0);
                Transform frame_05 = item.GetChild(1);
                bool isShowFrame_05 = pair.Key == seatId;
                frame_01.gameObject.SetActive(!isShowFrame_05);
                frame_05.gameObject.SetActive(isShowFrame_05);
            }
        }
        private void OnChooseSeatIds(List<int> seats)
        {
            // Same toggle for several chosen seats: e.g. seats {2, 7} highlight those two frames,
            // and an empty list returns every frame to its plain child.
            foreach (KeyValuePair<int, GameObject> pair in _allSkillChooseFrame)
            {
                Transform item = pair.Value.transform;
                Transform frame_01 = item.GetChild(0);
                Transform frame_05 = item.GetChild(1);
                bool isShowFrame_05 = seats.Contains(pair.Key);
                frame_01.gameObject.SetActive(!isShowFrame_05);
                frame_05.gameObject.SetActive(isShowFrame_05);
            }
        }
        /// <summary>
        /// 设置技能目标选谁的选框
        /// </summary>
        private void SetSkillChooseFrame()
        {
            // Only the first current skill info drives the frames; SetStartAction builds them from
            // it.
            List<SkillMod.SkillInfo> skillInfos = IxsaRa.Singleton<SkillMod>.Inst.GetCurSkillInfos();
            SetStartAction(skillInfos[0]);
        }
        private void SetVoteChooseFrame()
        {
            // Vote targets all get the same highlighted prefab, with the seat list taken from the
            // current stage's params.
            string prefab = "skillCanChooseFrame_05";
            List<int> allTargets = _mGameStageInfo.Params as List<int>;
            for (int i = 0; i < allTargets.Count; i++)
            {
                int seatId = allTargets[i];
                Transform images_frame = GetPlayerDataBySeatId(seatId).effectLayer;
                LoadOneSkillChooseFrame(images_frame, prefab, seatId);
            }
        }
        private void SetStartAction(SkillMod.SkillInfo skillInfo)
        {
            ConfTableRoleSkill confrrSkill = ConfTableRoleSkill.Get(skillInfo.SkillID);
            // A skill with no config row draws no frames and preselects nothing.
            if (confrrSkill == null)
            {
                return;
            }
            //设置默认选择发言人
            bool isDefaultChoose = false;
            // Target type 3 preselects the current speaker when that seat is a valid target;
            // SeatIDs is then replaced by that one seat, so only the speaker gets a frame.
            if(confrrSkill.targetSelectType == 3)
            {
                int speakSeat = IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat;
                if (IsCanRoleInviteSeat(speakSeat, skillInfo))
                {
                    skillInfo.SeatIDs = new List<int>
                {
                    speakSeat
                };
                    isDefaultChoose = true;
                }
            }
            //设置选择框
            List<int> selectSeatIds = skillInfo.SeatIDs;
            string prefab = confrrSkill.skillCanChooseFrame;
            // One frame is loaded per selectable seat, under that player's effect layer.
            for (int i = 0; i < selectSeatIds.Count; i++)
            {
                int seatId = selectSeatIds[i];
                GamePlayerUIData playerDataBySeatId = GetPlayerDataBySeatId(seatId);
                Transform images_frame = playerDataBySeatId.effectLayer;
                string LocalPrefab = prefab;
                // In this game type, seats listed in specialSeatsIDs get the frame_01 prefab plus
                // an idle choose spine on the player's root instead of the skill's configured
                // frame.
                if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
                {
                    if (skillInfo.specialSeatsIDs.Contains(seatId))
                    {
                        LocalPrefab = "skillCanChooseFrame_01";
                        // 并加一个spine，Canvas / GameObject / playerChooseSpine_L，播放Idle动画
                        LoadOneSkillChooseSpine(playerDataBySeatId.rootTrans.transform, seatId);
                    }
                }
                LoadOneSkillChooseFrame(images_frame, LocalPrefab, seatId);
            }
            // After a preselect, the speaker is clicked as if chosen and the action tip is filled
            // in with that seat as AimSeatID.
            if (isDefaultChoose)
            {
                if(selectSeatIds.Count > 0)
                {
                    int seatId = selectSeatIds[0];
                    OnClickPlayer(100, seatId);
                    PhaseParamInfo param = new PhaseParamInfo() { AimSeatID = seatId };
                    string tip = WkStrHelper.GetStrDictionary(confrrSkill.actionTip, param);
                    mGameActionRoot.SetTips(tip);
                }
                else
                {
                    mGameActionRoot.SetTips(string.Empty);
                }
            }
        }
        /// <summary>
        /// Spine prefab side follows which side of the table the seat is on; a seat already holding
        /// a spine is skipped.
        /// </summary>
        public void LoadOneSkillChooseSpine(Transform parent, int seatId)
        {
            if (_allChooseSpineDic.ContainsKey(seatId))
            {
                return;
            }
            string prefab = IxsaRa.Singleton<RoomMod>.Inst.CheckSeatIDIsLeft(seatId) ? "playerChooseSpine_L" : "playerChooseSpine_R";
            ResLoader loader = ResourceManager.instance.CreateLoader(AssetType.ePRefab, prefab, prefab, (UnityEngine.Object obj) =>
            {
                GameObject go = obj as GameObject;
                // The same check is repeated when the load completes, because another load for
                // this seat may have finished in between; the later object is destroyed so each
                // seat keeps a single spine.
                if (_allChooseSpineDic.ContainsKey(seatId))
                {
                    GameObject.Destroy(go);
                    return;
                }
                // The parent may be gone by the time the load completes; the object is then
                // destroyed rather than left at the scene root.
                if (parent == null)
                {
                    GameObject.Destroy(go);
                    return;
                }
                // The object is placed while inactive at the parent's origin with unit scale, then
                // shown.
                go.SetActive(false);
                go.transform.parent = parent;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                _allChooseSpineDic.Add(seatId, go);
            }, false);
            // The loader is kept so ClearAllLoader can clear it later.
            _resLoaders.Add(loader);
        }
        /// <summary>
        /// Same as LoadOneSkillChooseSpine but for the frame prefab, keyed by seat in
        /// _allSkillChooseFrame; the first frame loaded for a seat wins.
        /// </summary>
        public void LoadOneSkillChooseFrame(Transform parent, string prefab, int seatId)
        {
            if (_allSkillChooseFrame.ContainsKey(seatId))
            {
                return;
            }
            ResLoader loader = ResourceManager.instance.CreateLoader(AssetType.ePRefab, prefab, prefab, (UnityEngine.Object obj) =>
            {
                GameObject go = obj as GameObject;
                if (_allSkillChooseFrame.ContainsKey(seatId))
                {
                    GameObject.Destroy(go);
                    return;
                }
                if (parent == null)
                {
                    GameObject.Destroy(go);
                    return;
                }
                go.SetActive(false);
                go.transform.parent = parent;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                _allSkillChooseFrame.Add(seatId, go);
            }, false);
            _resLoaders.Add(loader);
        }
        /// <summary>
        /// Immediate destruction removes spines and frames at once, and clearing both dictionaries
        /// lets the next load calls create new ones for the same seats.
        /// </summary>
        public void ClearAllSkillChooseFrame()
        {
            foreach (GameObject go in _allChooseSpineDic.Values)
            {
                GameObject.DestroyImmediate(go);
            }
            _allChooseSpineDic.Clear();
            foreach (GameObject go in _allSkillChooseFrame.Values)
            {
                GameObject.DestroyImmediate(go);
            }
            _allSkillChooseFrame.Clear();
        }
        /// <summary>
        /// 新提示界面清除逻辑
        /// </summary>
        public void CheckHintLayer()
        {
            // New mode walks records from newest to oldest: the first record met for a seat stays
            // fully opaque and older records for that seat are dimmed to half. E.g. records [seat
            // 3 A, seat 5 B, seat 3 C] give C and B alpha 1 and A alpha 0.5.
            if (TestUseNewHintClear)
            {
                List<int> canHintSeats = new List<int>();
                for (int i = _hintRecordList.Count -1; i >= 0; i--)
                {
                    HintRecord record = _hintRecordList[i];
                    if (canHintSeats.Contains(record.seatId))
                    {
                        GameObject go = record.hintGo;
                        // A CanvasGroup is added on demand so alpha can fade the whole hint
                        // object.
                        if (go.GetComponent<CanvasGroup>() == null)
                        {
                            go.AddComponent<CanvasGroup>();
                        }
                        go.GetComponent<CanvasGroup>().alpha = 0.5f;
                    }
                    else
                    {
                        canHintSeats.Add(record.seatId);
                        GameObject go = record.hintGo;
                        if (go.GetComponent<CanvasGroup>() == null)
                        {
                            go.AddComponent<CanvasGroup>();
                        }
                        go.GetComponent<CanvasGroup>().alpha = 1;
                    }
                }
            }
            else
            {
                // Old mode treats the last entry as the newest hint; with zero or one entry there
                // is nothing to dim.
                if (HintObj.Count <= 1)
                {
                    return;
                }
                GameObject endGo = HintObj[HintObj.Count - 1];
                // Every earlier hint under the same parent as the newest is dimmed to half; the
                // newest keeps its current alpha.
                for (int i = 0; i < HintObj.Count - 1; i++)
                {
                    GameObject go = HintObj[i];
                    if (go.transform.parent == endGo.transform.parent)
                    {
                        if (go.GetComponent<CanvasGroup>() == null)
                        {
                            go.AddComponent<CanvasGroup>();
                        }
                        go.GetComponent<CanvasGroup>().alpha = 0.5f;
                    }
                }
            }
        }

        /// <summary>
        /// Tweens v from 0 to 1 with ease-in-out and places the transform on a curved path each
        /// step. When start and end share x, the path bows sideways: towards +x if the start is
        /// left of x = 0, otherwise towards -x. Any other pair bows upward.
        /// </summary>
        private void PlayMoveParabolaLineAnim(Transform trans, Vector3 startPos, Vector3 endPos, float time)
        {
            //贝塞尔曲线，位移动画处理
            if (startPos.x == endPos.x)
            {
                float width = startPos.x < 0 ? 0.5f : -0.5f;
                DOTween.To(v => trans.position = VerticalParabola(startPos, endPos, width, v), 0f, 1f, time).SetEase(Ease.InOutQuad);
            }
            else
            {
                DOTween.To(v => trans.position = HorizontalParabola(startPos, endPos, 0.5f, v), 0f, 1f, time).SetEase(Ease.InOutQuad);
            }
        }
        private Vector3 HorizontalParabola(Vector3 start, Vector3 end, float height, float t)
        {
            // 4h(x - x²) is 0 at both ends and h at the midpoint, so with height 0.5 the path is
            // 0.5 units above the straight line halfway, and exactly at start and end at t = 0 and
            // 1.
            float Func(float x) => 4 * (-height * x * x + height * x);
            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }
        private Vector3 VerticalParabola(Vector3 start, Vector3 end, float width, float t)
        {
            // Same curve applied to x, so width is the largest sideways offset, reached at t =
            // 0.5.
            float Func(float x) => 4 * (-width * x * x + width * x);
            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(Func(t) + Mathf.Lerp(start.x, end.x, t), mid.y, mid.z);
        }
        /// <summary>
        /// 播放公示特效
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="prefab"></param>
        /// <param name="playTime"></param>
        public void PlayPolicePublishEffect(Transform parent, string prefab, float playTime, Transform moveTransform)
        {
            //先播放特效
            LoadAndPlayPolicePublish(parent, prefab);
            _flyAnimationTimer = TimerManager.Instance.CreateTimer(TimerType.eTimeEclapse, false, 1.7f, () =>
            {
                //再移动飞行
                LoadFlyImage(m_Dlg.transform, "UIImage_Jinghui", moveTransform);
            });
        }
        /// <summary>
        /// The effect goes into _allOutEffect, so the next ClearAllOutEffect removes it, e.g. when
        /// the flying badge loads.
        /// </summary>
        public void LoadAndPlayPolicePublish(Transform parent, string prefab)
        {
            ResLoader loader = ResourceManager.instance.CreateLoader(AssetType.ePRefab, prefab, prefab, (UnityEngine.Object obj) =>
            {
                GameObject go = obj as GameObject;
                if (parent == null)
                {
                    GameObject.Destroy(go);
                    return;
                }
                go.SetActive(false);
                go.transform.parent = parent;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                _allOutEffect.Add(go);
            }, false);
            _resLoaders.Add(loader);
        }

        /// <summary>
        /// On load, earlier out-effects are cleared so only the badge remains. The badge moves
        /// along a 0.4 s curve while shrinking to 0.3 scale. After 0.5 s it is cleared, a 1 s head
        /// effect plays on the target and the police icon is shown.
        /// </summary>
        private void LoadFlyImage(Transform parent, string prefab, Transform moveTransform)
        {
            ResLoader loader = ResourceManager.instance.CreateLoader(AssetType.ePRefab, prefab, prefab, (UnityEngine.Object obj) =>
            {
                GameObject go = obj as GameObject;
                if (parent == null)
                {
                    GameObject.Destroy(go);
                    return;
                }
                go.SetActive(false);
                go.transform.parent = parent;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                ClearAllOutEffect();
                _allOutEffect.Add(go);
                PlayMoveParabolaLineAnim(go.transform, go.transform.position, moveTransform.position, 0.4f);
                go.transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.4f);
                _flyAnimationTimer = TimerManager.Instance.CreateTimer(TimerType.eTimeEclapse, false, 0.5f, () => {
                    ClearAllOutEffect();
                    _ins.PlayEffectAtHead(moveTransform, "ui_effect_cards_4", 1f);
                    SetShowPoliceIcon();
                });
            }, false);
            _resLoaders.Add(loader);
        }
        /// <summary>
        /// Plays one effect at pos, the zero vector by default, then after playTime seconds clears
        /// every object in _allOutEffect, not only this one.
        /// </summary>
        public void PlayEffectAtHead(Transform parent, string prefab, float playTime = 1f, Vector3 pos = new Vector3())
        {
            PlayOneAnimation(parent, prefab, pos);
            _clearAllOutTimer = TimerManager.Instance.CreateTimer(TimerType.eTimeEclapse, false, playTime, () =>
            {
                ClearAllOutEffect();
            });
        }
        private void PlayOneAnimation(Transform parent, string prefab, Vector3 pos)
        {
            // Same load-and-attach pattern as the other loaders, except the object is placed at
            // pos instead of the parent's origin.
            ResLoader loader = ResourceManager.instance.CreateLoader(AssetType.ePRefab, prefab, prefab, (UnityEngine.Object obj) =>
            {
                GameObject go = obj as GameObject;
                if (parent == null)
                {
                    GameObject.Destroy(go);
                    return;
                }
                go.SetActive(false);
                go.transform.parent = parent;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = pos;
                go.SetActive(true);
                _allOutEffect.Add(go);
            }, false);
            _resLoaders.Add(loader);
        }
        /// <summary>
        /// Destroys every out-effect immediately and empties the list.
        /// </summary>
        private void ClearAllOutEffect()
        {
            for (int i = 0; i < _allOutEffect.Count; i++)
            {
                GameObject.DestroyImmediate(_allOutEffect[i]);
            }
            _allOutEffect.Clear();
        }
        /// <summary>
        /// clearType -1 means clear everything. New mode destroys records whose clearType matches
        /// and keeps the rest in their order, then recomputes dimming. Old mode is all-or-nothing
        /// against ClearHintType: e.g. clearType 2 while ClearHintType is 1 clears nothing.
        /// </summary>
        private void ClearHintObj(int clearType = -1)
        {
            if (TestUseNewHintClear)
            {
                List<HintRecord> clearList = new List<HintRecord>();
                if(_hintRecordList != null)
                {
                    for (int i = 0; i < _hintRecordList.Count; i++)
                    {
                        HintRecord record = _hintRecordList[i];
                        if (clearType == -1 || clearType == record.clearType)
                        {
                            GameObject.DestroyImmediate(record.hintGo);
                        }
                        else
                        {
                            clearList.Add(record);
                        }
                    }
                    _hintRecordList = clearList;
                    CheckHintLayer();
                }    
            }
            else
            {
                List<GameObject> HintObjList = new List<GameObject>();
                if (HintObj != null)
                {
                    if (clearType == -1 || clearType == ClearHintType)
                    {
                        for (int i = 0; i < HintObj.Count; i++)
                        {
                            GameObject HintInfo = HintObj[i];
                            // Hints listed in SkillMod's specialHintList survive a clear and
                            // become the new HintObj list.
                            if (IxsaRa.Singleton<SkillMod>.Inst.specialHintList.Contains(HintInfo))
                            {
                                HintObjList.Add(HintInfo);
                                continue;
                            }
                            GameObject.DestroyImmediate(HintObj[i]);
                        }
                        HintObj.Clear();
                        HintObj = HintObjList;
                    }
                }
            }                      
        }
        /// <summary>
        /// Ends the skill display: InShowSkill becomes null so checks on it stop further work, then
        /// timers, created objects, out-effects, loaders and selection frames are released.
        /// </summary>
        private void CleatFlyAnimationItem()
        {
            InShowSkill = null;
            ClearTimer();
            ClearAllGameObject();
            ClearAllOutEffect();
            ClearAllLoader();
            ClearAllSkillChooseFrame();
        }
        private void ClearAllLoader()
        {
            // Each loader is cleared before the list is emptied.
            if(_resLoaders != null)
            {
                for (int i = 0; i < _resLoaders.Count; i++)
                {
                    _resLoaders[i].Clear();
                }
                _resLoaders.Clear();
            }
        }
        private void ClearTimer()
        {
            if (_flyAnimationTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_flyAnimationTimer);
                _flyAnimationTimer = null;
            }
            if (_clearAllOutTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_clearAllOutTimer);
                _clearAllOutTimer = null;
            }
        }

        private void FlyToPos(GameObject flyItem, Transform endPos)
        {
            // Needs InShowSkill set; skills flagged actionMsgNoFly keep the item where it is,
            // others move it to endPos over 0.25 s while shrinking to 0.45 scale.
            ConfTableRoleSkill confrrSkill = ConfTableRoleSkill.Get(InShowSkill.SkillID);
            if (confrrSkill.actionMsgNoFly) return;
            flyItem.transform.DOMove(endPos.position, 0.25f, false);
            flyItem.transform.DOScale(new Vector3(0.45f, 0.45f, 0.45f), 0.25f);
        }
        
        private void ClearSelfSkillBg()
        {
            // Only the local player's seat background is turned off, and only when a self player
            // exists.
            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null)
            {
                GamePlayerUIData playerData = GetPlayerDataBySeatId(self.SeatID);
                playerData.SetBgFrame(false);
            }
        }
        private void OnUseSkill(SCUseSkillResponse msg)
        {
            // InShowSkill must be set first: HandleSpecialSkill and the hint and fly steps read it
            // rather than msg.
            InShowSkill = msg;
            ConfTableRoleSkill confrrSkill = ConfTableRoleSkill.Get(msg.SkillID);
            FinishCount = InShowSkill.TargetSeatID.Count;
            ClearHintType = confrrSkill.skillSignRemoveType;
            if(msg.SkillID == (int)SkillID.SkillID_10702)
            {
                // Skill 10702 empties specialHintList, so ClearHintObj no longer spares those
                // hints.
                IxsaRa.Singleton<SkillMod>.Inst.specialHintList.Clear();
            }
            //特殊技能处理
            HandleSpecialSkill(msg);
            //设置范围提示
            SetShowSkillRangeHint(msg);
            //气泡特效
            SetHintAnimation(true);
            //飞行特效
            SetFlyAnimation();
            // For skills listed for auto-click, the first target is clicked for the local player
            // as if chosen by hand.
            if(ConfigClient.autoClickSkillList.Contains(msg.SkillID) && msg.TargetSeatID.Count > 0)
            {
                int seatId = msg.TargetSeatID[0];
                OnClickPlayer(100, seatId);                
            }
            //骑士技能特殊处理
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && IxsaRa.Singleton<SkillMod>.Inst.IsRiderSkill(msg.SkillID))
            {
                HideFightSkill();
                if (msg.SkillID == (int)SkillID.SkillID_15142)
                {
                    if (mNominateActionRoot.GetSkillInfo() != null)
                    {
                        ResetNominateUI();
                        _canUseFightSkill = false;
                        IxsaRa.Singleton<SkillMod>.Inst.ClearSkillInfos();
                        mNominateActionRoot.SetSkillBtnState(null);
                    }
                    else
                    {
                        skipSpeakBtn.SetActive(IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing > 0);
                        SetAddTimeBtnShow(IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat);
                    }
                }
            }
        }
        /// <summary>
        /// Bubbles appear only when a skill is shown, its hint name is set, the prefab exists and
        /// the config's actionHintFlag equals inBegin. OnUseSkill passes true, so skills with the
        /// flag false get no bubble there.
        /// </summary>
        private void SetHintAnimation(bool inBegin, int targetSeatId = 0)
        {
            if(InShowSkill == null)
            {
                return;
            }
            string name = GetHintName();
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            if(!ResourceManager.instance.IsHasAssets(AssetType.ePRefab, name))
            {
                Debugger.Log($"资源缺失，请检查resmap是否生成对应的资源文件：{name}");
                return;
            }
            ConfTableRoleSkill confrrSkill = ConfTableRoleSkill.Get(InShowSkill.SkillID);
            if (confrrSkill.actionHintFlag != inBegin)
            {
                return;
            }

            for (int i = 0; i < InShowSkill.TargetSeatID.Count; i++)
            {
                int targetSeatID = InShowSkill.TargetSeatID[i];
                if(!mPlayerItemList.ContainsKey(targetSeatID))
                {
                    continue;
                }
                //洗牌特殊处理
                if (confrrSkill.sn == 10482 && i == 0 && InShowSkill.TargetSeatID.Count > 1)
                {
                    continue;
                }
                // With inBegin false, a positive targetSeatId limits the bubble to that one seat;
                // 0 means all targets.
                if (inBegin == false && targetSeatId > 0 && targetSeatId != targetSeatID)
                {
                    continue;
                }

                GamePlayerUIData data = GetPlayerDataBySeatId(targetSeatID);
                //气泡标记
                SetAnimation(data, name, false, true, InShowSkill.SkillID);
            }
        }
        private void SetFlyAnimation()
        {
            if(InShowSkill == null)
            {
                return;
            }
            ConfTableRoleSkill confSkill = ConfTableRoleSkill.Get(InShowSkill.SkillID);
            string flyMsgName = GetFlyMsgName();
            // needWaitSkillEnd is fixed at 1, so the extra wait depends only on whether the skill
            // has a spine whose resource bundle is already loaded.
            int needWaitSkillEnd = 1;
            float waitTime = 0;
            if (needWaitSkillEnd > 0 && !string.IsNullOrEmpty(confSkill.skillSpine))
            {
                string strSpinePrefab = confSkill.skillSpine;
                if(IxsaRa.Singleton<WK_GameUpdateMod>.Inst.CheckResAbOnLoad(strSpinePrefab, (int)AssetType.ePRefab))
                {
                    waitTime = confSkill.skillSpineToPerformanceTime;
                }
            }
            // Launch delay is AVTactionMsgDelay plus that wait plus the first actionMsgDelay
            // entry, e.g. 0.2 + 1.0 + 0.3 = 1.5 s; low-memory mode launches at once.
            float flyStartTime = confSkill.AVTactionMsgDelay + waitTime;
            if (confSkill.actionMsgDelay.Length > 0)
            {
                float flyDelay = confSkill.actionMsgDelay[0];
                flyStartTime += flyDelay;
            }
            // When the fly prefab is missing, OnAllEffectFinish runs right away so the display
            // still finishes.
            if (ResourceManager.instance.IsHasAssets(AssetType.ePRefab, flyMsgName) == false)
            {
                OnAllEffectFinish();//资源缺失时防止表情球数不回复位置
                return;
            }
            if (AppConst.isLowMemMode)
            {
                flyStartTime = 0;
            }
            if(InShowSkill == null)
            {
                return;
            }
            GamePlayerUIData flyData = GetPlayerDataBySeatId(InShowSkill.SeatID);
            //预加载飞行图片
            SetFlyTimingItem(flyMsgName, flyData);
            // Skill 3 stops after the preload and launches no fly items here.
            if (InShowSkill.SkillID == (int)SkillID.SkillID_3)
            {
                return ;
            }
            _flyAnimationTimer = TimerManager.Instance.CreateTimer(TimerType.eTimeEclapse, false, flyStartTime, () =>
            {
                // The skill may have been cleared during the delay, so the timer re-checks it.
                if (InShowSkill == null)
                {
                    return;
                }
                //表情飞行特殊处理
                if (InShowSkill.SkillID == (int)SkillID.SkillID_15071)
                {
                    SetFlyItem(flyMsgName, flyData);
                }
                else
                {
                    for (int i = 0; i < InShowSkill.TargetSeatID.Count; i++)
                    {
                        // Each target seat may be redirected to the caster by
                        // HandleSpecialSkillTarget.
                        int targetSeatId = HandleSpecialSkillTarget(InShowSkill.TargetSeatID[i]);
                        if (!mPlayerItemList.ContainsKey(targetSeatId))
                        {
                            // A target with no player item gets nothing, and FinishCount drops so
                            // it counts only the items launched.
                            FinishCount--;
                            continue;
                        }
                        //洗牌特殊处理
                        if (confSkill.sn == 10482 && i == 0 && InShowSkill.TargetSeatID.Count > 1)
                        {
                            FinishCount--;
                            continue;
                        }
                        GamePlayerUIData data = GetPlayerDataBySeatId(targetSeatId);
                        //飞行特效
                        SetFlyItem(flyMsgName, data);
                    }
                }

            }); 
        }

        /// <summary>
        /// The trial's card, once loaded, stands over the target's seat with the other fly items,
        /// and goes with them when the skill display is cleared.
        /// </summary>
        private void HandlerItemFinish(GameObject go, int seatId)
        {
            GamePlayerUIData ui = GetPlayerDataBySeatId(seatId);
            // The card is discarded when the load gave nothing, the seat has no UI data or the
            // dialog is no longer open.
            if (go == null || ui == null || !m_OnOpen)
            {
                GameObject.Destroy(go);
                return;
            }
            // Parenting with worldPositionStays false and a zero local position puts the card at
            // the seat's origin.
            go.transform.SetParent(ui.transform, false);
            go.transform.localPosition = Vector3.zero;
            _allFlyItem.Add(go);
        }

        /// <summary>The click a plain choice of a target seat makes.</summary>
        private void PlayNormalChooseTargetAudio(int seatId)
        {
            IxsaRa.Singleton<WkAudioMod>.Inst.PlayClickAudio();
        }

        /// <summary>
        /// Returns the seat a bubble or fly item goes to. Outside this game type, a rider skill
        /// used by camp A points at the caster's own seat. Skill 30161 always points at the caster.
        /// Any other seat is returned unchanged.
        /// </summary>
        private int HandleSpecialSkillTarget(int seat)
        {
            if(!IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && IxsaRa.Singleton<SkillMod>.Inst.IsRiderSkill(InShowSkill.SkillID))
            {
                if(InShowSkill.CampType == (int)CampType.CampType_Camp_A)
                {
                    seat = InShowSkill.SeatID;
                }
            }
            //审判的"你不准过某人"技能时气泡应该在使用者身上，不要目标身上
            if(InShowSkill.SkillID == (int)SkillID.SkillID_30161)
            {
                seat = InShowSkill.SeatID;
            }
            return seat;
        }
        private void HandleSpecialSkill(SCUseSkillResponse msg)
        {
            //挟持特殊处理 挟持技能完成前需要设置挟持开始
            if (msg.SkillID == (int)SkillID.SKILLID_10031)
            {
                // Skill 10031 sets the default player background before its display starts.
                SetPlayerDefaultBg(true);
            }
            // Rider skills also put the hint bubble on the caster's seat, in addition to any
            // bubbles on the targets.
            if (IxsaRa.Singleton<SkillMod>.Inst.IsRiderSkill(msg.SkillID))
            {
                GamePlayerUIData playerData = GetPlayerDataBySeatId(InShowSkill.SeatID);
                SetAnimation(playerData, GetHintName(), false, true, InShowSkill.SkillID);
            }
            //审判特殊处理
            if(InShowSkill.SkillID == (int)SkillID.SkillID_30161)
            {
                // Skill 30161 loads its card for the first target seat; HandlerItemFinish places
                // it once loaded.
                int seatId = InShowSkill.TargetSeatID[0];
                ResLoader loader = ResourceManager.instance.CreateLoader(AssetType.ePRefab, "ActionMsg_30161_card", "ActionMsg_30161_card", (UnityEngine.Object obj) =>
                {
                    //完成特效处理
                    HandlerItemFinish(obj as GameObject, seatId);
                }, false);
                _resLoaders.Add(loader);
            }
        }
        /// <summary>
        /// 获取气泡标记名字
        /// </summary>
        /// <returns></returns>
        private string GetHintName()
        {
            if(InShowSkill == null)
            {
                return string.Empty;
            }
            ConfTableRoleSkill confrrSkill = ConfTableRoleSkill.Get(InShowSkill.SkillID);
            if (confrrSkill.actionMsgType == (int)ActionMsgType.ActionMsgAboutEmotion)
            {
                return $"{confrrSkill.actionHint}_{InShowSkill.Param}";
            }
            else
            {
                return confrrSkill.actionHint;
            }
        }
        /// <summary>
        /// 获取飞行特效资源Name
        /// </summary>
        /// <returns></returns>
        private string GetFlyMsgName()
        {
            if(InShowSkill == null)
            {
                return string.Empty;
            }
            ConfTableRoleSkill confrrSkill = ConfTableRoleSkill.Get(InShowSkill.SkillID);
            if (confrrSkill.actionMsgType == (int)ActionMsgType.ActionMsgAboutCamp)
            {
                return string.Format("{0}_{1}", confrrSkill.actionMsg, InShowSkill.CampType);
            }
            else if(confrrSkill.actionMsgType == (int)ActionMsgType.ActionMsgAboutEmotion)
            {
                return $"{confrrSkill.actionMsg}_{InShowSkill.Param}";
            }
            else if (confrrSkill.actionMsgType == (int)ActionMsgType.ActionMsgAboutSelectSex)
            {
                // The sex suffix comes from the first target player, "W" for anyone not male; with
                // no targets it stays "M".
                string sex = "M";
                if(InShowSkill.TargetSeatID != null && InShowSkill.TargetSeatID.Count > 0)
                {
                    TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(InShowSkill.TargetSeatID[0]);
                    sex = player.Sex == (int)SexType.SEX_MALE ? "M" : "W";
                }
                return $"{confrrSkill.actionMsg}_{sex}";
            }
            else
            {
                return confrrSkill.actionMsg;
            }
        }
    }
}
