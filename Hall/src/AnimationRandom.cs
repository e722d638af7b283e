/*
 * Sets the Animator integer "RandomSelector" on every entry into the owning state: a singing
 * action, with a dispatched event, while the "sing" bool is true, or else an idle action limited
 * by a cooldown.
 */
using UnityEngine;

using System;
using Random = UnityEngine.Random;

public class AnimationRandom : StateMachineBehaviour  
{
    const string SingState = "sing";
    const string RandomSelector = "RandomSelector";
    DateTime lastWaveHandTime;

    [Tooltip("填入休闲动作的个数，")]
    public int noSingCount;

    [Tooltip("填入演唱动作的个数")]
    public int singCount;

    [Tooltip("非默认休闲动作的CD时间，休闲动作默认为0")]
    public int cooldownTime = 30;
    //onstate enter的时候，会有个随机数选择动作，0表示待机
    //前面的为休闲动作，剩余动作为演唱动作。
    //演唱阶段直接随机选择演唱动作
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)  
    {  
        int newValue = 0;  
        if (animator.GetBool(SingState))  
        {  
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(AvatarEvent.AvartarAnim_Singing);
            // Random.Range with ints excludes the maximum, so with noSingCount 3 and singCount 2
            // this yields 3 or 4.
            newValue = Random.Range(noSingCount, noSingCount + singCount);  
        }  
        else  
        {
            if(lastWaveHandTime.AddSeconds(cooldownTime) > DateTime.Now)
            {
                newValue = 0;
            }
            else
            {
                newValue = Random.Range(0, noSingCount);
                // Drawing 0, the default idle, does not start the cooldown.
                if(newValue!=0)
                    lastWaveHandTime = DateTime.Now;

            }
        }  
        animator.SetInteger(RandomSelector, newValue);  
    }  
}
