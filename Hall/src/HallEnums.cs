// Kinds the hall's pages and rooms tell apart by number.
using System.Collections.Generic;

/// <summary>The hall's room lists: the hall's rooms and the user's own (their item control ids
/// are 300 plus these).</summary>
public static class HallPageType
{
    public const int Hall = 0;
    public const int MyRoom = 1;
    public const int DlgHomePage = 2;
}

/// <summary>The team-room game kinds and the games a room plays (RoomInfo.Gameid).</summary>
public static class GameType
{
    public const int none = 0;
    public const int PLAY = 1;
    public const int BlindDating = 2;
    public const int Match = 3;
    /// <summary>The hall itself: no game is running (AppConst.gameType).</summary>
    public const EGameType SelreVio = EGameType.None;
}

public static class GameID
{
    public const int Bairen3D = 31;
    public const int DnfPubg = 32;
}

public static class PartyGameType
{
    public const int Markdonghua = 41;
    public const int VoiceTest = 42;
}

/// <summary>The games of a truth-or-dare room's round.</summary>
public static class GameOverGameType
{
    public const int FindTheUndercover = 1;
    public const int CompareSize = 2;
    public const int DigitalBomb = 3;
    public const int Riddle = 4;
}

/// <summary>The games of a love-tree room's round.</summary>
public static class LOVE_TREE_GAME_TYPE
{
    public const int RedPackGame = 1;
    public const int NumberGame = 2;
    public const int NumberBomb = 3;
    public const int IdiomGame = 4;
}

/// <summary>What a game tile of the team page does when clicked.</summary>
public static class GangUpGameClickType
{
    public const int IsJoinRoom = 1;
    public const int IsQuick = 2;
    public const int IsRank = 3;
}

/// <summary>The app's platforms (AppConst.platform).</summary>
public static class PlatformType
{
    public const int IOS = 2;
    public const int IOSPlatform = 2;
    public const int Platform_HD = 30;
    public const int Platform_QY = 31;
}

/// <summary>The chorus room's seats: the host's and the guest's positions.</summary>
public static class ChorusOperateType
{
    public const int Host = 2;
    public const int Guest = 3;
}

/// <summary>The avatar dialog's top menu: its toggles' event, the shop/owned switch and the body
/// tab (the control ids DlgAvatar registers).</summary>
public static class AvatarPartTypes
{
    public const int P_TopMenu = 22;
}

public static class TopMenuType
{
    public const int Shop = 0;
    public const int Body = 300;
    public const int My = 400;
}

/// <summary>The order kind of a diamond recharge (RALBETOR.Pay).</summary>
public static class Pay_OrderType
{
    public const int recharge_diamond = 2003;
}

public static class LE_Color_Mode
{
    public const int LECM_Default = 0;
    public const int LECM_Customize = 1;
}

public static class UguiMaker
{
    public static class EventType
    {
        public const int UIButton = 10;
        public const int InputField = 15;
    }
}

public static class UIList
{
    public static class ListenerEvent
    {
        public const int OnLoadItem = 53;
        public const int OnWillChangeItem = 54;
        public const int onLoadMore = 55;
        public const int onTopReload = 56;
    }
}

public static class GM_Hall
{
    public static class EventID
    {
        public const int PAGEMESSAGE = 61;
    }

    public static class EventValue
    {
        public const int PAGECHANGE = 20001;
    }
}

public static class DlgGift_0327
{
    /// <summary>The gift dialog's tabs, as its first parameter.</summary>
    public enum ETabType
    {
        Gift = 0,
        Wealth = 1,
    }
}

/// <summary>
/// The song room's objects, by their index in its dialog's related objects; and where a room
/// was entered from (GetRoomInfo's source).
/// </summary>
public static class Mod
{
    public const int Root_Pos_Btn = 0;
    public const int Host = 1;
    public const int MicTime = 2;
    public const int OpenMicBtn = 3;
    public const int ManageMicBtn = 4;
    public const int MicManage = 5;
    public const int Chat_Pos = 6;
    public const int ChatWindow = 7;
    public const int ChatRoomBottomMenu = 8;
    public const int InputFileld = 9;
    public const int BottomTip = 10;
    public const int PrivateBtn = 11;
    public const int Bg_Image = 12;
    public const int MainGrid_1 = 13;
    public const int Wheat_Area = 14;
    public const int TopRightZone = 15;
    public const int TabRoot = 16;
    public const int TeamBtnExit = 17;
    public const int TeamClearTitle = 18;
    public const int NotMusicTip = 19;
    public const int SongLyricItem = 20;
    public const int checkerBtn = 21;
    public const int chooseSongBtn = 22;
    public const int musicLibraryBtn = 23;
    public const int originalSwitchBtn = 24;
    public const int singer_icon = 25;
    public const int switchOriginalText = 26;

    public static class Room
    {
        public static class RoomModel
        {
            public enum UserSource
            {
                Default = 0,
                Square = 1,
            }
        }
    }
}

/// <summary>The media a photo pick may return (RALBETOR.Photo): pictures, videos, or both.</summary>
public static class MsgMode
{
    public const int MODE_IMAGE = 1;
    public const int MODE_VIDEO = 2;
    public const int MODE_ALL = 3;
}

/// <summary>Which way a dressing tip's dot points; no file names a direction.</summary>
public enum QiPaoPointDir
{
}

/// <summary>Where a dressing tip points in from; Error when it points nowhere.</summary>
public enum PointInType
{
    Error = -1,
    Left,
    Right,
    Top,
    Bottom,
}

/// <summary>The order kind of an iOS recharge (RALBETOR.Pay), the diamond recharge's.</summary>
public static class WebEventEnum
{
    public const int APP_IOS_ORDER_ID = Pay_OrderType.recharge_diamond;
}

/// <summary>How a web view pops (RALBETOR.OpenWebView): full screen, portrait.</summary>
public static class WebActEnum
{
    public const int ALL_PORTRAIT = 0;
}

/// <summary>Where a part is recycled from (the recycle dialog's type: 1 the person, 2 the
/// dressing room's wardrobe, whose rows are the gifted ones).</summary>
public enum AvatarPageType
{
    AtPerson = 1,
    AtAvatarChangeRoom = 2,
}

/// <summary>Where the search dialog is opened from (its OpenFrom: 5 the square).</summary>
public static class SearchType
{
    public const int twj = 5;
}

/// <summary>What a single-field edit changes (DlgSingleItemEdit's operateId: 8 the bio).</summary>
public enum SingleItemEditType
{
    EditPersonalDesc = 8,
}

/// <summary>Where a room goes back to when left: None (0) to the page before it.</summary>
public static class GameEnums
{
    public enum GameWhereType
    {
        None = 0,
    }
}

/// <summary>A mute in a room (TW_PlayerMod.AgoraBan): its kind and what it does; no file gives
/// the server's numbers beyond these two.</summary>
public enum BanAgoraType
{
    ChatBanType = 1,
}

public enum BanOperationType
{
    Close = 0,
}
