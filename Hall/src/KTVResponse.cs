/// <summary>
/// Defines Newtonsoft.Json targets for karaoke room state. KTVBaseDataResponse wraps an error code,
/// a message and a KTVBaseData, which nests the current KTVSongInfo and a KTVSettlementSongInfo.
/// These types use public fields rather than properties, and Newtonsoft.Json fills those the same
/// way. KTVResponse itself declares no members.
/// </summary>
public class KTVResponse
{
    
}
public class KTVBaseDataResponse
{
    [Newtonsoft.Json.JsonProperty("error")]
    public int error;

    [Newtonsoft.Json.JsonProperty("error_msg")]
    public string error_msg;

    [Newtonsoft.Json.JsonProperty("data")]
    public KTVBaseData data;
}

public class KTVBaseData
{
    [Newtonsoft.Json.JsonProperty("song_info")]
    public KTVSongInfo song_info;

    [Newtonsoft.Json.JsonProperty("settlement_song_info")]
    public KTVSettlementSongInfo settlement_song_info;

    [Newtonsoft.Json.JsonProperty("score_switch")]
    public int score_switch;

    [Newtonsoft.Json.JsonProperty("original_switch")]
    public int original_switch;

    [Newtonsoft.Json.JsonProperty("stage")]
    public int stage;

    /// <summary>
    /// The user ids in this class are long, while KTVSongInfo.uid is a string, so convert one side
    /// before comparing them.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("robot_uid")]
    public long robot_uid;

    [Newtonsoft.Json.JsonProperty("bgm_host_uid")]
    public long bgm_host_uid;

    [Newtonsoft.Json.JsonProperty("bgm_player_uid")]
    public long bgm_player_uid;

    [Newtonsoft.Json.JsonProperty("sub_channel")]
    public string sub_channel;

    [Newtonsoft.Json.JsonProperty("sub_channel_key")]
    public string sub_channel_key;

    [Newtonsoft.Json.JsonProperty("bgm_host_channel_key")]
    public string bgm_host_channel_key;

    [Newtonsoft.Json.JsonProperty("uid")]
    public long uid;

    [Newtonsoft.Json.JsonProperty("countdown")]
    public int countdown;
}

public class KTVSongInfo
{
    [Newtonsoft.Json.JsonProperty("order_id")]
    public int order_id;

    [Newtonsoft.Json.JsonProperty("song_code")]
    public string song_code;

    [Newtonsoft.Json.JsonProperty("name")]
    public string name;

    [Newtonsoft.Json.JsonProperty("singer")]
    public string singer;

    [Newtonsoft.Json.JsonProperty("uid")]
    public string uid;

    [Newtonsoft.Json.JsonProperty("nickname")]
    public string nickname;

    /// <summary>
    /// The field is named avatar but is bound to the JSON key nickavatarname. Renaming the field
    /// changes nothing, but editing the key string changes which value is read.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("nickavatarname")]
    public string avatar;

    /// <summary>
    /// duration, score and progress are kept as text, so callers must parse them before doing any
    /// arithmetic.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("duration")]
    public string duration;

    [Newtonsoft.Json.JsonProperty("score")]
    public string score;

    [Newtonsoft.Json.JsonProperty("lyric_url")]
    public string lyric_url;

    [Newtonsoft.Json.JsonProperty("song_url")]
    public string song_url;

    [Newtonsoft.Json.JsonProperty("progress")]
    public string progress;
}

/// <summary>
/// This class has no members, so any JSON object mapped here yields an empty instance and its
/// contents are dropped.
/// </summary>
public class KTVSettlementSongInfo
{
    
}
