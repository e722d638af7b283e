using System.Collections.Generic;
using Newtonsoft.Json;

public class WKPassportResponse
{
   /// <summary>
   /// 错误码
   /// </summary>
   [JsonProperty("code")]
   public int code { get; set; }

   /// <summary>
   /// 错误消息
   /// </summary>
   [JsonProperty("message")]
   public string message { get; set; }

   /// <summary>
   /// 数据体
   /// </summary>
   [JsonProperty("data")]
   public WKPassportData data { get; set; }
}

/// <summary>
/// Reference members are null when their keys are absent. countDownTime is in seconds, so
/// TimeSpan.FromSeconds(90061) is 1 day, 1 hour, 1 minute and 1 second.
/// </summary>
public class WKPassportData
{
   /// <summary>
   /// 用户信息
   /// </summary>
   [JsonProperty("userGameInfo")]
   public PassportUserInfo userGameInfo { get; set; }

   /// <summary>
   /// 通行证级别
   /// </summary>
   [JsonProperty("userPassportLevel")]
   public int userPassportLevel { get; set; }

   /// <summary>
   /// 倒计时/s
   /// </summary>
   [JsonProperty("countDownTime")]
   public long countDownTime { get; set; }

   /// <summary>
   /// 通行证奖励列表
   /// </summary>
   [JsonProperty("passportRewards")]
   public List<PassportRewardResponse> passportRewards { get; set; }

   /// <summary>
   /// 升级通行证的配置
   /// </summary>
   [JsonProperty("passportConfigVos")]
   public List<PassportConfigVo> passportConfigVos { get; set; }

   /// <summary>
   /// 红点
   /// </summary>
   [JsonProperty("redDot")]
   public PassportRedDot redDot { get; set; }

   /// <summary>
   /// 快速升级
   /// </summary>
   [JsonProperty("fastUpLevel")]
   public FastUpLevel fastUpLevel { get; set; }

   /// <summary>
   /// 任务
   /// </summary>
   [JsonProperty("missionList")]
   public List<WKMission> missionList { get; set; }
}

/// <summary>
/// The wire key is canPuyLevel exactly as spelled. Changing the string in JsonProperty stops the
/// value from binding, and it silently stays 0.
/// </summary>
public class FastUpLevel
{
   /// <summary>
   /// 奖励
   /// </summary>
   [JsonProperty("goods")]
   public List<WKCommonRewardData> goods { get; set; }

   /// <summary>
   /// 可购等级
   /// </summary>
   [JsonProperty("canPuyLevel")]
   public int canPuyLevel { get; set; }

   /// <summary>
   /// 价格
   /// </summary>
   [JsonProperty("price")]
   public int price { get; set; }

   /// <summary>
   /// 最大可购等级
   /// </summary>
   [JsonProperty("maxLevel")]
   public int maxLevel { get; set; }
}

/// <summary>
/// For a progress fill, divide userCurLevelScore by curLevelMaxScore as floats. For example, 40 and
/// 100 give 0.4, while integer division gives 0. A curLevelMaxScore of 0 needs guarding.
/// </summary>
public class PassportUserInfo
{
   /// <summary>
   /// 用户ID
   /// </summary>
   [JsonProperty("userId")]
   public int userId { get; set; }

   /// <summary>
   /// 获取的总分
   /// </summary>
   [JsonProperty("score")]
   public int score { get; set; }

   /// <summary>
   /// 对应通行证的登记
   /// </summary>
   [JsonProperty("level")]
   public int level { get; set; }

   /// <summary>
   /// （有默认值）
   /// </summary>
   [JsonProperty("curLevelMaxScore")]
   public int curLevelMaxScore { get; set; }

   /// <summary>
   /// （有默认值）
   /// </summary>
   [JsonProperty("userCurLevelScore")]
   public int userCurLevelScore { get; set; }
}

/// <summary>
/// 每个等级包含每个称谓下面几个等级(组)
/// </summary>
public class PassportRewardResponse
{
   /// <summary>
   /// Null when absent. Each entry's passportLevel comes from the server and is not tied to list
   /// position.
   /// </summary>
   [JsonProperty("rewards")]
   public List<PassportReward> rewards { get; set; }

   /// <summary>
   /// 等级图标
   /// </summary>
   [JsonProperty("ratingIcon")]
   public string ratingIcon { get; set; }

   /// <summary>
   /// 等级名称
   /// </summary>
   [JsonProperty("ratingName")]
   public string ratingName { get; set; }

   /// <summary>
   /// 等级
   /// </summary>
   [JsonProperty("level")]
   public int level { get; set; }
}

/// <summary>
/// 每个等级
/// </summary>
public class PassportReward
{
   /// <summary>
   /// 是否上锁
   /// </summary>
   [JsonProperty("locked")]
   public int locked { get; set; }

   /// <summary>
   /// 是否可领取
   /// </summary>
   [JsonProperty("canTake")]
   public int canTake { get; set; }

   /// <summary>
   /// 章节等级
   /// </summary>
   [JsonProperty("passportLevel")]
   public int passportLevel { get; set; }

   /// <summary>
   /// 奖励
   /// </summary>
   [JsonProperty("goods")]
   public List<WKCommonRewardData> goods { get; set; }
}

/// <summary>
/// price and discount are strings and must be parsed before arithmetic. ratingScoreRate is a
/// whole-number percent: 20 means 20%, and 0 means it is not shown.
/// </summary>
public class PassportConfigVo
{
   /// <summary>
   /// 文案（有默认值）
   /// </summary>
   [JsonProperty("desc")]
   public string desc { get; set; }

   /// <summary>
   /// 通行证级别
   /// </summary>
   [JsonProperty("passportLevel")]
   public int passportLevel { get; set; }

   /// <summary>
   /// 商品ID（goodsId，不为null）
   /// </summary>
   [JsonProperty("goodsId")]
   public string goodsId { get; set; }

   /// <summary>
   /// 价格
   /// </summary>
   [JsonProperty("price")]
   public string price { get; set; }

   /// <summary>
   /// 状态（1可购买 2已购买）
   /// </summary>
   [JsonProperty("buyStatus")]
   public int buyStatus { get; set; }

   /// <summary>
   /// 折扣
   /// </summary>
   [JsonProperty("discount")]
   public string discount { get; set; }

   /// <summary>
   /// 百分率值，为0时不显示
   /// </summary>
   [JsonProperty("ratingScoreRate")]
   public int ratingScoreRate { get; set; }

   /// <summary>
   /// 通行证图片url
   /// </summary>
   [JsonProperty("passportTitleImg")]
   public string passportTitleImg { get; set; }

   /// <summary>
   /// 通行证标题（有默认值，前端需支持换行，超过4个字则字体缩小，字体颜色按设计而定）
   /// </summary>
   [JsonProperty("passportTitle")]
   public string passportTitle { get; set; }

   /// <summary>
   /// 通行证副标题（有默认值）
   /// </summary>
   [JsonProperty("passportSubTitle")]
   public string passportSubTitle { get; set; }
}

/// <summary>
/// All counts read 0 when omitted.
/// </summary>
public class PassportRedDot
{
   /// <summary>
   /// 通行证奖励
   /// </summary>
   [JsonProperty("hasPassportRewardNum")]
   public int hasPassportRewardNum { get; set; }

   /// <summary>
   /// 日常任务奖励
   /// </summary>
   [JsonProperty("hasDailyTaskRewardNum")]
   public int hasDailyTaskRewardNum { get; set; }

   /// <summary>
   /// 赛季任务奖励
   /// </summary>
   [JsonProperty("hasSeasonTaskRewardNum")]
   public int hasSeasonTaskRewardNum { get; set; }
}

/// <summary>
/// Same envelope as WKPassportResponse, but data binds to the subclass, so signPriceInfo is read
/// along with every WKPassportData field.
/// </summary>
public class WKLogicPassportResponse
{
   //<summary>
   //错误码
   //</summary>
   [JsonProperty("code")]
   public int code { get; set; }

   //<summary>
   //错误消息
   //</summary>
   [JsonProperty("message")]
   public string message { get; set; }

   //<summary>
   //数据体
   //</summary>
   [JsonProperty("data")]
   public WKLogicPassportData data { get; set; }
}
/// <summary>
/// Inherits all JsonProperty bindings of WKPassportData. Newtonsoft fills base and derived members
/// from the same JSON object.
/// </summary>
public class WKLogicPassportData : WKPassportData
{
   /// <summary>
   /// Null when the key is absent.
   /// </summary>
   [JsonProperty("signPriceInfo")]
   public LogicSignPriceInfo signPriceInfo { get; set; }
}

public class LogicSignPriceInfo
{
   /// <summary>
   /// Both values are 0 when omitted.
   /// </summary>
   [JsonProperty("costMoneyType")]
   public int costMoneyType { get; set; }

   [JsonProperty("costMoneyNum")]
   public int costMoneyNum { get; set; }
}
