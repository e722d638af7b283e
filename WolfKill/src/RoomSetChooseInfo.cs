using Newtonsoft.Json;

/// <summary>
/// 房间设置信息
/// </summary>
public class RoomSetChooseInfo
{
    /// <summary>
    /// 唯一房间号
    /// </summary>
    [JsonProperty("cid")]
    public string Cid;

    /// <summary>
    /// 房间号
    /// </summary>
    [JsonProperty("roomId")]
    public int RoomId=0;

    /// <summary>
    /// 房间名称
    /// </summary>
    [JsonProperty("roomName")]
    public string RoomName;

    /// <summary>
    /// 房间公告
    /// </summary>
    [JsonProperty("roomNotice")]
    public string RoomNotice;

    /// <summary>
    /// 游戏模式
    /// </summary>
    [JsonProperty("gameType")]
    public int GameType=0;

    /// <summary>
    /// 房间标签
    /// </summary>
    [JsonProperty("roomTag")]
    public string RoomTag;

    /// <summary>
    /// 直播间限制
    /// </summary>
    [JsonProperty("naming")]
    public string Naming;

    /// <summary>
    /// 白天发言时间
    /// </summary>
    [JsonProperty("daySpeakDuration")]
    public int DaySpeakDuration=0;

    /// <summary>
    /// 是否允许抢身份
    /// </summary>
    [JsonProperty("grabIdentity")]
    public int GrabIdentity=0;

    /// <summary>
    /// 房间封面图
    /// </summary>
    [JsonProperty("imgCover")]
    public string ImgCover;

    /// <summary>
    /// 展示的直播间住居
    /// </summary>
    [JsonProperty("showNaming")]   
    public string ShowNaming;

    /// <summary>
    /// 房间背景图id
    /// </summary>
    [JsonProperty("roomBgImg")]
    public int RoomBgImg=0;

    /// <summary>
    /// 语音模式
    /// </summary>
    [JsonProperty("audioModeId")]
    public int AudioModeId=0;

    /// <summary>
    /// 优先杀狼面板
    /// </summary>
    [JsonProperty("killWolf")]
    public int KillWolf=0;
    
    /// <summary>
    /// 房间类型
    /// </summary>
    [JsonProperty("buildTypeId")]
    public int BuildTypeId=0;

    /// <summary>
    /// 评分限制
    /// </summary>
    [JsonProperty("limitRating")]
    public int LimitRating=0;

    /// <summary>
    /// 首页匹配
    /// </summary>
    [JsonProperty("homePageMatch")]
    public int HomePageMatch=0;

    /// <summary>
    /// 免费麦位1234
    /// </summary>
    [JsonProperty("freeWheat")]
    public int FreeWheat=0;

    /// <summary>
    /// 1~8麦位
    /// </summary>
    [JsonProperty("ownerWheat")]
    public int OwnerWheat=0;

    /// <summary>
    /// 豪华厅金币限制
    /// </summary>
    [JsonProperty("coinsRoom")]
    public int CoinsRoom=0;
    /// <summary>
    /// 金币限制
    /// </summary>

    [JsonProperty("needCoins")]
    public int needCoins=0;

    /// <summary>
    /// 狼人频道开关
    /// </summary>
    [JsonProperty("wolfChannelState")]
    public int wolfChannelState=0;

    /// <summary>
    /// 禁用的主题集合 多个以,号分割
    /// </summary>
    [JsonProperty("disableRoleIds")]
    public string disableRoleIds;

    /// <summary>
    /// 背景展示方式 0:背景图 1:背景图+皮肤主题
    /// </summary>
    [JsonProperty("bgPriority")]
    public int bgPriority=0;

    /// <summary>
    /// 局数模式
    /// </summary>
    [JsonProperty("mode")]
    public int mode=0;

    /// <summary>
    /// 1:关闭背景音乐 0:开启背景音乐
    /// </summary>
    [JsonProperty("bgmOption")]
    public int bgmOption=0;
}
