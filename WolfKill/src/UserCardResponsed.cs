/*
 * JSON models for a user card reply: an error code and message, a list of Datum items, a type, a
 * list of labels each pairing an id with a name, and two int flags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class UserCardLabel {
    [JsonProperty("label_id")]
    public int label_id { get; set; }

    [JsonProperty("label_name")]
    public string label_name { get; set; }
}

public class UserCardResponsedData {
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("data")]
    public List<Datum> data { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("label_list")]
    public List<UserCardLabel> label_list { get; set; }

    [JsonProperty("is_invite")]
    public int is_invite { get; set; }

    [JsonProperty("is_wheatinvite")]
    public int is_wheatinvite { get; set; }
}
