/*
 * An actor in the scene, built on Entity. It owns an ActorAvatar for its body parts and a set of
 * components chosen by actor type, and forwards calls to them: movement to the move component,
 * facing to the rotate component, and animator parameters and playback to the AC component. Most
 * animator calls do nothing when the AC component is absent or reports IsNull. The avatar also
 * reports bone binding, which makes the recorder record animator state on BIND_IMMIDIATLY and play
 * the record on BIND_AFTER. Render effects go through a RenderEffectController added to the
 * GameObject on first use. Destroy hides the actor, stops effects and releases the avatar before
 * the base teardown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    public class SKActorEntity : Entity, ISKActorEntity
    {
        /// <summary>
        /// Each of these stays null unless a constructor or AddActorComponent added it, and which
        /// ones exist depends on the actor type.
        /// </summary>
        private SkEntityMoveComponent mEntityMoveComp;
        private SKEntityACComponent mEntityACComp;
        private SkEntityRotateTo mEntityRotateToComp;
        private SKEntityAnimatorRecorder mEntityAniRecorderComp;
        /// <summary>
        /// 身体部件集合
        /// </summary>
        private ActorAvatar mActorAvatar;
        public EActorType ActorType { get; set; }
        /// <summary>
        /// GetMotionAbilityFlags reads MotionAbilityFlag, the next property, not this one.
        /// </summary>
        public int MotionAbilityFlags { get; set; }
        public int MotionAbilityFlag { get; set; }
        /// <summary>
        /// When true, SetPos lets the scene adjust each position before it is stored.
        /// </summary>
        public bool IsAdjustHeight { get; set; }

        public long ID { get; set; }
        public float MoveSpeed { get; set; }
        /// <summary>
        /// Falls back to MoveSpeed when there is no move component, as for a TOWER or SHIELD actor.
        /// </summary>
        public float RealSpeed => mEntityMoveComp != null ? mEntityMoveComp.Speed : MoveSpeed;
        public float TempSpeed { get; set; }
        public float RotateSpeed { get; set; } = 360;
        public float Height { get; set; }
        public Vector3 MoveDirection
        {
            get
            {
                if (mEntityMoveComp == null)
                {
                    return Orientation;
                }

                return mEntityMoveComp.MoveDirection;
            }
        }
        /// <summary>
        /// The priority is an enabled rotate component, then an enabled move component, then
        /// Orientation.
        /// </summary>
        public Vector3 FaceDirection
        {
            get
            {
                if (mEntityRotateToComp != null && mEntityRotateToComp.Enable)
                {
                    return mEntityRotateToComp.FaceDirection;
                }
                
                if (mEntityMoveComp != null && mEntityMoveComp.Enable)
                {
                    return mEntityMoveComp.FaceDirection;
                }
                
                return Orientation;
            }

        }
        protected override void SetPos(Vector3 pos)
        {
            if (IsAdjustHeight)
            {
                // The adjustment comes first, so the GameObject and the cached mPos get the same
                // value. mPos is still updated when no GameObject exists yet.
                SkRoot.Scene.GetHeight(ref pos);
            }
            if (GameObject != null)
            {
                GameObject.transform.position = pos;
            }
            mPos = pos;
        }

        public Action<UnityEngine.Vector3, UnityEngine.Vector3,UnityEngine.Vector3, UnityEngine.Vector3> OnUserMoveTo { get; set; }
        public Action<UnityEngine.Vector3, UnityEngine.Vector3> OnUserMoveSync { get; set; }
        public Action OnMoveStop { get; set; }
        
        /// <summary>
        /// RotateDir and StopUserRotate call the rotate component directly, and only HERO and
        /// PARASITE actors built by type get one.
        /// </summary>
        public void RotateDir(UnityEngine.Vector3 dir, float rotateSpeed)
        {
            mEntityRotateToComp.RotateDir(dir, rotateSpeed);
        }
        public Action<UnityEngine.Vector3> OnUserRotate { get; set; }
        public void StopUserRotate()
        {
            mEntityRotateToComp.StopUserRotate();
        }
        
        public void StopMove()
        {
            // StopMove and MoveDir are skipped without a move component. The MoveTo,
            // SkillMoveByTime and MoveStraight calls below use it directly, so they need a HERO,
            // PLAYER, MONSTER, BULLET or PARASITE actor.
            mEntityMoveComp?.StopMove();
        }
        
        public void MoveDir(UnityEngine.Vector3 dir)
        {
            mEntityMoveComp?.MoveDir(dir);
        }
        
        public bool MoveTo(UnityEngine.Vector3 end, float reachDistance)
        {
            return mEntityMoveComp.MoveTo(end, reachDistance);
        }
        
        public void MoveTo(List<Vector3> path, List<Vector3> dirs)
        {
            mEntityMoveComp.MoveTo(path, dirs);
        }
        
        public bool SkillMoveByTime(Vector3 end, float time)
        {
           return  mEntityMoveComp.SkillMoveByTime(end, time);
        }
        
        public void MoveStraight(Vector3 end, float speed)
        {
            mEntityMoveComp.MoveStraight(end, speed);
        }
        

        public void SetTrigger(string trigger)
        {
            // This guard, repeated in most animator forwards below, makes the call a no-op when
            // the AC component is missing or reports IsNull.
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }
            
            mEntityACComp.SetTrigger(trigger);
        }

        public void SetFloat(string key, float val)
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }
            
            mEntityACComp.SetFloat(key, val);
        }

        public void SetBool(string key, bool val)
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
                return;
            
            mEntityACComp.SetBool(key, val);
        }

        public void SetInt(string key, int val)
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }
            
            mEntityACComp.SetInt(key, val);
        }

        public void SetAnimSpeed(float val)
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }
            
            mEntityACComp.SetAnimSpeed(val);
        }
        public void SetAttackSpeed(string key, float val)
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }
            
            // This sets a float animator parameter named by key, the same call as SetFloat.
            mEntityACComp.SetFloat(key, val);
        }

        public void Reset2Motion()
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
                return;
            
            // Fires the animator trigger named Reset through SetTrigger, which repeats the guard.
            SetTrigger("Reset");
        }

        public void PlayAnimation(string statusName)
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }
            
            mEntityACComp.PlayAnimation(statusName);
        }

        public Animator GetAnimator()
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                // Callers get null when there is no usable animator component.
                return null;
            }

            return mEntityACComp.GetAnimator();
        }
        /// <summary>
        /// 换动画剪辑
        /// </summary>
        /// <param name="replaceDic"></param>
        public void ReplaceAnimatorAnimationClip(Dictionary<String, AnimationClip> replaceDic)
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }
            mEntityACComp.ReplaceAnimatorAnimationClip(replaceDic);
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }
            
            mEntityACComp.SetLayerWeight(layerIndex,weight);
        }

        internal void DoPlayAnimation(int nameHase,float normalizedTransitionDuration,int layer)
        {
            // Unlike the public calls, this has no guard, so it needs an actor with an AC
            // component.
            mEntityACComp.DoPlay(nameHase,normalizedTransitionDuration,layer);
        }

        public void Rebind()
		{
            if (mEntityACComp == null || mEntityACComp.IsNull)
            {
                return;
            }

            mEntityACComp.Rebind();
        }
        private void OnBindBoneAct(EBindBoneStatus bindBineStatus)
        {
            // On BIND_IMMIDIATLY the recorder captures animator state, and on BIND_AFTER it plays
            // that record back; other statuses do nothing.
            if (bindBineStatus == EBindBoneStatus.BIND_IMMIDIATLY)
            {
                mEntityAniRecorderComp.DoRecordAnimator();
            }
            else if (bindBineStatus == EBindBoneStatus.BIND_AFTER)
            {
                mEntityAniRecorderComp.DoPlayRecord();
            }
        }

        public SKActorEntity(string resName)
        {
            // Sets Name, then adds only the AC and animator-recorder components. ActorType keeps
            // its default and no move or rotate component exists.
            Name = resName;
            mActorAvatar = new ActorAvatar(this);
            mActorAvatar.SetBindBineAct(OnBindBoneAct);
            mEntityACComp = AddComponent<SKEntityACComponent>();
            mEntityAniRecorderComp = AddComponent<SKEntityAnimatorRecorder>();
            // 15 sets the low four bits. GetMotionAbilityFlags returns this
            // property.
            MotionAbilityFlag = 15;
        }

        public SKActorEntity(int actorType)
        {
            // Any int is accepted by the cast, but AddActorComponent throws
            // ArgumentOutOfRangeException for a value outside its cases.
            ActorType = (EActorType) actorType;
            mActorAvatar = new ActorAvatar(this);
            mActorAvatar.SetBindBineAct(OnBindBoneAct);
            AddActorComponent(ActorType); 
            MotionAbilityFlag = 15;
        }


        public void AddActorComponent(EActorType actorType)
        {
            // NONE adds nothing, every other case adds the animator recorder, and BULLET is the
            // only case without an AC component.
            switch (actorType)
            {
                case EActorType.HERO:
                    mEntityMoveComp = AddComponent<SkEntityMoveComponent>();
                    mEntityACComp = AddComponent<SKEntityACComponent>();
                    mEntityRotateToComp = AddComponent<SkEntityRotateTo>();
                    mEntityAniRecorderComp = AddComponent<SKEntityAnimatorRecorder>();
                    break;
                case EActorType.PLAYER: //需要动画状态机
                    mEntityACComp = AddComponent<SKEntityACComponent>();
                    mEntityMoveComp = AddComponent<SkEntityMoveComponent>();
                    mEntityAniRecorderComp = AddComponent<SKEntityAnimatorRecorder>();
                    break;
                case EActorType.MONSTER:
                    mEntityACComp = AddComponent<SKEntityACComponent>();
                    mEntityMoveComp = AddComponent<SkEntityMoveComponent>();
                    mEntityAniRecorderComp = AddComponent<SKEntityAnimatorRecorder>();
                    break;
                case EActorType.BULLET:
                    mEntityMoveComp = AddComponent<SkEntityMoveComponent>();
                    mEntityAniRecorderComp = AddComponent<SKEntityAnimatorRecorder>();
                    break;
                case EActorType.TOWER:
                    mEntityACComp = AddComponent<SKEntityACComponent>();
                    mEntityAniRecorderComp = AddComponent<SKEntityAnimatorRecorder>();
                    break;
                case EActorType.PARASITE:
                    mEntityACComp = AddComponent<SKEntityACComponent>();
                    mEntityMoveComp = AddComponent<SkEntityMoveComponent>();
                    mEntityRotateToComp = AddComponent<SkEntityRotateTo>();
                    mEntityAniRecorderComp = AddComponent<SKEntityAnimatorRecorder>();
                    break;
                case EActorType.SHIELD:
                    mEntityACComp = AddComponent<SKEntityACComponent>();
                    mEntityAniRecorderComp = AddComponent<SKEntityAnimatorRecorder>();
                    break;
                case EActorType.NONE:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public int GetMotionAbilityFlags()
        {
            return MotionAbilityFlag;
        }
        
        private RenderEffectController m_RenderEffectController;

        public RenderEffectController RenderEffectController
        {
            get
            {
                // The controller is created only once a GameObject exists. Until then this returns
                // null and the effect calls below do nothing.
                if (m_RenderEffectController == null && GameObject != null)
                {
                    m_RenderEffectController = EnsureUnityComponent<RenderEffectController>();
                }

                return m_RenderEffectController;
            }
        }
        
        public  void StartEffect(EAvatarPartType partType, ERenderEffect effectType, params object[] data)
        {
            if (RenderEffectController != null)
            {
                // Init runs with the part's renderers before each start, so the controller works
                // on that part.
                RenderEffectController.Init(GetRendersByPart(partType),partType);
                RenderEffectController.StartEffect(effectType, partType, data);
            }
        }

        public  void StopEffect(ERenderEffect effectType,EAvatarPartType partType = EAvatarPartType.NONE)
        {
            if (RenderEffectController != null)
            {
                // The part defaults to NONE when the caller gives none.
                RenderEffectController.StopEffect(effectType,partType);
            }
        }

        /// <summary>
        /// 注册部件全部加载完成回调
        /// </summary>
        /// <param name="act"></param>
        public void RegAllPartLoadOK(Action act)
        {
            if (mActorAvatar != null)
            {
                mActorAvatar.RegAllPartLoadOK(act);
            }
        }

        /// <summary>
        /// 增加部件
        /// </summary>
        /// <param name="addElements">待增加的部件集合</param>
        /// <param name="onPartLoaded">加载完成后的回调</param>
        public void AddParts(List<(string partName, string resName)> addElements, Action onPartLoaded)
        {
            if (mActorAvatar != null)
            {
                mActorAvatar.AddParts(addElements, onPartLoaded);
            }
        }

        /// <summary>
        /// 删部件
        /// </summary>
        /// <param name="delElements"></param>
        public void DelParts(List<string> delElements)
        {
            if (mActorAvatar != null)
            {
                mActorAvatar.DelParts(delElements);
            }
        }

        public void ShowParts(List<string> showParts)
        {
            if (mActorAvatar != null)
            {
                mActorAvatar.ShowParts(showParts);
            }
        }

        public void HideParts(List<string> hideParts)
        {
            if (mActorAvatar != null)
            {
                mActorAvatar.HideParts(hideParts);
            }
        }


        public void SetBlendShapeWeight(string blendShapeIndex, float weight, EAvatarPartType partType)
        {
            BlendShapeController controller = null;
            List<Renderer> renderList = GetRendersByPart(partType);
            // Each renderer of the part is visited, and the weight is set on any that has a
            // BlendShapeController while the rest are skipped.
            for (var i = 0; i < renderList.Count; i++)
            {
                controller = renderList[i].GetComponent<BlendShapeController>();
                if (controller != null)
                {
                    controller.SetBlendShapeWeight(blendShapeIndex, weight);
                }
            }
        }

        public UnityEngine.GameObject GetAvatarPartGo(EAvatarPartType partType)
        {
            if (mActorAvatar != null)
            {
                return mActorAvatar.GetAvatarPartGo(partType);
            }
 
            return null;
        }
        
        public void StopAllEffect()
        {
            if (RenderEffectController != null)
            {
                RenderEffectController.StopAllEffect();
            }
        }

        public override void Update()
        {
            // The base update runs first, then the avatar's.
            base.Update();
            if (mActorAvatar != null)
            {
                mActorAvatar.Update();
            }
        }

        internal override void Destroy()
        {
            // Hiding and stopping effects come before the avatar release, and nulling the avatar
            // makes later Update and part calls skip it.
            Visible = false;
            StopAllEffect();
            mActorAvatar.Release();
            mActorAvatar = null;
            base.Destroy();
        }
    }
}
