// Stand-in of DOTween's UI module (DOTweenModuleUI): tweens of a UI graphic's properties.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        /// <summary>Tweens the graphic's alpha to endValue, its colour's other channels kept.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => DOTween.To(() => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration).SetTarget(target);
    }
}
