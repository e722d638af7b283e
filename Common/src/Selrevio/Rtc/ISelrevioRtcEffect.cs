/*
 * Declares sound-effect control: preload a file from a start position, play by soundId and path,
 * read the volume and a sound's position, set the volume, stop all effects and unload all effects.
 */
using Agora.Rtc;
using UnityEngine;

namespace Selrevio.Rtc
{
    public interface ISelrevioRtcEffect
    {
        int PreLoadEffect(string filePath, int startPos = 0);
        int PlayEffect(int soundId, string path, int loopCount = 0, float pitch = 1f, float pan = 0f,
            int volume = 0);
        int GetEffectsVolume();
        void StopAllEffects();
        int GetEffectCurrentPosition(int soundId);
        int SetEffectsVolume(int volume = 100);
        int UnloadAllEffects();
    }
}
