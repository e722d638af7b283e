// Stand-in of DOTween's static entry (DOTween.To, Sequence, Kill, IsTweening) and of its update
// loop: a behaviour on a "[DOTween]" object advances every playing tween each frame.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)System.Math.Round(a + (b - a) * t), (a, b) => a + b);

        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => new TweenerCore<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b);

        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);

        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => new TweenerCore<Color>(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b);

        /// <summary>
        /// A tween of a value that only the setter sees, from startValue to endValue.
        /// </summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var t = new TweenerCore<float>(() => startValue, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);
            return t;
        }

        public static Sequence Sequence() => new Sequence();

        /// <summary>
        /// Kills the tweens whose id or target is targetOrId; returns how many.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in TweenManager.All())
            {
                if (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (Tween t in TweenManager.All())
            {
                if ((Equals(t.id, targetOrId) || Equals(t.target, targetOrId)) && (!alsoCheckIfIsPlaying || t.isPlaying))
                    return true;
            }
            return false;
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static DOTweenComponent s_Runner;

        internal static void Add(Tween t)
        {
            s_Tweens.Add(t);
            if (s_Runner == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Remove(Tween t) => s_Tweens.Remove(t);

        internal static Tween[] All() => s_Tweens.ToArray();

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.active)
                {
                    s_Tweens.Remove(t);
                    continue;
                }
                t.Advance(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// Every tween advances here, once per Update, while DOTween's own component also advances
        /// tweens set to the Late or Fixed update type in LateUpdate and FixedUpdate.
        /// </summary>
        private void Update()
        {
            TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}
