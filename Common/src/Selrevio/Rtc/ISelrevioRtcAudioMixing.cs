/*
 * Controls one mixed music file: play (looping unless isLoop is false), pause, resume, stop and
 * volume, each returning an int.
 */
using Agora.Rtc;
using UnityEngine;
namespace Selrevio.Rtc
{
    public interface ISelrevioRtcAudioMixing
    {
        public int PlayMusic(string filePath, bool isLoop = true);
        public int PauseAudioMixing();
        public int ResumeAudioMixing();
        public int StopMusic();
        public int SetMusicVolume(int volume = 100);
    }
}
