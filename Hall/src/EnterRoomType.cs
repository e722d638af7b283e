/// <summary>
/// How a room was entered, as sparse explicit codes from 4 to 91; None, at -1, sits below all of
/// them, and numbers between members match no name.
/// </summary>
public enum EnterRoomType
{
    None = -1,
    PrivateChat = 4,
    WelcomToast = 13,
    Search = 16,
    SearchRecommend = 20,
    LoginAuto = 23,
    KaiHei_Block = 29,
    NormalToast = 42,
    SquareHead = 70,
    Home_Child_Hall = 72,
    Home_ChangJian_Singer = 73,
    Home_FindPeople = 74,
    KaiHei = 75,
    Home_Child_KaiHei = 88,
    BattleTeamH5 = 89,
    Home_Hall = 91,
}
