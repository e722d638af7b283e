   
/// <summary>
/// Page names numbered implicitly, Homepage at 0 through SquareLabelPage at 16; inserting a member
/// shifts every later value.
/// </summary>
public enum RoomCurrentHidePage
{
    Homepage,
    My,
    Search,
    Setting,
    MessageUserList,
    Announcement,
    ChatSetting,
    PrivateMsg,
    SysMessage,
    Shop,
    Foot,
    MidPage,
    MidPageChangjian,
    GangUp,
    SquarePage,
    SquareComment,
    SquareLabelPage,
}
