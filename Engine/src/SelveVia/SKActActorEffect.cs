/*
 * Act component that, when triggered, spawns an effect entity either on the caster or on each
 * target entity. The effect is either parented to a named bind point or placed at a world
 * position. Each spawned effect is stored in a dictionary keyed by the entity that created it.
 * Update reads that dictionary to copy the bind point's position or rotation onto unparented
 * effects that follow only one of the two. Destroy removes every stored effect through its owner.
 * When IsTargetActor is set but there are no targets, one effect is placed on the caster at the
 * act's target position.
 */
using System;
using System.Collections.Generic;
using SelveVia;
using UnityEngine;

namespace SelveVia
{
    [ActTypeNameAttribute(ActType.ActorEffect)]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    [DisplayName("角色特效")]
    class SKActActorEffect : SkActComponent
    {
        private string m_EffectName = "";
        private string m_BindPoint = "self";
        private bool m_IsTargetActor = false;
        private bool m_IsFollowPosition = true;
        private bool m_IsFollowRot = true;
        private Vector3 m_OffSet;
        private Vector3 m_Rotation;
        private Vector3 m_Scale = Vector3.one;
        private bool m_IsNeedUpdate;

        public override ActType ActType
        {
            get { return ActType.ActorEffect; }
        }

        [DisplayName("特效名称")]
        [JsonField(JsonFieldTypes.PrefabAsset)]
        public string EffectName
        {
            get { return m_EffectName; }
            set { m_EffectName = value; }
        }

        [DisplayName("绑点")]
        [JsonField(JsonFieldTypes.BindPoint)]
        public string BindPoint
        {
            get { return m_BindPoint; }
            set { m_BindPoint = value; }
        }

        [DisplayName("是否在目标Actor播放")]
        public bool IsTargetActor
        {
            get { return m_IsTargetActor; }
            set { m_IsTargetActor = value; }
        }

        [DisplayName("是否跟随绑点位置")]
        public bool IsFollowPosition
        {
            get { return m_IsFollowPosition; }
            set { m_IsFollowPosition = value; }
        }

        [DisplayName("是否跟随绑点旋转")]
        public bool IsFollowRot
        {
            get { return m_IsFollowRot; }
            set { m_IsFollowRot = value; }
        }

        [DisplayName("偏移")]
        public Vector3 Offset
        {
            get { return m_OffSet; }
            set { m_OffSet = value; }
        }

        [DisplayName("旋转")]
        public Vector3 Rot
        {
            get { return m_Rotation; }
            set { m_Rotation = value; }
        }

        [DisplayName("缩放")]
        public Vector3 Scale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }
        
        /// <summary>
        /// Holds one effect per owning entity: if a second effect is created on the same entity it
        /// is not added, so Update and Destroy act only on the first one.
        /// </summary>
        private Dictionary<IEntity, IEntity> mActorAttachEffects = new Dictionary<IEntity, IEntity>();

        internal override void OnTrigger()
        {
            base.OnTrigger();

            if (IsTargetActor)
            {
                var targetActors = EntityAct.TargetList;
                //针对地面
                if (targetActors.Count <= 0)
                {
                    // Ground case: the effect is spawned unparented on the caster, at TargetPos
                    // plus Offset, with Rot used as a world rotation.
                    Vector3 targetPos = EntityAct.TargetPos + Offset;
                    Quaternion toRot = Quaternion.Euler(Rot);
                    CreateEffectEntity(Entity, null, targetPos, toRot, Scale);
                    return;
                }

                for (int j = 0; j < targetActors.Count; j++)
                {
                    // Target entries that are not Entity instances are skipped.
                    if (targetActors[j] is Entity targetActor)
                    {
                        AttachEffectToEntity(targetActor);
                    }
                }
            }
            else
            {
                // Without IsTargetActor, the effect is attached to the caster itself.
                AttachEffectToEntity(Entity);
            }
        }

        internal override void PreLoad()
        {
        }

        internal override void Destroy()
        {
            base.Destroy();
            // Cleared first, so any Update that runs after Destroy does nothing.
            m_IsNeedUpdate = false;
            if (mActorAttachEffects.Count > 0)
            {
                foreach (var kv in mActorAttachEffects)
                {
                    // Each effect is deleted through the entity that created it.
                    kv.Key.DelEffect(kv.Value);
                }
            }

            mActorAttachEffects.Clear();
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
            // Reports the effect prefab for resource gathering. An empty name adds nothing.
            if (m_EffectName != string.Empty)
            {
                setRes.Add(m_EffectName);
            }
        }

        private void AttachEffectToEntity(Entity sourceEntity)
        {
            var bindTransform = sourceEntity.GetBindPoint(BindPoint);
            // A missing bind point logs an error, and no effect is created for that entity.
            if (bindTransform == null)
            {
                Debugger.LogError("can not find BindPoint Name:   " + BindPoint + "!");
                return;
            }

            //特效生成的时候是否需要跟随物体，如果物体消失了，特效也会消失，5.0移动有问题了。
            if (IsFollowPosition && IsFollowRot)
            {
                // Following both position and rotation: the effect is parented to the bind point
                // and Offset and Rot are passed as local values, so the hierarchy moves the effect
                // and Update has no work to do.
                CreateEffectEntity(sourceEntity, bindTransform, Offset, Quaternion.Euler(Rot), Scale);
            }
            else
            {
                // Example: a bind point at (0,1,0) with Offset (0,0.5,0) spawns the effect at
                // (0,1.5,0). Rot is applied after the bind point's rotation, so it acts in the
                // bind point's frame.
                Vector3 targetPos = bindTransform.position + Offset;
                Quaternion targetRot = bindTransform.rotation * Quaternion.Euler(Rot);
                CreateEffectEntity(sourceEntity, null, targetPos, targetRot, Scale);
                // Set from the last entity handled but applies to every tracked effect. When
                // neither flag is set, the effect stays where it was spawned.
                m_IsNeedUpdate = IsFollowPosition || IsFollowRot;
            }
        }

        private void CreateEffectEntity(Entity entity, Transform parent, Vector3 targetPos, Quaternion targetRot,
            Vector3 scale)
        {
            var ins = entity.AddEffectEntity(EffectName , parent, targetPos, targetRot, scale);
            // A null result means nothing was created, and nothing is tracked.
            if (ins != null && !mActorAttachEffects.ContainsKey(entity))
            {
                mActorAttachEffects.Add(entity, ins);
            }
        }

        internal override void Update()
        {
            base.Update();

            if (!m_IsNeedUpdate)
            {
                return;
            }

            if (mActorAttachEffects.Count <= 0)
            {
                return;
            }

            foreach (var kv in mActorAttachEffects)
            {
                IEntity entity = kv.Key;
                IEntity ins = kv.Value;
                if (entity == null || ins == null)
                {
                    continue;
                }

                // The bind point is looked up again by name every frame. An entity that has lost
                // it logs an error each frame and is skipped.
                var bindTransform = entity.GetBindPoint(BindPoint);

                if (bindTransform == null)
                {
                    Debugger.LogError("can not find BindPoint Name:   " + BindPoint + "!");
                    continue;
                }

                if (IsFollowPosition)
                {
                    // Same formulas as at spawn, so an effect that follows only position keeps the
                    // rotation it had at spawn, and the reverse.
                    Vector3 targetPos = bindTransform.position + Offset;
                    kv.Value.Position = targetPos;
                }

                if (IsFollowRot)
                {
                    Quaternion targetRot = bindTransform.rotation * Quaternion.Euler(Rot);
                    kv.Value.Rotation = targetRot;
                }
            }
        }

    }
}
