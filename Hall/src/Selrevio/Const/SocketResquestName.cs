/*
 * Request names for socket traffic, gathered as string constants so every sender spells them
 * alike. Because they are const, each value is copied into calling assemblies at compile time, so
 * a changed value reaches another assembly only after it is rebuilt.
 */
namespace Selrevio.Const
{
    /// <summary>
    /// Static and holding only constants, so it has no instances and no state to manage.
    /// </summary>
    public static class SocketResquestName
    {
        public const string Login = "login";
        public const string InitList = "initlist";
        public const string Message = "message";
        public const string FleetScoreList = "fleetScoreList";
        public const string Setorder = "setorder";
        public const string Setwheat = "setwheat";
        public const string PublishFleet = "publishFleet";
        public const string PublishOper = "publishOper";
        public const string Setfleet = "setfleet";
        public const string SetLiveRec = "setLiveRec";
        public const string SetQueue = "setqueue";
        /// <summary>
        /// Its value is all lowercase, like setqueue, while later entries such as setSongPlay use
        /// camelCase; copy each spelling exactly.
        /// </summary>
        public const string QueueList = "queuelist"; // 获取歌曲列表

        // - 唱聊房
        public const string SetSongPlay = "setSongPlay";                                           // 切换歌曲
        public const string SetLrcTime = "setLrcTime";                                             // 更新进度
        public const string GetSongLrc = "getSongLrc";                                             // 获取歌词

        // - Truth游戏
        public const string InitGameTruth = "initGameTruth";                                       // 获取初始状态
        
        // ktv舞台
        public const string InitChatroomStage = "initChatroomStage";                                       // 初始化ktv房间舞台
    }
}
