/*
 * Adapts the Agora SDK callback interfaces for audio frames, media player source events and
 * singing scores. Each override passes its arguments on to the matching method of one
 * SelrevioAgoraServer. Where the SDK expects a bool, the adapter returns that method's result. The
 * only state an adapter keeps is the server reference set when it is built, so data flows one way:
 * from the SDK, through the adapter, to the server.
 */
using Agora.Rtc;

namespace Selrevio.Rtc
{
    /// <summary>
    /// Adapters that pass each SDK callback to SelrevioAgoraServer. The constructors are internal,
    /// so only this assembly can create them. Each observer keeps its server alive as long as the
    /// SDK holds the observer.
    /// </summary>
    public class AudioFrameObserver : IAudioFrameObserver
    {
        /// <summary>
        /// Set once in the constructor and never checked for null, so an adapter built with a null
        /// server throws NullReferenceException on its first callback.
        /// </summary>
        private readonly SelrevioAgoraServer _Server;

        internal AudioFrameObserver(SelrevioAgoraServer server) {
            _Server = server;
        }

        /// <summary>
        /// Passes back the server's bool unchanged, so the server alone decides what the SDK
        /// receives for the recorded frame.
        /// </summary>
        public override bool OnRecordAudioFrame(string channelId, AudioFrame audioFrame) {
            return _Server.OnRecordAudioFrame(channelId, audioFrame);
        }

        public override bool OnPlaybackAudioFrame(string channelId, AudioFrame audioFrame) {
            return _Server.OnPlaybackAudioFrame(channelId, audioFrame);
        }

        public override bool OnPlaybackAudioFrameBeforeMixing(string channelId, string userId, AudioFrame audioFrame) {
            return _Server.OnPlaybackAudioFrameBeforeMixing(channelId, userId, audioFrame);
        }
        
        /// <summary>
        /// Turns the numeric uid into its decimal string and calls the same server method as the
        /// string overload, so both overloads reach one handler. For example, uid 12345 arrives as
        /// "12345".
        /// </summary>
        public override bool OnPlaybackAudioFrameBeforeMixing(string channelId, uint uid, AudioFrame audioFrame) {
            return _Server.OnPlaybackAudioFrameBeforeMixing(channelId, uid.ToString(), audioFrame);
        }
    }

    public class MediaPlayerSourceObserver : IMediaPlayerSourceObserver
    {
        private readonly SelrevioAgoraServer _Server;

        internal MediaPlayerSourceObserver(SelrevioAgoraServer agoraServer) {
            _Server = agoraServer;
        }

        /// <summary>
        /// Passes state and reason to the server in the same order the SDK gives them.
        /// </summary>
        public override void OnPlayerSourceStateChanged(MEDIA_PLAYER_STATE state, MEDIA_PLAYER_REASON reason) {
            _Server.OnPlayerSourceStateChanged(state, reason);
        }

        public override void OnPositionChanged(long positionMs, long timestampMs) {
            _Server.OnPositionChanged(positionMs, timestampMs);
        }

        public override void OnPlayerEvent(MEDIA_PLAYER_EVENT eventCode, long elapsedTime, string message) {
            _Server.OnPlayerEvent(eventCode, elapsedTime, message);
        }

        /// <summary>
        /// Passes on both the byte array and the length the SDK reports; the array is not copied or
        /// trimmed here.
        /// </summary>
        public override void OnMetaData(byte[] data, int length) {
            _Server.OnMetaData(data, length);
        }

        public override void OnPlayBufferUpdated(long playCachedBuffer) {
            _Server.OnPlayBufferUpdated(playCachedBuffer);
        }

        public override void OnPreloadEvent(string src, PLAYER_PRELOAD_EVENT @event) {
            _Server.OnPreloadEvent(src, @event);
        }

        public override void OnPlayerSrcInfoChanged(SrcInfo from, SrcInfo to) {
            _Server.OnPlayerSrcInfoChanged(from, to);
        }

        public override void OnPlayerInfoUpdated(PlayerUpdatedInfo info) {
            _Server.OnPlayerInfoUpdated(info);
        }

        public override void OnPlayerCacheStats(CacheStatistics stats) {
            _Server.OnPlayerCacheStats(stats);
        }

        /// <summary>
        /// Sends this media player volume callback to the server's OnAudioVolumeIndication2, not to
        /// a method with the same name as the callback.
        /// </summary>
        public override void OnAudioVolumeIndication(int volume) {
            _Server.OnAudioVolumeIndication2(volume);
        }

        public override void OnAgoraCDNTokenWillExpire() {
            _Server.OnAgoraCDNTokenWillExpire();
        }
    }


    public class ScoreEventHandler : IScoreEventHandler
    {
        private readonly SelrevioAgoraServer _Server;

        internal ScoreEventHandler(SelrevioAgoraServer agoraServer) {
            _Server = agoraServer;
        }

        /// <summary>
        /// Passes the song code with each raw pitch result so the server can tell which song the
        /// score belongs to.
        /// </summary>
        public override void OnPitch(long songCode, RawScoreData rawScoreData) {
            _Server.OnPitch(songCode, rawScoreData);
        }

        public override void OnLineScore(long songCode, LineScoreData lineScoreData) {
            _Server.OnLineScore(songCode, lineScoreData);
        }
    }
}
