/*
 * Records the current state of the animator's first two layers and later replays it. A non-looping
 * clip is advanced by the real time that has passed since the recording. OnLoadGameObject finds
 * the Animator among the children, inactive ones included. DoRecordAnimator must run before
 * DoPlayRecord, which does nothing when there is no record.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    public class SKEntityAnimatorRecorder : SKEntityComponent
    {
        private class AnimatorRecordInfo
        {
            /// <summary>
            /// Short name hash of the recorded state, passed back when replaying.
            /// </summary>
            public int HaseName;
            public float NormalizedTime;
            public float RealTime;
            public float Duration;
            public bool IsLoop;
        }

        private const int LAYER_COUNT = 2;

        /// <summary>
        /// Keyed by layer index, from 0 to LAYER_COUNT - 1.
        /// </summary>
        private Dictionary<int, AnimatorRecordInfo> mAnimatorRecordInfos = new Dictionary<int, AnimatorRecordInfo>(2);
        private Animator mAnimator = null;

        public override void OnLoadGameObject()
        {
            base.OnLoadGameObject();

            mAnimator = Entity.GameObject.GetComponentInChildren<Animator>(true);

            if (mAnimator == null || mAnimator.runtimeAnimatorController == null)
            {
                return;
            }
        }

        public void DoRecordAnimator()
        {
            if (mAnimator == null)
                return;

            mAnimatorRecordInfos.Clear();

            for (int i = 0; i < LAYER_COUNT; i++)
            {
                AnimatorStateInfo _asi = mAnimator.GetCurrentAnimatorStateInfo(i);
                // A layer whose state info equals the default struct gets no entry, so it is not
                // replayed.
                if (!_asi.Equals(default(AnimatorStateInfo)))
                {
                    AnimatorRecordInfo _AnimatorRecordInfo = new AnimatorRecordInfo()
                    {
                        HaseName = _asi.shortNameHash,
                        NormalizedTime = _asi.normalizedTime,
                        RealTime = Time.realtimeSinceStartup,
                        Duration = _asi.length,
                        IsLoop = _asi.loop
                    };

                    mAnimatorRecordInfos.Add(i, _AnimatorRecordInfo);
                }
            }
        }

        public void DoPlayRecord()
        {
            if (mAnimatorRecordInfos.Count <= 0)
                return;

            for (int i = 0; i < LAYER_COUNT; i++)
            {
                if (mAnimatorRecordInfos.ContainsKey(i))
                {
                    AnimatorRecordInfo _RecordInfo = mAnimatorRecordInfos[i];
                    if (_RecordInfo != null)
                    {
                        PlayByRecord(i, _RecordInfo);
                    }
                }
            }
        }

        private void PlayByRecord(int layer, AnimatorRecordInfo recordInfo)
        {
            // A NormalizedTime of -1 or less is not replayed.
            if (recordInfo.NormalizedTime <= -1)
            {
                return;
            }

            float nextTime = recordInfo.NormalizedTime;

            // For example, take a clip with Duration 2, recorded at normalized time 0.25. After
            // 0.5 seconds of real time, the remaining 2 × 0.75 = 1.5 seconds exceeds the elapsed
            // time, so nextTime = 0.25 + 0.5 / 2 = 0.5. After 1.6 seconds the clip would have
            // ended, so nothing is played. Looping clips resume at the recorded normalized time.
            if (!recordInfo.IsLoop)
            {
                float curTime = Time.realtimeSinceStartup;
                float preTime = recordInfo.RealTime;
                float durantion = recordInfo.Duration;

                float sp = curTime - preTime;

                if (sp > durantion * (1 - recordInfo.NormalizedTime))
                {
                    return;
                }

                float normalSp = sp / durantion;
                nextTime = recordInfo.NormalizedTime + normalSp;
            }

            Actor.DoPlayAnimation(recordInfo.HaseName, nextTime, layer);

        }
    }
}
