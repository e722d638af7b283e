/*
 * Maps the LangWangSaiMain_SignUpRoot reply: a code, a message, and data holding an int type, desc
 * text and a nested Jbs_InsufficientCreditScore object that is null when its key is absent.
 */
using Newtonsoft.Json;


public class LangWangSaiMain_SignUpRoot
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public LangWangSaiMain_SignUpData data { get; set; }
}

public class LangWangSaiMain_SignUpData
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }

    [JsonProperty("insufficientCreditScore")]
    public Jbs_InsufficientCreditScore insufficientCreditScore { get; set; }
}
