/*
 * Act component that launches projectile effects from a caster bind point. Each projectile is
 * driven by an SKEntityEffectMove component added to the entity. The start point is the bind point
 * plus CasterOffset turned into the caster's facing frame. With ToTarget set and targets present,
 * one mover is made per loaded target, either tracking the target's bind point or flying to a
 * fixed end point. Otherwise a single mover flies to the act's target position. All started movers
 * are kept in a list so that Destroy can tear them down.
 */
using System.Collections.Generic;
using SelveVia;
using UnityEngine;

namespace SelveVia
{
    [ActTypeNameAttribute(ActType.ProjectileEffect)]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    [DisplayName("弹道特效")]
    class SKActProjectileEffect : SkActComponent
    {
        private string m_EffectName = string.Empty;
        private string m_CasterBindPoint = string.Empty;
        private Vector3 m_CasterOffset = Vector3.zero;

        private string m_TargetBindPoint = string.Empty;
        private bool m_IsTraceTarget = false;
        private bool m_ToTarget = false;
        private bool m_FixedSpeed = false;
        private float m_Time = 0.0f;

        public override ActType ActType
        {
            get { return ActType.ProjectileEffect; }
        }

        [DisplayName("特效名")]
        [JsonField(JsonFieldTypes.PrefabAsset)]
        public string EffectName
        {
            get { return m_EffectName; }
            set { m_EffectName = value; }
        }

        [DisplayName("发出方绑点")]
        [JsonField(JsonFieldTypes.BindPoint)]
        public string CasterBindPoint
        {
            get { return m_CasterBindPoint; }
            set { m_CasterBindPoint = value; }
        }

        [DisplayName("发出点偏移(相对自身坐标)")]
        public Vector3 CasterOffset
        {
            get { return m_CasterOffset; }
            set { m_CasterOffset = value; }
        }
        
        [DisplayName("目标绑点")]
        [JsonField(JsonFieldTypes.BindPoint)]
        public string TargetBindPoint
        {
            get { return m_TargetBindPoint; }
            set { m_TargetBindPoint = value; }
        }

        [DisplayName("是否到目标位置")]
        public bool ToTarget
        {
            get { return m_ToTarget; }
            set { m_ToTarget = value; }
        }

        [ActConditionDrawAttribute("ToTarget", true)]
        [DisplayName("是否追踪目标")]
        public bool IsTraceTarget
        {
            get { return m_IsTraceTarget; }
            set { m_IsTraceTarget = value; }
        }

        [ActConditionDrawAttribute("IsTraceTarget", true)]
        [DisplayName("是否按指定速度飞行")]
        public bool FixedSpeed
        {
            get { return m_FixedSpeed; }
            set { m_FixedSpeed = value; }
        }

        [ActConditionDrawAttribute("FixedSpeed", false)]
        [DisplayName("飞行时间")]
        public float Time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        /// <summary>
        /// Every mover started by OnTrigger, so Destroy can end them together.
        /// </summary>
        private List<SKEntityEffectMove> mMoveControllers = new List<SKEntityEffectMove>();

        internal override void OnTrigger()
        {
            base.OnTrigger();

            //根据发出点坐标得到创建出来的坐标点
            Vector3 startPos = Entity.Position;
            var tempTransform = Entity.GetBindPoint(CasterBindPoint);
            // Without a valid caster bind point there is no start point, so the component logs an
            // error and ends.
            if (tempTransform != null) //有绑定点读绑定点坐标
            {
                startPos = tempTransform.position;
                // Right is the horizontal perpendicular of the facing. Facing +Z gives right
                // (1,0,0), so CasterOffset (0.5,1,2) becomes (0.5,1,2). Facing +X gives right
                // (0,0,-1), so the x offset moves along -Z. The y offset always uses world up.
                var right = Vector3.Cross(Vector3.up, Entity.Orientation.normalized);
                Vector3 offsetUp = right.normalized * CasterOffset.x + Vector3.up * CasterOffset.y;
                Vector3 offsetForward = Entity.Orientation.normalized * CasterOffset.z;

                startPos = startPos + (offsetUp + offsetForward);
            }
            else
            {
                Debugger.LogError("Caster BindPoint invalid BindPoint = " + CasterBindPoint);
                LifeOver = true;
                return;
            }

            if (ToTarget && EntityAct.TargetList.Count > 0)
            {
                for (int j = 0; j < EntityAct.TargetList.Count; j++)
                {
                    var t = EntityAct.TargetList[j];
                    // Null targets and targets whose resources are not in the OK state get no
                    // projectile.
                    if (t == null || t.ResStatus != ResStatus.OK)
                    {
                        continue;
                    }

                    Vector3 endPos = t.Position;
                    Transform endTrans = null;
                    // The end point falls back to the target's position when no bind point name is
                    // set or the bind point is not found.
                    if (!string.IsNullOrEmpty(TargetBindPoint))
                    {
                        endTrans = t.GetBindPoint(TargetBindPoint);
                    }
                    if (endTrans != null)
                    {
                        endPos = endTrans.position;
                    }

                    SKEntityEffectMove moveController = this.Entity.AddComponent<SKEntityEffectMove>();
                    // Tracking mode: the mover is given the target's bind-point transform, so the
                    // end follows the target. EndTrans is null when no target bind point was
                    // found.
                    if (IsTraceTarget)
                    {
                        moveController.StartPos = startPos;
                        moveController.EndTrans = endTrans;
                        // FixedSpeed flies at the actor's MoveSpeed with no duration. Otherwise
                        // Time, which must be positive, becomes the flight duration.
                        if (FixedSpeed)
                        {
                            moveController.EffectMoveType = SKEntityEffectMove.EEffectMoveType.MOVE_BY_SPEED_FOLLOW;
                            moveController.Speed = Actor.MoveSpeed;
                        }
                        else if (Time > 0f)
                        {
                            moveController.EffectMoveType = SKEntityEffectMove.EEffectMoveType.MOVE_BY_SPEED_FOLLOW;
                            moveController.Duration = Time;
                        }
                        else
                        {
                            // A non-positive Time ends the whole component and leaves the loop, so
                            // later targets get no projectile.
                            Debugger.LogError("Follow Time is Less Zero!");
                            LifeOver = true;
                            return;
                        }
                    }
                    else
                    {
                        // Fixed-point mode: the end point is captured now and does not follow the
                        // target. A positive Time is required, and both Speed and Duration are
                        // set.
                        moveController.StartPos = startPos;
                        moveController.EndPos = endPos;
                        if (Time > 0f)
                        {
                            moveController.EffectMoveType = SKEntityEffectMove.EEffectMoveType.MOVE_BY_SPEED_FOLLOW;
                            moveController.Speed = Actor.MoveSpeed;
                            moveController.Duration = Time;
                        }
                        else
                        {
                            Debugger.LogError("Follow Time is Less Zero!");
                            LifeOver = true;
                            return;
                        }
                    }

                    moveController.EffectName = EffectName;
                    moveController.StartMove();
                    mMoveControllers.Add(moveController);
                }
            }
            else
            {
                // Not ToTarget, or no targets: one mover flies to the act's TargetPos. No move
                // type is set here, and Time is passed even when it is zero.
                Vector3 endPos = EntityAct.TargetPos;
                SKEntityEffectMove moveController = this.Entity.AddComponent<SKEntityEffectMove>();
                moveController.EffectName = EffectName;
                moveController.StartPos = startPos;
                moveController.EndPos = endPos;
                moveController.Duration = Time;
                moveController.StartMove();
                mMoveControllers.Add(moveController);
            }
        }

        internal override void PreLoad()
        {
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
            if (!string.IsNullOrEmpty(EffectName))
            {
                setRes.Add(EffectName);
            }
        }

        internal override void Destroy()
        {
            if (mMoveControllers.Count > 0)
            {
                for (int i = 0; i < mMoveControllers.Count; i++)
                {
                    // Each mover is destroyed before the list is cleared, so no mover stays alive
                    // after the act ends.
                    mMoveControllers[i].Destroy();
                }
                mMoveControllers.Clear();
            }
            base.Destroy();
        }
    }
}
