// Stand-in of Agora's RTC SDK for Unity: the music content center and its player. The vendor's
// catalogue server cannot be had here, so it holds no songs: a preload completes with nothing to
// fetch, a lyric request answers with no lyric file, and the player moves through its states
// without sound. Callbacks come as the engine's do: in order, after the call returns.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Agora.Rtc
{
    public abstract class IMusicContentCenter
    {
        public abstract int Initialize(MusicContentCenterConfiguration configuration);
        public abstract int AddVendor(MusicContentCenterVendorID vendorId, string jsonVendorConfig);
        public abstract int RenewToken(MusicContentCenterVendorID vendorId, string token);
        public abstract int RegisterEventHandler(IMusicContentCenterEventHandler eventHandler);
        public abstract int UnregisterEventHandler();
        public abstract int RegisterScoreEventHandler(IScoreEventHandler scoreEventHandler);
        public abstract IMusicPlayer CreateMusicPlayer();
        public abstract int DestroyMusicPlayer(IMusicPlayer musicPlayer);
        public abstract int GetInternalSongCode(MusicContentCenterVendorID vendorId, string songCode, string jsonOption, ref long internalSongCode);
        public abstract int IsPreloaded(long internalSongCode);
        public abstract int Preload(ref string requestId, long internalSongCode);
        public abstract int RemoveCache(long internalSongCode);
        public abstract int GetLyric(ref string requestId, long internalSongCode, int lyricType);
        public abstract int StartScore(long internalSongCode);
        public abstract int StopScore();
        public abstract int PauseScore();
        public abstract int ResumeScore();
        public abstract int SetScoreLevel(ScoreLevel level);
    }

    public abstract class IMusicPlayer
    {
        public abstract int InitEventHandler(IMediaPlayerSourceObserver observer);
        public abstract int GetId();
        public abstract int Open(long internalSongCode, long startPos = 0);
        public abstract int Play();
        public abstract int Pause();
        public abstract int Resume();
        public abstract int Stop();
        public abstract int Seek(long newPos);
        public abstract int SetLoopCount(int loopCount);
        public abstract int SetPlayMode(MusicPlayMode mode);
        public abstract MEDIA_PLAYER_STATE GetState();
        public abstract int AdjustPlayoutVolume(int volume);
        public abstract int AdjustPublishSignalVolume(int volume);
        public abstract int GetPlayoutVolume(ref int volume);
        public abstract int GetDuration(ref long duration);
        public abstract int GetPlayPosition(ref long pos);
        public abstract int UnregisterAudioFrameObserver();
        public abstract int UnregisterMediaPlayerAudioSpectrumObserver();
    }

    internal class MusicContentCenter : IMusicContentCenter
    {
        private readonly IRtcEngine _engine;
        private bool _initialized;
        private readonly HashSet<MusicContentCenterVendorID> _vendors = new HashSet<MusicContentCenterVendorID>();
        private readonly HashSet<long> _preloaded = new HashSet<long>();
        private IMusicContentCenterEventHandler _handler;
        private IScoreEventHandler _scoreHandler;
        private long _scoring;
        private static int _nextPlayerId;

        internal MusicContentCenter(IRtcEngine engine) { _engine = engine; }

        private void Raise(Action<IMusicContentCenterEventHandler> callback)
        {
            var handler = _handler;
            if (handler != null) _engine.Post(() => callback(handler));
        }

        internal bool IsReady(long songCode) { return _preloaded.Contains(songCode); }

        public override int Initialize(MusicContentCenterConfiguration configuration)
        {
            if (configuration == null || configuration.maxCacheSize <= 0) return -2;
            _initialized = true;
            return 0;
        }

        public override int AddVendor(MusicContentCenterVendorID vendorId, string jsonVendorConfig)
        {
            if (!_initialized) return -7;
            if (string.IsNullOrEmpty(jsonVendorConfig)) return -2;
            _vendors.Add(vendorId);
            return 0;
        }

        public override int RenewToken(MusicContentCenterVendorID vendorId, string token)
        {
            return _vendors.Contains(vendorId) && !string.IsNullOrEmpty(token) ? 0 : -2;
        }

        public override int RegisterEventHandler(IMusicContentCenterEventHandler eventHandler) { _handler = eventHandler; return 0; }

        public override int UnregisterEventHandler() { _handler = null; return 0; }

        /// <summary>
        /// The score handler is kept but never called, as nothing is sung or scored here; the SDK
        /// reports to it while a song is being scored.
        /// </summary>
        public override int RegisterScoreEventHandler(IScoreEventHandler scoreEventHandler) { _scoreHandler = scoreEventHandler; return 0; }

        public override IMusicPlayer CreateMusicPlayer()
        {
            return _initialized ? new MusicPlayer(this, _engine, System.Threading.Interlocked.Increment(ref _nextPlayerId)) : null;
        }

        /// <summary>
        /// Only a null argument is refused; the player is neither stopped nor released, while the
        /// SDK frees the player it is given.
        /// </summary>
        public override int DestroyMusicPlayer(IMusicPlayer musicPlayer) { return musicPlayer == null ? -2 : 0; }

        /// <summary>
        /// The internal code joins the vendor and the song id: the vendor in the high bits, the id
        /// (a number, or the hash of a text id) in the low 32.
        /// </summary>
        public override int GetInternalSongCode(MusicContentCenterVendorID vendorId, string songCode, string jsonOption, ref long internalSongCode)
        {
            if (!_vendors.Contains(vendorId) || string.IsNullOrEmpty(songCode)) return -2;
            long id;
            if (!long.TryParse(songCode, out id)) id = (uint)StableHash(songCode);
            internalSongCode = ((long)vendorId << 32) | (id & 0xFFFFFFFFL);
            return 0;
        }

        private static int StableHash(string text)
        {
            int hash = 17;
            foreach (char c in text) hash = unchecked(hash * 31 + c);
            return hash;
        }

        public override int IsPreloaded(long internalSongCode) { return _preloaded.Contains(internalSongCode) ? 0 : 1; }

        public override int Preload(ref string requestId, long internalSongCode)
        {
            if (internalSongCode <= 0) return -2;
            string id = requestId = Guid.NewGuid().ToString("N");
            _preloaded.Add(internalSongCode);
            Raise(h => h.OnPreLoadEvent(id, internalSongCode, 100, "{\"lyricPath\":\"\",\"pitchPath\":\"\"}",
                MusicContentCenterState.kMusicContentCenterStatePreloadOk, MusicContentCenterStateReason.kMusicContentCenterReasonOk));
            return 0;
        }

        public override int RemoveCache(long internalSongCode) { return _preloaded.Remove(internalSongCode) ? 0 : -2; }

        public override int GetLyric(ref string requestId, long internalSongCode, int lyricType)
        {
            if (internalSongCode <= 0) return -2;
            string id = requestId = Guid.NewGuid().ToString("N");
            Raise(h => h.OnLyricResult(id, internalSongCode,
                "{\"lyricPath\":\"\",\"pitchPath\":\"\",\"songOffsetBegin\":0,\"songOffsetEnd\":0,\"lyricOffset\":0}",
                MusicContentCenterStateReason.kMusicContentCenterReasonOk));
            return 0;
        }

        public override int StartScore(long internalSongCode)
        {
            bool ok = _preloaded.Contains(internalSongCode);
            if (ok) _scoring = internalSongCode;
            var state = ok ? MusicContentCenterState.kMusicContentCenterStateStartScoreCompleted : MusicContentCenterState.kMusicContentCenterStateStartScoreFailed;
            var reason = ok ? MusicContentCenterStateReason.kMusicContentCenterReasonOk : MusicContentCenterStateReason.kMusicContentCenterReasonError;
            Raise(h => h.OnStartScoreResult(internalSongCode, state, reason));
            return 0;
        }

        public override int StopScore() { _scoring = 0; return 0; }

        /// <summary>
        /// Only checks that a score was started; no scoring runs here, so there is nothing to pause
        /// or resume, unlike the SDK.
        /// </summary>
        public override int PauseScore() { return _scoring == 0 ? -3 : 0; }

        public override int ResumeScore() { return _scoring == 0 ? -3 : 0; }

        public override int SetScoreLevel(ScoreLevel level) { return level < ScoreLevel.SCORE_LEVEL_1 || level > ScoreLevel.SCORE_LEVEL_MAX ? -2 : 0; }
    }

    internal class MusicPlayer : IMusicPlayer
    {
        private readonly MusicContentCenter _center;
        private readonly IRtcEngine _engine;
        private readonly int _id;
        private IMediaPlayerSourceObserver _observer;
        private MEDIA_PLAYER_STATE _state = MEDIA_PLAYER_STATE.PLAYER_STATE_IDLE;
        private long _openedAt;
        private readonly Stopwatch _clock = new Stopwatch();
        private int _playoutVolume = 100;

        internal MusicPlayer(MusicContentCenter center, IRtcEngine engine, int id)
        {
            _center = center;
            _engine = engine;
            _id = id;
        }

        private void SetState(MEDIA_PLAYER_STATE state, MEDIA_PLAYER_REASON reason = MEDIA_PLAYER_REASON.PLAYER_REASON_NONE)
        {
            _state = state;
            var observer = _observer;
            if (observer != null) _engine.Post(() => observer.OnPlayerSourceStateChanged(state, reason));
        }

        public override int InitEventHandler(IMediaPlayerSourceObserver observer) { _observer = observer; return 0; }

        public override int GetId() { return _id; }

        public override int Open(long internalSongCode, long startPos = 0)
        {
            SetState(MEDIA_PLAYER_STATE.PLAYER_STATE_OPENING);
            if (!_center.IsReady(internalSongCode))
            {
                SetState(MEDIA_PLAYER_STATE.PLAYER_STATE_FAILED, MEDIA_PLAYER_REASON.PLAYER_REASON_INVALID_ARGUMENTS);
                return 0;
            }
            _openedAt = startPos;
            _clock.Reset();
            SetState(MEDIA_PLAYER_STATE.PLAYER_STATE_OPEN_COMPLETED);
            return 0;
        }

        public override int Play()
        {
            if (_state != MEDIA_PLAYER_STATE.PLAYER_STATE_OPEN_COMPLETED && _state != MEDIA_PLAYER_STATE.PLAYER_STATE_PAUSED) return -4;
            _clock.Start();
            SetState(MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING);
            return 0;
        }

        public override int Pause()
        {
            if (_state != MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING) return -4;
            _clock.Stop();
            SetState(MEDIA_PLAYER_STATE.PLAYER_STATE_PAUSED);
            return 0;
        }

        public override int Resume() { return Play(); }

        public override int Stop()
        {
            if (_state == MEDIA_PLAYER_STATE.PLAYER_STATE_IDLE) return -4;
            _clock.Reset();
            _openedAt = 0;
            SetState(MEDIA_PLAYER_STATE.PLAYER_STATE_STOPPED);
            return 0;
        }

        public override int Seek(long newPos)
        {
            if (newPos < 0) return -2;
            _openedAt = newPos;
            bool running = _clock.IsRunning;
            _clock.Reset();
            if (running) _clock.Start();
            var observer = _observer;
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            if (observer != null) _engine.Post(() => observer.OnPositionChanged(newPos, now));
            return 0;
        }

        /// <summary>
        /// The count is ignored: playback here never ends on its own, while the SDK's player
        /// repeats the media that many times.
        /// </summary>
        public override int SetLoopCount(int loopCount) { return 0; }

        /// <summary>
        /// The mode is ignored, so switching between the original and the accompaniment track
        /// changes nothing here, unlike the SDK.
        /// </summary>
        public override int SetPlayMode(MusicPlayMode mode) { return 0; }

        public override MEDIA_PLAYER_STATE GetState() { return _state; }

        public override int AdjustPlayoutVolume(int volume) { if (volume < 0 || volume > 400) return -2; _playoutVolume = volume; return 0; }

        /// <summary>
        /// The volume is range-checked but not kept, while the SDK sets how loud the song is to
        /// remote users.
        /// </summary>
        public override int AdjustPublishSignalVolume(int volume) { return volume < 0 || volume > 400 ? -2 : 0; }

        public override int GetPlayoutVolume(ref int volume) { volume = _playoutVolume; return 0; }

        /// <summary>No media is fetched, so the length is unknown: 0.</summary>
        public override int GetDuration(ref long duration) { duration = 0; return 0; }

        public override int GetPlayPosition(ref long pos) { pos = _openedAt + _clock.ElapsedMilliseconds; return 0; }

        public override int UnregisterAudioFrameObserver() { return 0; }

        public override int UnregisterMediaPlayerAudioSpectrumObserver() { return 0; }
    }
}
