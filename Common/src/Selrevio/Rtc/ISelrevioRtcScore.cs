/*
 * Starts scoring for a song code, then stops, pauses, resumes or sets its level.
 */
namespace Selrevio.Rtc
{
    public interface ISelrevioRtcScore
    {
        int StartScore(long songCode);

        int StopScore();

        int SetScoreLevel(int level);

        int PauseScore();

        int ResumeScore();
    }
}
