/*
 * Skill act that spawns a scene effect prefab when triggered and removes every effect it spawned
 * when destroyed. OnTrigger picks where to play: at the acting entity, at each ready target
 * entity, or at the act's target position when there are no targets. GetTargetPosByEntity turns an
 * entity's pose plus Offset and Rot into the effect pose, following the entity's rotation as
 * OffsetFollow and RotFollow direct. Each spawned IEntity is kept in mEffectEntity so Destroy can
 * hand it back to the scene. GetResAsset adds the prefab name to the caller's resource set.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace SelveVia
{
    [ActTypeName(ActType.SceneEffect)]
    [Obfuscation(Exclude = true)]
    [DisplayName("场景特效")]
    internal class SKActSceneEffect : SkActComponent
    {
        public override ActType ActType
        {
            get
            {
                return ActType.SceneEffect;
            }
        }

        private string m_EffectName = string.Empty;
        [DisplayName("特效名称")]
        [JsonField(JsonFieldTypes.PrefabAsset)]
        public string EffectName
        {
            get
            {
                return m_EffectName;
            }
            set
            {
                m_EffectName = value;
            }
        }

        private Vector3 m_Offset = Vector3.zero;
        [DisplayName("偏移")]
        public Vector3 Offset
        {
            get
            {
                return m_Offset;
            }
            set
            {
                m_Offset = value;
            }
        }

        private Vector3 m_Scale = Vector3.one;
        [DisplayName("缩放")]
        public Vector3 Scale
        {
            get
            {
                return m_Scale;
            }
            set
            {
                m_Scale = value;
            }
        }

        private Vector3 m_Rot = Vector3.zero;
        [DisplayName("旋转")]
        public Vector3 Rot
        {
            get
            {
                return m_Rot;
            }
            set
            {
                m_Rot = value;
            }
        }

        /// <summary>
        /// When true, Offset is rotated by the entity's rotation; when false, it is added along
        /// world axes.
        /// </summary>
        private bool m_OffsetFollow = true;
        [DisplayName("是否使用相对偏移")]
        public bool OffsetFollow
        {
            get
            {
                return m_OffsetFollow;
            }
            set
            {
                m_OffsetFollow = value;
            }
        }

        /// <summary>
        /// When true, Rot is applied on top of the entity's rotation; when false, Rot alone sets
        /// the effect's rotation.
        /// </summary>
        private bool m_RotFollow = false;
        [DisplayName("是否使用相对旋转")]
        public bool RotFollow
        {
            get
            {
                return m_RotFollow;
            }
            set
            {
                m_RotFollow = value;
            }
        }

        /// <summary>
        /// Chooses between playing at the acting entity and playing at the act's targets.
        /// </summary>
        private bool m_IsTargetPlay = false;
        [DisplayName("是否在目标Actor播放")]
        public bool IsTargetPlay
        {
            get
            {
                return m_IsTargetPlay;
            }
            set
            {
                m_IsTargetPlay = value;
            }
        }


        /// <summary>
        /// Effects spawned by this act, possibly across several triggers; Destroy removes all of
        /// them.
        /// </summary>
        private List<IEntity> mEffectEntity = new List<IEntity>();
        internal override void OnTrigger()
        {
            base.OnTrigger();
            Entity selfAtor = Entity;

            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;

            if (IsTargetPlay == false)
            {
                // 计算特效位置
                GetTargetPosByEntity(selfAtor, out pos, out rot);
                IEntity effectEntity = SkRoot.Scene.AddEffect(EffectName, pos, rot, Scale);
                mEffectEntity.Add(effectEntity);
            }
            else
            {
                // 计算特效位置
                List<IEntity> targetActorList = EntityAct.TargetList;
                // 没有 位置做为目标 单体出现
                if (targetActorList.Count > 0)
                {
                    // Targets that are null or whose resources are not OK are skipped, so a
                    // non-empty list can still spawn nothing.
                    for (int i = 0; i < targetActorList.Count; i++)
                    {
                        IEntity targetEntity = targetActorList[i];
                        if (targetEntity == null)
                        {
                            continue;
                        }
                        if (targetEntity.ResStatus != ResStatus.OK)
                        {
                            continue;
                        }
                        GetTargetPosByEntity(targetEntity, out pos, out rot);
                        IEntity effectEntity = SkRoot.Scene.AddEffect(EffectName, pos, rot, Scale);
                        mEffectEntity.Add(effectEntity);
                    }
                }
                else
                {
                    // Fallback when there are no target entities: Offset is added along world axes
                    // and Rot is used as it is, so OffsetFollow and RotFollow have no effect here.
                    pos = EntityAct.TargetPos + Offset;
                    rot = Quaternion.Euler(Rot);
                    IEntity effectEntity = SkRoot.Scene.AddEffect(EffectName, pos, rot, Scale);
                    mEffectEntity.Add(effectEntity);
                }
            }
        }

        /// <summary>
        /// Example with OffsetFollow: an entity at (0,0,0) turned 90° about Y with Offset (0,0,1).
        /// The TRS matrix rotates the offset to (1,0,0), so the effect sits at (1,0,0); without
        /// OffsetFollow it would sit at (0,0,1).
        /// </summary>
        private void GetTargetPosByEntity(IEntity entity, out Vector3 targetPos, out Quaternion targetRot)
        {
            Vector3 targetEntityPos = entity.Position;
            Quaternion targetEntityRot = entity.Rotation;
            if (OffsetFollow)
            {
                Matrix4x4 trs = Matrix4x4.TRS(Vector3.zero, targetEntityRot, new Vector3(1f, 1f, 1f));
                targetPos = targetEntityPos + (Vector3)(trs * Offset);
            }
            else
            {
                targetPos = targetEntityPos + Offset;
            }
            if (RotFollow)
            {
                targetRot = targetEntityRot * Quaternion.Euler(Rot);
            }
            else
            {
                targetRot = Quaternion.Euler(Rot);
            }
            SkRoot.Scene.GetHeight(ref targetEntityPos);
        }

        internal override void Start()
        {
            base.Start();
        }
        
        /// <summary>
        /// Pausing clears Enable; effects already spawned are left in the scene.
        /// </summary>
        internal override void Pause()
        {
            base.Pause();
            Enable = false;
        }

        internal override void Restart()
        {
            base.Pause();
            Enable = true;
        }

        /// <summary>
        /// Removes every spawned effect from the scene and forgets them before the base teardown.
        /// </summary>
        internal override void Destroy()
        {
            for (int i = 0; i < mEffectEntity.Count; i++)
            {
                SkRoot.Scene.DelEffect(mEffectEntity[i]);
            }
            mEffectEntity.Clear();
            base.Destroy();
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
            if (m_EffectName != string.Empty)
            {
                setRes.Add(m_EffectName);
            }
        }

        internal override void PreLoad()
        {
            
        }

    }
}
