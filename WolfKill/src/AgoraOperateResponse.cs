/*
 * Three small Newtonsoft.Json models: an error code with message, one message string, and integer
 * vol and vad readings.
 */
using Newtonsoft.Json;


public class AgoraOperateResponse {
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }
}

public class SignTipData {
    [JsonProperty("msg")]
    public string msg { get; set; }
}

/// <summary>
/// Uses public fields, not properties; Newtonsoft.Json binds both.
/// </summary>
public class VolumeData {
    [JsonProperty("vol")]
    public int vol;

    [JsonProperty("vad")]
    public int vad;
}
