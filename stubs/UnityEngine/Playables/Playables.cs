// Stand-in of the Unity engine's Playables: the director that plays a playable asset over its
// duration with the frame loop and reports when it stops, its bindings and exposed references,
// and the playable and behaviour types that timeline clips build. Nothing is animated or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public struct FrameData
    {
        public float deltaTime;
    }

    public struct PlayableGraph
    {
    }

    public struct Playable
    {
        internal PlayableBehaviour m_Behaviour;

        public static Playable Null => default(Playable);
    }

    public class PlayableBehaviour
    {
        public virtual void OnPlayableCreate(Playable playable) { }
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void OnGraphStop(Playable playable) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        T m_Behaviour;

        public static ScriptPlayable<T> Create(PlayableGraph graph)
        {
            var playable = new ScriptPlayable<T> { m_Behaviour = new T() };
            playable.m_Behaviour.OnPlayableCreate(playable);
            return playable;
        }

        public T GetBehaviour() => m_Behaviour;

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable { m_Behaviour = playable.m_Behaviour };
    }

    public struct PlayableBinding
    {
        public string streamName;
        public Object sourceObject;
    }

    public interface IExposedPropertyTable
    {
        void SetReferenceValue(PropertyName id, Object value);
        Object GetReferenceValue(PropertyName id, out bool idValid);
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        /// <summary>
        /// The duration defaults to 0 here, while Unity's default is infinite, so a director
        /// playing such an asset stops on its first Update.
        /// </summary>
        public virtual double duration => 0;

        public virtual IEnumerable<PlayableBinding> outputs
        {
            get { yield break; }
        }

        /// <summary>
        /// Unity declares this abstract; here it gives Playable.Null to any asset that does not
        /// override it.
        /// </summary>
        public virtual Playable CreatePlayable(PlayableGraph graph, GameObject owner) => Playable.Null;
    }

    public enum PlayState
    {
        Paused,
        Playing,
    }

    /// <summary>
    /// Plays its asset from time 0 to the asset's duration, advancing with the frame loop, then
    /// stops and raises stopped (as Stop does).
    /// </summary>
    public class PlayableDirector : MonoBehaviour, IExposedPropertyTable
    {
        public bool playOnAwake = true;
        public PlayableAsset playableAsset;
        public double time;
        public event Action<PlayableDirector> stopped;

        readonly Dictionary<Object, Object> m_Bindings = new Dictionary<Object, Object>();
        readonly Dictionary<PropertyName, Object> m_References = new Dictionary<PropertyName, Object>();

        public PlayState state { get; private set; }

        public double duration => playableAsset == null ? 0 : playableAsset.duration;

        void Start()
        {
            if (playOnAwake) Play();
        }

        /// <summary>
        /// Play only marks the director playing. Unlike Unity, no graph is built, so no behaviour
        /// gets OnGraphStart or ProcessFrame.
        /// </summary>
        public void Play()
        {
            state = PlayState.Playing;
        }

        public void Stop()
        {
            state = PlayState.Paused;
            time = 0;
            stopped?.Invoke(this);
        }

        void Update()
        {
            if (state != PlayState.Playing) return;
            time += Time.deltaTime;
            if (time >= duration) Stop();
        }

        public void SetGenericBinding(Object key, Object value)
        {
            if (key == null) return;
            m_Bindings[key] = value;
        }

        public Object GetGenericBinding(Object key)
        {
            return key != null && m_Bindings.TryGetValue(key, out Object value) ? value : null;
        }

        public void SetReferenceValue(PropertyName id, Object value) { m_References[id] = value; }

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            idValid = m_References.TryGetValue(id, out Object value);
            return value;
        }
    }
}

namespace UnityEngine
{
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;
    }
}
