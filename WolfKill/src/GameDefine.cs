using System.ComponentModel;
using Google.Protobuf;
using Google.Protobuf.Reflection;

/// <summary>
/// 对象类型
/// </summary>
public enum AssetPackageType
{
    /// <summary>
    /// 无类型
    /// </summary>
    [OriginalName("APT_NONE")] AptNone = 0,

    /// <summary>
    /// 道具
    /// </summary>
    [OriginalName("APT_ITEM")] AptItem = 1,

    /// <summary>
    /// 金钱
    /// </summary>
    [OriginalName("APT_MONEY")] AptMoney = 2
}

/// <summary>
/// 关注状态
/// </summary>
public enum AttentState
{
    /// <summary>
    /// 已关注
    /// </summary>
    Attent = 0,

    /// <summary>
    /// 互相关注
    /// </summary>
    AttentBack = 1,

    /// <summary>
    /// 未关注
    /// </summary>
    Attented = 2
}

/// <summary>
/// 弹幕选择类型
/// </summary>
public enum BARRAGE_MODE
{
    /// <summary>
    /// 默认弹幕枚举
    /// </summary>
    [OriginalName("BM_NONE")] BmNone = 0,

    /// <summary>
    /// 文本弹幕
    /// </summary>
    [OriginalName("BM_TEXT")] BmText = 1,

    /// <summary>
    /// Emoji弹幕
    /// </summary>
    [OriginalName("BM_EMOJI")] BmEmoji = 2,

    /// <summary>
    /// 混合弹幕
    /// </summary>
    [OriginalName("BM_MIX")] BmMix = 3
}

/// <summary>
/// 头部大小状态
/// </summary>
public enum EHeadType
{
    /// <summary>
    /// 默认
    /// </summary>
    None,

    /// <summary>
    /// 左边的
    /// </summary>
    Left,

    /// <summary>
    /// 右边的
    /// </summary>
    Right
}

/// <summary>
/// 座位状态
/// </summary>
public enum ESeatStatus
{
    /// <summary>
    /// 有人
    /// </summary>
    HasPlayer,

    /// <summary>
    /// 无人
    /// </summary>
    NoPlayer,

    /// <summary>
    /// 锁定
    /// </summary>
    Lock,
}

/// <summary>
/// VIP技能档次，平民、骑士、等
/// </summary>
public enum EVip
{
    /// <summary>
    /// 平民
    /// </summary>
    [Description("平民")] Civilian = 0,

    /// <summary>
    /// 骑士
    /// </summary>
    [Description("骑士")] Knight = 1,

    /// <summary>
    /// 男爵
    /// </summary>
    [Description("男爵")] Baron = 2,

    /// <summary>
    /// 子爵
    /// </summary>
    [Description("子爵")] Viscount = 3,

    /// <summary>
    /// 伯爵
    /// </summary>
    [Description("伯爵")] Count = 4,

    /// <summary>
    /// 侯爵
    /// </summary>
    [Description("侯爵")] Marquess = 5,

    /// <summary>
    /// 公爵
    /// </summary>
    [Description("公爵")] Duke = 6,

    /// <summary>
    /// 亲王
    /// </summary>
    [Description("亲王")] Prince = 7,

    /// <summary>
    /// 国王
    /// </summary>
    [Description("国王")] King = 8,

    /// <summary>
    /// 皇帝
    /// </summary>
    [Description("皇帝")] Emperor = 9,

    /// <summary>
    /// 玉帝
    /// </summary>
    [Description("玉帝")] JadeEmperor = 10,

    /// <summary>
    /// 天帝
    /// </summary>
    [Description("天帝")] HeavenlyEmperor = 11,

    /// <summary>
    /// 至尊
    /// </summary>
    [Description("至尊")] Supreme = 12,

    /// <summary>
    /// 尊上
    /// </summary>
    [Description("尊上")] AboveSupreme = 13,
}

/// <summary>
/// 错误码
/// </summary>
public enum ErrorCode
{
    /// <summary>
    /// 默认错误码
    /// </summary>
    [OriginalName("DEFAULT")] Default = 0,

    /// <summary>
    /// sie.down 返回
    /// </summary>
    [OriginalName("SIE_DOWN_ERROR")] SieDownError = 1,

    /// <summary>
    /// 自己下麦返回
    /// </summary>
    [OriginalName("STANDUP_ERROR")] StandupError = 2,

    /// <summary>
    /// 15分钟内被踢被踢且不能换房间
    /// </summary>
    [OriginalName("BAN_ROOM")] BanRoom = 3,

    /// <summary>
    /// 金额不足
    /// </summary>
    [OriginalName("MONEY_NOT_ENOUGH")] MoneyNotEnough = 4,

    /// <summary>
    /// 参数错误
    /// </summary>
    [OriginalName("PARAM_ILL")] ParamIll = 5,

    /// <summary>
    /// 超出信用分上限
    /// </summary>
    [OriginalName("CREDIT_OUT_LIMIT")] CreditOutLimit = 10,

    /// <summary>
    /// 每日购买次数达到上限
    /// </summary>
    [OriginalName("CREDIT_DAILY_CAN_BUY_OUT_LIMIT")]
    CreditDailyCanBuyOutLimit = 11,

    /// <summary>
    /// 未知错误码
    /// </summary>
    [OriginalName("UN_KNOW_ERROR")] UnKnowError = 999
}

/// <summary>
/// 游戏评分评价类型
/// </summary>
public enum GameRatingType
{
    /// <summary>
    /// 无任何表现
    /// </summary>
    [OriginalName("UP_NONE")] UpNone = 0,

    /// <summary>
    /// 对局结算获得
    /// </summary>
    [OriginalName("UP_GAME_END")] UpGameEnd = 1,

    /// <summary>
    /// MVP被点赞或被取消赞
    /// </summary>
    [OriginalName("UP_MVP_LIKE")] UpMvpLike = 3,

    /// <summary>
    /// 完成对局任务，这里可能是直播活动的任务
    /// </summary>
    [OriginalName("UP_GAME_TASK")] UpGameTask = 4,

    /// <summary>
    /// 赛季切换带来的积分转换
    /// </summary>
    [OriginalName("UP_SEASON_INHERIT")] UpSeasonInherit = 5,

    /// <summary>
    /// 问答竞拍评分
    /// </summary>
    [OriginalName("UP_QUESTION_AND_ANSWER")]
    UpQuestionAndAnswer = 6,
}

/// <summary>
/// 接口IJsonObject
/// </summary>
public interface IJsonObject
{
    /// <summary>
    /// json序列化
    /// </summary>
    /// <returns></returns>
    string Serialize();
}
