using System;

namespace Selrevio.Enum
{
    /// <summary>
    /// 1 房间麦位人数变动
    /// 5 申请上麦通知
    /// 33 通道切换通知
    /// 36 房间消息(?)
    /// 37 房间消息(?)
    /// 10 队伍创建成功
    /// 11 队伍解散
    /// 12 队伍成员变动
    /// 17队伍成员变动
    /// 18 队伍列表变动
    /// 19 队伍创建
    /// </summary>
    public enum MsgType
    {
        /// <summary>
        /// The negative members are absent from the numbered list above, so keep them apart from
        /// the positive codes.
        /// </summary>
        AGORA_VOLUME = -1000,
        ERROR = -2,
        CONNECT = -1,
        LOGIN = 0,
        /// <summary>
        /// Numbers are explicit, so changing one changes which incoming code maps to the member.
        /// </summary>
        WHEATLIST = 1,
        APPLY_WHEAT = 5,
        TEAM_CREATED_SUCCEED = 10,
        TEAM_DESTROY_OR_LEAVE = 11,
        TEAM_USERS_CHANGED = 12,
        TEAM_USERS = 17,
        TEAM_INFO_LIST = 18,
        TEAM_TRY_CREATE_VERIFY = 19,
        SETCHANNEL = 33, //会改变启动界面 加入队伍界面 5v5队伍界面 channel字段存储模式
        MSG_36 = 36, //聊天系统消息
        MSG_37 = 37,//聊天动态表情
    }

    /// <summary>
    /// Phases run from -1 to 4 in play order, so keep them consecutive if code compares them
    /// numerically.
    /// </summary>
    public enum RoomPhaseType
    {
        //连接中
        Login = -1,
        //等待权限 
        Wait = 0,
        //选择英雄
        Choose = 1,
        //加载准备
        Ready = 2,
        //游戏状态
        Game = 3,
        //游戏结束状态
        End = 4,
    }

    /// <summary>
    /// 设置当前房间的音效通道
    /// </summary>
    public enum MsgTypeSetChannel
    {
        //魅力通道
        CHARM = 1,

        //开启送出礼物显示弹幕
        GIFT_BOX_BARRAGE = 3,

        //开启消息
        CHAT_ENTER = 4,

        //礼物弹幕
        GIFT_BARRAGE = 60,

        //svga特效
        CHAT_SVGA = 97,
    }

    /// <summary>
    /// 36消息下的具体类型
    /// </summary>
    public enum NEW_MSG36_SUBTYPE
    {
        /// <summary>
        /// These are subtypes under MSG_36, and their numbers are distinct from the MSG_37
        /// subtypes.
        /// </summary>
        CHAT_TEXT = 1,  //消息聊天
        GIFT_NORMAL_OR_BOX_TO_OTHER = 101,  //送别人礼物
        GIFT_BOX_TOSELF = 102   //送自己礼物
    }

    /// <summary>
    /// 37消息下的具体类型
    /// </summary>
    public enum NEW_MSG37_SUBTYPE
    {
        /// <summary>
        /// These are subtypes under MSG_37, with explicit numbers that must not be shifted.
        /// </summary>
        CHAT_IMAGE = 2, //动态表情
        ENTER_SONGROOM = 14,    //用户进入
        CHAT_UP_WHEAT = 30, //上麦广播
        CHAT_DOWN_WHEAT = 31,   //下麦广播
        CHAT_CREATE_TEAM = 38   //5V5创建队伍广播
    }

    /// <summary>
    /// With no values given, Normal is 0 and Box is 1.
    /// </summary>
    public enum GiftType
    {
        Normal,
        /// <summary>
        /// 福袋
        /// </summary>
        Box,
        /// <summary>
        /// Count equals the number of gift types, 2, and only stays right if it is kept last.
        /// </summary>
        Count,
    }

    /// <summary>
    /// Implicit values run from 0 for MySoldier to 6 for OppoAISoldier, so append new points and
    /// don't reorder.
    /// </summary>
    public enum PointType
    {
        MySoldier,
        OppoSoldier,
        Boss,
        LeftTower,
        RightTower,
        MyAISoldier,
        OppoAISoldier,
    }
    
}
