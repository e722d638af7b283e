/*
 * Json.NET shapes for daily tasks. DailyTaskResponse wraps DailyTask_data, which has its own
 * result, msg and success fields and a list of DailyTask_UserTask entries. DailyTaskRewardResponse
 * is a separate reply whose data is a list of WKCommonRewardData. Task goodsSet lists use the same
 * element type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class DailyTask_UserTask
{
    [JsonProperty("taskId")]
    public int taskId { get; set; }
    [JsonProperty("taskIcon")]
    public object taskIcon { get; set; }
    [JsonProperty("taskName")]
    public string taskName { get; set; }
    [JsonProperty("taskDesc")]
    public string taskDesc { get; set; }
    [JsonProperty("taskLevel")]
    public int taskLevel { get; set; }
    [JsonProperty("taskScore")]
    public int taskScore { get; set; }
    /// <summary>
    /// curProgress and totalProgress are independent integers. A ratio built from them, such as 3
    /// of 5 giving 0.6, divides by zero when totalProgress is 0.
    /// </summary>
    [JsonProperty("curProgress")]
    public int curProgress { get; set; }
    [JsonProperty("totalProgress")]
    public int totalProgress { get; set; }
    [JsonProperty("goodsSet")]
    public List<WKCommonRewardData> goodsSet { get; set; }
    /// <summary>
    /// A single string rather than a list, so any splitting is left to the reader.
    /// </summary>
    [JsonProperty("gameTypes")]
    public string gameTypes { get; set; }
    [JsonProperty("appId")]
    public int appId { get; set; }
    [JsonProperty("taskStatus")]
    public int taskStatus { get; set; }
}

public class DailyTask_data
{
    [JsonProperty("result")]
    public int result { get; set; }
    [JsonProperty("msg")]
    public string msg { get; set; }
    [JsonProperty("frestTicket")]
    public int frestTicket { get; set; }
    /// <summary>
    /// Null when absent, so check it before counting tasks.
    /// </summary>
    [JsonProperty("userTasks")]
    public List<DailyTask_UserTask> userTasks { get; set; }
    [JsonProperty("success")]
    public bool success { get; set; }
}

public class DailyTaskResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public DailyTask_data data { get; set; }
}

public class DailyTaskRewardResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    /// <summary>
    /// A bare list under data, with no wrapper object and no success flag of its own.
    /// </summary>
    [JsonProperty("data")]
    public List<WKCommonRewardData> data { get; set; }
}
