/*
 * Entity component that turns the actor toward a requested horizontal direction, either at once or
 * at a capped rate in degrees per second. While the direction changes it reports it through
 * Actor.OnUserRotate, at most once every SYNC_DIR_DELTA seconds. RotateDir starts a turn and
 * enables the component, Update advances it and syncs, and StopUserRotate snaps to any pending
 * target and resets the state. The computed heading goes into FaceDirection, while progress is
 * measured from Actor.Orientation.
 */
namespace SelveVia
{
    using UnityEngine;
    using SelveVia.Utils;
    
    public class SkEntityRotateTo : SKEntityComponent,ISKMoveComponent
    {
        private Vector3 mLastSendDir = Vector3.zero;
        private float mSyncTimer = 0f;
        private float mRotateSpeed;
        private Vector3 mTargetDir;
        private bool mIsRotate = false;
        private float mRotateTimer = 0f;
        private static readonly float SYNC_DIR_DELTA = 0.06f;

        private Vector3 mMoveDirection = Vector3.zero;

        private Vector3 mFaceDirection = Vector3.zero; //表现方向

        
        public Vector3 MoveDirection
        {
            get
            {
                // A zero vector means unset. The getter then falls back to the actor's current
                // orientation and caches it.
                if (Vector3.zero.Equals(mMoveDirection))
                {
                    mMoveDirection = Actor.Orientation;
                }

                return mMoveDirection;
            }
            set { mMoveDirection = value; }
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
            set { mFaceDirection = value; }
        }

        private Vector3 CurDir
        {
            get
            {
                // The orientation flattened onto the XZ plane. It is not normalized.
                return new Vector3(Actor.Orientation.x, 0, Actor.Orientation.z);
            }
        }

        public SkEntityRotateTo()
        {
            // Stays disabled until RotateDir starts a turn.
            Enable = false;
        }

        internal void RotateDir(Vector3 dir, float rotateSpeed)
        {
            var curDir = Actor.Orientation;
            // A zero direction, or a direction the actor already faces, cancels any turn in
            // progress.
            if (VectorUtils.Vector3Equals(dir, Vector3.zero, true))
            {
                mIsRotate = false;
                return;
            }
            if (VectorUtils.Vector3Equals(curDir, dir, true))
            {
                mIsRotate = false;
                return;
            }
            mTargetDir = dir;
            mRotateSpeed = rotateSpeed;
            mIsRotate = true;
            mEnable = true;
        }
        
        internal override void Start()
        {
            
        }

        internal override void Update()
        {
            if (mIsRotate)
            {
                UpdateRotation();
                SyncDir();
            }
        }

        private void UpdateRotation()
        {
            var angle = Vector3.Angle(mTargetDir, CurDir);
            // Within 0.1 degree counts as arrived.
            if (angle < 0.1f)
            {
                mIsRotate = false;
                mTargetDir = Vector3.zero;
            }
            else
            {
                if (mRotateSpeed > 0)
                {
                    Quaternion target = Quaternion.LookRotation(mTargetDir);
                    // RotateTowards moves at most mRotateSpeed × deltaTime degrees. For example,
                    // 360 at 60 fps moves 6 degrees per frame, so a 90-degree turn takes about 15
                    // frames.
                    var q = Quaternion.RotateTowards(Actor.Rotation, target, mRotateSpeed * Time.deltaTime);
                    mFaceDirection = q * Vector3.forward;
                }
                else
                {
                    // A non-positive speed faces the target at once. Clearing mTargetDir lets the
                    // next Update finish the turn, because Vector3.Angle gives 0 for a zero
                    // vector.
                    mFaceDirection = mTargetDir;
                    mTargetDir = Vector3.zero;
                }
            }
        }

        
        private void SyncDir()
        {
            
            // First send after a start or reset goes out immediately. In that same frame the check
            // below sees no change, so nothing is sent twice.
            if (VectorUtils.Vector3Equals(mLastSendDir,Vector3.zero,true) || mSyncTimer == 0)
            {
                Actor.OnUserRotate?.Invoke(CurDir);
                mLastSendDir = CurDir;
                mSyncTimer = Time.realtimeSinceStartup + SYNC_DIR_DELTA;
            }
            // After that, a new direction is sent only if it differs and the interval has passed.
            // At 0.06 s this is roughly 16 sends per second at most.
            if(!VectorUtils.Vector3Equals(mLastSendDir,CurDir,true) && Time.realtimeSinceStartup > mSyncTimer)
            {
                Actor.OnUserRotate?.Invoke(CurDir);
                mLastSendDir = CurDir;
                mSyncTimer = Time.realtimeSinceStartup + SYNC_DIR_DELTA;
            }
        }

        public void StopUserRotate()
        {
            if (!VectorUtils.Vector3Equals(mTargetDir, Vector3.zero, true))
            {
                // Snaps the actor to any pending target so that stopping never leaves it part-way
                // through a turn.
                Actor.Rotation = Quaternion.LookRotation(mTargetDir);
            }

            mTargetDir = Vector3.zero;
            mSyncTimer = 0;
            mIsRotate = false;
            mLastSendDir = Vector3.zero;
            mMoveDirection = Vector3.zero;
            mFaceDirection = Vector3.zero;
            Enable = false;
        }

        internal override void Destroy()
        {
            // Resets only the turn and sync state. MoveDirection and FaceDirection keep their
            // values.
            mSyncTimer = 0;
            mIsRotate = false;
            mLastSendDir = Vector3.zero;
            base.Destroy();
        }
    }
}
