/*
 * Keeps one table player's game state and the 3D avatar that stands for them. Server messages fill
 * in role, camp, identity, death and buff data through the constructor, Update, UpdateRoleInfo,
 * SetDeadStatus and AddBuff, and changes are announced through Events. The avatar is built only
 * when a matching "AvatarDataLoad" event arrives. It is then shown or hidden with translucency
 * fades and driven by talk and trigger animations. PlaySkillEffect resolves a timeline resource,
 * plays it on the target avatars, and on stop plays the hit reaction and tells SkillMod the skill
 * finished. Dispose must run to unsubscribe events and free the avatar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SelveVia;
using DG.Tweening;
using Google.Protobuf.Collections;
using Common;
using IxsaRa;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// Sorting a list of these with the default comparer orders them by SeatID through CompareTo
    /// below.
    /// </summary>
    public class TablePlayer:IComparable<TablePlayer>
    {
        /// <summary>
        /// Fades out every skinned renderer under the object, inactive children included, by
        /// tweening each material's "_TranslucencyScale" to 0 over 0.25 s. Reading .material gives
        /// each renderer its own material instance before the tween starts.
        /// </summary>
        public static void SetAlph(GameObject gameObject)
        {
            CharacterElement[] characterElement = gameObject.GetComponentsInChildren<CharacterElement>(true);
            for (int i = 0; i < characterElement.Length; i++)
            {
                for (int j = 0; j < characterElement[i].SkRenders.Count; j++)
                {
                    characterElement[i].SkRenders[j].material.DOFloat(0, "_TranslucencyScale", 0.25f);
                }
            }
        }

        /// <summary>
        /// Does nothing for a null object. Otherwise it adds a CharacterBlendEffect if none exists,
        /// so ReInitChildNode always has a component to run on.
        /// </summary>
        public static void SetActorReInitChildNode(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            CharacterBlendEffect blender = gameObject.GetComponent<CharacterBlendEffect>();
            if (blender == null)
            {
                blender = gameObject.AddComponent<CharacterBlendEffect>();
            }
            
            blender.ReInitChildNode();
        }

        /// <summary>
        /// Static, so it holds only the most recent fade tween started by any player. Dispose on
        /// any instance kills whatever tween it holds.
        /// </summary>
        private static Tweener _lastTweener;
        /// <summary>
        /// Static and shared by all players. Starting a delayed fade-in for one player cancels a
        /// pending fade-in that another player started.
        /// </summary>
        private static GmTimer _aplahTimer;
        /// <summary>
        /// Buffs keyed by buff id, one entry per id. AddBuff rebuilds it completely each time.
        /// </summary>
        private Dictionary<int, BuffData> _buffDatasDic;
        /// <summary>
        /// GetSkillTimeResName appends one of these per target. Sex 1 gives the man suffix and any
        /// other value, 0 included, gives the woman suffix.
        /// </summary>
        private const string SEX_MAN_SUFFIX = "_M";
        private const string SEX_WOMAN_SUFFIX = "_W";
        
        public int RealRoleID;

        public bool IsNovote;

        private PlayerDataSC playerDataSc;
        public int characterPartId;
        /// <summary>
        /// 失活天数
        /// </summary>
        public int DeathDay;
        /// <summary>
        /// Set by HandleDeathSkill to the death-skill entry whose attacker is the local player,
        /// otherwise null.
        /// </summary>
        public RoleDeathSkillIDForIcon DeathSkillIDForIcon;

        private ICharacter MainCharacter;
        /// <summary>
        /// Scene entity for this player's avatar. It is null until CreateActor runs and again after
        /// ClearAvatarGameObject or Dispose, so most avatar methods return early while it is null.
        /// </summary>
        private ISKActorEntity _actorEntity;
        private string _ResName;
        private bool _IsModelLoaded;
        private List<AvatarTabData> _avatarTabDatas;
        /// <summary>
        /// Board phase when the last skill timeline started, and 0 when idle. Dispose sets it to -1
        /// so HidePlayer ignores a timeline that stops afterwards.
        /// </summary>
        private int _timeLinePhaseID;
        private int _timeLineID;
        /// <summary>
        /// Skill response being performed. OnStopped and PlayerPlayAnim read it, and
        /// CreateSkillTimer clears it 0.1 s after the timeline stops.
        /// </summary>
        private SCUseSkillResponse _skillData;
        public bool IsSpeak;
        private GmTimer _delayTimer;
        /// <summary>
        /// Trigger set by the last PlayTriggerCoroutine run, reset on all animators before the next
        /// trigger is set.
        /// </summary>
        private string _lastTrigger;
        /// <summary>
        /// Static list of random talk triggers. Each constructor that gets a non-null PBPlayerInfo
        /// reloads it from params.
        /// </summary>
        private static string[] AnimationTriggers;
        private float talkAnimChangeMinT;
        private float talkAnimChangeMaxT;
        /// <summary>
        /// Realtime of the next allowed random talk trigger. It starts at 0, so the first
        /// PlayRandomAnim call always fires.
        /// </summary>
        private float talkAnimNextT;
        private GmTimer _animTimer;
        public const string TRIGGER_RESET = "reset";
        public const string ANIM_STAND = "stand";
        /// <summary>
        /// Running trigger coroutine on Boot. PlayTrigger stops it before starting another, so only
        /// the newest trigger request gets applied.
        /// </summary>
        private Coroutine _currentCoroutine;
        
        /// <summary>
        /// Cancels any pending fade-in timer, shared across players, and this avatar's own fade,
        /// and shows the avatar fully opaque at once. Talk animation polling stops.
        /// </summary>
        public void DirectlyShowActor()
        {
            if (_actorEntity == null)
            {
                return;
            }
            
            if (_aplahTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_aplahTimer);
                _aplahTimer = null;
            }
		
            GameObject gameObject = _actorEntity.GameObject;
            CharacterBlendEffect blend = gameObject.GetComponent<CharacterBlendEffect>();
            if (blend == null)
            {
                blend = gameObject.AddComponent<CharacterBlendEffect>();
                blend.m_bTest = true;
            }
		
            // Both fade methods tag their tweens with SetTarget(blend). Killing by that target
            // also drops a running fade-out, so its OnComplete cannot deactivate the avatar after
            // this shows it.
            DOTween.Kill(blend);
            blend.m_fTranslucency = 1;
            gameObject.SetActive(true);
            RemoveTalkAnim();
        }
        
        public void SetAlaphInto(GameObject gameObject, System.Action callback, bool isPlayTween)
        {
            // An already active object gets no fade at all. The callback runs at once and the
            // translucency is left as it is.
            if (gameObject.activeSelf)
            {
                callback?.Invoke();
                return;
            }

            CharacterBlendEffect blend = gameObject.GetComponent<CharacterBlendEffect>();
            if (blend == null)
            {
                blend = gameObject.AddComponent<CharacterBlendEffect>();
                blend.m_bTest = true;
            }
            if (_aplahTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_aplahTimer);
                _aplahTimer = null;
            }

            // With a tween, the object stays hidden for 0.6 s, then appears fully translucent, the
            // callback runs, and translucency rises to 1 over 0.5 s. The callback therefore runs
            // when the object appears, before the fade ends.
            if (isPlayTween)
            {
                _aplahTimer = TimerManager.Instance.CreateTimer(TimerType.Second, false, 0.6f, delegate
                {
                    blend.m_fTranslucency = 0;
                    gameObject.SetActive(true);
                    callback?.Invoke();
                    _lastTweener = DOTween.To(() => blend.m_fTranslucency, x => blend.m_fTranslucency = x, 1, 0.5f).SetTarget(blend);
                });
            }
            else
            {
                // Without a tween, everything happens synchronously, so the callback runs before
                // this method returns.
                blend.m_fTranslucency = 1;
                gameObject.SetActive(true);
                callback?.Invoke();
            }
        }

        public void SetAlaphOut(GameObject gameObject, bool isPlayTween)
        {
            // Already inactive objects are left alone, and no talk-animation or pose reset
            // happens.
            if (gameObject.activeSelf == false)
            {
                return;
            }
            CharacterBlendEffect blend = gameObject.GetComponent<CharacterBlendEffect>();
            if (blend == null)
            {
                blend = gameObject.AddComponent<CharacterBlendEffect>();
                blend.m_bTest = true;
            }

            if (isPlayTween)
            {
                // The fade always starts from 1. The stand pose and deactivation wait for
                // OnComplete, 0.5 s later.
                blend.m_fTranslucency = 1;
                _lastTweener = DOTween.To(() => blend.m_fTranslucency, x => blend.m_fTranslucency = x, 0, 0.5f).SetTarget(blend).OnComplete(
                    delegate
                    {
                        RemoveTalkAnim();
                        DirectPlayAnim(ANIM_STAND);
                        gameObject.SetActive(false);
                    });
            }
            else
            {
                // Translucency is set back to 1 before hiding, so a later activation outside
                // SetAlaphInto shows the avatar opaque.
                blend.m_fTranslucency = 1;
                RemoveTalkAnim();
                DirectPlayAnim(ANIM_STAND);
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Replaces the whole buff set with the given list. A null or empty list returns before the
        /// clear, so the current buffs stay and no change event fires.
        /// </summary>
        public void AddBuff(List<PBBuff> buffs)
        {
            if (buffs == null || buffs.Count == 0)
            {
                return;
            }
            if (_buffDatasDic == null)
            {
                _buffDatasDic = new Dictionary<int, BuffData>();
            }
            _buffDatasDic.Clear();
            for (int i = 0; i < buffs.Count; i++)
            {
                PBBuff buff = buffs[i];
                int buffID = buff.BuffID;
                int senderUID = buff.SenderUID;
                BuffData buffData = new BuffData()
                {
                    BuffID = buffID,
                    SendUID = senderUID
                };
                // If two entries share a BuffID, the first one's sender is kept and later ones are
                // dropped.
                if (!_buffDatasDic.ContainsKey(buffData.BuffID))
                {
                    _buffDatasDic.Add(buffData.BuffID, buffData);
                }
            }
            // Fires once per call, after the whole list is stored, with false as the argument.
            Events.Buff.OnBuffDataChanged.SafeInvoke(false);
        }

        public bool IfContainsBuff(int buffId)
        {
            if (_buffDatasDic == null)
            {
                return false;
            }
            return _buffDatasDic.ContainsKey(buffId);
        }

        public BuffData GetBuff(int buffID)
        {
            if (_buffDatasDic != null && _buffDatasDic.ContainsKey(buffID))
            {
                return _buffDatasDic[buffID];
            }
            return null;
        }

        /// <summary>
        /// Clears only the dictionary. The separate BuffIDs list filled by SetBuffID keeps its
        /// entries.
        /// </summary>
        public void ClearAllBuff()
        {
            if (_buffDatasDic == null)
            {
                _buffDatasDic = new Dictionary<int, BuffData>();
            }
            _buffDatasDic.Clear();
        }

        /// <summary>
        /// Returns the icon and frame of the first buff, in dictionary enumeration order, whose
        /// config has a non-empty showing icon. It returns null when there are no buffs or none
        /// qualifies.
        /// </summary>
        public Tuple<string, string> GetShowIcon()
        {
            if (_buffDatasDic == null)
            {
                return null;
            }
            foreach (KeyValuePair<int, BuffData> pair in _buffDatasDic)
            {
                ConfTableRoleSkillBuff buffConf = ConfTableRoleSkillBuff.Get(pair.Key);
                if (buffConf != null && !string.IsNullOrEmpty(buffConf.buffShowingIcon))
                {
                    return new Tuple<string, string>(buffConf.buffShowingIcon, buffConf.buffShowingFrame);
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetShowIcon, but it returns the first non-empty specialIdentityIcon.
        /// </summary>
        public string GetSpecialIdentityIcon()
        {
            if (_buffDatasDic == null)
            {
                return null;
            }
            foreach (KeyValuePair<int, BuffData> pair in _buffDatasDic)
            {
                ConfTableRoleSkillBuff buffConf = ConfTableRoleSkillBuff.Get(pair.Key);
                if (buffConf != null && !string.IsNullOrEmpty(buffConf.specialIdentityIcon))
                {
                    return buffConf.specialIdentityIcon;
                }
            }
            return null;
        }

        private static readonly int TranslucencyScale = Shader.PropertyToID("_TranslucencyScale");

        /// <summary>
        /// CreateActor applies these once, when it creates the entity, choosing the man values for
        /// Sex 1 and the woman values otherwise. Both positions are currently the same.
        /// </summary>
        private static Vector3 PLAYER_POS_MAN = new Vector3(0, 1.06f, 0);
        private static Vector3 PLAYER_POS_WOMAN = new Vector3(0, 1.06f, 0);
        private static Vector3 PLAYER_ROT = new Vector3(0, 180, 0);
        private static Vector3 WomanScale = Vector3.one * 0.95f;
        private static Vector3 ManScale = Vector3.one * 0.93f;

        public int PlayerUID { get; private set; }
        public string HeadIcon { get; private set; }
        public string HeadBoxIcon { get; private set; }
        public string PlayerName { get; private set; }
        public int SeatID { get; private set; }
        
        
        public int RoleID { get; set; }
        public int CampType { get; set; }
        public int IdentityType { get; set; }
        /// <summary>
        /// 魔术师特殊身份类型
        /// </summary>
        public int AmbiguousIdentityType { get; set; }
        
        
        public bool IsDead { get; private set; }
        public int Sex { get; private set; }

        public PBDeathReasonEnum DeathReason { get; private set; }

        public PBPlayerReadyStateEnum State { get; private set; }

        public int DeadParam { get;private set; }

        public bool isFakeDeath { get; private set; }

        /// <summary>
        /// Both properties are read live from TablePlayerMod, so they follow later changes to the
        /// local UID or the shown seat.
        /// </summary>
        public bool IsSelf
        {
            get { return IxsaRa.Singleton<TablePlayerMod>.Inst.SelfUID == PlayerUID; }
        }

        public bool IsShow
        {
            get { return IxsaRa.Singleton<TablePlayerMod>.Inst.CurShowPlayerSeatId == SeatID; }
        }
        public List<int> BuffIDs { get; private set; }

        /// <summary>
        /// True only once the avatar finished loading and the entity still exists. Clearing the
        /// entity makes it false even though _IsModelLoaded stays set.
        /// </summary>
        public bool IsModelLoaded
        {
            get { return _actorEntity != null && _IsModelLoaded; }
        }

        public ISKActorEntity Actor
        {
            get { return _actorEntity; }
        }
        public int TimeLineID
        {
            get { return _timeLineID; }
        }
        /// <summary>
        /// Replaced with a new list copied from the death notice each time SetDeadStatus records a
        /// death.
        /// </summary>
        public List<int> attackUid = new List<int>();
        public TablePlayer(PBPlayerInfo playerInfo)
        {
            if (playerInfo == null)
            {
                // A null info returns before event subscription and the talk-timing setup, so that
                // instance never builds an avatar.
                return;
            }
            PlayerUID = playerInfo.PlayerUID;
            HeadIcon = playerInfo.HeadIcon;
            HeadBoxIcon = playerInfo.HeadBoxIcon;
            SeatID = playerInfo.SeatID;
            State = playerInfo.PlayState;
            PlayerName = playerInfo.PlayerName;

            // Role fields equal to 0 are skipped, so only non-zero values are stored.
            // AmbiguousIdentityType is copied even when 0.
            if (playerInfo.RoleInfo != null)
            {
                if (playerInfo.RoleInfo.RoleID != 0)
                {
                    RoleID = playerInfo.RoleInfo.RoleID;
                    Debugger.LogWarning($"RoleID {RoleID}");
                }

                if (playerInfo.RoleInfo.RealRoleId != 0)
                {
                    RealRoleID = playerInfo.RoleInfo.RealRoleId;
                    Debugger.LogWarning($"RealRoleID {RealRoleID}");
                }

                if (playerInfo.RoleInfo.CampType != 0)
                {
                    CampType = playerInfo.RoleInfo.CampType;
                    Debugger.LogWarning($"CampType {CampType}");
                }

                if (playerInfo.RoleInfo.IdentityType != 0)
                {
                    IdentityType = playerInfo.RoleInfo.IdentityType;
                    Debugger.LogWarning($"IdentityType {IdentityType}");
                }
                AmbiguousIdentityType = playerInfo.RoleInfo.AmbiguousIdentityType;
                Debugger.LogWarning($"AmbiguousIdentityType {AmbiguousIdentityType}");
            }
            
            // The avatar is built later, when an "AvatarDataLoad" event with this PlayerUID
            // arrives. Dispose removes these three subscriptions.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataLoad", OnAvatarDataLoad);

            Events.TablePlayer.ClearTablePlayerAvatar += ClearAvatarGameObject;
            Events.TablePlayer.ReLoadTablePlayerAvatar += ReLoadAvatarGameObject;
            IsDead = !playerInfo.IsAlive;
            IsNovote = playerInfo.IsNoVote;
            DeathReason = playerInfo.Reason;
            AnimationTriggers = ParamUtils.GetStringArray((int)EParams.T_ROLEACTION_RANDOM);
            var minMaxT = ParamUtils.GetFloatArray((int)EParams.T_ROLE_ACTION);
            // The param array must have at least two entries, the minimum and maximum seconds
            // between random talk triggers.
            talkAnimChangeMinT = minMaxT[0];
            talkAnimChangeMaxT = minMaxT[1];
        }

        /// <summary>
        /// Refreshes seat, state, icons, role and death data but not PlayerUID or PlayerName. It
        /// then fires OnTablePlayerInfoChanged with 0 for the seat as it is after the update.
        /// </summary>
        public void Update(PBPlayerInfo playerInfo)
        {
            HeadIcon = playerInfo.HeadIcon;
            HeadBoxIcon = playerInfo.HeadBoxIcon;
            SeatID = playerInfo.SeatID;
            State = playerInfo.PlayState;

            if (playerInfo.RoleInfo != null)
            {
                if (playerInfo.RoleInfo.RoleID != 0)
                {
                    RoleID = playerInfo.RoleInfo.RoleID;
                    Debugger.LogWarning($"RoleID {RoleID}");
                }

                if (playerInfo.RoleInfo.RealRoleId != 0)
                {
                    RealRoleID = playerInfo.RoleInfo.RealRoleId;
                    Debugger.LogWarning($"RealRoleID {RealRoleID}");
                }

                if (playerInfo.RoleInfo.CampType != 0)
                {
                    CampType = playerInfo.RoleInfo.CampType;
                    Debugger.LogWarning($"CampType {CampType}");
                }

                if (playerInfo.RoleInfo.IdentityType != 0)
                {
                    IdentityType = playerInfo.RoleInfo.IdentityType;
                    Debugger.LogWarning($"IdentityType {IdentityType}");
                }
                AmbiguousIdentityType = playerInfo.RoleInfo.AmbiguousIdentityType;
                Debugger.LogWarning($"AmbiguousIdentityType {AmbiguousIdentityType}");
            }
            
            IsDead = !playerInfo.IsAlive;
            IsNovote = playerInfo.IsNoVote;
            DeathReason = playerInfo.Reason;
            Events.TablePlayer.OnTablePlayerInfoChanged.SafeInvoke(SeatID, 0);
        }

        /// <summary>
        /// Non-zero fields overwrite and zero fields keep their old value. When GetGameTypeIs520 is
        /// true, RoleID is overwritten even with 0. The event's second argument is 1 when isForce
        /// is set, otherwise 0.
        /// </summary>
        public void UpdateRoleInfo(SCRoleInfo roleInfo,bool isForce = false)
        {
            if (roleInfo.RoleID != 0)
            {
                RoleID = roleInfo.RoleID;
                Debugger.LogWarning($"RoleID {RoleID}");
            }
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIs520())
            {
                RoleID = roleInfo.RoleID;
            }
                
            if (roleInfo.RealRoleId != 0)
            {
                RealRoleID = roleInfo.RealRoleId;
                Debugger.LogWarning($"RealRoleID {RealRoleID}");
            }

            if (roleInfo.CampType != 0)
            {
                CampType = roleInfo.CampType;
                Debugger.LogWarning($"CampType {CampType}");
            }

            if (roleInfo.IdentityType != 0)
            {
                IdentityType = roleInfo.IdentityType;
                Debugger.LogWarning($"IdentityType {IdentityType}");
            }
            AmbiguousIdentityType = roleInfo.AmbiguousIdentityType;
            Debugger.LogWarning($"AmbiguousIdentityType {AmbiguousIdentityType}");

            Events.TablePlayer.OnTablePlayerInfoChanged.SafeInvoke(SeatID, isForce ? 1 : 0);
        }

        /// <summary>
        /// Alive clears every death field and the fake-death hint. Fake dead and state 0 record the
        /// reason, the skill id in DeadParam, the attackers and the day, and only fake dead also
        /// runs SpecialDeathSkill. Other states change nothing here, but HandleDeathSkill still
        /// runs for every notice.
        /// </summary>
        public void SetDeadStatus(SCRoleDeathNotice deathNotice)
        {
            if (deathNotice.DeathStateEnum == PBDeathStateEnum.DeathStateAlive)
            {
                IsDead = false;
                DeadParam = 0;
                isFakeDeath = false;
                DeathReason = PBDeathReasonEnum.None;
                Events.TableBoard.OnClearAnimationHint.SafeInvoke((int)ENoticeDesType.FakeDiedBegin);
            }
            else if (deathNotice.DeathStateEnum == PBDeathStateEnum.DeathStateFakeDead)
            {
                IsDead = true;
                isFakeDeath = true;
                DeathReason = deathNotice.DeathReason;
                DeadParam = deathNotice.SkillID;
                attackUid = deathNotice.AttackUids.ToList();
                DeathDay = deathNotice.DeathMoment;
                SpecialDeathSkill(deathNotice);
            }
            else if(deathNotice.DeathStateEnum == 0)
            {
                IsDead = true;
                isFakeDeath = false;
                DeathReason = deathNotice.DeathReason;
                DeadParam = deathNotice.SkillID;
                attackUid = deathNotice.AttackUids.ToList();
                DeathDay = deathNotice.DeathMoment;
            }

            HandleDeathSkill(deathNotice);
        }

        /// <summary>
        /// For one skill id, it builds a use-skill response whose caster and sole target are the
        /// dead seat and passes it to SkillMod as if it came from the server, which makes the skill
        /// performance play.
        /// </summary>
        void SpecialDeathSkill(SCRoleDeathNotice deathNotice)
        {
            if (DeadParam == 10703)
            {
                SCUseSkillResponse UseSkillResponse = new SCUseSkillResponse();
                UseSkillResponse.TargetSeatID.Clear();
                UseSkillResponse.TargetSeatID.Add(deathNotice.DeathSeatID);
                UseSkillResponse.SkillID = deathNotice.SkillID;
                UseSkillResponse.Param = string.Empty;
                UseSkillResponse.SeatID = deathNotice.DeathSeatID;
                UseSkillResponse.StrInfo = null;
                IxsaRa.Singleton<SkillMod>.Inst.DoUseSkillResponse(UseSkillResponse);
            }
        }
        
        /// <summary>
        /// Stops at the first icon entry whose attacker is the local player. With no such entry the
        /// field becomes null, so a notice always replaces the earlier value.
        /// </summary>
        private void HandleDeathSkill(SCRoleDeathNotice deathNotice)
        {
            for (int i = 0; i < deathNotice.IconDeathSkill.Count; i++)
            {
                RoleDeathSkillIDForIcon icon = deathNotice.IconDeathSkill[i];
                if (icon.AttackUid == IxsaRa.Singleton<TablePlayerMod>.Inst.SelfUID)
                {
                    DeathSkillIDForIcon = icon;
                    return;
                }
            }
            DeathSkillIDForIcon = null;
        }
        public string GetRoleName()
        {
            ConfTableRoleBase conf = ConfTableRoleBase.Get(RoleID);
            if (conf != null)
            {
                return conf.name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Appends without a duplicate check. It is kept apart from the dictionary that AddBuff
        /// fills.
        /// </summary>
        public void SetBuffID(int buffID)
        {
            if (BuffIDs == null)
            {
                BuffIDs = new List<int>();
            }
            BuffIDs.Add(buffID);
        }
        
        /// <summary>
        /// Every early exit calls OnSkillUseFinishToPlaySkill so SkillMod is not left waiting. On
        /// the normal path that call comes later, from CreateSkillTimer after the timeline stops.
        /// </summary>
        public void PlaySkillEffect(SCUseSkillResponse skillData,int campType,int identityType,string param)
        {
            {
                if (AppConst.isLowMemMode)
                {
                    IxsaRa.Singleton<SkillMod>.Inst.OnSkillUseFinishToPlaySkill();
                    return;
                }

                // Only the first target's avatar is checked. If it has no GameObject, for example
                // because the model was never created, the performance is skipped.
                if (skillData.TargetSeatID.Count > 0)
                {
                    if (IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(skillData.TargetSeatID[0])?._actorEntity?.GameObject == null)
                    {
                        IxsaRa.Singleton<SkillMod>.Inst.OnSkillUseFinishToPlaySkill();
                        return;
                    }
                }

                // Stored before the remaining checks, so a failed config or resource lookup still
                // leaves it set.
                _skillData = skillData;
                
                ConfTableRoleSkill skillConf = ConfTableRoleSkill.Get(skillData.SkillID);
                if (skillConf == null)
                {
                    Debugger.LogError($"SkillConf is Null ID : {skillData.SkillID}");
                    IxsaRa.Singleton<SkillMod>.Inst.OnSkillUseFinishToPlaySkill();
                    return;
                }

                string skillTimelineRes = GetSkillTimeResName(skillData,skillConf,campType,identityType,param);
                if (string.IsNullOrEmpty(skillTimelineRes))
                {
                    IxsaRa.Singleton<SkillMod>.Inst.OnSkillUseFinishToPlaySkill();
                    return;
                }

                // The timeline asset bundle must already be loaded. No download is started from
                // here.
                if (!IxsaRa.Singleton<WK_GameUpdateMod>.Inst.CheckResAbOnLoad(skillTimelineRes,(int)AssetType.TIMELINE))
                {
                    IxsaRa.Singleton<SkillMod>.Inst.OnSkillUseFinishToPlaySkill();
                    return;
                }

                var isPlayHeadSpine = 1;
                var headSpineTime = 0f;

                // The head spine plays only if its asset is loaded. Its configured duration then
                // delays the timeline.
                if (isPlayHeadSpine != 0 && !string.IsNullOrEmpty(skillConf.skillSpine))
                {
                    var headSpineName = skillConf.skillSpine;

                    if (IxsaRa.Singleton<WK_GameUpdateMod>.Inst.CheckResAbOnLoad(headSpineName, (int) AssetType.TIMELINE))
                    {
                        var delayTime = 0f;

                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PlaySkillSpine", new object[] {skillConf.skillSpine, delayTime});

                        headSpineTime = skillConf.skillSpineToPerformanceTime;
                        
                        PlayHitAnimSound(skillConf.skillSpineSound);
                    }
                }

                // For example, AVTactionMsgDelay 0.5 and spine time 1.2 start the timeline 1.7 s
                // later, while a total of 0 plays it at once.
                var delayPlaySkillTime = skillConf.AVTactionMsgDelay + headSpineTime;
                if (delayPlaySkillTime > 0)
                {
                    TimerManager.Instance.CreateTimer(TimerType.Second,false, delayPlaySkillTime, () =>
                    {
                        PlaySkillTimeLineByRes(skillTimelineRes, skillConf, skillData,campType,identityType,param);
                    });
                }
                else
                {
                    PlaySkillTimeLineByRes(skillTimelineRes, skillConf, skillData, campType, identityType, param);
                }
            }
        }

        /// <summary>
        /// Builds the timeline name from skillPerformance plus a sex suffix for each of the first
        /// two targets and an optional config-driven tail. For example, "Perf" with a man and then
        /// a woman target and skillPerformanceParam 1 with campType 2 gives "Perf_M_W_2". It
        /// returns empty if the base is empty or the asset does not exist.
        /// </summary>
        private string GetSkillTimeResName(SCUseSkillResponse skillData,ConfTableRoleSkill skillConf, int campType,int identityType,string param)
        {
            string skillTimelineRes = skillConf.skillPerformance;
            if (string.IsNullOrEmpty(skillTimelineRes))
            {
                return string.Empty;
            }
            if (skillData.TargetSeatID.Count > 0)
            {
                bool isContainsSex = true;
                bool isContainsSex2 = true;
                // A 1 in slot 0 drops the first target's suffix, and a 1 in slot 1 drops the
                // second's. A missing or empty array keeps both.
                if (skillConf.skillPerformanceNoGender != null && skillConf.skillPerformanceNoGender.Length > 0)
                {
                    if (skillConf.skillPerformanceNoGender[0] == 1)
                    {
                        isContainsSex = false;
                    }

                    if (skillConf.skillPerformanceNoGender.Length > 1 && skillConf.skillPerformanceNoGender[1] == 1)
                    {
                        isContainsSex2 = false;
                    }
                }
                if (isContainsSex)
                {
                    int targetSeatID = skillData.TargetSeatID[0];
                    string suffix = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(targetSeatID).Sex == 1
                        ? SEX_MAN_SUFFIX
                        : SEX_WOMAN_SUFFIX;
                    skillTimelineRes += suffix;
                }

                if (skillData.TargetSeatID.Count > 1)
                {
                    if (isContainsSex2)
                    {
                        int targetSeatID = skillData.TargetSeatID[1];
                        string suffix = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(targetSeatID).Sex == 1
                            ? SEX_MAN_SUFFIX
                            : SEX_WOMAN_SUFFIX;
                        skillTimelineRes += suffix;
                    }
                }
            }

            // 1 appends the camp, 3 appends the param string, and 4 appends "_1". Any other value
            // adds nothing.
            if (skillConf.skillPerformanceParam > 0)
            {
                if (skillConf.skillPerformanceParam == 1)
                {
                    skillTimelineRes = $"{skillTimelineRes}_{campType}";
                }
                else if (skillConf.skillPerformanceParam == 3)
                {
                    skillTimelineRes = skillTimelineRes + "_" + param;
                }
                else if (skillConf.skillPerformanceParam == 4)
                {
                    skillTimelineRes += "_1";
                }
            }

            // Returns empty when the asset does not exist, which sends PlaySkillEffect down its
            // finish-and-return path.
            if (!ResourceManager.instance.IsHasAssets(AssetType.TIMELINE, skillTimelineRes))
            {
                Debugger.LogError($"找不到技能【{skillData.SkillID}】对应的技能表现资源:【{skillTimelineRes}】,找策划确定配置和表现需求");
                return string.Empty;
            }

            return skillTimelineRes;
        }

        private SkillTriggerData GetSkillTriggerData(ESkillTriggerType triggerType,int param)
        {
            return new SkillTriggerData()
            {
                SkillTriggerType = triggerType,
                Param = param
            };
        }
        
        private void PlaySkillTimeLineByRes(string skillTimelineRes,ConfTableRoleSkill skillConf,SCUseSkillResponse skillData,int campType,int identityType,string param)
        {
            // Shows this player's avatar first, then applies the per-skill show or hide overrides.
            IxsaRa.Singleton<TablePlayerMod>.Inst.DirectlyShowPlayer(SeatID);
            HandleSpecialPlayerShow(skillData);

            ISKActorEntity actorSelf = null;
            #region SKTimelinePlayer
            
            PlayerDataSC actorSelfPlayerDataSc = null;
            // The first target becomes the timeline's self actor and the second its target actor.
            // Their talk timers stop so random triggers do not cut into the performance.
            if (skillData.TargetSeatID.Count > 0)
            {
                int targetSeatID = skillData.TargetSeatID[0];
                TablePlayer targetPlayer = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(targetSeatID);
                targetPlayer.RemoveTalkAnim();
                actorSelf = targetPlayer._actorEntity;
                actorSelfPlayerDataSc = targetPlayer.playerDataSc;
            }

            PlayerDataSC target2SelfPlayerDataSc = null;
            ISKActorEntity actorTarget = null;
            if (skillData.TargetSeatID.Count > 1)
            {
                int targetSeatID = skillData.TargetSeatID[1];
                TablePlayer targetPlayer = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(targetSeatID);
                targetPlayer.RemoveTalkAnim();
                actorTarget = targetPlayer._actorEntity;
                target2SelfPlayerDataSc = targetPlayer.playerDataSc;
            }
            #endregion

            SkillTriggerData campData = new SkillTriggerData()
            {
                SkillTriggerType = ESkillTriggerType.CAMP,Param = campType
            };

            // The event lookup gets the camp and identity as triggers, together with this player's
            // Sex and characterPartId.
            List<SkillTriggerData> triggerDatas = new List<SkillTriggerData>
            {
                GetSkillTriggerData(ESkillTriggerType.CAMP, campType),
                GetSkillTriggerData(ESkillTriggerType.IDENTITY, identityType),
            };
            
            Debugger.LogError("TablePlayer PlaySkillEffect PlayTimeLine");
            
            var skillEvent = IxsaRa.Singleton<SkillEventMod>.Inst.GetTriggerEvent(skillData.SkillID, triggerDatas,Sex,characterPartId);
            // The phase is recorded before playing so HidePlayer can tell if the board phase
            // changed while the timeline ran.
            _timeLinePhaseID = IxsaRa.Singleton<TableBoardMod>.Inst.GetCurPhaseID();
            _timeLineID = IxsaRa.Singleton<TimeLineMod>.Inst.PlayTimeLine(skillTimelineRes, actorSelf, actorTarget, skillEvent, OnStopped, actorSelfPlayerDataSc, target2SelfPlayerDataSc);
            IxsaRa.Singleton<SkillEventMod>.Inst.ShowPartOnPlayTrigger(skillData.SkillID,actorSelf);
        }

        private void OnStopped()
        {
            _timeLineID = 0;
            if (_skillData == null)
            {
                return;
            }
            TablePlayer targetPlayer = null;
            if (_skillData.TargetSeatID.Count > 0)
            {
                // The last target receives the hit reaction and the possible hide: the only target
                // for one target, the second for two.
                targetPlayer = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(_skillData.TargetSeatID[_skillData.TargetSeatID.Count - 1]);
            }

            Events.TablePlayer.OnSkillPerformanceEnd.SafeInvoke(PlayerUID,_skillData.SkillID);
            PlayerPlayAnim(targetPlayer);
            // The finish signal waits 0.1 s, so the hit reaction starts before SkillMod moves on.
            // The same timer clears _skillData.
            CreateSkillTimer();

            HidePlayer(targetPlayer);
        }
        
        #region 播放动作
        /// <summary>
        /// 播放动作 要么受击要么隐藏
        /// </summary>
        private void PlayerPlayAnim(TablePlayer player)
        {
            if (player == null || player._actorEntity == null)
            {
                return;
            }

            if (!player._actorEntity.GameObject.activeSelf)
            {
                return;
            }
            // _skillData is still set here because OnStopped returns when it is null and the timer
            // clears it only later. The ShowActor calls below pass false, so their callbacks run
            // synchronously while it is still set.
            ConfTableRoleSkill skillConfig = ConfTableRoleSkill.Get(_skillData.SkillID);
            if (skillConfig == null)
            {
                return;
            }

            // With no hit animation configured, the target is only shown and reset to the stand
            // pose.
            if (string.IsNullOrEmpty(skillConfig.skillBeHitAnimName))
            {
                player.ShowActor(false,() =>
                {
                    player.RemoveTalkAnim();
                    player.DirectPlayAnim(ANIM_STAND);
                });  
                return;
            }

            {
                string triggerName = skillConfig.skillBeHitAnimName;
                // The checks run in order, so the "dead" override wins when both conditions hold.
                if (CheckRiderSkill())
                {
                    triggerName = TRIGGER_RESET;
                }

                if (IsBoomOneOrShootOne())
                {
                    triggerName = "dead";
                }
                // "Hide" and "HideClear" are names of actions rather than animator triggers.
                // "HideClear" also clears every message object.
                if (triggerName == "Hide")
                {
                    player.HideActor(false);
                }
                else if (triggerName == "HideClear")
                {
                    player.HideActor(false);
                    Events.TablePlayer.ClearAllMsgObject.SafeInvoke();
                }
                else
                {
                    player.ShowActor(false, () =>
                    {
                        player.RemoveTalkAnim();
                        player.PlayTriggerNative(triggerName);
                        PlayHitAnimSound(skillConfig.skillBeHitSound);
                        ShowSkillResultToast(_skillData.SkillID);
                        
                    });
                }
            }
        }

        private void PlayHitAnimSound(string skillBeHitSound)
        {
            if (string.IsNullOrEmpty(skillBeHitSound))
            {
                return;
            }
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(skillBeHitSound);
        }
        
        /// <summary>
        /// Shows a toast only when the config maps the skill to a string id above 0.
        /// </summary>
        private void ShowSkillResultToast(int skillId)
        {
            var resultStrId = ConfigClient.GetSkillResultStrId(skillId);
                    
            if (resultStrId > 0)
            {
                CommonUIUtils.ShowToast(resultStrId);
            }
        }
        #endregion

        #region 技能表现与后续逻辑间间隔
        /// <summary>
        /// Runs after the hit reaction was started, and delays both clearing the skill data and the
        /// finish signal by 0.1 s.
        /// </summary>
        private void CreateSkillTimer()
        {
            TimerManager.Instance.CreateTimer(TimerType.Second,false, 0.1f, () =>
            {
                _skillData = null;

                IxsaRa.Singleton<SkillMod>.Inst.OnSkillUseFinishToPlaySkill();
            });
        }
        #endregion

        #region 隐藏
        /// <summary>
        /// Acts only if the board phase changed during the timeline. If the start phase's
        /// avatarRule2 or the current phase's avatarRule is -1, it hides the target after 1 s,
        /// replacing any pending hide. The recorded phase always goes back to 0.
        /// </summary>
        private void HidePlayer(TablePlayer player)
        {
            if (player == null || _timeLinePhaseID == -1 || IxsaRa.Singleton<TableBoardMod>.Inst.GetCurPhaseID() == _timeLinePhaseID)
            {
                _timeLinePhaseID = 0;
                return;
            }
            
            ConfTableBoardPhase phase1 = ConfTableBoardPhase.Get( _timeLinePhaseID);
            ConfTableBoardPhase phase2 = ConfTableBoardPhase.Get( IxsaRa.Singleton<TableBoardMod>.Inst.GetCurPhaseID());
            if (phase1 != null && phase2 != null)
            {
                if (phase1.avatarRule2 == -1 || phase2.avatarRule == -1)
                {
                    if (_delayTimer != null)
                    {
                        TimerManager.Instance.RemoveTimer(_delayTimer);
                    }
                    _delayTimer = TimerManager.Instance.CreateTimer(TimerType.Second,false, 1f, () =>
                    {
                        player.DirectlyHideActor();
                    });
                }
            }
            _timeLinePhaseID = 0;
        }
        #endregion

        private bool CheckRiderSkill()
        {
            if (_skillData != null && IxsaRa.Singleton<SkillMod>.Inst.IsRiderSkill(_skillData.SkillID) && _skillData.CampType == (int)ECampType.PlayerAgent)
            {
                return true;
            }

            return false;
        }

        private bool IsBoomOneOrShootOne()
        {
            if (_skillData != null && ConfigClient.boomOrShootOneList.Contains(_skillData.SkillID) && _skillData.TargetSeatID.Count <= 1)
            {
                return true;
            }

            return false;
        }
        
        private void HandleSpecialPlayerShow(SCUseSkillResponse skillData)
        {
            if (skillData.SkillID == 30143) //无序密语
            {
                IxsaRa.Singleton<TablePlayerMod>.Inst.HideAll(false);
            }

            // This skill reads TargetSeatID[1], so its response must carry at least two targets.
            if (skillData.SkillID == 10482) //恶作剧交换
            {
                int exchangedSeatID = skillData.TargetSeatID[1];
                IxsaRa.Singleton<TablePlayerMod>.Inst.DirectlyShowPlayer(exchangedSeatID);
            }
        }
        
        /// <summary>
        /// Only an id above 0 means a timeline is running. Resetting to 0 makes repeat calls do
        /// nothing.
        /// </summary>
        public void StopTimeLine()
        {
            if (_timeLineID > 0)
            {
                IxsaRa.Singleton<TimeLineMod>.Inst.StopTimeLine(_timeLineID);
                _timeLineID = 0;
            }
        }

        /// <summary>
        /// Forwards to SetAlaphInto. Without an entity it does nothing and the action is not
        /// invoked.
        /// </summary>
        public void ShowActor(bool isPlayTween,System.Action action)
        {
            if (_actorEntity != null)
            {
                SetAlaphInto(_actorEntity.GameObject, action, isPlayTween);
            }
        }

        public void HideActor(bool isPlayTween)
        {
            if (_actorEntity != null)
            {
                if (_actorEntity.GameObject.activeSelf == false)
                {
                    return;
                }

                SetAlaphOut(_actorEntity.GameObject, isPlayTween);
            }
        }

        /// <summary>
        /// The talk timer and stand pose are reset even when no entity exists. Deactivation itself
        /// is immediate, with no fade.
        /// </summary>
        public void DirectlyHideActor()
        {
            RemoveTalkAnim();
            DirectPlayAnim(ANIM_STAND);
            if (_actorEntity != null)
            {
                if (_actorEntity.GameObject.activeSelf == false)
                {
                    return;
                }

                _actorEntity.GameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Skipped in low-memory mode and for disposed or unset players, whose UID is at most 0.
        /// The JSON sets Sex and characterPartId on every call, but the entity and character are
        /// created only once until ClearAvatarGameObject nulls them.
        /// </summary>
        private void CreateActor(string str)
        {
            if (AppConst.isLowMemMode)
            {
                return;
            }

            if (PlayerUID <= 0)
            {
                return;
            }
            playerDataSc = DressDataBase<PlayerDataSC>.FromJson(str);
            Sex = AvatarManager.GetSex(playerDataSc);
            characterPartId = playerDataSc.data.characterPartId;
            if (_actorEntity == null)
            {
                _actorEntity = SkRoot.Scene.AddActor(_ResName);
                _actorEntity.ShowName = PlayerName;
                _actorEntity.Position = Sex == 1 ? PLAYER_POS_MAN : PLAYER_POS_WOMAN;
                _actorEntity.Rotation = Quaternion.Euler(PLAYER_ROT);
                _actorEntity.Scale = Sex == 1 ? ManScale : WomanScale;
                // Visibility starts from whether this seat is the currently shown one.
                _actorEntity.Visible = IsShow;
            }

            if (MainCharacter == null)
            {
                // OnModelLoaded later sets the loaded flag. Until then IsModelLoaded stays false.
                MainCharacter = AvatarManager.instance.LoadAvatar(_actorEntity, playerDataSc, OnModelLoaded);
            }

            AddCharacterBlendEffect();
        }

        /// <summary>
        /// An existing component is left unchanged. A new one starts fully opaque.
        /// </summary>
        private void AddCharacterBlendEffect()
        {
            GameObject gameObject = _actorEntity.GameObject;
            if (gameObject.GetComponent<CharacterBlendEffect>() == null)
            {
                CharacterBlendEffect blend = gameObject.AddComponent<CharacterBlendEffect>();
                blend.m_bTest = true;
                blend.m_fTranslucency = 1;
            }
        }

        private void OnModelLoaded(int dressId)
        {
            _IsModelLoaded = true;
        }

        /// <summary>
        /// Picks a uniformly random trigger, then schedules the next pick. For example, with min 2
        /// and max 5 the next trigger may fire between 2 and 5 s later.
        /// </summary>
        private void PlayRandomAnim()
        {
            //播放Trigger动作
            if (Time.realtimeSinceStartup >= talkAnimNextT)
            {
                int rand = UnityEngine.Random.Range(0, AnimationTriggers.Length);
                var triggerName = AnimationTriggers[rand];
                PlayTrigger(triggerName);
                talkAnimNextT = Time.realtimeSinceStartup + UnityEngine.Random.Range(talkAnimChangeMinT, talkAnimChangeMaxT);
            }
        }

        /// <summary>
        /// Plays one trigger at once, then replaces any old timer with one that calls
        /// PlayRandomAnim every 0.1 s. Each call only acts once talkAnimNextT has passed.
        /// </summary>
        public void PlayTalkAnim()
        {
            PlayRandomAnim();//讲话立即播一次
            
            RemoveTalkAnim();
            this._animTimer = TimerManager.Instance.CreateTimer(TimerType.Second, true, 0.1f, () =>
            {
                PlayRandomAnim();
            });
        }

        /// <summary>
        /// Stops the random triggers and sends the reset trigger to return the avatar to its idle
        /// motion.
        /// </summary>
        public void StopTalkAnim()
        {
            RemoveTalkAnim();
            PlayTrigger(TRIGGER_RESET);
        }

        public void RemoveTalkAnim()
        {
            if (this._animTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_animTimer);
                _animTimer = null;
            }
        }
        #region 特殊动作播放
        /// <summary>
        /// Needs a live entity. It restarts the coroutine, so a newer request replaces one still
        /// waiting for its frame.
        /// </summary>
        private void PlayTrigger(string triggerName)
        {
            if (_actorEntity != null && _actorEntity.GameObject != null)
            {
                if (_currentCoroutine != null)
                {
                    Boot.instance.StopCoroutine(_currentCoroutine);
                }
                _currentCoroutine = Boot.instance.StartCoroutine(PlayTriggerCoroutine(triggerName));
            }
        }

        /// <summary>
        /// The animators are collected before the wait and reused afterwards. The previous trigger
        /// is reset first so it cannot fire together with the new one.
        /// </summary>
        private IEnumerator PlayTriggerCoroutine(string triggerName)
        {
            var animators = _actorEntity.GameObject.GetComponentsInChildren<Animator>();
            if (!string.IsNullOrEmpty(_lastTrigger))
            {
                for (int i = 0; i < animators.Length; i++)
                {
                    animators[i].ResetTrigger(_lastTrigger);
                }
                _lastTrigger = null;
            }

            // One frame passes between resetting the old trigger and setting the new one.
            yield return null;
            
            // The Equals(null) check catches a GameObject Unity has destroyed while the C#
            // reference is still set.
            if (_actorEntity == null || _actorEntity.GameObject == null || _actorEntity.GameObject.Equals(null))
            {
                yield break;
            }

            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].SetTrigger(triggerName);
            }

            _lastTrigger = triggerName;
        }
        
        public void PlayTriggerNative(string triggerName)
        {
            PlayTrigger(triggerName);
        }

        /// <summary>
        /// Jumps straight to a state instead of using a trigger. Update(0) evaluates the animator
        /// at once, so the pose is in place before a caller deactivates the object.
        /// </summary>
        private void DirectPlayAnim(string animationName)
        {
            if (_actorEntity == null || _actorEntity.GameObject == null || _actorEntity.GameObject.Equals(null))
            {
                return;
            }
            var animators = _actorEntity.GameObject.GetComponentsInChildren<Animator>();
            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].Play(animationName);
                animators[i].Update(0);
            }
        }
        #endregion

        public void Reset2Motion()
        {
            PlayTrigger(TRIGGER_RESET);
        }

        /// <summary>
        /// Orders by seat, ascending. A null other sorts before this player. Equal seats give 0.
        /// </summary>
        public int CompareTo(TablePlayer other)
        {
            if (other == null)
            {
                return 1;
            }

            return SeatID.CompareTo(other.SeatID);
        }

        /// <summary>
        /// Seat -1 marks a spectator rather than a seated player.
        /// </summary>
        public bool IsAudience()
        {
            return SeatID == -1;
        }
        
        /// <summary>
        /// Unsubscribes the same events the constructor subscribed, then cancels every timer,
        /// tween, coroutine and timeline and frees the avatar. The _lastTweener killed here is the
        /// shared static one.
        /// </summary>
        public void Dispose()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataLoad", OnAvatarDataLoad);

            Events.TablePlayer.ClearTablePlayerAvatar -= ClearAvatarGameObject;
            Events.TablePlayer.ReLoadTablePlayerAvatar -= ReLoadAvatarGameObject;

            // UID -1 makes OnAvatarDataLoad and CreateActor ignore late avatar loads for this
            // instance.
            PlayerUID = -1;
            _lastTrigger = null;
            _timeLinePhaseID = -1;
            IsNovote = false;//离场
            IsDead = false;
            if (_delayTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_delayTimer);
                _delayTimer = null;
            }

            if (_aplahTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_aplahTimer);
                _aplahTimer = null;
            }

            if (_lastTweener != null)
            {
                _lastTweener.Kill();
                _lastTweener = null;
            }
            RemoveTalkAnim();
            if (_currentCoroutine != null)
            {
                Boot.instance.StopCoroutine(_currentCoroutine);    
            }  
            StopTimeLine();
            
            if (_actorEntity != null)
            {
                SkRoot.Scene.DelEntity(_actorEntity);
                _actorEntity = null;
            }

            if (MainCharacter != null)
            {
                MainCharacter.Release();
                MainCharacter = null;
            }
        }

        /// <summary>
        /// Every instance receives each broadcast, and only the one whose PlayerUID matches builds
        /// the avatar. Exceptions from CreateActor are caught and re-sent as an
        /// "OnILCodeMainException" event message.
        /// </summary>
        private void OnAvatarDataLoad(object obj)
        {
            if (PlayerUID <= 0)
            {
                return;
            }
            AvatarNetData data = obj as AvatarNetData;
            if (data != null && data.Uid == PlayerUID)
            {
                string str;
                // Under the room's match-limit user info rule, the player's own dress data is
                // replaced by the default JSON for the player's sex.
                if (!IxsaRa.Singleton<RoomMod>.Inst.IsMatchLimitUserInfo())
                {
                    IxsaRa.Singleton<AvatarNetMod>.Inst.CheckAvatarResComplete(data, out str);
                }
                else
                {
                    str = IxsaRa.Singleton<AvatarNetMod>.Inst.GetDefaultJson(data.Sex);
                }

                try
                {
                    CreateActor(str);
                }
                catch (System.Exception ex)
                {
                    var exMsg = "TablePlayer.CreateActor err== " + ex;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", exMsg);
                }
            }
        }

        /// <summary>
        /// Only requests data. The avatar is rebuilt when the answer comes back through the
        /// "AvatarDataLoad" event.
        /// </summary>
        public void ReLoadAvatarGameObject()
        {
            IxsaRa.Singleton<AvatarNetMod>.Inst.GetAvatarData(PlayerUID, true, AvatarDataLoadMode.OneByOne, 5);
        }
        /// <summary>
        /// 换皮的时候清除旧的avatar
        /// </summary>
        public void ClearAvatarGameObject()
        {
            // Nulling both lets the next CreateActor create a new entity and load a new character.
            if (_actorEntity != null)
            {
                SkRoot.Scene.DelEntity(_actorEntity);
                _actorEntity = null;
            }

            if (MainCharacter != null)
            {
                MainCharacter.Release();
                MainCharacter = null;
            }
        }

        /// <summary>
        /// Plays the configured action only while the avatar is active. An unknown id does nothing.
        /// </summary>
        public void PlayAvatarFaceAni(int sn)
        {
            if (_actorEntity == null || _actorEntity.GameObject == null)
            {
                return;
            }
            if (_actorEntity.GameObject.activeSelf)
            {
                var confAvatarAction = ConfAvatarAction.Get(sn);
                if (confAvatarAction != null)
                {
                    PlayTriggerNative(confAvatarAction.action_name);
                }
            }
        }
        
        /// <summary>
        /// Dev builds only. It shows this player's avatar first so the trigger is visible.
        /// </summary>
        public void DebugTriggerAnim(string triggerName)
        {
            if (!AppConst.IS_DEV)
            {
                return;
            }

            IxsaRa.Singleton<TablePlayerMod>.Inst.DirectlyShowPlayer(SeatID);
            PlayTriggerNative(triggerName);
        }

    }
}
