// Stand-in of DOTween's shortcuts on UI graphics, canvas groups and materials: fades and colour
// tweens of the target's colour or alpha.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsUI
    {
        static TweenerCore<Color> Colour(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => DOTween.To(getter, setter, endValue, duration).SetTarget(target);

        static Tweener Alpha(object target, DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
            => DOTween.To(() => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endValue, duration).SetTarget(target);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => Alpha(target, () => target.color, c => target.color = c, endValue, duration);

        public static TweenerCore<Color> DOColor(this Graphic target, Color endValue, float duration)
            => Colour(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration).SetTarget(target);

        /// <summary>
        /// A material without the named property is tweened anyway here, where DOTween logs a
        /// warning and returns null.
        /// </summary>
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
            => DOTween.To(() => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration).SetTarget(target);
    }
}
