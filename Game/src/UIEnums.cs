/// <summary>
/// How a UISystem sits in the controllers' stacks: a base page, a page opened over it, a dress
/// page, or one the controllers ignore.
/// </summary>
public enum UIType
{
    None,
    Normal,
    Wide,
    Base,
    FirstBase,
    Dress,
    Ignore,
    System,
    UIType_PopUp,
    UIType_Timer,
    UIType_RefreshGame,
    New,
    NormalUI,
    DlgMy,
}

/// <summary>
/// What closing a UISystem does with it.
/// </summary>
public enum UIState
{
    DESTROYONCLOSE,
    Open,
    Close,
    Hide,
    Visibility,
}

/// <summary>
/// How the controllers manage a UISystem. The order counts: FULL and POP are kept on the stack
/// (up to POP), FIXED1 to FIXED5 (2 to 6) each hold the top fixed layers, CHILD sits under a given
/// parent; the kinds after it are those that DlgBase maps to a UIType.
/// </summary>
public enum AutoManageLevel
{
    FULL = 0,
    POP = 1,
    FIXED1 = 2,
    FIXED2 = 3,
    FIXED3 = 4,
    FIXED4 = 5,
    FIXED5 = 6,
    CHILD = 7,
    Hide,
    PopHide,
    PopHideFixed,
    PopKeep,
    Closed,
    Root,
    RootButSleep,
    Keep,
}

/// <summary>
/// Why a UISystem is hidden: passed to its OnHide.
/// </summary>
public enum CloseType
{
    NONE,
    CLICK_CLOSE,
}

/// <summary>
/// The UI root's layers by index: 0 is the full-screen layer.
/// </summary>
public enum UILayer
{
    UI_ROOT = 0,
}

/// <summary>
/// The UI root's fixed objects (UIRoot.Objs) by index: 1 is the background.
/// </summary>
public enum UIFlag
{
    BACKGROUND = 1,
}

/// <summary>
/// The operation UISystem.OpChild applies to its child panels.
/// </summary>
public enum OpChildType
{
    Show,
    Hide,
    Close,
}

public delegate void OnDlgLoadFunc(DlgSystem dlg);
