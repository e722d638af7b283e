using LitJson;
using Newtonsoft.Json;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;

/// <summary>
/// Field names can change freely; the JsonProperty keys fix the stored JSON format.
/// </summary>
public class ChorusLocalRecordData
{
    /// <summary>
    /// 背景音乐音量
    /// </summary>
    [JsonProperty("BGMVolume")]
    public float BGMVolume;

    /// <summary>
    /// 录制类型 是原唱还是伴唱
    /// </summary>
    [JsonProperty("Origin")]
    public int Origin;
}
