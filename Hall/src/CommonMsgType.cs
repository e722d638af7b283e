
/// <summary>
/// Two message codes: CONNECT at -1, as in MsgType, and Invite at 2000.
/// </summary>
public enum CommonMsgType
{
    CONNECT = -1,
    Invite = 2000,
}
