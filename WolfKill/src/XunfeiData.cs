/*
 * Classes that Newtonsoft.Json fills from a nested JSON reply, one property per key. RootXunfei is
 * the top level and holds code, message, sid and data. XunfeiData holds result and status.
 * XunfeiResult holds the ws list and some integer and boolean fields. Each WXunfei holds a cw list
 * of XunfeiCw items with w and sc.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Object = System.Object;

public class XunfeiCw
{
    [JsonProperty("sc")]
    public int sc { get; set; }

    [JsonProperty("w")]
    public string w { get; set; }
}

public class XunfeiData
{
    [JsonProperty("result")]
    public XunfeiResult result { get; set; }

    [JsonProperty("status")]
    public int status { get; set; }
}

public class XunfeiResult
{
    [JsonProperty("ws")]
    public List<WXunfei> ws { get; set; }

    [JsonProperty("sn")]
    public int sn { get; set; }

    [JsonProperty("ls")]
    public bool ls { get; set; }

    [JsonProperty("bg")]
    public int bg { get; set; }

    [JsonProperty("ed")]
    public int ed { get; set; }

}

/// <summary>
/// To read a reply, deserialize it into this type. The other classes are reached through its data
/// property.
/// </summary>
public class RootXunfei
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("sid")]
    public string sid { get; set; }

    [JsonProperty("data")]
    public XunfeiData data { get; set; }
}


public class WXunfei
{
    [JsonProperty("bg")]
    public int bg { get; set; }

    [JsonProperty("cw")]
    public List<XunfeiCw> cw { get; set; }
}
