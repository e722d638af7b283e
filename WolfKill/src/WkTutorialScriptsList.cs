using System.Collections.Generic;
using Newtonsoft.Json;

//教程脚本列表

/// <summary>
/// 教程脚本
/// </summary>
public class TutorialScript {
    /// <summary>
    /// 脚本ID
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }

    /// <summary>
    /// 脚本名称
    /// </summary>
    [JsonProperty("scriptName")]
    public string scriptName { get; set; }

    /// <summary>
    /// 脚本描述
    /// </summary>
    [JsonProperty("scriptDesc")]
    public string scriptDesc { get; set; }

    /// <summary>
    /// 脚本类型
    /// </summary>
    [JsonProperty("scriptType")]
    public string scriptType { get; set; }

    /// <summary>
    /// 脚本顺序
    /// </summary>
    [JsonProperty("scriptOrder")]
    public string scriptOrder { get; set; }
}

/// <summary>
/// 教程脚本数据
/// </summary>
public class TutorialScriptData {
    /// <summary>
    /// 类型ID
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }

    /// <summary>
    /// 类型名称
    /// </summary>
    [JsonProperty("typeName")]
    public string typeName { get; set; }

    /// <summary>
    /// 类型顺序
    /// </summary>
    [JsonProperty("typeOrder")]
    public string typeOrder { get; set; }

    /// <summary>
    /// 脚本列表
    /// </summary>
    [JsonProperty("scripts")]
    public List<TutorialScript> scripts { get; set; }
}
