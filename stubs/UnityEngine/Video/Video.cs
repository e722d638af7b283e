// Stand-in of UnityEngine.Video: a VideoPlayer holds its settings and counts its frames on the
// frame clock; no video is decoded.
namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }
    public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }
    public enum VideoSource { VideoClip, Url }

    public sealed class VideoClip : Object
    {
        /// <summary>
        /// A clip here always has 0 frames at 30 per second, so its length is 0, whereas a Unity
        /// clip reports the values of its imported video.
        /// </summary>
        public ulong frameCount { get; }
        public double frameRate { get; } = 30;
        public double length => frameRate > 0 ? frameCount / frameRate : 0;
    }

    public sealed class VideoPlayer : Behaviour
    {
        float m_StartedAt;
        bool m_Playing;

        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public event EventHandler started;

        public VideoClip clip { get; set; }
        public string url { get; set; }
        public VideoSource source { get; set; }
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool waitForFirstFrame { get; set; } = true;
        public bool skipOnDrop { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public VideoRenderMode renderMode { get; set; }
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public VideoAspectRatio aspectRatio { get; set; }
        public Camera targetCamera { get; set; }
        public RenderTexture targetTexture { get; set; }
        /// <summary>The texture the frames go to (nothing is decoded: the target texture).</summary>
        public Texture texture => targetTexture;
        public bool isPrepared { get; private set; }
        public bool isPlaying => m_Playing;
        public ulong frameCount => clip != null ? clip.frameCount : 0;
        public double frameRate => clip != null ? clip.frameRate : 30;

        public long frame
        {
            get { return m_Playing ? (long)((Time.time - m_StartedAt) * playbackSpeed * frameRate) : 0; }
            set { m_StartedAt = Time.time - (float)(value / (frameRate * playbackSpeed)); }
        }

        public double time
        {
            get { return m_Playing ? (Time.time - m_StartedAt) * playbackSpeed : 0; }
            set { m_StartedAt = Time.time - (float)(value / playbackSpeed); }
        }

        public void Prepare()
        {
            isPrepared = true;
            // Preparing finishes at once and raises prepareCompleted before returning, whereas
            // Unity prepares asynchronously; loopPointReached is never raised in this stub.
            prepareCompleted?.Invoke(this);
        }

        public void Play()
        {
            if (!isPrepared) Prepare();
            m_Playing = true;
            // Play always restarts the clock, so after Pause playback begins again at frame 0,
            // whereas Unity resumes from the paused frame.
            m_StartedAt = Time.time;
            started?.Invoke(this);
        }

        public void Pause() => m_Playing = false;

        readonly System.Collections.Generic.Dictionary<ushort, float> m_Volumes = new System.Collections.Generic.Dictionary<ushort, float>();
        readonly System.Collections.Generic.HashSet<ushort> m_Muted = new System.Collections.Generic.HashSet<ushort>();

        /// <summary>The length of the clip in seconds; 0 for a URL, which nothing decodes here.</summary>
        public double length => clip != null ? clip.length : 0;
        public uint width => 0;
        public uint height => 0;

        public float GetDirectAudioVolume(ushort trackIndex) => m_Volumes.TryGetValue(trackIndex, out float v) ? v : 1f;
        public void SetDirectAudioVolume(ushort trackIndex, float volume) => m_Volumes[trackIndex] = Mathf.Clamp01(volume);
        public bool GetDirectAudioMute(ushort trackIndex) => m_Muted.Contains(trackIndex);

        public void SetDirectAudioMute(ushort trackIndex, bool mute)
        {
            if (mute) m_Muted.Add(trackIndex);
            else m_Muted.Remove(trackIndex);
        }

        public void Stop()
        {
            m_Playing = false;
            isPrepared = false;
        }
    }
}
