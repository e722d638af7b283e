/*
 * Wraps a filter reply: error and error_msg report the status, and data holds the returned text
 * with two integer flags.
 */
using Newtonsoft.Json;

//屏蔽词返回数据
public class WKMsgFilterData
{
    [JsonProperty("text")]
    public string text { get; set; }

    [JsonProperty("tips")]
    public int tips { get; set; }

    [JsonProperty("check")]
    public int check { get; set; }
}
//屏蔽词返回包
public class WKMsgFilterResponse
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("data")]
    public WKMsgFilterData data { get; set; }
}
