// Stand-in of DOTween's settings and control extensions (SetEase, SetLoops, OnComplete, Append,
// Play, Kill ...) and of TweenParams.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        /// <summary>
        /// Applies only loops, ease and delay, where DOTween's SetAs also applies the id, target,
        /// update type and callbacks held in the params.
        /// </summary>
        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            if (tweenParams.loops.HasValue) t.SetLoops(tweenParams.loops.Value, tweenParams.loopType);
            if (tweenParams.ease.HasValue) t.ease = tweenParams.ease.Value;
            if (tweenParams.delay.HasValue) t.delay = tweenParams.delay.Value;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) => s.Insert(s.duration, t);
        public static Sequence Join(this Sequence s, Tween t) => s.Insert(s.LastStart, t);
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.InsertCallback(s.duration, callback);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete && !t.isComplete && t.loops >= 0) t.GoTo(t.FullDuration, true);
            if (!t.active) return;
            t.active = false;
            t.isPlaying = false;
            if (t is Sequence s) s.KillChildren();
            TweenManager.Remove(t);
            t.onKill?.Invoke();
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isPlaying && !t.isComplete)
            {
                t.isPlaying = true;
                t.onPlay?.Invoke();
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.isPlaying)
            {
                t.isPlaying = false;
                t.onPause?.Invoke();
            }
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active) return;
            t.Rewind();
            if (!includeDelay) t.position = t.delay;
            t.isPlaying = true;
        }

        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
    }

    /// <summary>
    /// Settings kept to be given to tweens with SetAs.
    /// </summary>
    public class TweenParams
    {
        /// <summary>
        /// Holds only loops, loop type, ease and delay, with SetLoops as the only setter, where
        /// DOTween's TweenParams has setters for most tween settings.
        /// </summary>
        internal int? loops;
        internal LoopType loopType;
        internal Ease? ease;
        internal float? delay;

        public TweenParams SetLoops(int loops, LoopType? loopType = null)
        {
            this.loops = loops;
            this.loopType = loopType ?? LoopType.Restart;
            return this;
        }
    }
}
