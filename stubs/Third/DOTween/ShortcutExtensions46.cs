// Stand-in of DOTween's ShortcutExtensions46 as its callers name it (ShortcutExtensions46.DOFade(graphic, ...)):
// hands on to ShortcutExtensionsUI; plain statics here, so a graphic's own .DOFade stays one method.
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(Graphic target, float endValue, float duration)
            => target.DOFade(endValue, duration);
    }
}
