/*
 * Defines Newtonsoft.Json targets for chat-room star and lottery payloads. GetChatRoomStar wraps
 * an error code and a RoomStarData, which nests a RoomStarUserInfo and a RoomStarRoomInfo.
 * GetChatRoomLotteryCriticalLog and CriticalLogService are flat records of their own. A value is
 * filled only when its JsonProperty key matches the wire name exactly.
 */
using Newtonsoft.Json;

public class GetChatRoomLotteryCriticalLog
{
    [JsonProperty("userinfo")] 
    public CriticalLogUserinfo userinfo { get; set; }

    /// <summary>
    /// starStr and timeStr arrive as text, and this class does no formatting or parsing of them.
    /// </summary>
    [JsonProperty("starStr")]
    public string starStr { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }

    [JsonProperty("chatroomTitle")]
    public string chatroomTitle { get; set; }

    [JsonProperty("awardTitle")]
    public string awardTitle { get; set; }

    [JsonProperty("timeStr")]
    public string timeStr { get; set; }
}

public class CriticalLogService
{
    [JsonProperty("dtid")]
    public string dtid { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    /// <summary>
    /// grading and price are non-nullable ints, so a missing key reads as 0. An explicit JSON null
    /// here makes deserialization throw instead of falling back to a default.
    /// </summary>
    [JsonProperty("grading")]
    public int grading { get; set; }

    [JsonProperty("sid")]
    public string sid { get; set; }

    [JsonProperty("price")]
    public int price { get; set; }

    [JsonProperty("unit")]
    public string unit { get; set; }
}

public class RoomStarData
{
    [JsonProperty("max_star")]
    public int max_star { get; set; }

    [JsonProperty("star")]
    public int star { get; set; }

    [JsonProperty("award_star")]
    public int award_star { get; set; }

    [JsonProperty("new_star")]
    public int new_star { get; set; }

    [JsonProperty("new_award_star")]
    public int new_award_star { get; set; }

    [JsonProperty("h5_url")]
    public string h5_url { get; set; }

    [JsonProperty("h5_url_new")]
    public string h5_url_new { get; set; }

    [JsonProperty("pc_url_new")]
    public string pc_url_new { get; set; }

    [JsonProperty("h5_url_lottery")]
    public string h5_url_lottery { get; set; }

    [JsonProperty("go_award_img")]
    public string go_award_img { get; set; }

    /// <summary>
    /// starup_time is an int, so a value outside the Int32 range makes deserialization fail.
    /// </summary>
    [JsonProperty("starup_time")]
    public int starup_time { get; set; }

    [JsonProperty("show_star")]
    public int show_star { get; set; }

    [JsonProperty("h5_popup_type")]
    public int h5_popup_type { get; set; }
    
    [JsonProperty("user_info")]
    public RoomStarUserInfo user_info { get; set; }
    
    [JsonProperty("room_info")]
    public RoomStarRoomInfo room_info { get; set; }
    
    [JsonProperty("is_open_room_pet")]
    public bool is_open_room_pet { get; set; }
}

public class RoomStarRoomInfo
{
    [JsonProperty("cid")]
    public int cid { get; set; }
    
    [JsonProperty("title")]
    public string title { get; set; }
    
    [JsonProperty("img_cover")]
    public string img_cover { get; set; }
}

public class GetChatRoomStar
{
    /// <summary>
    /// data is null when the payload has no data key or carries null there, so check data as well
    /// as error before reading nested fields.
    /// </summary>
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("data")]
    public RoomStarData data { get; set; }
}
