using System;
using Newtonsoft.Json;

/// <summary>
/// 大厅 模型
/// </summary>

[Serializable]
public class ThreeDayPackageRoot
{
    /// <summary>
    /// Same envelope as the other responses; read data only after checking it for null.
    /// </summary>
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public ThreeDayPackageData data { get; set; }
}

/// <summary>
/// Lobby entry data. showState and redDot default to false when absent, so such a reply reads as
/// not shown and with no red dot.
/// </summary>
[Serializable]
public class ThreeDayPackageData
{
    /// <summary>
    /// 活动配置id
    /// </summary>
    [JsonProperty("configId")]
    public int configId { get; set; }
    /// <summary>
    /// 红点状态，是否展示红点。bool类型，true/false
    /// </summary>
    [JsonProperty("redDot")]
    public bool redDot { get; set; }
    /// <summary>
    /// icon，入口展示图片
    /// </summary>
    [JsonProperty("icon")]
    public string icon { get; set; }
    /// <summary>
    /// 动画icon，入口播放动画时的图片
    /// </summary>
    [JsonProperty("iconSvga")]
    public string iconSvga { get; set; }
    /// <summary>
    /// 控制活动是否展示。bool类型。true/false
    /// </summary>
    [JsonProperty("showState")]
    public bool showState { get; set; }
}
