/*
 * Moves an actor in one of three ways: by stick direction, along a list of waypoints, or to a
 * point within a set time during a skill. MoveDir moves the actor at once on each call, using
 * horizontal raycasts against the scene to change direction at obstacles or stop at them. MoveTo,
 * MoveStraight and SkillMoveByTime fill mPathList, and Update walks it one segment at a time.
 * While a move is active, Update reports the position through OnUserMoveSync and, outside skill
 * moves, the intended path through OnUserMoveTo, each at most every 0.25 seconds. Every path-style
 * call first ends the previous move, clearing path and sync state.
 */
using UnityEngine;
using System.Collections.Generic;
using SelveVia;
using SelveVia.Utils;

namespace SelveVia
{
    public class SkEntityMoveComponent : SKEntityComponent, ISKMoveComponent
    {
        private Vector3 mMoveDirection = Vector3.zero;
        private Vector3 mFaceDirection = Vector3.zero;
        /// <summary>
        /// A stored zero direction is replaced by the actor's orientation when read, and that value
        /// is kept.
        /// </summary>
        public Vector3 MoveDirection
        {
            get
            {
                if (Vector3.zero.Equals(mMoveDirection))
                {
                    mMoveDirection = Actor.Orientation;
                }
                return mMoveDirection;
            }
            set
            {
                mMoveDirection = value;
            }
        }
        public Vector3 FaceDirection
        {
            get
            {
                if (Vector3.zero.Equals(mFaceDirection))
                {
                    mFaceDirection = Actor.Orientation;
                }
                return mFaceDirection;
            }
            set
            {
                mFaceDirection = value;
            }
        }

        private float mTempSpeed = 0.0f;
        /// <summary>
        /// Priority: the speed for the current move, then the actor's TempSpeed, then MoveSpeed. A
        /// value of zero or less counts as unset.
        /// </summary>
        public float Speed
        {
            get
            {
                if (mTempSpeed > 0)
                {
                    return mTempSpeed;
                }

                if (Actor.TempSpeed > 0)
                {
                    return Actor.TempSpeed;
                }

                return Actor.MoveSpeed;
            }
        }

        private List<Vector3> mPathList = new List<Vector3>();
        private List<Vector3> mPathFaceDir = new List<Vector3>();

        /// <summary>
        /// CHECK_DISTANCE is the length of the obstacle raycast. CHECK_DISTANCE_OFFSET is the
        /// horizontal distance below which a waypoint counts as reached.
        /// </summary>
        private const float CHECK_DISTANCE = 500f;
        private const float CHECK_DISTANCE_OFFSET = 0.1f;

        #region 同步移动状态
        private float mLastSyncPathMoveStamp = 0.0f;
        private float mLastSyncMoveUpdateStamp = 0.0f;

        private static readonly float SYNC_MOVE_PATH_DELTA = 0.25f;
        private static readonly float SYNC_MOVE_UPDATE_DELTA = 0.25f;

        private enum EMoveType
        {
            NONE,
            ROCK_MOVE, // 摇杆移动
            PATHFINDING, // 寻路移动
            SKILL_MOVE,  // 技能中的强制移动
        }
        private EMoveType mCurMoveType = EMoveType.NONE;

        private Vector3 mLastMoveDir;
        private Vector3 mRockDir;
        private Vector3 mSendMoveDir;
        private Vector3 mSendFaceDir;
        private Vector3 mCurrentMoveTarget;
        #endregion

        #region 寻路参数
        private int mCurIndex = 0;
        private float mCurDistance = 0;
        #endregion

        public void MoveDir(Vector3 dir)
        {
            // A speed set by another kind of move is dropped when stick movement takes over.
            if (mCurMoveType != EMoveType.ROCK_MOVE)
            {
                mTempSpeed = 0;
            }

            // The direction is flattened onto the XZ plane. A zero input stays zero after
            // normalizing.
            dir.y = 0;
            dir = dir.normalized;

            mRockDir = dir;
            mFaceDirection = mRockDir;
            BeginMove(EMoveType.ROCK_MOVE);

            Vector3 originPos = Actor.Position;
            Vector3 posEnd = originPos + mRockDir * Speed * Time.deltaTime;

            // Reads the field, not the property, so a zero value is not replaced here. The scene
            // is raycast only when the direction changed, no hit point is cached, or this step
            // would pass the cached hit point.
            mLastMoveDir = mMoveDirection;
            if (VectorUtils.Vector3Equals(mLastMoveDir, mRockDir))
            {
                if (VectorUtils.Vector3Equals(Vector3.zero, mCurrentMoveTarget))
                {
                    GetNavData(posEnd);
                }
                else
                {
                    if (!VectorUtils.InsidePoint(posEnd, Actor.Position, mCurrentMoveTarget))
                    {
                        GetNavData(posEnd);
                    }
                }
            }
            else
            {
                GetNavData(posEnd);
            }

            MoveDirection = mRockDir;

            mLastMoveDir = MoveDirection;

            // Uses mRockDir again because GetNavData may have redirected it. MoveByNav then casts
            // along that direction and shortens the step to the hit point if the step would pass
            // it.
            Vector3 endPos = originPos + Speed * Time.deltaTime * mRockDir;
            MoveByNav(ref endPos);

            SetPos(endPos);
        }

        public bool MoveTo(Vector3 end, float reachDistance)
        {
            EndMove();

            // FindPath replaces mPathList through its out parameter. On failure or an empty path,
            // the component stays disabled after EndMove and false is returned.
            if (Entity.Scene.FindPath(Actor, Actor.Position, end, out mPathList) && mPathList.Count > 0)
            {
                BeginMove(EMoveType.PATHFINDING);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void MoveTo(List<Vector3> path, List<Vector3> dirs)
        {
            EndMove();

            // Both lists are appended after EndMove cleared them. dirs is matched to path by
            // index, and a missing or zero entry keeps the facing worked out from the segment
            // itself.
            mPathList.AddRange(path);
            mPathFaceDir.AddRange(dirs);

            BeginMove(EMoveType.PATHFINDING);
        }

        /// <summary>
        /// 技能移动 - 在指定时间内 移动至指定点
        /// </summary>
        public bool SkillMoveByTime(Vector3 end, float time)
        {
            EndMove();

            mPathList.Add(end);

            float length = Vector3.Distance(Actor.Position, end);
            // time is in milliseconds. For example, 6 units in 500 ms gives 6 / 0.5 = 12 units per
            // second.
            mTempSpeed = length / (time / 1000.0f);

            BeginMove(EMoveType.SKILL_MOVE);

            return true;
        }

        /// <summary>
        /// A single waypoint at a fixed speed, run in PATHFINDING mode without any path search.
        /// </summary>
        public void MoveStraight(Vector3 end, float speed)
        {
            EndMove();

            mTempSpeed = speed;
            mPathList.Add(end);
            BeginMove(EMoveType.PATHFINDING);
        }

        private void GetNavData(Vector3 endPos)
        {
            Vector3 posEnd = Actor.Position + mRockDir.normalized * CHECK_DISTANCE;

            if (SkRoot.Scene.HorizontalRaycast(Actor, Actor.Position, posEnd, out var hitPoint, out var hitnormal))
            {
                mCurrentMoveTarget = hitPoint;
                // The direction changes only when the step would pass the hit point and the hit
                // normal is nonzero. It becomes the normal, flipped when the normal is more than
                // 90 degrees from the input direction.
                if (!VectorUtils.InsidePoint(endPos, Actor.Position, hitPoint) && !VectorUtils.Vector3Equals(hitnormal, Vector3.zero))
                {
                    var angle = Vector3.Angle(hitnormal, mRockDir);
                    mRockDir = hitnormal.normalized;
                    if (angle > 90)
                    {
                        mRockDir = -hitnormal.normalized;
                    }
                }
            }
        }

        private void MoveByNav(ref Vector3 endPos)
        {
            Vector3 posEnd = Actor.Position + mRockDir.normalized * CHECK_DISTANCE;
            if (SkRoot.Scene.HorizontalRaycast(Actor, Actor.Position, posEnd, out var hitPoint, out var hitnormal))
            {
                mCurrentMoveTarget = hitPoint;
                if (!VectorUtils.InsidePoint(endPos, Actor.Position, hitPoint))
                {
                    endPos = hitPoint;
                }
            }
        }

        private void BeginMove(EMoveType moveType)
        {
            mCurMoveType = moveType;
            Enable = true;
        }

        private void EndMove()
        {
            Enable = false;
            ClearData();
        }

        /// <summary>
        /// mSendMoveDir, mMoveDirection and mCurrentMoveTarget are not reset. Zeroing mSendFaceDir
        /// and both timestamps makes the next Update send both sync messages at once.
        /// </summary>
        private void ClearData()
        {
            mPathList.Clear();
            mPathFaceDir.Clear();

            mCurIndex = 0;
            mCurDistance = 0;

            mTempSpeed = 0.0f;

            mSendFaceDir = Vector3.zero;
            mFaceDirection = Vector3.zero;

            mLastSyncPathMoveStamp = 0.0f;
            mLastSyncMoveUpdateStamp = 0.0f;

            mRockDir = Vector3.zero;
            mCurMoveType = EMoveType.NONE;
        }

        private void SetPos(Vector3 pos)
        {
            Actor.Position = pos;
        }

        #region 移动组件更新

        internal override void Update()
        {
            // Stick movement only syncs here; the actor moves inside the MoveDir calls.
            if (mCurMoveType == EMoveType.NONE)
            {
                return;
            }
            if (mCurMoveType == EMoveType.PATHFINDING || mCurMoveType == EMoveType.SKILL_MOVE)
            {
                UpdatePathMove();
            }
            UpdateSyncPos();
            if (mCurMoveType != EMoveType.SKILL_MOVE)
            {
                UpdateSyncPath();
            }
        }

        private void UpdateSyncPath()
        {
            // An unsent direction, as after ClearData, triggers an immediate send. Otherwise the
            // path is resent once 0.25 seconds have passed since the last send.
            if (VectorUtils.Vector3Equals(Vector3.zero, mSendMoveDir) ||
                VectorUtils.Vector3Equals(Vector3.zero, mSendFaceDir))
            {

                if (VectorUtils.Vector3Equals(MoveDirection, Vector3.zero))
                {
                    MoveDirection = Actor.Orientation;
                }
                if (VectorUtils.Vector3Equals(FaceDirection, Vector3.zero))
                {
                    FaceDirection = Actor.Orientation;
                }
                mSendMoveDir = MoveDirection;
                mSendFaceDir = FaceDirection;

                mLastSyncPathMoveStamp = Time.realtimeSinceStartup;
                Actor.OnUserMoveTo?.Invoke(Actor.Position, Actor.Orientation, mCurrentMoveTarget, FaceDirection);
            }
            else
            {
                if (Time.realtimeSinceStartup > mLastSyncPathMoveStamp + SYNC_MOVE_PATH_DELTA)
                {
                    mSendMoveDir = MoveDirection;
                    mSendFaceDir = FaceDirection;
                    Actor.OnUserMoveTo?.Invoke(Actor.Position, Actor.Orientation, mCurrentMoveTarget, FaceDirection);
                    mLastSyncPathMoveStamp = Time.realtimeSinceStartup;
                }
            }
        }

        private void UpdateSyncPos()
        {
            // A zero stamp marks the first update of a move, so the position is sent at once.
            if (mLastSyncMoveUpdateStamp == 0)
            {
                Actor.OnUserMoveSync?.Invoke(Actor.Position, Actor.Orientation);
                mLastSyncMoveUpdateStamp = Time.realtimeSinceStartup;
            }
            else
            {
                if (Time.realtimeSinceStartup > mLastSyncMoveUpdateStamp + SYNC_MOVE_UPDATE_DELTA)
                {
                    Actor.OnUserMoveSync?.Invoke(Actor.Position, Actor.Orientation);
                    mLastSyncMoveUpdateStamp = Time.realtimeSinceStartup;
                }
            }
        }
        #endregion

        #region 寻路移动逻辑

        private void UpdatePathMove()
        {
            if (mCurIndex < mPathList.Count)
            {
                // At the start of a path, waypoints equal to the actor's current position are
                // skipped. If every waypoint is equal, the move stops.
                if (mCurIndex == 0)
                {
                    while (VectorUtils.Vector3Equals(mPathList[mCurIndex], Actor.Position))
                    {
                        mCurIndex++;

                        if (mCurIndex >= mPathList.Count)
                        {
                            StopForward();
                            return;
                        }
                    }
                }

                // A new segment starts only when the previous one is used up, that is, when
                // mCurDistance is zero or less.
                if (mCurDistance <= 0)
                {
                    mCurrentMoveTarget = mPathList[mCurIndex];
                    SetForward();
                }
            }
            else
            {
                StopForward();
                return;
            }

            UpdateForward();
        }

        private void UpdateForward()
        {
            // A waypoint that SetForward found already within reach only moves the index on, so
            // this frame the actor does not move.
            if (mCurDistance <= 0)
            {
                mCurIndex++;
                return;
            }

            // For example, Speed 5 and deltaTime 0.02 give a 0.1 step, cut to the remaining
            // distance so the actor never passes the waypoint horizontally.
            float frameDis = Speed * Time.deltaTime;
            frameDis = Mathf.Min(frameDis, mCurDistance);
            mCurDistance -= frameDis;

            Vector3 xzDir = mMoveDirection;
            xzDir.y = 0;
            Vector3 xzSp = xzDir.normalized * frameDis;

            // When the actor does not adjust its own height, y follows the horizontal progress.
            // For example, with 2 units left, a 0.1 step and a height gap of 1, the actor rises
            // 0.05. The final step snaps y to the waypoint's y.
            if (Actor.IsAdjustHeight == false)
            {
                Vector3 xzOffset = mCurrentMoveTarget - Actor.Position;
                xzOffset.y = 0;
                float multi = frameDis / xzOffset.magnitude;
                float yOffset = mCurrentMoveTarget.y - Actor.Position.y;
                float currentOffset = multi * yOffset;

                Vector3 nextPos = Actor.Position + xzSp;
                if (mCurDistance <= 0)
                {
                    currentOffset = mCurrentMoveTarget.y;
                    nextPos.y = currentOffset;
                }
                else
                {
                    nextPos.y = Actor.Position.y + currentOffset;
                }
                SetPos(nextPos);
            }
            else
            {
                SetPos(Actor.Position + xzSp);
            }

            if (mCurDistance <= 0)
            {
                mCurIndex++;
            }
        }

        /// <summary>
        /// Distance is measured on the XZ plane only. The direction stays three-dimensional unless
        /// the actor adjusts its own height. A per-waypoint facing from MoveTo's dirs list
        /// overrides the facing worked out from the segment.
        /// </summary>
        private void SetForward()
        {
            Vector3 _3dDir = mCurrentMoveTarget - Actor.Position;
            Vector3 _2dDir = new Vector3(_3dDir.x, 0, _3dDir.z);
            mCurDistance = _2dDir.magnitude;

            if (mCurDistance < CHECK_DISTANCE_OFFSET)
            {
                mCurDistance = 0;
                return;
            }

            if (this.Actor.IsAdjustHeight)
            {
                MoveDirection = _2dDir.normalized;
                mFaceDirection = _2dDir.normalized;
            }
            else
            {
                MoveDirection = _3dDir.normalized;
                mFaceDirection = _3dDir.normalized;
            }

            if (mCurIndex < mPathFaceDir.Count && !VectorUtils.Vector3Equals(mPathFaceDir[mCurIndex], Vector3.zero))
            {
                FaceDirection = mPathFaceDir[mCurIndex];
            }
        }

        private void StopForward()
        {
            StopMove();
        }

        /// <summary>
        /// Also reached when a path runs out, through StopForward. It clears move state before
        /// raising OnMoveStop.
        /// </summary>
        public void StopMove()
        {
            EndMove();
            Actor.OnMoveStop?.Invoke();
        }


        #endregion
    }
}
