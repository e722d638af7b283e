/// <summary>
/// The event numbers the widgets send to their UIMod (and so to the hall's DlgBase), in the
/// hall's numbering: 10 to 14 the button's click, press and release, 15 to 19 the input field,
/// 22 a toggle, 53 to 55 a list's items, 61 a page change, 91 to 99 drags and sliders.
/// </summary>
public enum UIEventName
{
    UI_BTNCLICK = 10,
    UI_PRESS = 11,
    UI_RELEASE = 12,
    UI_PRESSUP = 13,
    UI_PUSH = 14,
    UI_LONG_PUSH = 30,
    UI_LONG_STRING_PUSH = 31,
    UI_OPEN_WEB = 32,
}

/// <summary>
/// The input field's and lists' events; NativeInputEvent is the id the native keyboard's
/// answer comes under (SDKType.INPUTFIELD, which RALBETOR hands to AMessageEvent).
/// </summary>
public enum MessageUGUI
{
    NativeInputEvent = SDKType.INPUTFIELD,
    InputOnSubmit = 15,
    InputOnValueChange = 16,
    InputOnPointerClick = 17,
    InputUpdateText = 18,
    InputRoomMenu = 19,
    ListItemOnUpdate = 53,
    List_Page_ItemOnUpdate = 54,
    List_Page_TopUpdate = 55,
}

/// <summary>
/// A slider's drag: its start (with 0) and end (with 1), and each move.
/// </summary>
public enum EEvent
{
    EVENT_SLIDER_BEGIN_DRAG = 91,
    EVENT_SLIDER_DRAG = 92,
}

/// <summary>
/// UIDragger's drag and drop, UIDropper's effect and UIDragSensorByPos's drag.
/// </summary>
public static class UIDaN
{
    public enum eCMD
    {
        Drag = 93,
        DropOver = 94,
        DropIn = 95,
        DropEffect = 96,
        DragSensorBeginDrag = 97,
        DragSensorOnDrag = 98,
        DragSensorEndDrag = 99,
    }
}

/// <summary>
/// Event numbers that widgets send as plain ints.
/// </summary>
public static class BaseEnumUI
{
    public const int OnPageChange = 61;
}

/// <summary>
/// The banner's page toggle.
/// </summary>
public enum BannerEventCode
{
    EBC_Tog = 22,
}
