/*
 * Drives a song player keyed by a long song code: open at a start position, play, pause, resume,
 * stop, seek, and set loop count and play mode. It also covers preloading, cache removal, lyrics,
 * state, volumes, token renewal, duration and position. GetSongCode turns a string song id and
 * JSON options into that code.
 */
namespace Selrevio.Rtc
{
    public interface ISelrevioRtcMusic
    {
        int Open(long songCode, long startPos = 0);

        int SetLoopCount(int count);

        int Play();

        int Resume();

        int Pause();

        int Stop();

        int Seek(long newPos);

        int SetPlayMode(int mode);

        long GetSongCode(string songId, string jsonOption);

        int IsPreloaded(long songCode);

        int PreLoadSong(long songCode);

        int RemoveCache(long songCode);

        string GetLyric(long songCode);

        int GetState();

        void AdjustPlayoutVolume(int volume);

        void AdjustPublishSignalVolume(int volume);

        int GetPlayoutVolume();

        int RenewToken(string newToken);

        long GetDuration();

        long GetPlayPosition();

    }
}
