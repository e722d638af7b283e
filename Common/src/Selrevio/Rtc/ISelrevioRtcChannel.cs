/*
 * Declares control of a single audio channel: join and leave, recording and playback signal volume
 * with matching Cur properties, volume indication, muting local, remote or per-uid audio, client
 * role, microphone publishing, media options, and subscribe allow and block lists by uid. Most
 * calls return an int.
 */
using Agora.Rtc;
using UnityEngine;

namespace Selrevio.Rtc
{
    public interface ISelrevioRtcChannel
    {
        //录制播放信号当前音量
        int CurRecordingSignalVolume { get; set; }
        int CurPlaybackSignalVolume { get; set; }
        int JoinChannel(JoinChannelBaseData data);

        int LeaveChannel();

        void SetRecordingSignalVolume(int volume);

        void SetPlaybackSignalVolume(int volume);

        int EnableAudioVolumeIndication(int interval = 1400, int smooth = 3, bool reportVad = true);

        int MuteAllRemoteAudioStreams(bool mute);

        int MuteLocalAudioStream(bool mute);

        //设置身份
        int SetClientRole(int role);

        int MuteRemoteAudioByUid(int uid, bool mute);

        int PublishMicrophoneTrack(bool publish);
        
        int UpdateChannelMediaOptions(object options);

        int CreateDataSteamConfig();
        
        int SetSubscribeAudioAllowlist(uint[] uids);
        
        int SetSubscribeAudioBlocklist(uint[] uids);
        
    }
}
