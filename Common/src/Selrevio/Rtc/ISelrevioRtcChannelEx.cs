/*
 * Declares extended calls where each channel is identified by a channelId and uid pair: join, join
 * or update, leave one or all, mute local or remote audio, update options, set recording volume,
 * set an allowlist, and HasChannelEx to test whether a pair is present.
 */
using UnityEngine;

namespace Selrevio.Rtc
{
    public interface ISelrevioRtcChannelEx
    {
        int JoinChannelEx(JoinChannelBaseData data);
        int JoinOrUpdateChannelEx(JoinChannelBaseData data);
        int LeaveChannelEx(string channelId, uint uid);
        void LeaveAllChannelEx();
        int MuteLocalAudioStreamEx(string channelId, bool muted, uint uid);
        int UpdateChannelOptionsEx(string channelId, uint uid, object options);
        int MuteAllRemoteAudioStreamEx(string channelId, bool muted, uint uid);
        int AdjustRecordingSignalVolumeEx(string channelId, uint uid, int volume);
        bool HasChannelEx(string channelId, uint uid);
        int SetSubscribeAudioAllowlistEx(string channelId, uint uid, uint[] allowlist);
    }
}
