/*
 * Models a dress-up catalogue response for Newtonsoft.Json. PersonalDressRootResponse holds an
 * error code and a PersonalDressData. That data carries navigation entries (PersonalDressNav) and
 * item entries (PersonalDressListData), and each item lists its RenewMoney options.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class PersonalDressNav
{
    [JsonProperty("type")]
    public string type { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("pay_id")]
    public int pay_id { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }
    
    [JsonProperty("reddot")]
    public bool reddot { get; set; }
}

public class PersonalDressData
{
    [JsonProperty("nav")]
    public List<PersonalDressNav> nav { get; set; }

    [JsonProperty("list")]
    public List<PersonalDressListData> list { get; set; }
}

public class PersonalDressListData
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("uname")]
    public string uname { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    /// <summary>
    /// ctime is typed as object, so it keeps whatever JSON token arrives, while etime beside it is
    /// an int. Check the runtime type before using ctime.
    /// </summary>
    [JsonProperty("ctime")]
    public object ctime { get; set; }

    [JsonProperty("renew")]
    public int renew { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("etime")]
    public int etime { get; set; }

    [JsonProperty("pick")]
    public int pick { get; set; }

    [JsonProperty("timeout")]
    public int timeout { get; set; }

    /// <summary>
    /// permanent, timeout and pick are ints, so a missing key reads as 0, the same as an explicit
    /// 0.
    /// </summary>
    [JsonProperty("permanent")]
    public int permanent { get; set; }

    [JsonProperty("timelength")]
    public int timelength { get; set; }

    /// <summary>
    /// renewMoneys is null when its key is absent, so null-check it before iterating.
    /// </summary>
    [JsonProperty("renewMoneys")]
    public List<RenewMoney> renewMoneys { get; set; }
}

public class RenewMoney
{
    [JsonProperty("id")]
    public int id { get; set; }

    /// <summary>
    /// diamond is an int here, unlike the long diamond in MyUserInfoResponse.
    /// </summary>
    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("days")]
    public int days { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }
}

public class PersonalDressRootResponse
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("data")]
    public PersonalDressData data { get; set; }
}
