/*
 * Sets up the main channel for a backing singer on a role change. It publishes as broadcaster,
 * with the microphone on or off according to the callback read once at init, and mutes all remote
 * audio. It then limits audio subscription to everyone on the mic list except the local user, plus
 * the uid kept as the singer's in the KTV song data.
 */
using System.Collections.Generic;

using Agora.Rtc;

using Selrevio;
using Selrevio.Const;

using IxsaRa;


/// <summary>
/// IMPORTANT 切换角色的时候调 传入回调为IsPublishMic
/// BackSinger更新主频道的状态
/// </summary>
public class BackSingerUpdateMainChannelAction : ExecuteOnceAction
{
    /// <summary>
    /// Called once, in OnInit, so a later change to the mic state needs a new action.
    /// </summary>
    private readonly GetIsPublishMic _IsPublishMicAction;
    
    public BackSingerUpdateMainChannelAction(GetIsPublishMic action)
    {
        _IsPublishMicAction = action;
    }
    
    protected override void OnInit()
    {
        bool isPublishMic = _IsPublishMicAction();
        
        // 更新BackSinger在main channel的状态
        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishScreenCaptureVideo.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMicrophoneTrack.SetValue(isPublishMic);
        option.enableAudioRecordingOrPlayout.SetValue(true);
        // The player id is set but its audio track stays off, so no player audio is published from
        // this connection.
        option.publishMediaPlayerId.SetValue(AgoraManager.inst.MediaPlayerId());
        option.publishMediaPlayerAudioTrack.SetValue(false); // 这个只有在推流连麦的时候需要开启
        option.publishMixedAudioTrack.SetValue(false); // 这个只有在推流连麦的时候需要开启
        option.channelProfile.SetValue(CHANNEL_PROFILE_TYPE.CHANNEL_PROFILE_LIVE_BROADCASTING);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER);
        AgoraManager.inst.UpdateChannelMediaOptions(option);
        AgoraManager.inst.MuteAllRemoteAudioStreams(true);
        
        // SetSubscribeAudioAllowlist 允许订阅的UserId（null为不做限制即所有人都可以订阅）
        // 最大允许订阅频道人数+2(演唱者)  伴唱不用上报伴唱本身ID 只用订阅演唱者音频即可
        List<uint> tempUidList = new List<uint>();
        foreach (var kvp in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            // The local user is skipped, so the singer never subscribes to their own stream.
            if (kvp.Value.uid != Store.userData.uid)
            {
                tempUidList.Add((uint)kvp.Value.uid);
            }
        }
        // 演唱者的UID
        tempUidList.Add((uint)Singleton<TW_KTVMod>.Inst.BaseData.bgm_player_uid);
        AgoraManager.inst.SetSubscribeAudioAllowlist(tempUidList.ToArray());
        
        Debugger.Log($"KTVAction: BackSinger 更新Main Channel isPublishMic={isPublishMic}");
    }
}
