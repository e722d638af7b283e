/*
 * Joins a second Agora channel as an audience connection that publishes nothing, subscribes to
 * nothing and plays no audio, then finishes once the engine reports the join for this channel and
 * uid. OnInit attaches the join handler before it asks to join, so a fast callback still reaches
 * it. The handler then mutes all remote audio on that channel, empties its audio allowlist and
 * detaches itself. OnDispose detaches it too, so disposing before the join completes leaves no
 * handler on AgoraManager.
 */
using Agora.Rtc;

using Selrevio;
using Selrevio.Const;


/// <summary>
/// [和唱 BackSinger] !!!IMPORTANT!!! 只有BackSinger才需要Join SubChannel并更新SubChannelMediaOption
/// BackSinger加入SubChannel
/// </summary>
public class BackSingerJoinSubChannelAction : BaseAction
{
    /// <summary>
    /// Channel and uid pick out the one join callback that ends this action; the token only goes to
    /// the join call.
    /// </summary>
    private readonly string _ChannelId;
    private readonly string _Token;
    private readonly uint _Uid;

    public BackSingerJoinSubChannelAction(string channelId, string token, uint uid)
    {
        _ChannelId = channelId;
        _Token = token;
        _Uid = uid;
    }

    protected override void OnInit()
    {
         AgoraManager.inst.OnJoinChannel += _OnJoinChannel;
         
         // [和唱 BackSinger] 加入SubChannel
         var subMediaOption = new ChannelMediaOptions();
         subMediaOption.autoSubscribeAudio.SetValue(false);
         subMediaOption.autoSubscribeVideo.SetValue(false);
         subMediaOption.publishMicrophoneTrack.SetValue(false);
         subMediaOption.publishCameraTrack.SetValue(false);
         // Player id 0 with the player audio track off, so no media player audio is published into
         // this channel.
         subMediaOption.publishMediaPlayerId.SetValue(0);
         subMediaOption.publishMediaPlayerAudioTrack.SetValue(false);
         subMediaOption.enableAudioRecordingOrPlayout.SetValue(false);
         // With the options above, the audience role makes this connection send nothing and
         // auto-subscribe to nothing.
         subMediaOption.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);
         AgoraManager.inst.JoinOrUpdateMultiChannel(_ChannelId, _Token, _Uid, subMediaOption);
    }

    public override void OnUpdate()
    {
    }
    
    #region 每个子类只需要继承并实现该OnJoinChannel下的代码
    private void _OnJoinChannel(string channelId, uint localUid)
    {
        // The action finishes on the join callback of its own channel and uid. A mismatch is only
        // logged, and the handler stays attached.
        if (_ChannelId.Equals(channelId) && _Uid == localUid)
        {
            _IsFinish = true;
            // [和唱 BackSinger] 加入SubChannel后立即Mute SubAllRemoteAudioStreams和设置SubscribeAudioAllowlistEx为空数组
            AgoraManager.inst.MuteSubAllRemoteAudioStreams(_ChannelId, true, _Uid);
            // The array is empty rather than null; the main-channel actions note that null lifts
            // the restriction.
            AgoraManager.inst.SetSubscribeAudioAllowlistEx(_ChannelId, _Uid, new uint[0]);
         
            // 取消监听，避免没有删除掉监听导致在业务需要取消监听前进行回调
            AgoraManager.inst.OnJoinChannel -= _OnJoinChannel; 
            Debugger.Log($"[KTVAction]: BackSinger Join Sub Channel Successfuly! channelId={channelId} localUid={_Uid}");
        }
        else
        {
            Debugger.Log($"[KTVAction] BackSinger _OnJoinChannel {_ChannelId} is not equal {channelId} localUid={_Uid}");
        }
    }
    
    /// <summary>
    /// [IMPORTANT!!!]业务结束后释放资源（一定要调）
    /// </summary>
    protected override void OnDispose()
    {
        // This runs even if the join callback never came; removing a handler that is not attached
        // does nothing.
        AgoraManager.inst.OnJoinChannel -= _OnJoinChannel; 
    }
    #endregion

}
