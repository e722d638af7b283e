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
/// How the controllers manage a UISystem: a popup over the current page, a full page, a child
/// of another page, one fixed in place, and the kinds that DlgBase maps to a UIType.
/// </summary>
public enum AutoManageLevel
{
    POP,
    FULL,
    CHILD,
    FIXED,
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
/// The operation UISystem.OpChild applies to its child panels.
/// </summary>
public enum OpChildType
{
    Show,
    Hide,
    Close,
}

public delegate void OnDlgLoadFunc(DlgSystem dlg);
