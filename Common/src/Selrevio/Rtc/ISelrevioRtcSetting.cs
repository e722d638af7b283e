/*
 * Declares audio engine settings that take plain int codes: profile, scenario, voice beautifier
 * and effect presets, and in-ear monitoring with its volume.
 */
using Agora.Rtc;
using UnityEngine;
namespace Selrevio.Rtc
{
    public interface ISelrevioRtcSetting
    {
        int SetAudioProfile(int type);

        int SetAudioScenario(int type);

        //音景调节 人声
        int SetVoiceBeautifierPreset(int preset);

        //音景调节 特效
        int SetAudioEffectPreset(int preset);

        int EnableInEarMonitoring(bool enabled, int includeAudioFilters);

        int SetInEarMonitoringVolume(int volume);
    }
}
