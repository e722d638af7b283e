/*
 * Describes the JSON shapes of a room-extend query reply for Newtonsoft.Json.
 * SelectRoomExtendResponse wraps a code, a message and a SelectRoomExtendInfo payload. The other
 * classes hold desk settings, match switches, a game type and an image attachment. Each class only
 * carries data: members are bound through JsonProperty keys, and keys the reply omits leave a
 * member at 0, false or null.
 */
using Newtonsoft.Json;

public class BossCreateDeskInfoBySelectRoomExtend
{
    // 房间名称
    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("deskType")]
    public int deskType { get; set; }

    [JsonProperty("moneyType")]
    public int moneyType { get; set; }
    
    [JsonProperty("isPushMoney")]
    public bool isPushMoney { get; set; }

    [JsonProperty("totalMoney")]
    public int totalMoney { get; set; }

    [JsonProperty("rewardsRound")]
    public int rewardsRound { get; set; }

    [JsonProperty("rewardsUserId")]
    public int rewardsUserId { get; set; }

    [JsonProperty("isOwner")]
    public bool isOwner { get; set; }

    [JsonProperty("createUserId")]
    public int createUserId { get; set; }

    [JsonProperty("moneyVersion")]
    public int moneyVersion { get; set; }

    /// <summary>
    /// Read as a nested object; it is null when the key is absent or sent as null.
    /// </summary>
    [JsonProperty("rewardInfoConfig")]
    public RewardInfoConfigBySelectRoomExtend rewardInfoConfig { get; set; }

    // 解散房间文案
    [JsonProperty("destroyDesc")]
    public string destroyDesc { get; set; }
    
    // 房间分级
    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }
    
    // 房间分级名字
    [JsonProperty("roomLevelName")]
    public string roomLevelName { get; set; }
    
    // 算分值
    [JsonProperty("roomScore")]
    public int roomScore { get; set; }

    /// <summary>
    /// Declared as long, unlike the int fields, so values past the 32-bit range still deserialize;
    /// an int here would throw on such input.
    /// </summary>
    [JsonProperty("expTime")]
    public long expTime { get; set; }
}

public class RoomMatchInfoBySelectRoomExtend
{
    /// <summary>
    /// Declared as object, so Newtonsoft.Json stores whatever the reply sends: a whole number
    /// becomes a boxed long, text becomes a string, and an object or array becomes a JToken.
    /// Casting the boxed long straight to int throws InvalidCastException.
    /// </summary>
    [JsonProperty("id")]
    public object id { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    /// <summary>
    /// These switches bind to int rather than bool, so code that tests them compares numbers; an
    /// absent key reads as 0.
    /// </summary>
    [JsonProperty("hideUserInfo")]
    public int hideUserInfo { get; set; }

    [JsonProperty("hideUserHead")]
    public int hideUserHead { get; set; }

    [JsonProperty("unableSendGift")]
    public int unableSendGift { get; set; }

    [JsonProperty("seatShuffle")]
    public int seatShuffle { get; set; }

    [JsonProperty("unableBroadcast")]
    public int unableBroadcast { get; set; }
}

public class GameTypeBySelectRoomExtend
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }
}

public class ImageAttachmentBySelectRoomExtend
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("bizId")]
    public string bizId { get; set; }

    [JsonProperty("bucketName")]
    public string bucketName { get; set; }

    [JsonProperty("fileName")]
    public string fileName { get; set; }

    /// <summary>
    /// An int caps the size at 2,147,483,647, and a larger value in the reply makes deserialization
    /// throw.
    /// </summary>
    [JsonProperty("fileSize")]
    public int fileSize { get; set; }

    [JsonProperty("positionNum")]
    public int positionNum { get; set; }

    [JsonProperty("attachStatus")]
    public int attachStatus { get; set; }

    [JsonProperty("isUse")]
    public int isUse { get; set; }

    [JsonProperty("fileType")]
    public int fileType { get; set; }

    [JsonProperty("duration")]
    public int duration { get; set; }

    [JsonProperty("width")]
    public int width { get; set; }

    [JsonProperty("height")]
    public int height { get; set; }

    /// <summary>
    /// Both times are kept as the raw strings the reply sends; nothing here parses them.
    /// </summary>
    [JsonProperty("createTime")]
    public string createTime { get; set; }

    [JsonProperty("updateTime")]
    public string updateTime { get; set; }

    [JsonProperty("dunTaskId")]
    public string dunTaskId { get; set; }

    [JsonProperty("dunBusinessId")]
    public string dunBusinessId { get; set; }

    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("orderNum")]
    public int orderNum { get; set; }

    [JsonProperty("lockStatus")]
    public int lockStatus { get; set; }

    [JsonProperty("lockDesc")]
    public string lockDesc { get; set; }

    /// <summary>
    /// These four fields bind to bool from JSON booleans, while the status fields above bind to
    /// int.
    /// </summary>
    [JsonProperty("photo")]
    public bool photo { get; set; }

    [JsonProperty("video")]
    public bool video { get; set; }

    [JsonProperty("voice")]
    public bool voice { get; set; }

    [JsonProperty("cover")]
    public bool cover { get; set; }
}


public class SelectRoomExtendResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }
    
    /// <summary>
    /// Stays null when the reply has no data key or sends null for it.
    /// </summary>
    [JsonProperty("data")]
    public SelectRoomExtendInfo data { get; set; }     
}
