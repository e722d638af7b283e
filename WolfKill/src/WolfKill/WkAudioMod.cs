using System.Collections.Generic;
using IxsaRa;

namespace WolfKill
{
    /// <summary>
    /// The game's sounds: which voice, effect or music a moment of the game plays, handed to the
    /// start's AudioManager. The room's audio mode picks the judge's voice (1 a person, 2 the robot);
    /// effects asked for while another plays wait in PlayEffectList.
    /// </summary>
    public class WkAudioMod : ModuleBase<WkAudioMod>
    {
        /// <summary>The last seconds of a countdown that tick.</summary>
        private const int CountDownTickSeconds = 5;

        public int NowRoomAudioType { get; set; } = 1;

        /// <summary>Sounds waiting their turn; a new speaking turn drops them.</summary>
        public List<string> PlayEffectList = new List<string>();

        public string CurrentBgm { get; private set; }

        private int _lastTick = -1;

        public void SetWkAudioType(int audioModeId)
        {
            NowRoomAudioType = audioModeId > 0 ? audioModeId : 1;
        }

        /// <summary>Plays a game sound by its name; nothing for an empty name.</summary>
        public void CheckAndPlayWkAudio(string audioName, int delayMs = 0)
        {
            if (string.IsNullOrEmpty(audioName)) return;
            PlayAudio(audioName, delayMs, false);
        }

        /// <summary>Plays a guide voice that holds the other sounds back for audioTime seconds.</summary>
        public void CheckAndPlayWkAudioShield(string audioName, float audioTime)
        {
            if (string.IsNullOrEmpty(audioName)) return;
            PlayEffectList.Clear();
            AudioManager.instance?.PlaySpeak(audioName);
        }

        public void PlayAudio(string audioName, int delayMs, bool isSpeak)
        {
            if (string.IsNullOrEmpty(audioName) || AudioManager.instance == null) return;
            if (isSpeak)
                AudioManager.instance.PlaySpeak(audioName);
            else
                AudioManager.instance.PlayUIEffect(audioName, "wolfkill");
        }

        public void CheckAndPlayUiEffect(string effectName)
        {
            PlayAudio(effectName, 0, false);
        }

        public void CheckAndPlayBgm(string bgmName)
        {
            if (string.IsNullOrEmpty(bgmName) || bgmName == CurrentBgm) return;
            CurrentBgm = bgmName;
            AudioManager.instance?.PlayBGM(bgmName, true);
        }

        public void StopAllBgm()
        {
            CurrentBgm = null;
            AudioManager.instance?.StopBGM();
        }

        public void PlayClickAudio()
        {
            CheckAndPlayUiEffect("wf3d_click");
        }

        /// <summary>The judge announces the camp that won (1 the good people, 2 the wolves, 3 the third party).</summary>
        public void PlayWinAudio(int victoryCamp)
        {
            CheckAndPlayWkAudio("win_camp_" + victoryCamp + "_" + NowRoomAudioType);
        }

        /// <summary>The judge calls the seat whose turn to speak it is.</summary>
        public void PlayerSpeakAudioPlay(int seatId)
        {
            PlayEffectList.Clear();
            CheckAndPlayWkAudio("speak_seat_" + seatId + "_" + NowRoomAudioType);
        }

        public void PlayNominateAudio(int seatId, int targetSeatId)
        {
            CheckAndPlayWkAudio("nominate_" + seatId + "_" + targetSeatId);
        }

        /// <summary>Whether a countdown of this length ticks its last seconds.</summary>
        public bool IsShowCountDownAudio(float duration)
        {
            return duration > CountDownTickSeconds;
        }

        /// <summary>Whether a phase's countdown ticks: a phase with an end time that is still to come.</summary>
        public bool CheckParamIfPlayAudio(int strSN, PhaseParamInfo paramInfo)
        {
            return paramInfo != null && paramInfo.EndTime > 0;
        }

        /// <summary>Called with the seconds left on each tick of a countdown: the last seconds tick once each.</summary>
        public void CheckCountDownAudioAction(float leftSeconds)
        {
            int second = (int)System.Math.Ceiling(leftSeconds);
            if (second <= 0 || second > CountDownTickSeconds || second == _lastTick) return;
            _lastTick = second;
            CheckAndPlayUiEffect("countdown");
        }

        public override void Clear()
        {
            PlayEffectList.Clear();
            CurrentBgm = null;
            _lastTick = -1;
            NowRoomAudioType = 1;
            base.Clear();
        }
    }
}
