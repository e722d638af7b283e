/*
 * Numeric codes for socket messages, split into four enums. MsgType holds the top-level codes.
 * MsgTypeSetChannel holds a second, separate numbering. NEW_MSG36_SUBTYPE and NEW_MSG37_SUBTYPE
 * are named after MSG_36 and MSG_37. All values are explicit, so reordering members leaves every
 * number unchanged. The same int can name different things in different enums, so a raw number has
 * to be read against the right one.
 */
using System;
namespace Selrevio.Enum
{
    /// <summary>
    /// Top-level codes, explicit and sparse; casting an incoming int that matches no member still
    /// succeeds and yields an unnamed value, which a switch sends to its default branch.
    /// </summary>
    public enum MsgType 
    {
        /// <summary>
        /// Set far below every other code, at -1000, so it cannot overlap the small codes around
        /// zero.
        /// </summary>
        AGORA_VOLUME        = -1000,    // 声网音量

        /// <summary>
        /// ERROR and CONNECT sit below LOGIN at 0; CONNECT's -1 equals CommonMsgType.CONNECT.
        /// </summary>
        ERROR               = -2,
        CONNECT             = -1,
        LOGIN               = 0,
        WHEATLIST           = 1,
        DOWN_WHEAT          = 3,
        APPLY_WHEAT         = 5,
        TEAM_CREATED_SUCCEED_OR_UP_WHEAT = 10,
        TEAM_DESTROY_OR_LEAVE = 11,
        TEAM_USERS_CHANGED  = 12,
        TEAM_USERS          = 17,
        TEAM_INFO_LIST = 18,
        TEAM_TRY_CREATE_VERIFY = 19,
        TEAM_UPDATE_ONE = 20,
        SETCHANNEL          = 33,

        MSG_34              = 34,

        MSG_35 = 35,                                // 订阅消息endmic结束通知、主播歌曲就绪通知
        MSG_36              = 36,                   // 订阅消息文字、礼物
        MSG_37              = 37,                   // 订阅消息参数

        MSG_38 = 38,                                // 订阅消息进入房间通知
        /// <summary>
        /// Same number, 100, as NEW_MSG37_SUBTYPE.SINGER_VOLUME; the two enums are separate types,
        /// so the shared value causes no conflict.
        /// </summary>
        SINGER_VOLUME = 100,                        // 订阅消息唱聊房歌手音量
    }

    /// <summary>
    /// Its own numbering, apart from MsgType: 5, 20, 34 and 36 appear in both enums under different
    /// names, so an int must be read as one enum or the other.
    /// </summary>
    public enum MsgTypeSetChannel
    {
        CHARM = 1,
        GIFT_BOX_BARRAGE = 3,
        CHAT_ENTER = 4 ,
        FULL_SCREENGIFT = 5,
         GIFT_CONFESSION = 20,
        ROOM_TYPE_CHANGE = 21,
         RoomPetStarUpgrade = 25,
         PetGetExchangeGift = 26,
         CHAT_ACCOUNT_KICKED_OUT = 34,
         FightRecord = 36,
         OrderSongInRoom = 39,
         WOLFINVATE = 43  ,
         SignTipRoom = 45,
         LUCKYMONEYRAINTEXT = 56,
         GIFT_BARRAGE = 60,
        AUCTION_STATE = 64,
        AUCTION_DESCRIPTION = 65,
        AUC_GIFT = 66, 

    H5_Result = 70,                             // h5发返回结果

        CHAT_WELCOME_TEAM = 72,                 // 组队房的欢迎语,
        WELCOME_TEAM_ENTER= 76,                 // 组队房中语音厅用户信息变更,
        LeaveTeamRoom=78,   // 超时离开

    SONG_INFO_IN_SONG_ROOM = 80,                                                                // 聊天室播放歌曲通知下麦
        GameTruthStage = 82,
        GameTruthPunishment = 83,
        LUCKYMONEYRAIN = 86,                             //聊天室红包雨
    TEAM_INVITATION = 87,                           // 游戏邀请
    TEAM_ENTER_GAME = 89,                           // 游戏进入          
    NATIONAL_GAME_STATE = 93,                       // 全民游戏状态通知
        
        RECEIVE_WHEAT_INVITE = 96,                          // 抱人上麦推送

        CHAT_SVGA = 97,                                         // 聊天室SVGA,
        NATIONAL_GAME_DATA = 98,

        NATIONAL_GAME_HUNT_INFO = 102,




        NATIONAL_GAME_HUNT_DATA = 103,



        LUCKYMONEYMAXPACKAGE = 107,               // 抢了红包的消息数据
            
        CHORUS_ROOM = 108,
        SONG_ROOM = 117,                                                                 // Socket INFO房间
        SONG_ROOM_ERROR = 118,                                                     // 歌单操作，由多人拍板删除歌单错误
        WHEAT_TEXT_EMOTE = 119,                                                      // 发表情

        HAS_TASK = 130,                                                               // 房主-任务发布中
        saying_preside = 136,                                                        // 展示对聊房主文案

        GiveDress = 148,                                                              // 赠送装扮 聊天室弹幕
        /// <summary>
        /// Declared out of numeric order: 127 comes after 148, with 125 and 128 after that; source
        /// order does not change any value.
        /// </summary>
        RefreshRoomPet = 127,

        //局内宠物升级
        RoomPetUpgrade = 125,
        RoomPetNotifyCrowdPay = 128,

        //对战
        PKEnter = 132,
        CreateMiniGame = 150,
        OverMiniGame = 151,
        QuitMiniGame = 154,
        MiniGameStatus = 155,
        PKScore = 161,
        PKResult = 162,
        PKCD = 165,
        PKPlayerRank = 166,
        // Room messages the room module takes and leaves alone; no file gives their numbers,
        // so they stand apart from the known ones.
        RoomLikeMax = 1001,
        /// <summary>
        /// These values run from 1002 to 1014 without gaps, following RoomLikeMax at 1001.
        /// </summary>
        RoomMicLikeMax = 1002,
        RoomLikeReset = 1003,
        RoomMicLikeReset = 1004,
        RoomInfoNeedUpdateNoticeMicStatus = 1005,
        RoomUpdateInfoNoticeMicStatus = 1006,
        MatchMockUp = 1007,
        RoomDrinkingGame = 1008,
        ChargersWalk = 1009,
        RoomFireworksShow = 1010,
        RoomFireworks = 1011,
        RoomPetCommonGifts = 1012,
        GiveFriendsOrderSong = 1013,
        RoomOrderSongTag = 1014,
    }

    /// <summary>
    /// Named after MSG_36; values jump from 1 to 101, and 101 appears again as GIFT_RECEIVED in the
    /// separate MSG_37 enum.
    /// </summary>
    public enum NEW_MSG36_SUBTYPE 
    {
        CHAT_TEXT = 1 ,
        GIFT_NORMAL_OR_BOX_TO_OTHER = 101,
        GIFT_BOX_TOSELF = 102,
    }

    /// <summary>
    /// Named after MSG_37; sparse values from 2 to 101, with SINGER_VOLUME at 100 matching
    /// MsgType.SINGER_VOLUME.
    /// </summary>
    public enum NEW_MSG37_SUBTYPE 
    { 
        CHAT_IMAGE = 2,                                                             // 图片，
        ENTER_SONGROOM = 14,
        CHAT_UP_WHEAT = 30,
        CHAT_DOWN_WHEAT = 31,
        CHAT_CREATE_TEAM = 38,                                              // 创建组队房
        SONG_PROCESS = 61,
        SINGER_VOLUME = 100,                                                 // 单麦歌手音量
        GIFT_RECEIVED=101

    }
 
  
    
}
