// Stand-in of the Spine runtime (Spine and Spine.Unity). A skeleton's JSON is read for its skins,
// its events and its animations (name, duration, the longest timeline, and the event keys); an
// AnimationState plays them on tracks, advanced each frame by the SkeletonAnimation or
// SkeletonGraphic that holds it, and reports a track's events and completion.
// Nothing is posed or drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[0];
        /// <summary>
        /// Count always equals Items.Length here, while in the Spine runtime Items may be longer
        /// than Count, so loops over Items should stop at Count.
        /// </summary>
        public int Count => Items.Length;

        internal void Add(T item)
        {
            Array.Resize(ref Items, Items.Length + 1);
            Items[Items.Length - 1] = item;
        }
    }

    public class Skin
    {
        public Skin(string name) { Name = name; }
        public string Name { get; }
    }

    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }
        public float Duration { get; }
        /// <summary>The animation's event keys, by time.</summary>
        internal readonly List<Event> Events = new List<Event>();
    }

    /// <summary>An event the skeleton declares.</summary>
    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>An event key of an animation: its time and the event it fires.</summary>
    public class Event
    {
        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public EventData Data { get; }
        public float Time { get; }
    }

    public class SkeletonData
    {
        public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();
        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();
        public ExposedList<EventData> Events { get; } = new ExposedList<EventData>();

        public Skin FindSkin(string name) => Skins.Items.FirstOrDefault(s => s.Name == name);
        public Animation FindAnimation(string name) => Animations.Items.FirstOrDefault(a => a.Name == name);
        public EventData FindEvent(string name) => Events.Items.FirstOrDefault(e => e.Name == name);

        /// <summary>Reads the skins (a list or, in older files, an object by name) and the
        /// animations, each as long as its latest key's time.</summary>
        internal static SkeletonData FromJson(string json)
        {
            var data = new SkeletonData();
            JObject root = JObject.Parse(json);
            if (root["skins"] is JArray skinList)
                foreach (JToken skin in skinList) data.Skins.Add(new Skin((string)skin["name"]));
            else if (root["skins"] is JObject skinMap)
                foreach (var skin in skinMap.Properties()) data.Skins.Add(new Skin(skin.Name));
            if (root["events"] is JObject events)
            {
                foreach (var e in events.Properties())
                    data.Events.Add(new EventData(e.Name));
            }
            if (root["animations"] is JObject animations)
            {
                foreach (var anim in animations.Properties())
                {
                    float duration = anim.Value.SelectTokens("..time").Select(t => (float)t).DefaultIfEmpty(0f).Max();
                    var animation = new Animation(anim.Name, duration);
                    if (anim.Value["events"] is JArray keys)
                    {
                        foreach (JToken key in keys)
                        {
                            EventData eventData = data.FindEvent((string)key["name"]);
                            if (eventData == null) continue;
                            animation.Events.Add(new Event((float?)key["time"] ?? 0f, eventData));
                        }
                    }
                    data.Animations.Add(animation);
                }
            }
            return data;
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data) { Data = data; }

        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }
        public float ScaleX { get; set; } = 1f;

        public void SetSkin(string skinName)
        {
            Skin = Data.FindSkin(skinName) ?? throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
        }

        /// <summary>
        /// The body is empty here, but the Spine runtime resets each slot's attachment and color to
        /// the setup pose.
        /// </summary>
        public void SetSlotsToSetupPose() { }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        /// <summary>
        /// This is fixed at 1 and read-only here, as is AnimationState.TimeScale, but the Spine
        /// runtime lets both be set to speed up or slow down playback.
        /// </summary>
        public float TimeScale { get; } = 1f;
        internal TrackEntry Next;
        internal bool Applied;

        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryEventDelegate Event;

        internal AnimationState State;

        internal void OnComplete() { Complete?.Invoke(this); State.OnComplete(this); }
        internal void OnEvent(Spine.Event e) { Event?.Invoke(this, e); State.OnEvent(this, e); }
    }

    /// <summary>Plays animations on tracks: SetAnimation replaces a track's animation, AddAnimation
    /// queues one after it; Complete fires at the end of each play-through, Event at each event key
    /// the track's time passes. A track entry's listeners hear first, then the state's.</summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        internal void OnComplete(TrackEntry entry) => Complete?.Invoke(entry);
        internal void OnEvent(TrackEntry entry, Spine.Event e) => Event?.Invoke(entry, e);

        readonly SkeletonData m_Data;
        readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(SkeletonData data) { m_Data = data; }

        public float TimeScale { get; } = 1f;

        Animation Find(string name) => m_Data.FindAnimation(name) ?? throw new ArgumentException("Animation not found: " + name, nameof(name));

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = Find(animationName), Loop = loop, State = this };
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = Find(animationName), Loop = loop, Delay = delay, State = this };
            if (!m_Tracks.TryGetValue(trackIndex, out TrackEntry last)) return SetAnimation(trackIndex, animationName, loop);
            while (last.Next != null) last = last.Next;
            last.Next = entry;
            return entry;
        }

        /// <summary>
        /// This only drops the track and fires no End event, whereas the Spine runtime signals End
        /// for the entries it clears.
        /// </summary>
        public void ClearTrack(int trackIndex)
        {
            m_Tracks.Remove(trackIndex);
        }

        public void ClearTracks()
        {
            foreach (int trackIndex in m_Tracks.Keys.ToArray()) ClearTrack(trackIndex);
        }

        public void Update(float delta)
        {
            foreach (TrackEntry entry in m_Tracks.Values.ToArray())
            {
                float duration = entry.Animation.Duration;
                float before = entry.TrackTime;
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                FireEvents(entry, entry.Applied ? before : float.NegativeInfinity, entry.TrackTime);
                entry.Applied = true;
                // A non-looping entry here fires Complete again at each further multiple of its
                // duration, whereas the Spine runtime fires it once, when the end is first
                // reached.
                if (duration <= 0f || (int)(entry.TrackTime / duration) == (int)(before / duration)) continue;
                entry.OnComplete();
                if (entry.Loop) continue;
                if (entry.Next != null && entry.TrackTime >= duration + entry.Next.Delay)
                {
                    m_Tracks[entry.TrackIndex] = entry.Next;
                }
            }
        }

        /// <summary>Fires the entry's event keys whose time falls in (before, after]; a looping
        /// entry's keys recur each play-through.</summary>
        static void FireEvents(TrackEntry entry, float before, float after)
        {
            float duration = entry.Animation.Duration;
            foreach (Spine.Event e in entry.Animation.Events)
            {
                if (!entry.Loop || duration <= 0f)
                {
                    if (e.Time > before && e.Time <= after) entry.OnEvent(e);
                    continue;
                }
                float first = float.IsNegativeInfinity(before) ? 0f : duration * MathF.Floor(before / duration);
                for (float t = first + e.Time; t <= after; t += duration)
                    if (t > before) entry.OnEvent(e);
            }
        }
    }
}

namespace Spine.Unity
{
    public class SpineAtlasAsset : ScriptableObject
    {
        public TextAsset atlasFile;
        public Texture2D[] textures;
        public Material materialPropertySource;

        /// <summary>
        /// The initialize argument is ignored and the atlas file is never read, whereas spine-unity
        /// loads the atlas at this point when initialize is true.
        /// </summary>
        public static SpineAtlasAsset CreateRuntimeInstance(TextAsset atlasText, Texture2D[] textures, Material materialPropertySource, bool initialize)
        {
            var asset = CreateInstance<SpineAtlasAsset>();
            asset.atlasFile = atlasText;
            asset.textures = textures;
            asset.materialPropertySource = materialPropertySource;
            return asset;
        }
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        public TextAsset skeletonJSON;
        public SpineAtlasAsset[] atlasAssets;
        public float scale = 0.01f;
        SkeletonData m_Data;

        public static SkeletonDataAsset CreateRuntimeInstance(TextAsset skeletonDataFile, SpineAtlasAsset atlasAsset, bool initialize, float scale = 0.01f)
        {
            var asset = CreateInstance<SkeletonDataAsset>();
            asset.skeletonJSON = skeletonDataFile;
            asset.atlasAssets = new[] { atlasAsset };
            asset.scale = scale;
            if (initialize) asset.GetSkeletonData(true);
            return asset;
        }

        /// <summary>The skeleton data read from the JSON; null when there is none.</summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            // Only JSON text is read, and quiet and scale are ignored, whereas spine-unity also
            // reads binary skeleton files, scales the data and, unless quiet, logs when no data
            // can be read.
            if (m_Data == null && skeletonJSON != null) m_Data = SkeletonData.FromJson(skeletonJSON.text);
            return m_Data;
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public Skeleton Skeleton { get; private set; }
        public Spine.AnimationState AnimationState { get; private set; }
        public bool valid => Skeleton != null;
        public bool loop;

        /// <summary>The animation on track 0: setting it plays it (looping as loop says), or
        /// clears the track when empty.</summary>
        public string AnimationName
        {
            get => m_AnimationName;
            set
            {
                Initialize(false);
                if (!valid || value == m_AnimationName) return;
                m_AnimationName = value;
                if (string.IsNullOrEmpty(value)) AnimationState.ClearTrack(0);
                else AnimationState.SetAnimation(0, value, loop);
            }
        }
        string m_AnimationName;

        public static SkeletonAnimation NewSkeletonAnimationGameObject(SkeletonDataAsset skeletonDataAsset, bool quiet = false)
        {
            // No MeshFilter is added and the skeleton is left unbuilt, whereas spine-unity's
            // helper adds both renderer components and initializes the new component.
            var go = new GameObject("New Spine GameObject", typeof(MeshRenderer));
            var animation = go.AddComponent<SkeletonAnimation>();
            animation.skeletonDataAsset = skeletonDataAsset;
            return animation;
        }

        public void Initialize(bool overwrite, bool quiet = false)
        {
            if (valid && !overwrite) return;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(quiet) : null;
            if (data == null) return;
            // No starting animation is played, whereas spine-unity's Initialize also sets the
            // initial skin and plays AnimationName on track 0.
            Skeleton = new Skeleton(data);
            AnimationState = new Spine.AnimationState(data);
        }

        /// <summary>
        /// No Awake initializes the component here, so AnimationState stays null and nothing
        /// advances until Initialize or the AnimationName setter runs, whereas spine-unity
        /// initializes on Awake.
        /// </summary>
        private void Update()
        {
            AnimationState?.Update(Time.deltaTime);
        }
    }
}

namespace Spine.Unity
{
    /// <summary>Marks a string field as naming an animation of the skeleton (an inspector hint).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : PropertyAttribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeInChildren = true, bool fallbackToTextField = false) { }
    }

    /// <summary>Marks a string field as naming an event of the skeleton (an inspector hint).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : PropertyAttribute
    {
        public SpineEvent(string startsWith = "", string dataField = "", bool includeInChildren = true, bool fallbackToTextField = false, bool audioOnly = false) { }
    }
}
