/// <summary>
/// Event numbers the pages send through UIMod.OnEvent: the hall's (search, bet drop-down, page
/// message) and the menu scroll that UIEllipseMove sends with the index it settled on. Game holds it,
/// as the lowest assembly that sends one.
/// </summary>
public static class EventID
{
    public const int TOP_SEARCH_CLICK = 20001;
    public const int ActBetFixDropdownBtn = 20002;
    public const int PAGEMESSAGE = 20003;
    // The game's names of the widgets' click, toggle, list item and page change (UIEventName, MessageUGUI).
    public const int EVT_GLOBAL_BUTTONCLICK = 10;
    public const int EVT_GLOBAL_TOGGLE = 22;
    public const int EVT_UIUPDATABLESCROLLINGLIST_ITEM_UPDATE = 53;
    public const int EVT_GLOBAL_COMMONPAGECHANGED = 61;

    public enum UIEvent
    {
        MenuScroll2 = 20004,
    }
}
