/*
 * Carries the team id and partner user that DlgWkAudioTeamFloat.Open requires.
 */
namespace WolfKill;

public class DlgWkAudioTeamFloatData
{
    public string audioTeamId;

    public AudioTeamUser audioTeamUser;
}
