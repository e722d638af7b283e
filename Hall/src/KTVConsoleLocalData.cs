/*
 * JSON-saved KTV console settings: the player and voice volumes, plus the in-ear monitor switch
 * and its volume, stored under the field names.
 */
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class KTVConsoleLocalData
{
    [JsonProperty("BGMVolume")]
    public float BGMVolume;          //播放器音量  例如人生曲折离奇
    [JsonProperty("PersonVolume")]
    public float PersonVolume;       // [ktv] 声浪  
    [JsonProperty("EarInIsOpen")]
    public bool EarInIsOpen;         //是否打开耳返（可以听到自己麦克风实时输入）
    [JsonProperty("EarInVolume")]
    public float EarInVolume;        // [音频系统] 耳返音量 （麦克风实时输入到耳机的音量）  
}
