/*
 * Defines payload shapes that Newtonsoft.Json reads from message content. They are a plain
 * type/content pair, one with an added time, an extended record with gift, score and user fields,
 * an invitation record, and a grouped box-opening notice. The box-opening notice nests a list of
 * WKNimMsgExtitonOpenSendDatum, and each of those holds a list of WKUid entries, so one reply fans
 * out into boxes and per-user counts. Every class carries only data bound by JsonProperty keys.
 */
using Newtonsoft.Json;

public class WKNimMsgResponse{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

}

public class WKNimMsgAttentResponse{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

    /// <summary>
    /// An integer time value; a number past the int range makes deserialization throw.
    /// </summary>
    [JsonProperty("time")]
    public int time { get; set; }
}

/// <summary>
/// A flat record for messages with many optional fields; any key a message leaves out stays 0 or
/// null.
/// </summary>
public class WKNimMsgExtResponse
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("charm_score")]
    public int charm_score { get; set; }

    [JsonProperty("intimacy")]
    public int intimacy { get; set; }

    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("number")]
    public int number { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("price")]
    public int price { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("teacherid")]
    public int teacherid { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("teacher_name")]
    public string teacher_name { get; set; }

    [JsonProperty("treasure")]
    public int treasure { get; set; }

    [JsonProperty("group_all")]
    public int group_all { get; set; }

    [JsonProperty("tid")]
    public int tid { get; set; }
}


public class WKNimMsgExtitonOpenSendDatum
{
    [JsonProperty("box_name")]
    public string box_name { get; set; }

    [JsonProperty("box_num")]
    public int box_num { get; set; }

    [JsonProperty("box_icon")]
    public string box_icon { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("tid")]
    public int tid { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    /// <summary>
    /// List is written fully qualified because this file imports only Newtonsoft.Json; it is null
    /// when uids is absent.
    /// </summary>
    [JsonProperty("uids")]
    public System.Collections.Generic.List<WKUid> uids { get; set; }
}

public class WKNimMsgExtitonOpenSendResponse
{
    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    /// <summary>
    /// Each element is one box entry; the list is null if data is missing.
    /// </summary>
    [JsonProperty("data")]
    public System.Collections.Generic.List<WKNimMsgExtitonOpenSendDatum> data { get; set; }
}

public class WKUid
{
    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("uid")]
    public int uid { get; set; }
}




/// <summary>
/// An invitation payload; numeric ids such as cid, typeid and fid must fit in an int, or reading
/// the message throws.
/// </summary>
public class WKNimMsgInviteResponse{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("gameImg")]
    public string gameImg { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("channel_name")]
    public string channel_name { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("fid")]
    public int fid { get; set; }

    [JsonProperty("game_type")]
    public int game_type { get; set; }

    [JsonProperty("game_type_title")]
    public string game_type_title { get; set; }

    [JsonProperty("game_name")]
    public string game_name { get; set; }

    [JsonProperty("content")]    
    public string content { get; set; }

    [JsonProperty("show_title")]
    public string show_title { get; set; }

    [JsonProperty("game_area_title")]
    public string game_area_title { get; set; }

    /// <summary>
    /// Binds to string, so Newtonsoft.Json reads a JSON number sent here as its text form.
    /// </summary>
    [JsonProperty("order")]
    public string order { get; set; }

    [JsonProperty("show_desc")]
    public string show_desc { get; set; }

}
