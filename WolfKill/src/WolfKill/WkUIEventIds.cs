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

public static class UIEventType
{
    public const int Click = (int)UIEventName.UI_BTNCLICK;
}

/// <summary>The reward dialog's grey mask, a click.</summary>
public static class EventIdWolfKill
{
    public const int ClickGrayMask04 = (int)UIEventName.UI_BTNCLICK;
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

public enum UI_Event_Type
{
    Click = UIEventName.UI_BTNCLICK,
    ToggleChange = 22,
    WrapItemUpdate = MessageUGUI.ListItemOnUpdate,
}

public enum EWK_UIEvent
{
    UIClick_Close = UIEventName.UI_BTNCLICK,
    UIToggle_Click = 22,
}

/// <summary>The magic dialogs' controls, numbered as in DlgWKMagic (1000 open, 3000 the lock toggle).</summary>
public enum EBtNType
{
    BtnType_Open = 1000,
}

public enum EWolfUIEvent
{
    OpenMagicToggleClick = 3000,
}

/// <summary>The gift dialog's event kinds: clicks, the list's rows, the player drop-down (UIPopMenuContent's 150 and 151), the amount's input.</summary>
public enum EGoEventType
{
    OnClick = UIEventName.UI_BTNCLICK,
    OnInputEndEdit = MessageUGUI.InputOnSubmit,
    OnInputValueChanged = MessageUGUI.InputOnValueChange,
    OnItemSelect = 22,
    OnUpdate = MessageUGUI.ListItemOnUpdate,
    OnPopMenuContentInit = 150,
    OnPopMenuContentItemUpdate = 151,
}

/// <summary>The drop-down lists' init and row update (UIPopMenuContent's 150 and 151).</summary>
public static class DropDownListEvent
{
    public const int DROPDOWNITEM_INIT = 150;
    public const int DROPDOWNITEM_UPDATE = 151;
}

/// <summary>The middle page's event kinds: its buttons' click, and the diamond button's press, hold and release.</summary>
public static class e_XuLie_ID
{
    public const int E_XL_MID_PAGE = (int)UIEventName.UI_BTNCLICK;
    public const int E_XL_GO_PRESS_BEGIN = (int)UIEventName.UI_PRESS;
    public const int E_XL_GO_PRESS_HOLD = (int)UIEventName.UI_LONG_PUSH;
    public const int E_XL_GO_PRESS_HOLD_END = (int)UIEventName.UI_PRESSUP;
}

public partial class DlgWkMidPage
{
    // The middle page's buttons.
    const int chip_back = -1;
    const int chip_btn_coin = 1;
    const int chip_btn_diamond = 2;
    const int chip_btn_fudai = 3;
    const int chip_btn_saishi = 4;
    const int chip_btn_zhanji = 5;
    const int chip_btn_buliangzhiyin = 6;
    const int chip_btn_yueka = 7;
    const int chip_btn_libao = 8;
    const int chip_btn_saiji = 9;
    const int chip_btn_luxuryRoom = 10;
    const int chip_btn_achievement = 11;
    const int chip_btn_guanzhan = 12;
    const int chip_btn_huanzhuang = 13;
    const int chip_btn_FollowRoom = 14;
    const int chip_btn_ChooseBoard = 15;
    const int chip_btn_six = 16;
    const int chip_btn_nine = 17;
    const int chip_btn_twelve = 18;
}

/// <summary>The waiting room's event kinds: a click, and the speak button's press and release.</summary>
public enum EUIEventID
{
    OnClick = UIEventName.UI_BTNCLICK,
    OnPress = UIEventName.UI_PRESS,
    OnRelease = UIEventName.UI_RELEASE,
}

public enum EWKRoomUIEvent
{
    background = 1,
    okBtn,
    speakBtn,
    readyBtn,
    unReadyBtn,
    matchBtn,
    match_btn_owner,
    emojiBtn,
    chatBtn,
    friendBtn,
    inviteBtn,
    captainTaskBtn,
    drawerBtn,
    drawerBtnHide,
    playerClick,
    onSitClick,
}


namespace WolfKill
{
    public enum EUIEventTypes
    {
        OnClick = UIEventName.UI_BTNCLICK,
        OnValueChanged = 22,
        OnPoolRefresh = 201,
    }

    public enum UIWKEventIDs
    {
        BTN = UIEventName.UI_BTNCLICK,
        TOGGLE = 22,
        WITEM = MessageUGUI.ListItemOnUpdate,
    }

    public enum UIBtnEvtIDs
    {
        CLOSE = -1,
        PIPEIQUIT = 1,
        STARTSAISHI,
        MIDERAN,
        TEAMREWARD,
        QUEDING,
        MEMBERDETAIL,
        SAISHISCORE,
        RULE,
        NO_CUZHAN,
    }

    public enum UIToggleEvtIDs
    {
        CUZHANLIST = 100,
        MIDERAN,
        JIFENSAI,
        BAOMINGSAI,
        HAIXUANSAI,
    }

    public enum UIItemraUpdateIDSs
    {
        TYPE_HHSYRANK = 200,
        TYPE_HHSYNAME_TEAM,
        TYPE_HHSYNAME_MEMBER,
        TYPE_HHSYCHUZHAN,
    }

    /// <summary>The tournament pages' event kinds: a click, a toggle group's pick, the banner's page change.</summary>
    public enum UIConID
    {
        Button = UIEventName.UI_BTNCLICK,
        GroupToggleSelect = 22,
        ScrollPageCtrl = BaseEnumUI.OnPageChange,
    }

    public static class EventDefineCls
    {
        public static class EventControlId
        {
            public const int UIButtonClick = (int)UIEventName.UI_BTNCLICK;
            public const int UIInputEditEndListen = (int)MessageUGUI.InputOnSubmit;
        }
    }

    public enum EWKSearchRoomIdx
    {
        BtnBackClick = -1,
        BtnBgClick = -2,
        BtnEnterRoomClick = 1,
        InputSearchValueChanged = 2,
    }

    /// <summary>The skill test dialog's play buttons.</summary>
    public enum BtnType
    {
        PlaySkillBtn_1 = 11,
        PlaySkillBtn_2,
        PlaySkillBtn_3,
        PlaySkillBtn_4,
        PlaySkillBtn_5,
    }

    public partial class DlgWKPrivilegeRewardDispatch
    {
        /// <summary>The privilege dialogs' event kinds: a click, the search input's change, click and submit.</summary>
        static class EventTriggerType
        {
            public const int PointerClick = (int)UIEventName.UI_BTNCLICK;
            public const int ValueChanged = (int)MessageUGUI.InputOnValueChange;
            public const int Select = (int)MessageUGUI.InputOnPointerClick;
            public const int EndDrag = (int)MessageUGUI.InputOnSubmit;
        }
    }

    public partial class DlgWkPrivilegeRewardDispatchHistory
    {
        static class EventTriggerType
        {
            public const int PointerClick = (int)UIEventName.UI_BTNCLICK;
        }
    }

    public partial class DlgWkPrivilegeRewardList
    {
        static class EventTriggerType
        {
            public const int PointerClick = (int)UIEventName.UI_BTNCLICK;
        }
    }

    public partial class DlgWkPrivilegeRewardStore
    {
        static class EventTriggerType
        {
            public const int PointerClick = (int)UIEventName.UI_BTNCLICK;
        }
    }

    public enum ETogEvet
    {
        select = 1,
    }

    /// <summary>The rank reward dialog's two lists: the forever ranking's and the season's.</summary>
    public enum EWrap
    {
        EWrap_Common_Create = 1,
        EWrap_Common_Update = 2,
    }

    public enum PlayerRoomUIEvent
    {
        BtnClick = UIEventName.UI_BTNCLICK,
        BtnCloseClick = UIEventName.UI_BTNCLICK,
        DeluxeRisePowerBtnClick = UIEventName.UI_BTNCLICK,
        ToggleClick = 22,
    }

    public enum ItemClickEvent
    {
        RoomHeadClick = UIEventName.UI_BTNCLICK,
        OpenRankBox = UIEventName.UI_BTNCLICK,
        WrapContentItemUpdate = MessageUGUI.ListItemOnUpdate,
    }

    public enum UIWidgetID
    {
        CommonUIMask = -1,
        BtnClose = -2,
    }

    public enum WkUIWidgetID
    {
        Btn_game = 1,
        DeluxeRankToggle,
        BtnHeadItem,
        DeluxeStarRankItem,
        DeluxeStarRankRuleBtn,
        BtnReceive,
        DeluxeStarRiseItem,
        DeluxePowerRuleChangeButton,
        DeluxeHelpPowerBtn,
        DeluxePowerRuleReceiveButton,
        DeluxePowerRuleItem,
    }

    public static class Defined
    {
        public enum UI_EVENT_TAKE
        {
            UI_EVENT_CLICK = UIEventName.UI_BTNCLICK,
            UI_EVENT_UPDATEITEM = MessageUGUI.ListItemOnUpdate,
        }
    }

    public enum P_OBJ_ID
    {
        ID_OBJ_1 = 1,
        ID_OBJ_2,
        ID_OBJ_3,
        ID_OBJ_4,
        ID_OBJ_5,
        ID_OBJ_6,
    }

    public enum UIEventID
    {
        MSG_ID_WkPay = UIEventName.UI_BTNCLICK,
    }

    public enum UIEvent_WkPay
    {
        OnClick_CloseBtn = -1,
        OnClick_Buy = 1,
        OnClick_Buy_weiXin,
        OnClick_Buy_zhiFuBao,
    }


    public enum UI_CONTROL_TYPE
    {
        BUTTON = UIEventName.UI_BTNCLICK,
        TOGGLE = 22,
    }

    public static class WK_TableAttribute
    {
        public enum ENUM_UIEventID
        {
            OnClick = UIEventName.UI_BTNCLICK,
        }
    }

    public enum DlgWkSaiShi_Score_JBS_Event
    {
        BTN_CLOSE = -1,
    }

    public enum DlgWkJinBiaoSai_Win_Event
    {
        MASK_RAYCAST = -1,
    }

    public enum DlgWkJinBiaoSai_Tips_Revive_Event
    {
        BTN_CLOSE = -1,
        BTN_SURE = 1,
    }

    public enum DlgWkJinBiaoSai_Tips_Cost_Event
    {
        BTN_CLOSE = -1,
        MASK_RAYCAST = -2,
        BTN_SURE = 1,
    }

    public enum DlgWKJInBiaoSai_Shenhe_Event
    {
        BTN_LEFT = 1,
        BTN_RIGHT = 2,
    }

    /// <summary>Widget kinds as the widgets send them (UIListViewUN's row made, 200, and refreshed, 201).</summary>
    public enum WidgetType
    {
        Button = UIEventName.UI_BTNCLICK,
        UIListViewItem = 200,
        UIListViewItemRefresh = 201,
    }


    /// <summary>The season pass's widgets; nothing in the build sends a loop list event.</summary>
    public enum e_Child
    {
        UIButton = UIEventName.UI_BTNCLICK,
        UIInputField = MessageUGUI.InputOnValueChange,
        UIToggle = 22,
        UILoopList = 100,
    }

    public enum EnumEventType
    {
        EVENT_CLICK = UIEventName.UI_BTNCLICK,
        EVENT_VALUECHANGE = 22,
    }

    public enum ENUM_EVENT_TYPE
    {
        click = UIEventName.UI_BTNCLICK,
    }

    public enum EN_UI_CONTROLID
    {
        CONTROLID_HOME_LIST_BTN = 100,
    }

    public partial class DlgWkSaiShi_Rule_New
    {
        const UIEventName CLICK = UIEventName.UI_BTNCLICK;
    }

    public partial class DlgWkSaiShi_Reward_New
    {
        const UIEventName CLICK = UIEventName.UI_BTNCLICK;
        const int TOGGLE_SELECTED = 22;
    }

    public partial class DlgWkSaiShi_HonorHall
    {
        const UIEventName CLICK = UIEventName.UI_BTNCLICK;
        const int TOGGLE_SELECTED = 22;
        const MessageUGUI WRAPCONTENT_UPDATE = MessageUGUI.ListItemOnUpdate;
    }

    public partial class DlgWkSaishi_Pipei
    {
        const UIEventName CLICK = UIEventName.UI_BTNCLICK;
    }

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

    public partial class DlgWkPictureTips
    {
        /// <summary>The dialog's related objects, in the prefab's order.</summary>
        enum GameObjs { Banner, Content, Item, PointList, Point, LeftBtnGo, RightBtnGo, CloseBtnGo, Txt_Close }

        enum Btn_Page { btn_Page = 10 }

        enum UI_Event { Fun_Close = -1 }

        enum UI_BtnCall { Btn_LeftArrow = 1 }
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

public partial class DlgDeluxeUpgrade
{
    /// <summary>The upgrade dialog's event kinds: a click, the +/- buttons' press and release, the diamond toggle.</summary>
    static class EventTriggerType
    {
        public const int PointerClick = (int)UIEventName.UI_BTNCLICK;
        public const int PointerDown = (int)UIEventName.UI_PRESS;
        public const int PointerUp = (int)UIEventName.UI_PRESSUP;
        public const int ToggleValueChanged = 22;
    }
}
