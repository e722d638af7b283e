/*
 * Timeline clip asset that carries a trigger name, which AnimatorTrack copies into the behaviour
 * playable it builds for the clip.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[CreateAssetMenu(fileName = "AnimatorClip", menuName = "Timeline/Animator Clip")]
public class AnimatorClip : PlayableAsset, ITimelineClipAsset
{
    public string trigger;

    public ClipCaps clipCaps
    {
        get
        {
            // Offers no clip capabilities in the Timeline editor.
            return ClipCaps.None;
        }
    }

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        return ScriptPlayable<AnimatorBehaviour>.Create(graph);
    }
}
