/*
 * Exposes speaker volumes keyed by int uid, with checks against a minimum volume that defaults to
 * 4 and a raw value lookup.
 */
using System.Collections.Generic;

namespace Selrevio.Rtc
{
    public interface ISelrevioRtcVolumeCheck
    {
        public Dictionary<int, AudioVolumeData> SpeakersDic { get; }

        public bool GetVolumeByUid(int uid, int minVolume = 4);
        public bool HasVolumeByUid(int uid, int minVolume = 4);
        public int GetVolumeValueByUid(int uid);
    }
}
