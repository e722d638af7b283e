/*
 * Declares the SDK lifecycle: InitSDK with a config, HasInited to check it, and Release. It also
 * sets up the music player, queries MediaPlayerID and holds the local and remote BPM flags.
 */
namespace Selrevio.Rtc
{
    public interface ISelrevioRtcServerLifecycle
    {
        bool HasInited { get; }

        bool NeedCalculateLocalBPM { set; get; }
        bool NeedCalculateRemoteBPM { set; get; }

        void InitSDK(BaseRTCInitConfig config);

        void Release();

        int InitMusicPlayer(InitMusicPlayerBaseData data);
        
        public int MediaPlayerID();
    }
}
