/*
 * Holds app-wide constants. It provides the display app name chosen from AppConst.platform,
 * several named lists of resource bundle names, PlayerPrefs key strings, and an enum of places an
 * avatar screen can be opened from. Init must run after AppConst.platform is set. The lists and
 * AppName are mutable static fields.
 */
using System.Collections.Generic;

public class ConstDefine
{
    /// <summary>
    /// Kept when Init finds no entry for the current platform id.
    /// </summary>
    public static string AppName = "raltatra";//默认兔玩
    /// <summary>
    /// Maps a platform id to a display name. Paired ids share a name, one for each OS build of the
    /// same app.
    /// </summary>
    public static Dictionary<int, string> AppNameDic = new Dictionary<int, string>() {
        { 3, "点点开黑" },//点点开黑安卓
        { 4, "点点开黑" },//点点开黑苹果
        { 23, "raltatra" },//兔玩安卓
        { 24, "raltatra"},//兔玩苹果
        { 103, "点点狼人" },//点点狼人安卓
        { 104, "点点狼人" },//点点狼人苹果
        { 124, "乐园杀" },//乐园杀苹果
        { 144, "全职狼人" },  // 全职狼人PC
        { 154, "异界乱斗" },   // 异界乱斗Android
        { 174, "异界狼人" },   // 异界狼人IOS
    };

    public static List<string> NeedBackDownLoadFileTypeLst = new List<string>() {
        "res_reswolfkill_timeline","res_reswolfkill_prefab_scene","res_reswolfkill_prefab_spineskill","res_reshall_atlas_loading","res_reshall_prefab_ui_loading"
    };


    /// <summary>
    /// "res_reshall_atlas_wolfload" and "res_reshall_prefab_ui_wolfkillload" each appear twice, so
    /// any loop over this list visits them twice.
    /// </summary>
    public static List<string> otherNeedLoadfile = new List<string>()
    {
        //数据
        "data_data",
        "assetbundle",
        //shader
        "res_shader",
        //霞鹜文楷字体
        "res_font_common",
        //后台字体
        "res_font_wk",
        //大厅字体
        "res_font_selrevio",
        //toast
        "res_reshall_atlas_toast",
        //战斗
        "res_reshall_atlas_wolfload",
        "res_reshall_prefab_ui_wolfkillload",
        //场景
        "res_reshall_gametoscenes_hall",
        //大厅图集
        "res_reshall_atlas_selrevio",
        //UI
        "res_reshall_atlas_avatar",
        "res_reshall_atlas_wolfload",
        "res_reshall_effect",
        "res_reshall_timeline",
        "res_reshall_makeup",
        "res_reshall_materials",
        "res_reshall_prefab_ui_common",
        "res_reshall_prefab_ui_3d",
        "res_reshall_prefab",
        "res_reshall_prefab_ui_wolfkillload",
        "res_reshall_icon_sync_avatar",
        "res_reshall_icon_sync",
    };

    /// <summary>
    /// All four names here also appear in otherNeedLoadfile.
    /// </summary>
    public static List<string> IgnoredFileLst = new List<string>() {
        "res_reshall_atlas_selrevio",      //图集， 分辨率
        "res_font_common",          // 字体
        "res_font_selrevio",
        "res_font_wk",
    };


    /// <summary>
    /// Both names here are also listed in otherNeedLoadfile.
    /// </summary>
    public static List<string> StartFileLst = new List<string>() {
        "res_reshall_timeline",
        "res_reshall_icon_sync",
    };

    public static void Init()
    {
        // Example: platform 23 maps to the same name as the default, so AppName is unchanged. An
        // unlisted id leaves the default in place.
        if (AppNameDic.ContainsKey(AppConst.platform))
        {
            AppName = AppNameDic[AppConst.platform];
        }
    }

    /// <summary>
    /// Each key string equals its constant's name.
    /// </summary>
    public const string PlayerPrefsMonthCardOpened = "PlayerPrefsMonthCardOpened";
    public const string PlayerPrefsPassportOpened = "PlayerPrefsPassportOpened";
    public const string PlayerPrefsPassportOpened_JBSTXZ = "PlayerPrefsPassportOpened_JBSTXZ";

    /// <summary>
    /// Members take implicit values counting up from 0 (Home = 0, My = 1, and so on). Inserting or
    /// reordering a member renumbers every member after it, which matters wherever these numbers
    /// are stored or sent.
    /// </summary>
    public enum AvatarOpenFrom
    {
        Home,
        My,
        Message,
        Main,
        WolfSkill,
        Import,
        ChatRoom,
        Give,
        SendGift,
        Preview,
        GameRoom,
        // Where the hall's pages open the dressing from (TW_GameMod, UIAvatar, AvatarUI).
        Hall,
        KillGame,
        MyPage,
        SelrevioMessageUserList,
        Duokill,
        BlindBox,
        NewYearDuokill,
        MyPrivateLetter,
        PrivateLetterChat,
        FullScreenShow,
        Lobby,
        NewPlayer,
        hall_icon,
        hall_floor_btn_avatar,
        js_ring_avatar,
        js_move_avatar,
        // Where the hall's dialogs open the dressing from (DlgAvatar, DlgAvatarSelect, DlgGift).
        AccountInfo,
        AddButton,
        AvatarInIntro,
        AvatarOut,
        AvatarOutIntro,
        AvatarSceneChange,
        ChatPreview,
        Dress,
        FromeShopClick,
        GameIndex,
        Gift,
        HomeMyDressSet,
        KeyEvent,
        Mine,
        Nim,
        Packbag,
        PreviewPet,
        Register,
        Role3DClick,
        Shop,
        Show,
        Splash,
        StartLocalGame,
        StateMachine,
        ROOMSHOPPING,
        // Where the game's pages open it from (DlgWkMidPage, DlgWkPlayerInfo).
        WolfKillStart,
        PlayerInfo,
    }
}
