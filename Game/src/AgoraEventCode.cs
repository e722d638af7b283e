/// <summary>
/// Ids of the client-side messages sent through AMessageEvent about the room's scene (lights,
/// the wolf bar). SetDirectLightEnable is the id WolfKill's avatar show sends as -90009.
/// </summary>
public enum AgoraEventCode
{
    ONLIGHTMANAGER = -90008,
    SetDirectLightEnable = -90009,
    WOLF_BAR_SHOW_OR_HIDE = -90010,
}
