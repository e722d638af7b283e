/*
 * Picks a random animator parameter on state entry, with a cooldown. While DateTime.Now is within
 * _CoolDownTime seconds after _DateTime, the parameter is forced to 0; otherwise it gets a random
 * value from _MinIndex up to but excluding _MaxIndex.
 */
using System;
using UnityEngine;

public class PlayAvatarSingIdleAnim : StateMachineBehaviour
{
    [SerializeField]
    private string _ParamterName = "RandomSelector";
    [SerializeField]
    private int _MaxIndex = 3;
    [SerializeField]
    private int _MinIndex = 0;
    [SerializeField]
    private float _CoolDownTime = 30;

    private DateTime _DateTime;

    private int _Index;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (_DateTime.AddSeconds(_CoolDownTime) >= DateTime.Now)
        {
            _Index = 0;
        }
        else
        {
            _Index = UnityEngine.Random.Range(_MinIndex, _MaxIndex);
        }
        animator.SetInteger(_ParamterName, _Index);
    }
}
