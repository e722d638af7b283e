// The event numbers the hall's dialogs register their handlers under (DlgBase.SetEvent): the
// kind of UI event first (10 a click, as the buttons send it; 22 a tab or toggle; 53 a list item
// to fill; 160 a page view's (PageMgr) page change; 91 a drag or slider; 15 to 17 an input
// field), then the control that sends it (-1 the dialog's close button, as in the dialogs that
// name the numbers).

public static class UIEvent
{
    /// <summary>
    /// Click, BUTTON_CLICK and TAB_MENU_CLICK all hold 10. Any code that compares or keys on the
    /// number treats the three names as one event, so the tab menu's click is the button click and
    /// not TOGGLE_CHANGE's 22.
    /// </summary>
    public const int Click = 10;
    public const int Page_Change = 160;
    public const int Toggle_Change = 22;
    /// <summary>
    /// OnPointUp holds 12, which is outside the kinds listed above and equals
    /// EImageButton.EUIRELEASE.
    /// </summary>
    public const int OnPointUp = 12;
    public const int BUTTON_CLICK = 10;
    public const int TAB_MENU_CLICK = 10;
    public const int INPUT_TOUCH = 17;
    /// <summary>
    /// INPUT_VALUE_CHANGE and INPUT_TEXT_CHANGE both hold 16, so the two names can't tell a value
    /// change from a text change. The 17 and 16 here match ComponentID.InputClick and
    /// InputValueChanged.
    /// </summary>
    public const int INPUT_VALUE_CHANGE = 16;
    public const int INPUT_TEXT_CHANGE = 16;
    public const int TOGGLE_CHANGE = 22;
}

namespace Selrevio
{
    /// <summary>The kind of UI event under the name DlgSuitAward gives it (a click is 10).</summary>
    public enum Event
    {
        /// <summary>
        /// Equal to UIEvent.Click, so (int)Event.onMouseClick gives the same number as the int
        /// constants.
        /// </summary>
        onMouseClick = 10,
    }
}

/// <summary>
/// Mixes event kinds (10, 11, 12, 22, 91) with control ids from 20001 to 20020. A kind goes in the
/// first place and an id in the second, so passing one where the other belongs gives a different
/// pair.
/// </summary>
public static class EImageButton
{
    public const int ECLOSE = 10;
    public const int EUITOGGLE = 22;
    public const int ETOGTYPE = 20001;
    public const int ETABPAGE = 20002;
    public const int ESOUNDBTN = 20003;
    public const int EUIDRAG = 91;
    public const int ESOUNDSLIDER = 20004;
    public const int ELASTBTN = 20005;
    public const int ENEXTBTN = 20006;
    public const int ERESUMEBTN = 20007;
    public const int EPAUSEBTN = 20008;
    public const int EORIGINALSWITCH = 20009;
    public const int EPLAYLIST = 20010;
    public const int EBGMSETTING = 20011;
    public const int ECLOSEVOLUMEBTN = 20012;
    public const int ECLOSEPLAYLIST = 20013;
    public const int EITEM_UPDATE_1 = 20014;
    public const int EITEM_UPDATE_2 = 20015;
    public const int EIMGBACK = 20016;
    public const int EBTN1 = 20017;
    public const int EBTN2 = 20018;
    public const int EBTN3 = 20019;
    /// <summary>
    /// No other constant in these classes holds 11.
    /// </summary>
    public const int EUIPRESS = 11;
    public const int EIMGLOGO = 20020;
    public const int EUICLICK = 10;
    public const int EUIRELEASE = 12;
}

/// <summary>
/// Holds both event kinds and control ids (-1 and 20001 to 20006). EVT_Category_UI, OnClick and
/// EVT_Category_Common are all 10, and PageChange and EVT_Category_PageMgr are both 160.
/// </summary>
public static class EventId
{
    public const int EVT_Category_UI = 10;
    public const int Close_Event_UI = -1;
    public const int CLick_Close_MicSetWin = 20001;
    public const int EVT_Category_Slider = 91;
    public const int OnClick = 10;
    public const int PageChange = 160;
    public const int WrapContentUpdateItem = 53;
    public const int EVT_Category_PageMgr = 160;
    public const int EVT_Category_Common = 10;
    public const int Common_ScrollView_Item_Update = 20002;
    public const int Common_ScrollView_Item_Update2 = 20003;
    public const int CLick_Tab = 20004;
    public const int CLick_Toggle_Tab = 20005;
    public const int CLick_Close_CfgInfoMain = 20006;
}

/// <summary>
/// Holds only the click kind 10.
/// </summary>
public static class CtrlActionType
{
    public const int OnClick = 10;
}

public static class ComponentID
{
    public const int Button = 10;
    public const int Toggle = 22;
    public const int InputClick = 17;
    public const int InputValueChanged = 16;
    public const int InputEndEdit = 15;
}

public static class UIDefine
{
    /// <summary>
    /// These fifteen ids match EImageButton's ETOGTYPE to EITEM_UPDATE_2 one to one. For example,
    /// BGMSetting_OnSoundSliderDrag and ESOUNDSLIDER are both 20004, and the playlist row ids are
    /// both 20015. Changing one list without the other makes the two names of a control differ.
    /// </summary>
    public const int BGMSetting_OnToggleType = 20001;
    public const int BGMSetting_OnPageChange = 20002;
    public const int BGMSetting_OnSoundBtnClick = 20003;
    public const int BGMSetting_OnSoundSliderDrag = 20004;
    public const int BGMSetting_OnLastBtnClick = 20005;
    public const int BGMSetting_OnNextBtnClick = 20006;
    public const int BGMSetting_OnResumeBtnClick = 20007;
    public const int BGMSetting_OnPauseBtnClick = 20008;
    public const int BGMSetting_OnOriginalSwitchClick = 20009;
    public const int BGMSetting_OnPlaylistBtnClick = 20010;
    public const int BGMSetting_OnBgmSettingBtnClick = 20011;
    public const int BGMSetting_OnCloseVolumeBtnClick = 20012;
    public const int BGMSetting_OnClosePlaylistBtnClick = 20013;
    public const int BGMSetting_OnLibItemUpdate = 20014;
    public const int BGMSetting_OnPlaylistItemUpdate = 20015;
}

public static class AssetEventID
{
    public const int E_PAGE_CHANGE = 160;
    public const int E_BTN_BEGINDRAG = 91;
}

/// <summary>
/// The recharge buttons here carry other numbers than in EventEnum. Buy and RechargeBuy agree at
/// 20001, but BuyRecord is 20009 here and 20006 there, and Customer is 20008 here and 20005 there.
/// Mixing the two classes in one dialog would pair handlers with other buttons.
/// </summary>
public static class AndroidRechargeType
{
    public const int Close = -1;
    public const int Buy = 20001;
    public const int Type = 20002;
    public const int Input = 20003;
    public const int Pay = 20004;
    public const int Minority = 20005;
    public const int MinorityService = 20006;
    public const int Invoice = 20007;
    public const int Customer = 20008;
    public const int BuyRecord = 20009;
}

/// <summary>
/// Twelve ids with no gaps, 20001 to 20012, so the next free id is 20013.
/// </summary>
public static class EBtnType
{
    public const int Prepare = 20001;
    public const int CancelPrepare = 20002;
    public const int SelectGameBtn = 20003;
    public const int StartGameBtn = 20004;
    public const int GameEnd = 20005;
    public const int GiveRedPacket = 20006;
    public const int CountDown = 20007;
    public const int SetPunishmentStatusBtn = 20008;
    public const int ShowNumber = 20009;
    public const int ChoosePunishment = 20010;
    public const int SetFailUserBtn = 20011;
    public const int SeizePunishment = 20012;
}

public static class EMBtnType
{
    /// <summary>
    /// RoomOperate is the click kind 10, not a control id.
    /// </summary>
    public const int RoomOperate = 10;
}

public static class UIWidget
{
    public const int Button = 10;
    public const int Toggle = 22;
}

public static class WareHouseType
{
    public const int Menu = 10;
}

public static class ENUM_TransactionRecord
{
    /// <summary>
    /// Control ids only, 20001 to 20003; the event kind comes from another class.
    /// </summary>
    public const int Refresh = 20001;
    public const int ListTypes = 20002;
    public const int UpdateableScrollingList = 20003;
}

public static class ENUM_BTN_EVENTS
{
    public const int ENUM_BTN_CLOSE = 10;
}

public static class ENUM_BtnEventType
{
    public const int OnClick = 10;
}

public static class UIWidgets
{
    /// <summary>
    /// ScrollView and ListView both hold the list-item kind 53.
    /// </summary>
    public const int Button = 10;
    public const int ScrollView = 53;
    public const int ListView = 53;
}

namespace IxsaRa
{
    public static class SK_UIEventType
    {
        public const int UI_EVENT_CLICK = 10;
        public const int UI_ITEM_UPDATE = 53;
        public const int UI_EVENT_INPUTFIELD_SELECT = 20001;
        /// <summary>
        /// UI_EVENT_INPUTFIELD_ENDEDIT is the control id 20002, not the input-field kind 15 that
        /// ComponentID.InputEndEdit names. The three input-field ids run 20001 to 20003 beside the
        /// kinds 10 and 53.
        /// </summary>
        public const int UI_EVENT_INPUTFIELD_ENDEDIT = 20002;
        public const int UI_EVENT_INPUTFIELD_SUBMIT = 20003;
    }
}

public static class Event_Index
{
    /// <summary>
    /// Index_Close is the close button's -1. The other ids run without gaps from 20001 to 20007.
    /// </summary>
    public const int Index_Close = -1;
    public const int Index_Tab = 20001;
    public const int Index_Item_Update = 20002;
    public const int Index_Item_Click = 20003;
    public const int Index_EmojiInput = 20004;
    public const int ReDisplayKeyboard = 20005;
    public const int Index_EmojiMsgSend = 20006;
    public const int Index_TakePhoto = 20007;
}

public static class NewEventType
{
    public const int UICLICK = 10;
}

public static class LogicEnum
{
    /// <summary>
    /// Recharge holds the click kind 10, like GameUIImgType.RECHARGE and CellEvent.DlgSimpleRoom.
    /// </summary>
    public const int Recharge = 10;
}

public static class ButtonEvent
{
    public const int CLOSE = -1;
    /// <summary>
    /// MAGIC_OPEN is 20004 here, while OpenMagicType.OpenMagic is 20001, so the two classes don't
    /// share numbers for the magic page.
    /// </summary>
    public const int GOLD_OPEN = 20001;
    public const int GOLD_RECORD = 20002;
    public const int QUESTION = 20003;
    public const int MAGIC_OPEN = 20004;
}

public static class OpenMagicType
{
    public const int OpenMagic = 20001;
    public const int OpenMagicUnlock = 20002;
    public const int OpenToggle = 20003;
    public const int OpenRecord = 20004;
    public const int OpenQuestion = 20005;
}

/// <summary>
/// All three names hold 10, so they name the same click kind.
/// </summary>
public static class Enum_Type
{
    public const int UIROOM = 10;
    public const int UIROOM_List = 10;
    public const int UIROOM_List_Top = 10;
}

public static class Enum_Event
{
    public const int ON_BACK = 20001;
    /// <summary>
    /// ON_CLOSE's -1 sits among ids that otherwise run from 20001 to 20005.
    /// </summary>
    public const int ON_CLOSE = -1;
    public const int ON_JOIN_ROOM = 20002;
    public const int ON_TOP_TEAM = 20003;
    public const int ON_QUAD_ROOM = 20004;
    public const int ON_ITEM_UPDATE = 20005;
}

public static class EventEnum
{
    public const int RechargeBuy = 20001;
    public const int MinorityButton = 20002;
    public const int MinorityServiceButton = 20003;
    public const int InvoiceButton = 20004;
    public const int CustomerButton = 20005;
    public const int BuyRecord = 20006;
}

public static class EN_TraeCtrID
{
    /// <summary>
    /// Btn and Pop_RoomPackWind both hold the click kind 10, and GridView holds the list-item kind
    /// 53. The ids that go with them are in EN_TraceEvID.
    /// </summary>
    public const int Btn = 10;
    public const int GridView = 53;
    public const int Pop_RoomPackWind = 10;
}

public static class EN_TRaeEvent
{
    /// <summary>
    /// Holds the same 20001 as EN_TraceEvID.Rec_Buy.
    /// </summary>
    public const int Click = 20001;
}

public static class EN_TraceEvID
{
    public const int Rec_Buy = 20001;
    public const int Cross_Back_Alert = 20002;
    public const int Toggle_SetSelect = 20003;
    public const int GridView_ShowOrHide_Minimum = 20004;
    public const int GridView_ShowOrHide_Watch = 20005;
    public const int Pop_RoomPackWind_Open_Rank = 20006;
}

public static class ENUM_EventType
{
    /// <summary>
    /// The click kind 10 and the drag kind 91.
    /// </summary>
    public const int CLICK = 10;
    public const int DRAG = 91;
}

public static class EventTargetId
{
    /// <summary>
    /// Default holds -1, the number the header gives the dialog's close button.
    /// </summary>
    public const int Default = -1;
    public const int MiniRankShower = 20001;
    public const int ChorusRankSongNameList = 20002;
    public const int Choruseonpage = 20003;
}

public static class EventTypeHall
{
    public const int CLICK_EVENT = 10;
}

public static class ViewType
{
    public const int Button = 10;
    public const int Toggle = 22;
}

public static class EventIndex
{
    public const int Live_Rec_Click = 20001;
    public const int PlayerLive_Rec_Click = 20002;
    public const int QuitClearArea = 20003;
    public const int Expand = 20004;
}

public static class CellEvent
{
    public const int DlgSimpleRoom = 10;
}

public static class ENUM_GlobleEvent
{
    /// <summary>
    /// Four slider and button ids, 20001 to 20004.
    /// </summary>
    public const int OnDragKTVConsoleMicSlider = 20001;
    public const int OnDragKTVConsoleMusicSlider = 20002;
    public const int OnDragKTVConsoleEarBackSlider = 20003;
    public const int OnClickKTVConsoleSwitchSong = 20004;
}

/// <summary>A UIUpdateableScrollingList's events: 180 a row to fill, 181 the pull to refresh,
/// 182 the pull to load more, 183 the retry after a failed load.</summary>
public static class EventControlDefine
{
    /// <summary>
    /// Gift_evt.OnPopMenuInit, UI_EVENT_TYPE.PopOpen and Lib_Evt.OnUpdate hold this same 180.
    /// </summary>
    public const int UpdateableScrollingList = 180;
    public const int PageUpdate = 181;
    public const int PageLoadMore = 182;
    public const int ReloadAll = 183;
}

public static class Tw_Enum_SignalType
{
    public const int BUTTON_CLICK = 10;
    public const int UIITEM_UPDATE = 53;
}

public static class GameUIImgType
{
    public const int RECHARGE = 10;
}

public static class EventCode
{
    public const int CLOSE = -1;
}

public static class UTEventType
{
    /// <summary>
    /// EUT_PAGECLICK is the page-change kind 160, the same as EventId.PageChange.
    /// </summary>
    public const int EUT_PAGECLICK = 160;
    public const int EUT_ITEM_UPDATED = 53;
}

public static class eUIEventType
{
    public const int MouseClick = 10;
}

public static class eUIID
{
    public const int Btn_Close = -1;
    public const int Btn_Number_500 = 20001;
}

public static class EvButton
{
    /// <summary>
    /// Close is -1. XuanZhe.SheZhi (20003) and EvToggle.Click (20004) continue after MsgButton and
    /// ServiceButton, so the four ids stay distinct.
    /// </summary>
    public const int Close = -1;
    public const int MsgButton = 20001;
    public const int ServiceButton = 20002;
}

public static class Enum_UI
{
    public const int Button = 10;
}

public static class Player_Evt
{
    /// <summary>
    /// close and clickdropdown both hold the click kind 10; only the control id can tell them
    /// apart.
    /// </summary>
    public const int close = 10;
    public const int clickdropdown = 10;
}

public static class Gift_evt
{
    /// <summary>
    /// The same pair of numbers as UI_EVENT_TYPE's PopOpen (180) and PopCellSet (53).
    /// </summary>
    public const int OnPopMenuInit = 180;
    public const int OnPopMenuItemUpdate = 53;
}

public static class ENUM_Page
{
    /// <summary>
    /// PageFastJump is the page-change kind 160, while Changed is a control id.
    /// </summary>
    public const int PageFastJump = 160;
    public const int Changed = 20001;
}

public static class UI_EVENT_ID
{
    public const int AUTO_BACK_CLICK = 20001;
    /// <summary>
    /// This dialog's close button is the id 20002, not the -1 that other classes use for it.
    /// </summary>
    public const int CLOSE_BUTTON_CLICK = 20002;
}

public static class DlgEventType
{
    public const int CLICK = 10;
}

public static class AreaEventID
{
    public const int UI_Click = 10;
}

public static class UIInputFieldEventType
{
    public const int OnEndEdit = 15;
}

/// <summary>
/// Thirteen names over five values: 10, 22, 53, 91 and 160.
/// </summary>
public static class UIEventType
{
    public const int Click = 10;
    public const int UI_Click = 10;
    public const int UI_ScrollView_Item = 53;
    public const int UI_PageViewChangeIndex = 160;
    public const int UI_Same_Toggle = 22;
    public const int UI_Slider_value = 91;
    /// <summary>
    /// UI_ValueChanged is the drag or slider kind 91, not the toggle's 22 or the input field's 16.
    /// </summary>
    public const int UI_ValueChanged = 91;
    public const int UI_Update_Item = 53;
    /// <summary>
    /// UI_Update_More holds 53, the same as UI_Update_Item, not 182, EventControlDefine's load
    /// more.
    /// </summary>
    public const int UI_Update_More = 53;
    public const int Select = 22;
    public const int Swith = 22;
    public const int Event = 10;
    public const int Scroll = 53;
}

public static class UIEventID
{
    public const int E_PAGE_Move = 20001;
    public const int E_BTN_CLICK = 20002;
    public const int E_Left_Page_Btn_CLICK = 20003;
    public const int E_Right_Page_Btn_CLICK = 20004;
    public const int E_Edit_Btn_CLICK = 20005;
    public const int E_Call_Btn_CLICK = 20006;
    public const int E_Rule_Btn_CLICK = 20007;
    public const int E_DailyActivity_Btn_CLICK = 20008;
    public const int E_RewardDetail_Btn_CLICK = 20009;
    public const int E_Rank_Btn_CLICK = 20010;
    public const int E_Feeding_Btn_CLICK = 20011;
    public const int E_Lottery_Btn_CLICK = 20012;
    public const int E_LotteryCritical_Btn_CLICK = 20013;
    public const int Close = -1;
    /// <summary>
    /// TW_DownWheat continues the ids at 20014 after E_LotteryCritical_Btn_CLICK's 20013. Close
    /// keeps -1 apart from them.
    /// </summary>
    public const int TW_DownWheat = 20014;
}

public static class ENUM_EVENT_TYPE
{
    public const int EVENT_TYPE_BUTTON = 10;
}

public static class EUIEventID
{
    public const int UIEvent = 10;
}

public static class ControlID
{
    public const int UI_BUTTON = 10;
}

/// <summary>The event numbers the pet and auction dialogs name under this name (the string event
/// names of Selrevio.Const.UI_EVENT_TYPE are another class).</summary>
public static class UI_EVENT_TYPE
{
    public const int Click = 10;
    public const int onClick = 10;
    public const int Toggle = 22;
    public const int PopOpen = 180;
    public const int PopCellSet = 53;
    public const int onEndEdit = 15;
}

/// <summary>The controls of the user's own page (DlgMy).</summary>
public static class UI
{
    /// <summary>
    /// Sixteen ids without gaps, from 20001 to 20016.
    /// </summary>
    public const int PlayerInfo = 20001;
    public const int Setting = 20002;
    public const int Copy = 20003;
    public const int PettyButton = 20004;
    public const int PreciousButton = 20005;
    public const int DressButton = 20006;
    public const int NobilityTitleButton = 20007;
    public const int StoreButton = 20008;
    public const int GiftWallBtn = 20009;
    public const int ContactService = 20010;
    public const int CallHelp = 20011;
    public const int Main = 20012;
    public const int MyFootBtn = 20013;
    public const int RecordOne = 20014;
    public const int RecordTwo = 20015;
    public const int Shop = 20016;
}

// The names the gift, magic, KTV, song-list, bill and confession-wall dialogs give these numbers.
public static class UIToggleEventType
{
    /// <summary>
    /// Holds the toggle kind 22.
    /// </summary>
    public const int OnValueChange = 22;
}

public static class ToggleEvent
{
    public const int SELECT = 20001;
}

public static class ListEvent
{
    public const int UPDATE = 20001;
}

public static class ENUM_ForumPublish
{
    public const int OnClickCloseBtn = -1;
}

public static class ENUM_COMMON_EVENTS
{
    /// <summary>
    /// Holds the toggle kind 22, like UIToggleEventType.OnValueChange.
    /// </summary>
    public const int ENUM_SP_CHANGED = 22;
}

/// <summary>The song library's list (a UIUpdateableScrollingList: 180 a row to fill, 181 the
/// pull to reload).</summary>
public static class Lib_Evt
{
    public const int OnUpdate = 180;
}

public static class my_singlist_evt
{
    /// <summary>
    /// Holds 181, EventControlDefine.PageUpdate, the pull to refresh.
    /// </summary>
    public const int Evt_PageReload = 181;
}

public static class UIButton2
{
    public static class ListenerEvent
    {
        /// <summary>
        /// Reached as UIButton2.ListenerEvent.OnClick and holds the click kind 10.
        /// </summary>
        public const int OnClick = 10;
    }
}

/// <summary>The tag of the native SDK's answer when an SVGA it played ends (the other native gift
/// dialogs wait on 1).</summary>
public static class NATIVE_SHOW
{
    public const int NATIVE_SHOW_SVGA = 1;
}

/// <summary>Room type ids (RoomInfo.Typeid). No file names the PK room's number: it takes one
/// that no other room type the files name uses (5, 28, 40, 51, 58).</summary>
public static class E_RoomType
{
    public const int ERT_PKROOM = 60;
}

/// <summary>The character picker's list: a row to fill (the wrap content's ListItemOnUpdate).</summary>
public static class ENUM_ItemEventType
{
    /// <summary>
    /// Holds the list-item kind 53, as UIWidgets.ListView does.
    /// </summary>
    public const int OnReposition = 53;
}

/// <summary>The coin recharge dialog's amount buttons and its toggle (beside EvButton's).</summary>
public static class XuanZhe
{
    public const int SheZhi = 20003;
}

public static class EvToggle
{
    public const int Click = 20004;
}

/// <summary>The system message list's drag and its rows (control ids).</summary>
public static class Events
{
    /// <summary>
    /// Two control ids, 20001 and 20002; the event kind comes from another class.
    /// </summary>
    public const int PointerDrag = 20001;
    public const int ChangeObjInPool = 20002;
}

public static class GameDefine
{
    /// <summary>The gang-up page's activity button.</summary>
    public static class DlgGangUpButtonActionType
    {
        /// <summary>
        /// Reached through the nested name
        /// GameDefine.DlgGangUpButtonActionType.OpenActivityButtonAction.
        /// </summary>
        public const int OpenActivityButtonAction = 20001;
    }
}
