/*
 * Declares the JinBiaoSaiTXZ shapes that Newtonsoft.Json fills: a season list, a single task and a
 * task list, each under the code/message/data envelope. JinBiaoSaiTXZ_TaskReward and
 * JinBiaoSaiTXZ_TaskList differ only in whether data holds one JinBiaoSaiTXZ_TaskData or a list of
 * them, so one task type serves both responses.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class JinBiaoSaiTXZ_RootResponse
{
    [JsonProperty("code")] public int code {get; set;}

    [JsonProperty("message")] public string message {get; set;}

    [JsonProperty("data")] public List<JinBiaoSaiTXZ_SeasonData> data {get; set;}
}

public class JinBiaoSaiTXZ_SeasonData
{
    [JsonProperty("seasonId")] public int seasonId {get; set;}

    [JsonProperty("seasonName")] public string seasonName {get; set;}

    [JsonProperty("seasonIcon")] public string seasonIcon {get; set;}
    
    [JsonProperty("seasonSvgaIcon")] public string seasonSvgaIcon {get; set;}

    [JsonProperty("seasonUrl")] public string seasonUrl {get; set;}
    
    [JsonProperty("redDot")] public bool redDot {get; set;}
}

public class JinBiaoSaiTXZ_TaskReward
{
    [JsonProperty("code")] public int code {get; set;}

    [JsonProperty("message")] public string message {get; set;}

    [JsonProperty("data")] public JinBiaoSaiTXZ_TaskData data {get; set;}
}

public class JinBiaoSaiTXZ_TaskData
{
    [JsonProperty("taskId")] public int taskId{get; set;}

    /// <summary>
    /// taskIcon is object, so it keeps any JSON shape (null, a boxed primitive, a JObject or a
    /// JArray) and needs a type check before use.
    /// </summary>
    [JsonProperty("taskIcon")] public object taskIcon{get; set;}

    [JsonProperty("taskName")] public string taskName{get; set;}

    [JsonProperty("taskDesc")] public string taskDesc{get; set;}

    [JsonProperty("taskLevel")] public int taskLevel{get; set;}

    [JsonProperty("taskScore")] public int taskScore{get; set;}

    /// <summary>
    /// curProgress and totalProgress are separate ints, so a completion ratio must be computed in
    /// floating point: 3 / 5 in int arithmetic gives 0, while 3.0 / 5 gives 0.6. A totalProgress of
    /// 0 needs its own check before dividing.
    /// </summary>
    [JsonProperty("curProgress")] public int curProgress{get; set;}

    [JsonProperty("totalProgress")] public int totalProgress{get; set;}

    [JsonProperty("cycleType")] public int cycleType{get; set;}

    [JsonProperty("canRecCount")] public int canRecCount{get; set;}

    [JsonProperty("goodsSet")] public List<WKCommonRewardData> goodsSet{get; set;}

    /// <summary>
    /// gameTypes is a single string rather than a list, so any set of game types it carries must be
    /// split by the code that reads it.
    /// </summary>
    [JsonProperty("gameTypes")] public string gameTypes{get; set;}

    [JsonProperty("appId")] public int appId{get; set;}

    [JsonProperty("taskStatus")] public int taskStatus{get; set;}
}

public class JinBiaoSaiTXZ_TaskList
{
    [JsonProperty("code")] public int code {get; set;}

    [JsonProperty("message")] public string message {get; set;}

    [JsonProperty("data")] public List<JinBiaoSaiTXZ_TaskData> data {get; set;}
}
