/*
 * Sets up the main channel for the lead singer on a role change. It uses the broadcaster role,
 * publishes the microphone according to the callback read once at init, sets the player id with
 * its audio track off, and mutes all remote audio. The audio allowlist then holds everyone on the
 * mic list except the local user. Unlike the backing singer version, it adds no separate singer
 * uid.
 */
using System.Collections.Generic;

using Agora.Rtc;

using Selrevio;
using Selrevio.Const;

using IxsaRa;


/// <summary>
/// IMPORTANT 切换角色的时候调 传入回调为IsPublishMic
/// LeadSinger更新主频道的状态
/// </summary>
public class LeadSingerUpdateMainChannelAction : ExecuteOnceAction
{
    /// <summary>
    /// Called once per run, in OnInit.
    /// </summary>
    private readonly GetIsPublishMic _IsPublishMicAction;
    
    public LeadSingerUpdateMainChannelAction(GetIsPublishMic action)
    {
        _IsPublishMicAction = action;
    }
    
    protected override void OnInit()
    {
        bool isPublishMic = _IsPublishMicAction();
        
        // 更新LeadSinger在main channel的状态
        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishScreenCaptureVideo.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMicrophoneTrack.SetValue(isPublishMic);
        option.enableAudioRecordingOrPlayout.SetValue(true);
        option.publishMediaPlayerId.SetValue(AgoraManager.inst.MediaPlayerId());
        option.publishMediaPlayerAudioTrack.SetValue(false); // 这个只有在推流连麦的时候需要开启
        option.publishMixedAudioTrack.SetValue(false); // 这个只有在推流连麦的时候需要开启
        option.channelProfile.SetValue(CHANNEL_PROFILE_TYPE.CHANNEL_PROFILE_LIVE_BROADCASTING);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER);
        AgoraManager.inst.UpdateChannelMediaOptions(option);
        AgoraManager.inst.MuteAllRemoteAudioStreams(true);
        
        // SetSubscribeAudioAllowlist 允许订阅的UserId（null为不做限制即所有人都可以订阅）
        // 最大允许订阅频道人数+2(演唱者) +2(伴唱)
        List<uint> tempUidList = new List<uint>();
        foreach (var kvp in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            // Example: mic list {A, me, B} gives the allowlist [A, B]; a mic list holding only the
            // local user gives an empty array.
            if (kvp.Value.uid != Store.userData.uid)
            {
                tempUidList.Add((uint)kvp.Value.uid);
            }
        }
        AgoraManager.inst.SetSubscribeAudioAllowlist(tempUidList.ToArray());
        
        Debugger.Log($"[KTVAction]: LeadSinger 更新Main Channel isPublishMic={isPublishMic}");
    }
}
