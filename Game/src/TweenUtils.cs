/*
 * Thin wrappers over DOTween shortcuts. Each one applies an ease (linear by default) and
 * auto-kill, then returns the tween so callers can chain it or pass it to KillTween.
 */
using DG.Tweening;
using UnityEngine;

public static class TweenUtils
{
    public static Tween DOMove(Transform trans, Vector3 to, float duration, Ease ease = Ease.Linear)
    {
        return trans.DOMove(to, duration).SetEase(ease).SetAutoKill(true);
    }

    public static Tween DOLocalMove(Transform trans, Vector3 to, float duration, Ease ease = Ease.Linear)
    {
        Tween tween = trans.DOLocalMove(to, duration).SetEase(ease).SetAutoKill(true);
        return tween;
    }

    public static Tween DOScale(Transform trans, Vector3 to, float duration, Ease ease = Ease.Linear)
    {
        return trans.DOScale(to, duration).SetEase(ease).SetAutoKill(true);
    }
    
    public static Tween DOLocalRoataion(Transform trans, Vector3 to, float duration, Ease ease = Ease.Linear)
    {
        // RotateMode.Fast takes the shortest way, so a target of 350° may be reached by turning
        // through −10°.
        return trans.DOLocalRotate(to, duration, RotateMode.Fast).SetEase(ease).SetAutoKill(true);
    }
    
    public static void KillTween( Tween tween)
    {
        tween.Kill();
    }
}
