/*
 * Timeline track for AnimatorClip clips bound to an Animator: for each clip it builds an
 * AnimatorBehaviour playable carrying that clip's trigger, and the animator setter writes into the
 * last playable built.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;


[TrackColor(0.2f, 0.5f, 0.8f)]
[TrackClipType(typeof(AnimatorClip))]
[TrackBindingType(typeof(Animator))]
public class AnimatorTrack : PlayableTrack
{
    /// <summary>
    /// Overwritten for every clip, so only the most recent behaviour receives the animator.
    /// </summary>
    ScriptPlayable<AnimatorBehaviour> playable;

    public Animator animator
    {
        set
        {
            playable.GetBehaviour().animator = value;
        }
    }
    protected override Playable CreatePlayable(PlayableGraph graph, GameObject go, TimelineClip clip)
    {
        playable = ScriptPlayable<AnimatorBehaviour>.Create(graph);
        AnimatorClip tempClip = (AnimatorClip)clip.asset;
        playable.GetBehaviour().trigger = tempClip.trigger;
        return playable;
    }
}
