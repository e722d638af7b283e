// Stand-in of the Unity engine's Timeline package: timeline assets made of tracks that hold clips.
// A timeline's outputs are its tracks (one binding each, named after the track) and its duration
// is the end of its last clip. Nothing is animated.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        None = 0,
        Looping = 1,
        Extrapolation = 2,
        ClipIn = 4,
        SpeedMultiplier = 8,
        Blending = 16,
        All = Looping | Extrapolation | ClipIn | SpeedMultiplier | Blending,
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass) { inspectedType = clipClass; }
        public readonly Type inspectedType;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type) { this.type = type; }
        public readonly Type type;
    }

    public class TimelineClip
    {
        public Object asset;
        public string displayName;
        public double start;
        public double duration;

        public double end => start + duration;
    }

    public abstract class TrackAsset : PlayableAsset
    {
        internal readonly List<TimelineClip> m_Clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() => m_Clips;

        public override double duration
        {
            get
            {
                double end = 0;
                foreach (TimelineClip clip in m_Clips) end = Math.Max(end, clip.end);
                return end;
            }
        }

        /// <summary>
        /// Unity's default has the clip's asset create its playable; here it always gives
        /// Playable.Null.
        /// </summary>
        protected virtual Playable CreatePlayable(PlayableGraph graph, GameObject gameObject, TimelineClip clip) => Playable.Null;
    }

    public class PlayableTrack : TrackAsset
    {
    }

    public class ControlTrack : TrackAsset
    {
    }

    public class AnimationTrack : TrackAsset
    {
    }

    public class ControlPlayableAsset : PlayableAsset
    {
        public ExposedReference<GameObject> sourceGameObject;
    }

    public class AnimationPlayableAsset : PlayableAsset
    {
        public AnimationClip clip;
    }

    public class TimelineAsset : PlayableAsset
    {
        readonly List<TrackAsset> m_Tracks = new List<TrackAsset>();

        /// <summary>
        /// Nothing here adds tracks, where Unity's TimelineAsset has CreateTrack. So the list stays
        /// empty, outputs yields nothing and duration is 0.
        /// </summary>
        public IEnumerable<TrackAsset> GetOutputTracks() => m_Tracks;

        /// <summary>
        /// This is always the latest track end; Unity's can also use a fixed length.
        /// </summary>
        public override double duration
        {
            get
            {
                double end = 0;
                foreach (TrackAsset track in m_Tracks) end = Math.Max(end, track.duration);
                return end;
            }
        }

        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                foreach (TrackAsset track in m_Tracks) yield return new PlayableBinding { streamName = track.name, sourceObject = track };
            }
        }
    }
}
