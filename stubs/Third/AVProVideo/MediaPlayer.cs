// Stand-in of RenderHeads AVPro Video: a video renderer, which is not rebuilt. Nothing is decoded
// or drawn. A player opened on a URL, or on a file that exists, reports over the next frames that
// its metadata and first frame are ready (and that it started, when asked to play on open); a
// missing file reports an error. While playing, its time advances with the frame loop; the length
// of the media is unknown (0), so it never reaches an end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum MediaPathType
    {
        AbsolutePathOrURL,
        RelativeToProjectFolder,
        RelativeToStreamingAssetsFolder,
        RelativeToDataFolder,
        RelativeToPersistentDataFolder,
    }

    public class MediaPath
    {
        public MediaPath(string path, MediaPathType pathType)
        {
            Path = path;
            PathType = pathType;
        }

        public string Path { get; }
        public MediaPathType PathType { get; }
    }

    public enum ErrorCode
    {
        None,
        LoadFailed,
        DecodeFailed,
    }

    public class MediaPlayerEvent
    {
        public enum EventType
        {
            MetaDataReady,
            ReadyToPlay,
            Started,
            FirstFrameReady,
            FinishedPlaying,
            Closing,
            Error,
        }

        public delegate void Listener(MediaPlayer player, EventType eventType, ErrorCode errorCode);

        private readonly List<Listener> _listeners = new List<Listener>();

        public void AddListener(Listener listener) { _listeners.Add(listener); }

        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke(MediaPlayer player, EventType eventType, ErrorCode errorCode)
        {
            foreach (Listener listener in _listeners.ToArray()) listener(player, eventType, errorCode);
        }
    }

    public interface IMediaControl
    {
        bool IsPlaying();
        bool CanPlay();
        double GetCurrentTime();
        void Seek(double time);
    }

    public interface IMediaInfo
    {
        double GetDuration();
        int GetVideoWidth();
        int GetVideoHeight();
    }

    public interface ITextureProducer
    {
        Texture GetTexture(int index = 0);
    }

    public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaInfo, ITextureProducer
    {
        public bool AutoOpen = true;
        public bool AutoStart = true;
        public bool Loop;
        public bool AudioMuted;
        public float AudioVolume = 1;

        private readonly MediaPlayerEvent _events = new MediaPlayerEvent();
        private readonly Queue<(MediaPlayerEvent.EventType, ErrorCode)> _pending = new Queue<(MediaPlayerEvent.EventType, ErrorCode)>();
        private bool _opened;
        private bool _playing;
        private double _time;

        public MediaPlayerEvent Events { get { return _events; } }
        public MediaPath MediaPath { get; private set; }
        public IMediaControl Control { get { return _opened ? this : null; } }
        public IMediaInfo Info { get { return _opened ? this : null; } }
        public ITextureProducer TextureProducer { get { return _opened ? this : null; } }

        public bool OpenMedia(MediaPathType pathType, string path, bool autoPlay = true)
        {
            CloseMedia();
            MediaPath = new MediaPath(path, pathType);
            bool remote = path != null && (path.StartsWith("http://") || path.StartsWith("https://"));
            if (string.IsNullOrEmpty(path) || !remote && !System.IO.File.Exists(path))
            {
                _pending.Enqueue((MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed));
                return false;
            }
            _opened = true;
            _pending.Enqueue((MediaPlayerEvent.EventType.MetaDataReady, ErrorCode.None));
            _pending.Enqueue((MediaPlayerEvent.EventType.ReadyToPlay, ErrorCode.None));
            if (autoPlay)
            {
                _playing = true;
                _pending.Enqueue((MediaPlayerEvent.EventType.Started, ErrorCode.None));
            }
            _pending.Enqueue((MediaPlayerEvent.EventType.FirstFrameReady, ErrorCode.None));
            return true;
        }

        public void CloseMedia()
        {
            if (_opened) _events.Invoke(this, MediaPlayerEvent.EventType.Closing, ErrorCode.None);
            _pending.Clear();
            _opened = false;
            _playing = false;
            _time = 0;
            MediaPath = null;
        }

        public void Play()
        {
            if (!_opened || _playing) return;
            _playing = true;
            _pending.Enqueue((MediaPlayerEvent.EventType.Started, ErrorCode.None));
        }

        public void Pause() { _playing = false; }

        public void Stop()
        {
            _playing = false;
            _time = 0;
        }

        /// <summary>One event a frame, in the order the opening gave them; the time runs while playing.</summary>
        private void Update()
        {
            if (_playing) _time += Time.deltaTime;
            if (_pending.Count > 0)
            {
                var (eventType, errorCode) = _pending.Dequeue();
                _events.Invoke(this, eventType, errorCode);
            }
        }

        public bool IsPlaying() { return _playing; }

        public bool CanPlay() { return _opened; }

        public double GetCurrentTime() { return _time; }

        public void Seek(double time) { _time = Math.Max(0, time); }

        public double GetDuration() { return 0; }

        /// <summary>
        /// Width and height are always 0 here, while AVPro reports the size of the opened video.
        /// </summary>
        public int GetVideoWidth() { return 0; }

        public int GetVideoHeight() { return 0; }

        /// <summary>
        /// This always returns null here, since nothing is decoded; AVPro returns the texture that
        /// holds the current video frame once one is ready.
        /// </summary>
        public Texture GetTexture(int index = 0) { return null; }
    }

    /// <summary>Shows a player's frames on the UI: here it only holds its settings.</summary>
    public class DisplayUGUI : MonoBehaviour
    {
        public MediaPlayer Player;
        public ScaleMode ScaleMode = ScaleMode.ScaleToFit;
        public Color color = Color.white;
        public Material material;
    }
}
