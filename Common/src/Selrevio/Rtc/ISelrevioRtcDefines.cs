/*
 * Declares a shared join and leave delegate and the two selectable RTC backends.
 */
using Agora.Rtc;

namespace Selrevio.Rtc
{
    public delegate void OnJoinOrLeaveChannel(string channelId, uint localUid);

    public enum RtcType
    {
        Agora,
        TRTC,
    }

}
