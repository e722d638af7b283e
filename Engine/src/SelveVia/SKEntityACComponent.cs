/*
 * Entity component that wraps the Animator found under the entity's GameObject and exposes
 * parameter, play, speed and layer-weight calls on it. The Animator is looked up in
 * OnLoadGameObject, so the calls that use it need that to have run first. SetTrigger first snaps
 * layers 0 and 1 out of any transition and clears the previous trigger, so only the newest trigger
 * is pending.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SelveVia
{
    /// <summary>
    /// 组件类（控件Animator功能）
    /// </summary>
    public class SKEntityACComponent : SKEntityComponent
    {
        private Animator mAnimator;
        private const int MAX_LAYER_COUNT = 3;

        /// <summary>
        /// True when there is no Animator or it has no controller. ReplaceAnimatorAnimationClip
        /// does nothing in that case.
        /// </summary>
        public bool IsNull { get => mAnimator == null || mAnimator.runtimeAnimatorController == null; }
        public Animator GetAnimator()
        {
            return mAnimator;

        }

        public void ReplaceAnimatorAnimationClip(Dictionary<string, AnimationClip> replaceDic)
        {
            if (IsNull) { return; }
            // Keys are clip names in the current controller and values are their replacements. An
            // empty dictionary still installs an override that changes nothing.
            AnimatorOverrideController aoc = new AnimatorOverrideController();
            RuntimeAnimatorController rta = mAnimator.runtimeAnimatorController;
            aoc.runtimeAnimatorController = rta;
            foreach (var sets in replaceDic)
            {
                aoc[sets.Key] = sets.Value;
            }
            mAnimator.runtimeAnimatorController = aoc;
        }

        public override void OnLoadGameObject()
        {
            base.OnLoadGameObject();
            // Passing true includes inactive children, and the first Animator found in the
            // hierarchy is used.
            mAnimator = this.Entity.GameObject.GetComponentInChildren<Animator>(true);
        }

        private string mLastAnimatorTrigger;
        //设置动画状态机
        public void SetTrigger(string trigger)
        {
            CheckSkip();
            // Clearing the previous trigger keeps an unconsumed one from firing alongside the new
            // one.
            ResetTrigger();
            mAnimator.SetTrigger(trigger);
            mLastAnimatorTrigger = trigger;
        }

        /// <summary>
        /// 设置动画状态机参数浮点型
        /// </summary>
        /// <param name="key">动画状态机参数名</param>
        /// <param name="val">动画状态机值</param>
        public void SetFloat(string key, float val)
        {
            mAnimator.SetFloat(key, val);
        }

        /// <summary>
        /// 设置动画状态机整型参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public void SetInt(string key, int val)
        {
            mAnimator.SetInteger(key, val);
        }

        /// <summary>
        /// 设置动画状态机布尔型参数
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public void SetBool(string key, bool val)
        {
            mAnimator.SetBool(key, val);
        }

        /// <summary>
        /// 设置动画状态机动画播放速度
        /// </summary>
        /// <param name="val"></param>
        public void SetAnimSpeed(float val)
        {
            mAnimator.speed = val;
        }

        //从normalizedTransitionDuration时间开始播放
        public void DoPlay(int nameHase, float normalizedTransitionDuration, int layer)
        {
            // The third argument is Play's normalizedTime, which sets where the state starts: 0.5
            // starts it halfway through.
            mAnimator.Play(nameHase, layer, normalizedTransitionDuration);
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        public void PlayAnimation(string statusName)
        {
            mAnimator.Play(statusName);
        }

        //重置Animator绑定状态,消除父容器换人后的动作绑定错误
        public void Rebind()
        {
            mAnimator.Rebind();
        }

        /// <summary>
        /// 重置动画状态机
        /// </summary>
        private void ResetTrigger()
        {
            if (!string.IsNullOrEmpty(mLastAnimatorTrigger))
            {
                mAnimator.ResetTrigger(mLastAnimatorTrigger);
                mLastAnimatorTrigger = string.Empty;
            }
        }

        private void CheckSkip()
        {
            if (mAnimator == null) return;
            bool resetTime = false;
            if (CheckAnimatorLayer(0) &&
                mAnimator.IsInTransition(0))
            {
                // CrossFade with zero duration jumps straight to the state the transition was
                // heading for, dropping the rest of the blend.
                AnimatorStateInfo stateInfo = mAnimator.GetNextAnimatorStateInfo(0);
                mAnimator.CrossFade(stateInfo.fullPathHash, 0, 0);
                resetTime = true;
            }
            if (CheckAnimatorLayer(1) &&
                mAnimator.IsInTransition(1))
            {
                AnimatorStateInfo stateInfo = mAnimator.GetNextAnimatorStateInfo(1);
                mAnimator.CrossFade(stateInfo.fullPathHash, 0, 1);
                resetTime = true;
            }
            // Update(0) applies those jumps at once without advancing animation time, so the new
            // trigger starts from the target states.
            if (resetTime)
            { mAnimator.Update(0); }
        }

        private bool CheckAnimatorLayer(int layer)
        {
            // A layer beyond the controller's count, or a missing Animator, reports false, so
            // CheckSkip leaves that layer alone.
            if (mAnimator == null || mAnimator.layerCount <= layer)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 设置动画层级权重
        /// </summary>
        /// <param name="layerIndex"></param>
        /// <param name="weight"></param>
        public void SetLayerWeight(int layerIndex, float weight)
        {
            // Only layers 0 to 2 are accepted, and only those the controller has. For example,
            // index 2 on a two-layer controller is ignored without error.
            if (layerIndex < 0 || layerIndex >= MAX_LAYER_COUNT)
            {
                return;
            }

            int layerCount = mAnimator.layerCount;
            if (layerIndex >= layerCount)
            {
                return;
            }

            mAnimator.SetLayerWeight(layerIndex, weight);
        }

        internal override void Destroy()
        {
            // Clears local state before the base Destroy, which then disables the component.
            mLastAnimatorTrigger = string.Empty;
            mAnimator = null;
            base.Destroy();
        }
    }
}
