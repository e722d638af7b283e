/// <summary>
/// The channel a message is logged on; Debugger prints only the channels switched on.
/// </summary>
public enum LogChannel
{
    Default,
    Network,
    ResourceDownLoad,
    GameUI,
    Room,
    WolfKill,
    CS,
    Common,
    UI,
    LC_GAMEKIT,
}

/// <summary>
/// The lowest kind of message Debugger records: everything, warnings and errors, or errors only.
/// </summary>
public enum LogLevel
{
    Log,
    Warning,
    Error,
}
