using Agora.Rtc;

namespace Selrevio.Rtc
{
    /// <summary>
    /// These are the callbacks the RTC layer raises to game code, with parameters in Agora SDK
    /// types; implementers must accept every one.
    /// </summary>
    public interface ISDKNotification
    {
        /// <summary>
        /// call error
        /// </summary>
        /// <param name="err">
        /// errCode: <see cref="Selrevio.Rtc.ErrorCode.CODE" />.
        /// </param>
        /// <param name="msg">error message</param>
        void NoticeError(int err, string msg);

        /// <summary>
        /// a remote user joined in the channel.
        /// </summary>
        /// <param name="remoteUid">user id of remote user</param>
        /// <param name="elapsed">
        /// time elapse since current sdk instance join the channel in ms.
        /// </param>
        void NoticeOnUserJoined(uint remoteUid, int elapsed);

        /// <summary>
        /// a remove user leave channel.
        /// </summary>
        /// <param name="remoteUid">user id of remote user</param>
        void NoticeOnUserOffline(uint remoteUid);

        void NoticeOnClientRoleChanged(CLIENT_ROLE_TYPE oldRole, CLIENT_ROLE_TYPE newRole);

        /// <summary>
        /// join channel
        /// </summary>
        /// <param name="channelId">work as a room id</param>
        /// <param name="localUid">localUid</param>
        void NoticeJoinChannel(string channelId, uint localUid,int elapsed=0);

        /// <summary>
        /// rejoin channel success
        /// </summary>
        /// <param name="channelId">work as a room id</param>
        /// <param name="localUid">localUid</param>
        void NoticeReJoinChannel(string channelId, uint localUid);

        /// <summary>
        /// leave channel
        /// </summary>
        /// <param name="channelId">work as a room id</param>
        /// <param name="localUid">localUid</param>
        void NoticeLeaveChannel(string channelId, uint localUid);

        /// <summary>
        /// check remote user is mute or not.
        /// </summary>
        /// <param name="uid">remote user id</param>
        /// <param name="muted">true means mute</param>
        void NoticeRemoteMute(uint uid, bool muted);

        /// <summary>
        /// local will mute filter music.
        /// </summary>
        void NoticeLocalMute(uint oldState, uint newState);

        /// <summary>
        /// volume changed!!
        /// </summary>
        void NoticeVolume();

        /// <summary>
        /// This reports the local user's level, voice activity and pitch, while NoticeVolume
        /// carries no arguments at all.
        /// </summary>
        void NoticeSelfVolume(uint volume, uint vad, double pitch);

        /// <summary>
        /// received message from remote.
        /// </summary>
        void NoticeStreamMessage(uint remoteUid, int streamId, string json);

        /// <summary>
        /// Both values are in milliseconds, as their names say.
        /// </summary>
        void NoticePositionChanged(long positionMs, long timestampMs);

        /// <summary>
        /// Media player events here are keyed by source path, while NoticeOnPreLoadEvent below is
        /// keyed by request id and song code.
        /// </summary>
        void NoticePlayerStateChanged(MEDIA_PLAYER_STATE state, MEDIA_PLAYER_REASON reason);
        /// <summary>
        /// The parameter is escaped with @ because event is a C# keyword.
        /// </summary>
        void NoticePreloadEvent(string src, PLAYER_PRELOAD_EVENT @event);

        void NoticeOnCDNTokenWillExpire();

        /// <summary>
        /// The request id ties this result to the call that asked for the lyric.
        /// </summary>
        void NoticeOnLyricResult(string requestId, long internalSongCode, string lyricUrl, int songOffsetBegin,
            int songOffsetEnd, int lyricOffset, MusicContentCenterStateReason reason);

        void NoticeOnPreLoadEvent(string requestId, long internalSongCode, int percent, string payload,
            MusicContentCenterState status, MusicContentCenterStateReason reason);

        void NoticeOnStartScoreResult(long internalSongCode, MusicContentCenterState status,
            MusicContentCenterStateReason reason);

        /// <summary>
        /// Pitch and line scores both arrive keyed by song code, so check it against the song being
        /// scored.
        /// </summary>
        void NoticeOnPitch(long songCode, RawScoreData rawScoreData);

        void NoticeOnLineScore(long songCode, LineScoreData lineScoreData);

        /// <summary>
        /// This passes a raw byte buffer together with its sample rate and channel count.
        /// </summary>
        void NoticeOnRecordAudioRecv(byte[] temp, int frequency, int channels);
        
        /// <summary>
        /// Unlike NoticeRemoteMute, this one carries the channel id.
        /// </summary>
        void NoticeOnUserMuteVideo(uint remoteUid, string channelId, bool muted);
    }
}
