// Stand-in of the Spine runtime (Spine and Spine.Unity). A skeleton's JSON is read for its skins
// and its animations (name and duration, the longest timeline); an AnimationState plays them on
// tracks, advanced each frame by the SkeletonAnimation that holds it, and reports a track's end.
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
    }

    public class SkeletonData
    {
        public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();
        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();

        public Skin FindSkin(string name) => Skins.Items.FirstOrDefault(s => s.Name == name);
        public Animation FindAnimation(string name) => Animations.Items.FirstOrDefault(a => a.Name == name);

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
            if (root["animations"] is JObject animations)
            {
                foreach (var anim in animations.Properties())
                {
                    float duration = anim.Value.SelectTokens("..time").Select(t => (float)t).DefaultIfEmpty(0f).Max();
                    data.Animations.Add(new Animation(anim.Name, duration));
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

        public void SetSkin(string skinName)
        {
            Skin = Data.FindSkin(skinName) ?? throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
        }

        public void SetSlotsToSetupPose() { }
    }

    public class TrackEntry
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1f;
        internal TrackEntry Next;

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;

        internal void OnStart() => Start?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
    }

    /// <summary>Plays animations on tracks: SetAnimation replaces a track's animation, AddAnimation
    /// queues one after it; Complete fires at the end of each play-through.</summary>
    public class AnimationState
    {
        readonly SkeletonData m_Data;
        readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(SkeletonData data) { m_Data = data; }

        public float TimeScale { get; set; } = 1f;

        Animation Find(string name) => m_Data.FindAnimation(name) ?? throw new ArgumentException("Animation not found: " + name, nameof(name));

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (m_Tracks.TryGetValue(trackIndex, out TrackEntry old)) old.OnEnd();
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = Find(animationName), Loop = loop };
            m_Tracks[trackIndex] = entry;
            entry.OnStart();
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = Find(animationName), Loop = loop, Delay = delay };
            if (!m_Tracks.TryGetValue(trackIndex, out TrackEntry last)) return SetAnimation(trackIndex, animationName, loop);
            while (last.Next != null) last = last.Next;
            last.Next = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            if (!m_Tracks.TryGetValue(trackIndex, out TrackEntry e)) return;
            m_Tracks.Remove(trackIndex);
            e.OnEnd();
        }

        public void Update(float delta)
        {
            foreach (TrackEntry entry in m_Tracks.Values.ToArray())
            {
                float duration = entry.Animation.Duration;
                float before = entry.TrackTime;
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                if (duration <= 0f || (int)(entry.TrackTime / duration) == (int)(before / duration)) continue;
                entry.OnComplete();
                if (entry.Loop) continue;
                if (entry.Next != null && entry.TrackTime >= duration + entry.Next.Delay)
                {
                    TrackEntry next = entry.Next;
                    entry.OnEnd();
                    m_Tracks[entry.TrackIndex] = next;
                    next.OnStart();
                }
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

        public static SkeletonAnimation NewSkeletonAnimationGameObject(SkeletonDataAsset skeletonDataAsset, bool quiet = false)
        {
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
            Skeleton = new Skeleton(data);
            AnimationState = new Spine.AnimationState(data);
        }

        private void Update()
        {
            AnimationState?.Update(Time.deltaTime);
        }
    }
}
