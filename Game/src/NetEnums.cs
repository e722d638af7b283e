/// <summary>
/// The transport a NetPeer runs on.
/// </summary>
public enum ENetClientType
{
    TCP,
    KCP,
}

/// <summary>
/// Why a NetPeer reports a disconnect.
/// </summary>
public enum EDisconnectReason
{
    CONNECT_TIME_OUT,
    KEEP_ALIVE_ERROR,
    SOCKET_ERROR,
}

/// <summary>
/// A NetPeer's state, set from the socket threads and acted on in Update. The order counts: the
/// states before Connected are those of a connection not yet made.
/// </summary>
public enum ENetStatus
{
    None,
    Connect,
    ConnectTimeout,
    Connected,
    NetWork,
    KEEP_ALIVE_ERROR,
    Close,
    Exception,
    ErrorBeginConnect,
    ErrorEndConnect,
    ErrorBeginRead,
    ErrorEndRead,
    ErrorBeginWrite,
    ErrorEndWrite,
    ErrorReadZero,
    ErrorMsgHeadSmall,
    ErrorMsgLengthBig,
    ErrorMsgParse,
}
