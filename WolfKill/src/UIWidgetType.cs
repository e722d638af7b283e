/// <summary>
/// The event numbers WolfKill's dialogs pass to DlgBase.SetEvent, in the widgets' numbering
/// (UIEventName, MessageUGUI): a button's click, the input field's submit, change and update,
/// and a list's row update.
/// </summary>
public static class UIWidgetType
{
    public const int BtnClick = (int)UIEventName.UI_BTNCLICK;
    public const int InputField_EndEdit = (int)MessageUGUI.InputOnSubmit;
    public const int ValueChange = (int)MessageUGUI.InputOnValueChange;
    public const int EndEdit = (int)MessageUGUI.InputUpdateText;
    public const int ScrollRect_Events = (int)MessageUGUI.ListItemOnUpdate;
}

/// <summary>
/// The control ids of the widgets those dialogs listen to (close is -1, as in the other dialogs).
/// </summary>
public static class UIBtnName
{
    public const int Close = -1;
    public const int TopClose = -2;
    public const int ConfirmBn = 100;
    public const int BindInputField = 200;
    public const int Clear = 300;
    public const int Return = 400;
}
