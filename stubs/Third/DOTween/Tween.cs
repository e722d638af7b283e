// Stand-in of DOTween's Tween, Tweener and Sequence. A tween plays from the frame after it is made
// (as DOTween's default autoplay does): after its delay it starts (taking its start value), then
// each frame moves its target along the eased curve, loops, and completes (and by default is
// killed). A tween put into a Sequence is driven by the sequence instead.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        public TweenCallback onStart;
        public TweenCallback onKill;
        public TweenCallback onPlay;
        public TweenCallback onPause;
        public TweenCallback onStepComplete;
        public object id;
        public object target;
        public float timeScale = 1f;

        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool isRelative;
        internal bool isIndependentUpdate;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool startedUp;
        internal bool isComplete;
        internal bool isSequenced;
        internal float position;
        internal int completedLoops;

        protected Tween()
        {
            TweenManager.Add(this);
        }

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

        internal void Advance(float dt)
        {
            if (!active || !isPlaying || isComplete) return;
            GoTo(position + dt * timeScale, true);
        }

        /// <summary>
        /// Puts the tween at a time since its start (delay included) and applies its value there.
        /// </summary>
        internal void GoTo(float to, bool fire)
        {
            position = Math.Max(0f, to);
            if (position < delay) return;
            if (!startedUp)
            {
                startedUp = true;
                Startup();
                if (fire) onStart?.Invoke();
            }
            float t = position - delay;
            bool done = loops >= 0 && t >= duration * loops;
            int loop;
            float local;
            if (done)
            {
                loop = Math.Max(0, loops - 1);
                local = duration;
            }
            else if (duration <= 0f)
            {
                loop = 0;
                local = 0f;
            }
            else
            {
                loop = (int)(t / duration);
                local = t - loop * duration;
            }
            ApplyAt(loop, local, fire);
            if (fire) onUpdate?.Invoke();
            int finished = done ? loops : loop;
            if (finished > completedLoops)
            {
                completedLoops = finished;
                if (fire) onStepComplete?.Invoke();
            }
            if (done && !isComplete)
            {
                isComplete = true;
                isPlaying = false;
                if (fire) onComplete?.Invoke();
                if (autoKill && !isSequenced) this.Kill();
            }
        }

        internal virtual void ApplyAt(int loop, float local, bool fire)
        {
            float frac = duration > 0f ? Mathf.Clamp01(local / duration) : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1f - frac;
            Apply(EaseCurve.Evaluate(ease, frac) + (loopType == LoopType.Incremental ? loop : 0));
        }

        /// <summary>
        /// Back to the start: the next frames play it again from its beginning.
        /// </summary>
        internal virtual void Rewind()
        {
            // Unlike DOTween's Rewind, this leaves isPlaying as it was rather than pausing the
            // tween.
            if (startedUp) ApplyAt(0, 0f, false);
            position = 0f;
            completedLoops = 0;
            isComplete = false;
        }

        internal abstract void Startup();
        internal abstract void Apply(float eased);
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>
    /// A tween of one value of type T between its start (read when it starts) and its end.
    /// </summary>
    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> _getter;
        readonly DOSetter<T> _setter;
        readonly Func<T, T, float, T> _lerp;
        readonly Func<T, T, T> _add;
        internal Func<T, T, T> adjustEnd;
        internal T startValue;
        internal T endValue;
        internal bool hasStart;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            _getter = getter;
            _setter = setter;
            _lerp = lerp;
            _add = add;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Startup()
        {
            if (!hasStart) startValue = _getter();
            if (isRelative) endValue = _add(startValue, endValue);
            if (adjustEnd != null) endValue = adjustEnd(startValue, endValue);
        }

        internal override void Apply(float eased)
        {
            _setter(_lerp(startValue, endValue, eased));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> _tweens = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback callback)> _callbacks = new List<(float, TweenCallback)>();
        float _lastEnd;
        float _lastLocal = -1f;
        int _lastLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal Sequence Insert(float at, Tween t)
        {
            if (t == null) return this;
            t.isSequenced = true;
            t.isPlaying = true;
            TweenManager.Remove(t);
            _tweens.Add((at, t));
            _lastEnd = at + t.FullDuration;
            duration = Math.Max(duration, _lastEnd);
            return this;
        }

        internal Sequence InsertCallback(float at, TweenCallback callback)
        {
            _callbacks.Add((at, callback));
            duration = Math.Max(duration, at);
            return this;
        }

        internal float LastStart => _tweens.Count > 0 ? _tweens[_tweens.Count - 1].at : 0f;

        internal override void Startup()
        {
        }

        internal override void Apply(float eased)
        {
        }

        /// <summary>
        /// The sequence's ease is never applied to its timeline here, so SetEase on a Sequence has
        /// no effect, where DOTween eases the whole sequence.
        /// </summary>
        internal override void ApplyAt(int loop, float local, bool fire)
        {
            if (loop != _lastLoop)
            {
                _lastLoop = loop;
                _lastLocal = -1f;
                if (loopType == LoopType.Restart)
                {
                    for (int i = _tweens.Count - 1; i >= 0; i--) _tweens[i].tween.Rewind();
                }
            }
            float s = loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local;
            foreach (var (at, t) in _tweens.ToArray())
            {
                if (!t.active) continue;
                if (s >= at) t.GoTo(Math.Min(s - at, t.FullDuration), fire);
                else if (t.startedUp) t.Rewind();
            }
            foreach (var (at, callback) in _callbacks.ToArray())
            {
                if (fire && at > _lastLocal && at <= s) callback?.Invoke();
            }
            _lastLocal = s;
        }

        internal override void Rewind()
        {
            for (int i = _tweens.Count - 1; i >= 0; i--) _tweens[i].tween.Rewind();
            _lastLocal = -1f;
            _lastLoop = 0;
            position = 0f;
            completedLoops = 0;
            isComplete = false;
        }

        internal void KillChildren()
        {
            foreach (var (_, t) in _tweens) t.active = false;
        }
    }
}
