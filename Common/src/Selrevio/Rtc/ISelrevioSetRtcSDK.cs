/*
 * Selects the RTC backend, Agora or TRTC, by RtcType.
 */
using UnityEngine;

namespace Selrevio.Rtc
{
    public interface ISelrevioSetRtcSDK
    {
        void SetUseSDKType(RtcType rtcType);
    }
}
