// The event numbers WolfKill's dialogs register their handlers under (DlgBase.SetEvent): the kind
// of UI event first, as the widgets send it (10 a button click, 22 a toggle, 16/17/18 an input
// field's change, click and native update, 32 a URL button, 53 a list item to fill), then the
// control that sends it (-1 the dialog's close button). Each dialog names them its own way.

/// <summary>The recharge and purchase dialogs' event kinds (plain ints).</summary>
public static class E_Component
{
    public const int Button = 10;
    public const int Toggle = 22;
    public const int InputField_ValueChanged = 16;
    public const int InputField = 17;
    public const int InputField_Online = 18;
}

public enum UIEventType
{
    Click = 10,
}

public enum UIGOJumpName
{
    close = -1,
}

public enum EMType
{
    eTypeUIButton = 10,
}

public enum ViewEvent
{
    OnClick = 10,
}

/// <summary>The luxury room's notice dialogs: the event kind is the key, the control the event.</summary>
public enum MuiKey
{
    DESC = 10,
    BUTTON_URL = 32,
    WRAP_CONTENT = 53,
}

public enum MuiEvent
{
    Click = -1,
    ItemClick = 1,
    Update = 2,
    PicWallRankItemClick = 3,
    PicWallRankChatClick = 4,
    PicWallRankCheckClick = 5,
    PicWallRankListClick = 6,
    PicWallShareClick = 7,
    PicWallDescClick = 8,
    PicWallNoticeClick = 9,
    PicWallNoticeUrlClick = 10,
}

public enum FormEvent
{
    E_UPDATE = 10,
    E_TOGGLE = 22,
    E_WrapContent = 53,
}

public enum EUpdate
{
    EUpdate_Close = -1,
}

namespace WolfKill
{
    public enum WindowMessage
    {
        UIControl = 10,
        UITagGroup = 22,
        ListUpdateItem = 53,
    }

    public enum WidgetID
    {
        CloseBtn = -1,
        TogglePage_0 = 1,
        ToggleRank = 2,
        Change = 3,
        ContributePlayerHeadItem = 4,
        ContributeList = 5,
        PowerPlayerHeadItem = 6,
        PowerList = 7,
    }

    public enum CtlType
    {
        Button = 10,
        InputField = 16,
        Toggle = 22,
    }

    public enum BtnId
    {
        Close = -1,
        Sure = 1,
        ToggleTop = 2,
        CloseInput = 3,
        InputSearch = 4,
    }

    public enum ControlID
    {
        ID_BTN_CLICK = 10,
    }

    public enum BtnClickID
    {
        CLOSE = -1,
        CLAIMED = 1,
        LINGQU = 2,
        TOGAME = 3,
        CONFIRM = 4,
        MakeStr = 5,
        FUNC = 6,
        CONFIRM_TRIGGERANIM = 7,
        CONFIRM_TEST_ROLE_INVITE = 8,
    }

    public partial class DlgWkCommonReward
    {
        /// <summary>The dialog's related objects, in the prefab's order.</summary>
        enum GameObjs { Title, Root_Reward, UIRewardList, Template_RewardItem, Root, ListContent }

        enum Btn_Page { btn_Page = 10 }

        enum UI_Event { Fun_Close = -1 }
    }

    public partial class DlgWkUseCoinConfirm
    {
        /// <summary>The dialog's related objects, in the prefab's order.</summary>
        enum GameObjs { Title, FirstLineText, CoinIcon, FirstLine, SecondLineText, UIToggle, LeftBtn, RightBtn, LeftBtnText, RightBtnText, BgBack }

        enum Btn_Page { btn_Page = 10 }

        enum Tgl_Page { tgl_Page = 22 }

        enum UI_Event { Fun_Close = -1 }

        enum UI_BtnCall { Btn_Left = 1, Btn_Right = 2 }

        enum UI_TglCall { Tgl_NotShowTips = 3 }
    }
}
