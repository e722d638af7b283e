/*
 * Receives Agora RTC engine callbacks and relays them to a SelrevioAgoraServer, where the handling
 * lives. Each override calls the server method of the same name, often with fewer arguments than
 * it got: join, rejoin and leave reduce the connection to its channel id and local uid, while role
 * changes, user joins and user offline events pass the whole connection. The video mute, remote
 * audio state and audio stats callbacks have empty bodies, so those events stop here.
 */
using Agora.Rtc;

namespace Selrevio.Rtc
{
    public class UserEventHandler : IRtcEngineEventHandler
    {
        /// <summary>
        /// Target of every forwarded callback. It is set once by the internal constructor, so only
        /// code in this assembly can bind a handler to a server.
        /// </summary>
        private readonly SelrevioAgoraServer _Server;

        internal UserEventHandler(SelrevioAgoraServer agoraServer)
        {
            _Server = agoraServer;
        }


        public override void OnError(int err, string msg)
        {
            _Server.OnError(err, msg);
        }

        public override void OnJoinChannelSuccess(RtcConnection connection, int elapsed)
        {
            _Server.OnJoinChannelSuccess(connection.channelId, connection.localUid, elapsed);
        }

        public override void OnRejoinChannelSuccess(RtcConnection connection, int elapsed)
        {
            // Unlike the first join above, the elapsed time is not passed on. Only the channel and
            // the local uid reach the server.
            _Server.OnRejoinChannelSuccess(connection.channelId, connection.localUid);
        }

        public override void OnLeaveChannel(RtcConnection connection, RtcStats stats)
        {
            // The RtcStats for the session that ended are not forwarded.
            _Server.OnLeaveChannel(connection.channelId, connection.localUid);
        }

        public override void OnClientRoleChanged(RtcConnection connection, CLIENT_ROLE_TYPE oldRole,
            CLIENT_ROLE_TYPE newRole, ClientRoleOptions newRoleOptions)
        {
            _Server.OnClientRoleChanged(connection, oldRole, newRole, newRoleOptions);
        }
        
        public override void OnUserJoined(RtcConnection connection, uint remoteUid, int elapsed)
        {
            _Server.OnUserJoined(connection, remoteUid, elapsed);
        }

        public override void OnUserOffline(RtcConnection connection, uint remoteUid, USER_OFFLINE_REASON_TYPE reason)
        {
            _Server.OnUserOffline(connection, remoteUid, reason);
        }

        public override void OnUserMuteAudio(RtcConnection connection, uint remoteUid, bool muted)
        {
            // The connection is dropped, so the server sees only which remote uid changed its mute
            // state.
            _Server.OnUserMuteAudio(remoteUid, muted);
        }
        
        public override void OnAudioPublishStateChanged(string channel, STREAM_PUBLISH_STATE oldState,
            STREAM_PUBLISH_STATE newState, int elapseSinceLastState)
        {
            // Only the old and new states are forwarded. The channel name and the time since the
            // last state are left out.
            _Server.OnAudioPublishStateChanged(oldState, newState);
        }
        
        public override void OnAudioVolumeIndication(RtcConnection connection, AudioVolumeInfo[] speakers,
            uint speakerNumber, int totalVolume)
        {
            _Server.OnAudioVolumeIndication(speakers, speakerNumber, totalVolume);
        }
        
        public override void OnStreamMessage(RtcConnection connection,  uint remoteUid, int streamId, byte[] data, ulong length, ulong sentTs)
        {
            // The raw payload and its length are passed on unchanged, with no decoding here.
            _Server.OnStreamMessage(remoteUid, streamId, data, length, sentTs);
        }

        /// <summary>
        /// These overrides have empty bodies, so their events are consumed here and never reach the
        /// server.
        /// </summary>
        public override void OnUserMuteVideo(RtcConnection connection, uint remoteUid, bool muted)
        {
        }
        
        public override void OnRemoteAudioStateChanged(RtcConnection connection, uint remoteUid, REMOTE_AUDIO_STATE state, REMOTE_AUDIO_STATE_REASON reason, int elapsed)
        {
        }

        public override void OnLocalAudioStats(RtcConnection connection, LocalAudioStats stats)
        {
        }

        public override void OnRemoteAudioStats(RtcConnection connection, RemoteAudioStats stats)
        {
        }
    }
}
