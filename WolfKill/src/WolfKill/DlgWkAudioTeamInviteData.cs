/*
 * Holds the inviting user's info and an integer countdown for a team invitation.
 */
namespace WolfKill;

public class DlgWkAudioTeamInviteData
{
    public PBUserInfo inviteUser;

    public int cutdown;
}
