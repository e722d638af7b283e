/*
 * On each entry to its animator state, writes a random integer from _MinIndex up to but excluding
 * _MaxIndex to the named parameter; with the defaults this is 0, 1 or 2.
 */
using UnityEngine;

public class PlayAvatarSingAnim : StateMachineBehaviour
{
    [SerializeField]
    private string _ParamterName = "RandomSelector";
    [SerializeField]
    private int _MaxIndex = 3;
    [SerializeField]
    private int _MinIndex = 0;

    private int _Index;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        _Index = Random.Range(_MinIndex, _MaxIndex);
        animator.SetInteger(_ParamterName, _Index);
    }
}
