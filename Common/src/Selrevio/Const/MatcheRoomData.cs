/*
 * Holds the room's string constants: one event name for the native back button, and the request
 * names used in room JSON messages over the socket. Since these are const, their values are
 * compiled into each caller, so callers in other assemblies keep old values until they are
 * rebuilt.
 */
using Selrevio.Enum;
using UnityEngine;

namespace Selrevio.Const
{
    /// <summary>
    /// 系统处理触屏事件类
    /// </summary>
    public static class NativeSystemTouchEvent
    {
        public const string BackBtnEvent = "NativeBackBtnEvent";
    }

    /// <summary>
    /// 房间解析的Json名称
    /// </summary>
    public static class SocketResquestName
    {
        /// <summary>
        /// 用户登陆
        /// </summary>
        public const string Login = "login";
        
        /// <summary>
        /// 开始初始化队伍
        /// </summary>
        public const string InitList = "initlist";
    
        /// <summary>
        /// 消息
        /// </summary>
        public const string Message = "message";
        
        /// <summary>
        /// Values mix all-lowercase forms such as setorder and camelCase forms such as setLiveRec,
        /// so copy each value exactly as written rather than deriving it from the constant name.
        /// </summary>
        public const string Setorder = "setorder";
        
        
        /// <summary>
        /// 上下麦
        /// </summary>
        public const string Setwheat = "setwheat";
        
        /// <summary>
        /// 发布打野
        /// </summary>
        public const string PublishFleet = "publishFleet";
        
        /// <summary>
        /// 小船鼓舞
        /// </summary>
        public const string PublishOper = "publishOper";
        
        public const string Setfleet = "setfleet";
        
        public const string SetLiveRec = "setLiveRec";

        // Hall's copy adds these.
        public const string FleetScoreList = "fleetScoreList";
        /// <summary>
        /// Both queue names are all lowercase.
        /// </summary>
        public const string SetQueue = "setqueue";
        public const string QueueList = "queuelist"; // 获取歌曲列表

        // - 唱聊房
        public const string SetSongPlay = "setSongPlay";                                           // 切换歌曲
        /// <summary>
        /// The chat-song room entries all use camelCase values.
        /// </summary>
        public const string SetLrcTime = "setLrcTime";                                             // 更新进度
        public const string GetSongLrc = "getSongLrc";                                             // 获取歌词

        // - Truth游戏
        public const string InitGameTruth = "initGameTruth";                                       // 获取初始状态
        
        // ktv舞台
        public const string InitChatroomStage = "initChatroomStage";                                       // 初始化ktv房间舞台
    }
}
