// Stand-in of DOTweenPro's DOTweenAnimation component. Its tween is set up in the editor, which
// this stand-in has none of: it plays, rewinds and rebuilds whatever tween it was given.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public Tween tween;

        public void DOPlay()
        {
            tween?.Play();
        }

        /// <summary>
        /// Drops the tween played so far; the next DOPlay starts from the beginning.
        /// </summary>
        public void RecreateTween()
        {
            tween?.Rewind();
        }
    }
}
