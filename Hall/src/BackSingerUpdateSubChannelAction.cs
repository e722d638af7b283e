/*
 * Updates the backing singer's sub-channel with the same audience options used at join: publish
 * nothing, subscribe to nothing. It then mutes all remote audio there and clears the channel's
 * audio allowlist, all at once inside OnInit, with no wait for a callback.
 */
using Agora.Rtc;



/// <summary>
/// BackSinger更新SubChannel
/// </summary>
public class BackSingerUpdateSubChannelAction : ExecuteOnceAction
{
    private readonly string _ChannelId;
    private readonly string _Token;
    private readonly uint _Uid;

    public BackSingerUpdateSubChannelAction(string channelId, string token, uint uid)
    {
        _ChannelId = channelId;
        _Token = token;
        _Uid = uid;
    }

    protected override void OnInit()
    {
        //更新Ext Channel
        var subMediaOption = new ChannelMediaOptions();
        subMediaOption.autoSubscribeAudio.SetValue(false);
        subMediaOption.autoSubscribeVideo.SetValue(false);
        subMediaOption.publishMicrophoneTrack.SetValue(false);
        subMediaOption.publishCameraTrack.SetValue(false);
        subMediaOption.publishMediaPlayerId.SetValue(0);
        subMediaOption.publishMediaPlayerAudioTrack.SetValue(false);
        subMediaOption.enableAudioRecordingOrPlayout.SetValue(false);
        subMediaOption.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);
        // This uses the same join-or-update call as the join action, so the token and uid are
        // passed again.
        AgoraManager.inst.JoinOrUpdateMultiChannel(_ChannelId, _Token, _Uid, subMediaOption);
        
        // [和唱 BackSinger] !!!IMPORTANT!!! MuteSubAllRemoteAudioStreams and SetSubscribeAudioAllowlistEx([]) when we switch to Audience in Ktv 
        AgoraManager.inst.MuteSubAllRemoteAudioStreams(_ChannelId, true, _Uid);
        // An empty array leaves no remote uid on this channel's audio allowlist.
        AgoraManager.inst.SetSubscribeAudioAllowlistEx(_ChannelId, _Uid, new uint[0]);
        Debugger.Log($"[KTVAction]: BackSinger Update Sub Channel Successfuly! channelId={_ChannelId} localUid={_Uid}");
    }
}
