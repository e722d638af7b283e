using UnityEngine;

/// <summary>
/// Values are fixed numbers rather than positions, and 52 is skipped. Casting an int such as 52
/// gives an unnamed RoomType value, not an error.
/// </summary>
public enum RoomType
{
    HunterFemale6 = 49,      // 钻石三狼人
    HunterFemale9 = 50,      // 钻石九狼人
    Defend9 = 51,            // 王者九狼人
    /// <summary>
    /// Defend6 is 53 even though it is listed after Defend9 (51). The number, not the order of the
    /// list, identifies the room type.
    /// </summary>
    Defend6 = 53,            // 王者三狼人
    // The plain tables the room asks for by player count (RoomMod.SendCSOnConnect).
    SixRoomType = 1,
    NineRoomType = 2,
    RoomTypeAI = 3,
}

/// <summary>
/// No explicit values, so Diamond=0, Amethyst=1 and Currency=2. Inserting or reordering a member
/// renumbers every member after it.
/// </summary>
public enum PayType
{
    Diamond,        // 钻石
    Amethyst,       // 紫水晶
    Currency        // 嗨币
}

/// <summary>
/// Numbered by position, from MemberList=0 to BlackList=3. Reordering the members changes their
/// values.
/// </summary>
public enum PageType
{
    MemberList,         // 成员
    ApplyList,          // 申请
    RoomManager,        // 管理
    BlackList           // 黑名单
}

/// <summary>
/// The numbers do not follow rank: Owner=0, Manager=1, Member=4, SecondOwner=5. A check such as
/// role &lt; RoleType.Member is true for Owner and Manager but false for SecondOwner. Values 2 and
/// 3 are unused.
/// </summary>
public enum RoleType
{
    Owner = 0,          // 房主
    SecondOwner = 5,    // 二级房主
    Manager = 1,        // 管理员
    Member = 4
}

/// <summary>
/// OriginalNameAttribute keeps the schema spelling (TM_MAIN and so on) that Google.Protobuf uses
/// when it maps enum names, for example in JSON. The number is the value itself, so the name and
/// the number must not drift apart.
/// </summary>
public enum TaskModuleEnum
{
    [Google.Protobuf.Reflection.OriginalNameAttribute("TM_NONE")]
    TmNone = 0,  // 无
    [Google.Protobuf.Reflection.OriginalNameAttribute("TM_MAIN")]
    TmMain = 1,  // 主线任务
    [Google.Protobuf.Reflection.OriginalNameAttribute("TM_DAILY")]
    TmDaily = 2,  // 日常任务
    [Google.Protobuf.Reflection.OriginalNameAttribute("TM_ACTIVITY")]
    TmActivity = 3,  // 活动任务
    [Google.Protobuf.Reflection.OriginalNameAttribute("TM_DELUXE")]
    TmDeluxe = 4,  // 豪华房
    [Google.Protobuf.Reflection.OriginalNameAttribute("TM_ACHIEVE")]
    TmAchieve = 5,  // 成就任务
    [Google.Protobuf.Reflection.OriginalNameAttribute("TM_PASS")]
    TmPass = 6,  // 通行证
}

/// <summary>
/// Numbered 0 to 3 in the order shown. Value 0 is also what an unset field reads as in proto3.
/// </summary>
public enum TaskState  {
    [Google.Protobuf.Reflection.OriginalNameAttribute("TS_NONE")]
    TsNone = 0, // 未开启
    [Google.Protobuf.Reflection.OriginalNameAttribute("TS_TAKE")]
    TsTake = 1, // 已领取
    [Google.Protobuf.Reflection.OriginalNameAttribute("TS_COMPLETE")]
    TsComplete = 2, // 已完成
    [Google.Protobuf.Reflection.OriginalNameAttribute("TS_REWARD")]
    TsReward = 3, // 一键领取
}

public enum RoomActivityRewardPageType
{
    RoomHostRewardPage = 0,
    RoomActivityRankPage = 1
}

/// <summary>
/// Explicit ids start at 1001 with one gap: 1010 is unused. Options are matched by number, so a
/// new option needs a free id. Theme and Edit (the room's theme and role head settings) take the
/// free 1004 and 1009; AudioMode is AudioModeId under the name the settings dialog uses.
/// </summary>
public enum ShowOptions {
    RoomName = 1001,
    Naming = 1002,
    GameType = 1003,
    DaySpeakDuration = 1005,
    GrabIdentity = 1006, // 发金条
    RoomRuleDesc = 1007,
    RoomBgImg = 1008,
    LimitRating = 1011,
    RoomManagers = 1012,
    ImgCover = 1013,
    HeadImgHistory = 1014, // 头像历史记录
    RoomOffsetTop = 1015,
    HomePageMatch = 1016, // 是否匹配上首页展示
    PublishRewards = 1017, // 发布奖励
    FreeWheat = 1018, // 是否自由上麦
    AudioModeId = 1019, // 房间模式
    RoomMembers = 1020, // 房间成员限制
    OwnerWheat = 1021, // 声音上麦是否需要申请
    WolfChannelState = 1022, // 狼人频道状态
    MatchingPattern = 1023, // 小队模式
    DisableRole = 1024, // 禁言
    BgPriority = 1025, // 背景优先级
    Mode = 1026,
    BgmOption = 1027, //BGM是否开启 指南针
    Theme = 1004,
    Edit = 1009,
    AudioMode = AudioModeId,
}

/// <summary>
/// Enter084 return result.
/// </summary>
public enum SeasonReason
{
    /// <summary>
    /// 1
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("NORMAL")]
    Normal = 0,

    /// <summary>
    /// 赛季开始不了解信誉分&排位规则，该赛季自动保护1次~
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("NOT_SEASONAL_RANK_RULES")]
    NotSeasonalRankRules = 1,

    /// <summary>
    /// 赛季开始，进行了大量的游戏，赛季排位自动保护1次~
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("STAR_LIMIT")]
    StarLimit = 2,

    /// <summary>
    /// 赛季排位铂金段位，该赛季依旧保持排位，且自动保护3次~
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("RANK_HIGHEST")]
    RankHighest,

    /// <summary>
    /// 赛季开始间隔3天且排位升星低于2颗，该赛季不降级啦，加油哟！
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("EXPERIENCE_PROTECTION_STAR")]
    ExperienceProtectionStar,

    /// <summary>
    /// 赛季排位降级4次啦，，该赛季自动保护3次~
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("GUARANTEED_CREDIT_CARD")]
    GuaranteedCreditCard,

    /// <summary>
    /// 此排位赛已过期，奖励保留3天，请尽快领取~
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("OLD_SEASON")]
    OldSeason = 6,

    /// <summary>
    /// 本赛季暂无王者段位，请再接再厉哟
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("NOT_REACH_WOLF_KING")]
    NotReachWolfKing = 7,

    /// <summary>
    /// 赛季开始，进行了少量的游戏，赛季排位自动保护1次~ 
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("RANK_LOWEST")]
    RankLowest = 8,
}

/// <summary>
/// Defines the playing state enum.
/// </summary>
public enum PBPlayerReadyStateEnum
{
    /// <summary>
    /// 无状态
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("PLAY_STATE_NONE")]
    PlayStateNone = 0,

    /// <summary>
    /// 准备
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("PLAY_STATE_READY")]
    PlayStateReady = 1,
}

public static class WKChatConfig
{
    public const int HostPos = 2;
}

/// <summary>
/// Numbered by position, from None=0 to Refused=10. Each member's position is its value, so the
/// members must stay in this order.
/// </summary>
public enum WKNIMMsgLogStatus
{
    kNIMMsgLogStatusNone,
    kNIMMsgLogStatusUnread,
    kNIMMsgLogStatusRead,
    kNIMMsgLogStatusDeleted,
    kNIMMsgLogStatusSending,
    kNIMMsgLogStatusSendFailed,
    kNIMMsgLogStatusSent,
    kNIMMsgLogStatusReceipt,
    kNIMMsgLogStatusDraft,
    kNIMMsgLogStatusSendCancel,
    kNIMMsgLogStatusRefused
};

public enum WKNIMMsgLogSubStatus
{
    kNIMMsgLogSubStatusNone,
    /// <summary>
    /// Set to 20 explicitly. Played has no value of its own and takes the next one, 21. Values 1 to
    /// 19 are unnamed.
    /// </summary>
    kNIMMsgLogSubStatusNotPlaying = 20,  //语音未播放
    kNIMMsgLogSubStatusPlayed,           //语音已播放
    // A voice message's sub-status before any is set, under the names the chat cells test it by.
    kNIMMsgLogSubStatusNotDefined = kNIMMsgLogSubStatusNone,
    kNIMMsgLogSubStatusNotNotified = kNIMMsgLogSubStatusNone,
};

/// <summary>
/// Numbered by position: P2P=0, Team=1.
/// </summary>
public enum WKNIMSessionType
{
    kNIMSessionTypeP2P,         //两人聊天
    kNIMSessionTypeTeam,        //讨论组聊天，包括普通群和高级群
};

public enum WKNIMMessageType
{
    kNIMMessageTypeText,            //文本
    /// <summary>
    /// Image through File take values 1 to 6 by position.
    /// </summary>
    kNIMMessageTypeImage,
    kNIMMessageTypeAudio,
    kNIMMessageTypeVideo,
    kNIMMessageTypeLocation,
    kNIMMessageTypeNotification,    //群通知
    kNIMMessageTypeFile,
    /// <summary>
    /// Tips jumps the numbering to 10, so 7 to 9 are unnamed.
    /// </summary>
    kNIMMessageTypeTips = 10,       //提示类
    kNIMMessageTypeRobot  = 11,     //机器人回包
    kNIMMessageTypeCustom = 100,    //自定义类型，比如语音聊天室的道具之类，具体由自己定义
    kNIMMessageTypeUnknown = 1000,  //未知信息
};

/// <summary>
/// Sparse values 1, 101 and 102. Nothing between them is named.
/// </summary>
public enum WK_NEW_MSG36_SUBTYPE
{
    CHAT_TEXT = 1,
    GIFT_NORMAL_OR_BOX_TO_OTHER = 101,
    GIFT_BOX_TOSELF = 102,
}

/// <summary>
/// Every value is explicit, so the order of the list does not matter; 125, 127 and 128 come after
/// 148. C# accepts two members with the same number without an error, so a new entry must be
/// checked against every existing value.
/// </summary>
public enum WK_MsgTypeSetChannel
{
    CHARM = 1,                          // 魅力值更新
    GIFT_BOX_BARRAGE = 3,               // 砸蛋弹幕
    CHAT_ENTER = 4,                     // 进场
    FULL_SCREENGIFT = 5,                //全服广播
    GIFT_CONFESSION = 20,               //求婚礼物全服通用  (点击进入游戏)
    ROOM_TYPE_CHANGE = 21,              //修改头像  房间类型
    RoomPetStarUpgrade = 25,            //宠物升级
    PetGetExchangeGift = 26,            //宠物兑换礼物
    CHAT_ACCOUNT_KICKED_OUT = 34,
    FightRecord = 36,
    OrderSongInRoom = 39,
    WOLFINVATE = 43,
    SignTipRoom = 45,
    LUCKYMONEYRAINTEXT = 56,
    GIFT_BARRAGE = 60,                  // 礼物弹幕
    AUCTION_STATE = 64,                 //竞拍状态改变
    AUCTION_DESCRIPTION = 65,           //竞拍开始倒计时
    AUC_GIFT = 66,                      //竞拍礼物发生变化
    CHAT_WELCOME_TEAM = 72,
    WELCOME_TEAM_ENTER = 76,            // 进入团队频道时的一条欢迎语.
    LeaveTeamRoom = 78,
    SONG_INFO_IN_SONG_ROOM = 80,
    GameTruthStage = 82,                //游戏真心话: 发布问题后
    GameTruthPunishment = 83,           //游戏真心话: 惩罚后
    LUCKYMONEYRAIN = 86,                //红包雨
    TEAM_INVITATION = 87,               //来自个人频道x的组队邀请 (2倍放大银框)
    TEAM_ENTER_GAME = 89,               //xxx该成员加入了游戏 (不是聊天室内的进入)
    NATIONAL_GAME_STATE = 93,           //全国免费游戏状态改变
    RECEIVE_WHEAT_INVITE = 96,          //上麦邀请
    CHAT_SVGA = 97,                     //芳心动效 暂时弃用改用CHAT_SVGA
    NATIONAL_GAME_DATA = 98,            //全国游戏俱乐部数据广播
    NATIONAL_GAME_HUNT_INFO = 102,      //猎标状态
    NATIONAL_GAME_HUNT_DATA = 103,      //猎标数据
    LUCKYMONEYMAXPACKAGE = 107,         //全服大喇叭手气最佳
    SONG_ROOM = 117,                    //等你来唱房间
    SONG_ROOM_ERROR = 118,              //等你来唱返回错误
    WHEAT_TEXT_EMOTE = 119,
    HAS_TASK = 130,                     //任务提示cmd
    saying_preside = 136,               //每周星推官
    GiveDress = 148,
    RefreshRoomPet = 127,               //刷新宠物在房间中显示
    RoomPetUpgrade = 125,               //宠物升级了
    RoomPetNotifyCrowdPay = 128,        //通知房间师公师婆下座的消息gift/享美食
}
