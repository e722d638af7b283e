// Stand-in of Agora's RTC SDK for Unity (a voice device and server): the callback classes that the
// caller derives from; each callback does nothing unless overridden.
namespace Agora.Rtc
{
    public abstract class IRtcEngineEventHandler
    {
        public virtual void OnError(int err, string msg) { }
        public virtual void OnJoinChannelSuccess(RtcConnection connection, int elapsed) { }
        public virtual void OnRejoinChannelSuccess(RtcConnection connection, int elapsed) { }
        public virtual void OnLeaveChannel(RtcConnection connection, RtcStats stats) { }
        public virtual void OnClientRoleChanged(RtcConnection connection, CLIENT_ROLE_TYPE oldRole, CLIENT_ROLE_TYPE newRole, ClientRoleOptions newRoleOptions) { }
        public virtual void OnUserJoined(RtcConnection connection, uint remoteUid, int elapsed) { }
        public virtual void OnUserOffline(RtcConnection connection, uint remoteUid, USER_OFFLINE_REASON_TYPE reason) { }
        public virtual void OnUserMuteAudio(RtcConnection connection, uint remoteUid, bool muted) { }
        public virtual void OnUserMuteVideo(RtcConnection connection, uint remoteUid, bool muted) { }
        public virtual void OnAudioPublishStateChanged(string channel, STREAM_PUBLISH_STATE oldState, STREAM_PUBLISH_STATE newState, int elapseSinceLastState) { }
        public virtual void OnAudioVolumeIndication(RtcConnection connection, AudioVolumeInfo[] speakers, uint speakerNumber, int totalVolume) { }
        public virtual void OnStreamMessage(RtcConnection connection, uint remoteUid, int streamId, byte[] data, ulong length, ulong sentTs) { }
        public virtual void OnRemoteAudioStateChanged(RtcConnection connection, uint remoteUid, REMOTE_AUDIO_STATE state, REMOTE_AUDIO_STATE_REASON reason, int elapsed) { }
        public virtual void OnLocalAudioStats(RtcConnection connection, LocalAudioStats stats) { }
        public virtual void OnRemoteAudioStats(RtcConnection connection, RemoteAudioStats stats) { }
    }

    public abstract class IAudioFrameObserver
    {
        public virtual bool OnRecordAudioFrame(string channelId, AudioFrame audioFrame) { return true; }
        public virtual bool OnPlaybackAudioFrame(string channelId, AudioFrame audioFrame) { return true; }
        public virtual bool OnPlaybackAudioFrameBeforeMixing(string channelId, string userId, AudioFrame audioFrame) { return true; }
        public virtual bool OnPlaybackAudioFrameBeforeMixing(string channelId, uint uid, AudioFrame audioFrame) { return true; }
    }

    public abstract class IMediaPlayerSourceObserver
    {
        public virtual void OnPlayerSourceStateChanged(MEDIA_PLAYER_STATE state, MEDIA_PLAYER_REASON reason) { }
        public virtual void OnPositionChanged(long positionMs, long timestampMs) { }
        public virtual void OnPlayerEvent(MEDIA_PLAYER_EVENT eventCode, long elapsedTime, string message) { }
        public virtual void OnMetaData(byte[] data, int length) { }
        public virtual void OnPlayBufferUpdated(long playCachedBuffer) { }
        public virtual void OnPreloadEvent(string src, PLAYER_PRELOAD_EVENT @event) { }
        public virtual void OnPlayerSrcInfoChanged(SrcInfo from, SrcInfo to) { }
        public virtual void OnPlayerInfoUpdated(PlayerUpdatedInfo info) { }
        public virtual void OnPlayerCacheStats(CacheStatistics stats) { }
        public virtual void OnAudioVolumeIndication(int volume) { }
        public virtual void OnAgoraCDNTokenWillExpire() { }
    }

    public abstract class IMusicContentCenterEventHandler
    {
        public virtual void OnMusicChartsResult(string requestId, MusicChartInfo[] result, MusicContentCenterStateReason reason) { }
        public virtual void OnMusicCollectionResult(string requestId, MusicCollection result, MusicContentCenterStateReason reason) { }
        public virtual void OnLyricResult(string requestId, long internalSongCode, string payload, MusicContentCenterStateReason reason) { }
        public virtual void OnLyricInfoResult(string requestId, long songCode, ILyricInfo lyricInfo, MusicContentCenterStateReason reason) { }
        public virtual void OnSongSimpleInfoResult(string requestId, long songCode, string simpleInfo, MusicContentCenterStateReason reason) { }
        public virtual void OnPreLoadEvent(string requestId, long internalSongCode, int percent, string payload, MusicContentCenterState status, MusicContentCenterStateReason reason) { }
        public virtual void OnStartScoreResult(long internalSongCode, MusicContentCenterState status, MusicContentCenterStateReason reason) { }
    }

    public abstract class IScoreEventHandler
    {
        public virtual void OnPitch(long songCode, RawScoreData rawScoreData) { }
        public virtual void OnLineScore(long songCode, LineScoreData lineScoreData) { }
    }
}
