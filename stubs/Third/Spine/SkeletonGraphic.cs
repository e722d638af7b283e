// Stand-in of spine-unity's SkeletonGraphic: a UI graphic that holds a skeleton and its
// AnimationState, built from its SkeletonDataAsset on first use (or by Initialize), sets the
// starting skin and animation, and advances the tracks each frame. Nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;
        public bool unscaledTime;

        Skeleton m_Skeleton;
        Spine.AnimationState m_State;

        public bool IsValid => m_Skeleton != null;

        public Skeleton Skeleton
        {
            get { Initialize(false); return m_Skeleton; }
        }

        public Spine.AnimationState AnimationState
        {
            get { Initialize(false); return m_State; }
        }

        /// <summary>Builds the skeleton and state from the data asset; with overwrite, again even
        /// when built. The starting skin is set and the starting animation played on track 0.</summary>
        public void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite) return;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : null;
            if (data == null) return;
            m_Skeleton = new Skeleton(data);
            m_State = new Spine.AnimationState(data);
            if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") m_Skeleton.SetSkin(initialSkinName);
            if (!string.IsNullOrEmpty(startingAnimation)) m_State.SetAnimation(0, startingAnimation, startingLoop);
        }

        /// <summary>Drops the skeleton and its tracks; the next use builds them afresh.</summary>
        public void Clear()
        {
            m_Skeleton = null;
            m_State = null;
        }

        protected override void Awake()
        {
            base.Awake();
            Initialize(false);
        }

        public virtual void Update()
        {
            if (freeze) return;
            Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        protected override void OnPopulateMesh(VertexHelper vh) => vh.Clear();

        public virtual void Update(float deltaTime)
        {
            if (!IsValid) return;
            m_State.Update(deltaTime * timeScale);
        }
    }
}
