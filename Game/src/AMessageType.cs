/// <summary>
/// Ids of string messages that the native side sends through AMessageEvent: GameExit asks the UI
/// root to show the quit prompt ("IosQuit"). They sit above the SDKType range.
/// </summary>
public enum AMessageType
{
    GameExit = 100,
}
