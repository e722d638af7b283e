/*
 * Moves a spawned effect entity toward a target, in the mode given by EffectMoveType. StartMove
 * must be called first. It copies EndTrans's position into EndPos when EndTrans is set, turns the
 * effect to face from StartPos toward EndPos, and spawns the effect through the owning entity.
 * Once the effect has loaded, its trail renderers are cleared. Update then steps the chosen mode
 * each frame until that mode sets LifeOver. Destroy removes the spawned effect.
 */
using UnityEngine;

namespace SelveVia
{
    public class SKEntityEffectMove : SKEntityComponent
    {
        /// <summary>
        /// NONE makes Update do nothing beyond the base update.
        /// </summary>
        public EEffectMoveType EffectMoveType = EEffectMoveType.NONE;

        public Vector3 StartPos;
        public Vector3 EndPos;
        public Transform EndTrans;
        public float Speed;
        public float Duration;
        public string EffectName;

        private float mCurTime = 0;
        /// <summary>
        /// Distance at which speed-follow counts as arrived. It is compared squared against
        /// sqrMagnitude, which needs no square root.
        /// </summary>
        private const float REACH_RANGE = 0.1f;
        private IEntity mEffectEntity = null;

        public void StartMove()
        {
            mCurTime = 0;

            if (EndTrans != null)
            {
                EndPos = EndTrans.position;
            }
            Quaternion rotation = Quaternion.LookRotation((EndPos - StartPos).normalized);

            mEffectEntity = Entity.AddEffectEntity(EffectName, null, StartPos, rotation, Vector3.one, OnEffectLoaded);
        }

        private void OnEffectLoaded()
        {
            if (mEffectEntity.GameObject != null)
            {
                ClearTrail(mEffectEntity.GameObject);
            }
        }

        internal override void Update()
        {
            base.Update();

            if (EffectMoveType == EEffectMoveType.MOVE_BY_TIME)
            {
                UpdateByTime();
            }
            else if (EffectMoveType == EEffectMoveType.MOVE_BY_TIME_FOLLOW)
            {
                UpdateByTimeFollow();
            }
            else if (EffectMoveType == EEffectMoveType.MOVE_BY_SPEED_FOLLOW)
            {
                UpdateBySpeedFollow();
            }
        }

        /// <summary>
        /// Moves along the effect's own Orientation at Speed, and ends once the accumulated time
        /// exceeds Duration.
        /// </summary>
        private void UpdateByTime()
        {
            mCurTime += Time.deltaTime;
            if (mCurTime > Duration)
            {
                LifeOver = true;
                return;
            }

            mEffectEntity.Position += Time.deltaTime * Speed * mEffectEntity.Orientation;
        }

        private void UpdateByTimeFollow()
        {
            if (EndTrans == null)
            {
                Debugger.LogError("Follow Transform is null");
                this.LifeOver = true;
                return;
            }

            mCurTime += Time.deltaTime;
            if (mCurTime > Duration)
            {
                this.LifeOver = true;
                return;
            }

            Vector3 curPos = mEffectEntity.Position;
            Vector3 targetPos = EndTrans.transform.position;

            // The lerp factor is elapsed time over Duration, applied to the current position each
            // frame, so the effect closes a growing fraction of the remaining gap. For example,
            // with Duration 1, at 0.5 seconds it covers half of the remaining distance that frame.
            mEffectEntity.Position = Vector3.Lerp(curPos, targetPos, mCurTime / Duration);

        }

        /// <summary>
        /// This mode has no time limit. A lost EndTrans or reaching EndTrans sets LifeOver here.
        /// </summary>
        private void UpdateBySpeedFollow()
        {
            if (EndTrans == null)
            {
                Debugger.LogError("Follow Transform is null");
                this.LifeOver = true;
                return;
            }

            Vector3 curPos = mEffectEntity.Position;

            if ((EndTrans.position - curPos).sqrMagnitude <= REACH_RANGE * REACH_RANGE)
            {
                this.LifeOver = true;
                return;
            }

            // MoveTowards steps at most Speed times deltaTime and never passes the target, and the
            // effect is turned to face the target.
            Vector3 dir = (EndTrans.position - curPos).normalized;
            Quaternion rotX = Quaternion.LookRotation(dir);
            if (mEffectEntity != null)
            {
                mEffectEntity.Position = Vector3.MoveTowards(curPos, EndTrans.position, Time.deltaTime * Speed);
                mEffectEntity.Rotation = rotX;
            }
        }

        private void ClearTrail(GameObject gameObject)
        {
            if (gameObject != null)
            {
                TrailRenderer[] trailRenders = gameObject.GetComponentsInChildren<TrailRenderer>();
                if (trailRenders != null && trailRenders.Length > 0)
                {
                    for (int i = 0; i < trailRenders.Length; i++)
                    {
                        trailRenders[i].Clear();
                    }
                }
            }
        }

        internal override void Destroy()
        {
            base.Destroy();

            // Only an effect that has been spawned is deleted, and the reference is dropped.
            if (mEffectEntity != null)
            {
                Entity.DelEffect(mEffectEntity);
                mEffectEntity = null;
            }
        }

        public enum EEffectMoveType
        {

            NONE = 0,
            MOVE_BY_TIME = 1,
            MOVE_BY_SPEED_FOLLOW = 2,
            MOVE_BY_TIME_FOLLOW = 3
        };
    }
}
