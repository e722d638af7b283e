/// <summary>
/// Event numbers the pages send through UIMod.OnEvent: the hall's (search, bet drop-down, page
/// message) and the menu scroll that UIEllipseMove sends with the index it settled on. Game holds it,
/// as the lowest part that sends one.
/// </summary>
public static class EventID
{
    public const int TOP_SEARCH_CLICK = 20001;
    public const int ActBetFixDropdownBtn = 20002;
    public const int PAGEMESSAGE = 20003;
    /// <summary>A button's click, under the number the buttons send it (WolfKill's privilege and season dialogs).</summary>
    public const int EVT_GLOBAL_BUTTONCLICK = (int)UIEventName.UI_BTNCLICK;

    public enum UIEvent
    {
        MenuScroll2 = 20004,
    }
}
