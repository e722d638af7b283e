/*
 * Timeline playable behaviour that, when its graph starts, sets the Animator's "stand" bool off
 * and then the bool named by trigger on; the other callbacks only call the base.
 */
using UnityEngine;
using UnityEngine.Playables;

public class AnimatorBehaviour : PlayableBehaviour
{

    public Animator animator;
    public string trigger;

    public override void OnPlayableCreate(Playable playable)
    {
        base.OnPlayableCreate(playable);
    }
    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        base.ProcessFrame(playable, info, playerData);

    }

    public override void OnGraphStart(Playable playable)
    {
        base.OnGraphStart(playable);
        if (animator != null)
        {
            // Skipped when no animator is assigned. Because "stand" is cleared first, a trigger of
            // "stand" ends up true.
            animator.SetBool("stand", false);
            animator.SetBool(trigger, true);
        }

    }
    public override void OnGraphStop(Playable playable)
    {
        base.OnGraphStop(playable);
    }
}
