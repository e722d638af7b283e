/*
 * Two audience-side actions set up Agora channel media options. The first registers for the join
 * callback, then joins or updates a sub channel as a non-publishing audience with playout on. When
 * its own join arrives, it blocks all remote audio in that channel except the robot uid and
 * finishes. The second runs once and turns the main channel into a silent audience seat, with
 * playout off and an empty subscribe allowlist.
 */
using Agora.Rtc;
using Selrevio;
using Selrevio.Const;
using Selrevio.Rtc;
using UnityEngine;

/// <summary>
/// 听众加入SubChannel
/// </summary>
public class AudienceJoinSubChannelAction : BaseAction
{
    private readonly string _ChannelId;
    private readonly string _Token;
    private readonly uint _Uid;
    /// <summary>
    /// The one remote uid that stays subscribed in the sub channel after the join succeeds.
    /// </summary>
    private readonly uint _RobotUid;

    public AudienceJoinSubChannelAction(string channelId, string token, uint uid, uint robotUid)
    {
        _ChannelId = channelId;
        _Token = token;
        _Uid = uid;
        _RobotUid = robotUid;
    }

    protected override void OnInit()
    {
        // The handler is attached before the join request so a callback raised during the request
        // is not missed; OnDispose detaches it if the action ends without a match.
        AgoraManager.inst.OnJoinChannel += _OnJoinChannel;

        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishMicrophoneTrack.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMediaPlayerId.SetValue(0);
        option.publishMediaPlayerAudioTrack.SetValue(false);
        // Playout is enabled here, unlike in the main-channel update below, so the allowlisted uid
        // can be heard in this sub channel.
        option.enableAudioRecordingOrPlayout.SetValue(true);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);

        AgoraManager.inst.JoinOrUpdateMultiChannel(_ChannelId, _Token, _Uid, option);
    }

    /// <summary>
    /// Ends on the join callback of its own channel and uid; another one is only logged.
    /// </summary>
    private void _OnJoinChannel(string channelId, uint localUid)
    {
        if (_ChannelId.Equals(channelId) && _Uid == localUid)
        {
            _IsFinish = true;
            // 只订阅唱歌人测声音
            AgoraManager.inst.MuteSubAllRemoteAudioStreams(_ChannelId,true,_Uid);
            // This runs after the mute-all call, so only the uids in this allowlist are meant to
            // remain subscribed in the sub channel.
            AgoraManager.inst.SetSubscribeAudioAllowlistEx(_ChannelId, _Uid, new[] { _RobotUid });
        
            AgoraManager.inst.OnJoinChannel -= _OnJoinChannel;
            Debugger.Log($"[KTVAction]: Audience Join Sub Channel Successfuly! channelId={channelId}");
        }
        else
        {
            Debugger.Log($"[KTVAction] Audience _OnJoinChannel {_ChannelId} is not equal {channelId}");
        }
    }

    public override void OnUpdate()
    {
    }

    protected override void OnDispose()
    {
        AgoraManager.inst.OnJoinChannel -= _OnJoinChannel;
    }
}

/// <summary>
/// Audience更新MainChannel
/// </summary>
public class AudienceUpdateMainChannelAction : ExecuteOnceAction
{
    protected override void OnInit()
    {
        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishMicrophoneTrack.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        // The main channel still names the manager's media player, but its audio track is not
        // published, and recording and playout are off.
        option.publishMediaPlayerId.SetValue(AgoraManager.inst.MediaPlayerId());
        option.publishMediaPlayerAudioTrack.SetValue(false);
        option.enableAudioRecordingOrPlayout.SetValue(false);

        option.publishScreenCaptureVideo.SetValue(false);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);
        AgoraManager.inst.UpdateChannelMediaOptions(option);

        // 订阅静音用户
        AgoraManager.inst.MuteAllRemoteAudioStreams(true);
        // With the mute-all call above, an empty allowlist leaves this audience subscribed to no
        // remote audio in the main channel.
        AgoraManager.inst.SetSubscribeAudioAllowlist(new uint[] { });
        Debugger.Log($"[KTVAction]: Audience 更新Main Channel");
    }
}
