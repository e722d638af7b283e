using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 任务列表
/// </summary>
public class WKMissionListResponse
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
    public List<WKMission> data { get; set; }

}

/// <summary>
/// 任务数据
/// </summary>
public class WKMissionDataResponse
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
    public WKMission data { get; set; }

}

/// <summary>
/// Convert to float before dividing currProgress by totalProgress. Integer division truncates, so 3
/// / 10 gives 0, while 3f / 10 gives 0.3. A totalProgress of 0, which is also the value when the
/// key is missing, throws DivideByZeroException in integer division and gives NaN or infinity in
/// float. goods is null when absent.
/// </summary>
public class WKMission
{
    /// <summary>
    /// 活动sn
    /// </summary>
    [JsonProperty("actSn")]
    public int actSn { get; set; }

    /// <summary>
    /// 活动类型
    /// (1.勋章,2.赛季(需废弃),3.课程每日任务(需废弃),4.课程周任务(需废弃),5.课程阶段任务(需废弃),
    /// 6.4月勋章 新服兑换商店(配置表kSwitch扩展字段) 7.新手村新服课程(配置表扩展字段)
    /// 8.入门课程(需废弃)  9.基础公式课程(需废弃)人群拆分与基础公式
    /// 10.全勤任务 11.勋章升级 12.全周期任务)
    /// </summary>
    [JsonProperty("actType")]
    public int actType { get; set; }

    /// <summary>
    /// 任务描述
    /// </summary>
    [JsonProperty("missionComment")]
    public string missionComment { get; set; }

    /// <summary>
    /// 任务名称
    /// </summary>
    [JsonProperty("name")]
    public string name { get; set; }

    /// <summary>
    /// 任务sn
    /// </summary>
    [JsonProperty("sn")]
    public int sn { get; set; }

    /// <summary>
    /// 当前进度
    /// </summary>
    [JsonProperty("currProgress")]
    public int currProgress { get; set; }

    /// <summary>
    /// 任务状态(0.不可领取,1.可领取,2.已领取)
    /// </summary>
    [JsonProperty("status")]
    public int status { get; set; }

    /// <summary>
    /// 奖品
    /// </summary>
    [JsonProperty("goods")]
    public List<WKCommonRewardData> goods { get; set; }

    /// <summary>
    /// 总进度
    /// </summary>
    [JsonProperty("totalProgress")]
    public int totalProgress { get; set; }
}
