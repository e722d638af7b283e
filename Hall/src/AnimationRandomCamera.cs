/*
 * Picks the camera fly-in animation for the Animator integer "RandomSelector" on each state entry.
 * It either steps through PresetOrder cyclically or draws randomly without repeating the previous
 * pick, and lastValue carries the previous choice between entries.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

//相机动作专用脚本，模式为随机选择的相机动作
public class AnimationRandomCamera : StateMachineBehaviour
{
    private const string SingState = "sing";
    private const string RandomSelector = "RandomSelector";
    private int lastValue = -1;
    public int AnimCount = 4; // 飞入动作数量
    public List<int> PresetOrder;// 飞入动作预设顺序,为空时使用随机顺序

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int newValue = 0;
        if (PresetOrder != null && PresetOrder.Count > 0)
        {
            if (lastValue == -1)
            {
                newValue = PresetOrder[0];
            }
            else
            {
                // If lastValue is no longer in the list, IndexOf gives -1 and the cycle restarts
                // at index 0; with [2,0,1] and lastValue 0 the next value is 1.
                int index = PresetOrder.IndexOf(lastValue);
                index++;
                index %= PresetOrder.Count;
                newValue = PresetOrder[index];
            }
        }
        else
        {
            newValue = Random.Range(0, AnimCount);
            while(newValue == lastValue && AnimCount > 1)
            {
                newValue = Random.Range(0, AnimCount);
            }
        }
        lastValue =  newValue;
        animator.SetInteger(RandomSelector, newValue);
    }
}
