namespace Selrevio.Const
{
    /// <summary>
    /// The ids of the messages RALBETOR hands to Hall's DoMsg itself: the permission prompt before
    /// a permission is asked for (PERMISSION_TIP) and the one shown in the foreground
    /// (PERMISSION_TIP02).
    /// </summary>
    public enum MsgType
    {
        PERMISSION_TIP = 10001,
        PERMISSION_TIP02 = 10002,
    }

    /// <summary>
    /// Where RALBETOR's Share sends a link.
    /// </summary>
    public enum ShareType
    {
        QQ = 1,
        WX = 2,
        WXFriend = 3,
    }

    /// <summary>
    /// How a web view opens: POP_NO over the game with its cameras still on; every other kind
    /// switches the cameras off.
    /// </summary>
    public enum WebviewPopuptype
    {
        POP_NO = 0,
        POP_FULL = 1,
    }
}
