/*
 * Models several JSON replies that share one envelope of an int code, a string message and a data
 * member. These cover the lucky-bag update, a claim whose data is a plain string, the picture-wall
 * rank and notice lists, the banner list, the room rank list and the upgrade page. Each list reply
 * deserializes its data array into a List of one item class, such as PicWallRank or
 * LuxuryRoomRankListItemData. Newtonsoft.Json matches the JsonProperty strings, not the property
 * names, against the server's keys.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

[Serializable]
public class LuckyBagUpdateResponseData
{
    /// <summary>
    /// Shares the updateTime and updateBoxs keys and types with LuckyBagResponseData, so these
    /// values can be copied across directly without conversion.
    /// </summary>
    [JsonProperty("updateTime")]
    public long updateTime { get; set; }
    [JsonProperty("updateBoxs")]
    public List<int> updateBoxs { get; set; }
}

[Serializable]
public class LuckyBagUpdateResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public LuckyBagUpdateResponseData data { get; set; }
}

[Serializable]
public class LuxuryRoomClaimResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    /// <summary>
    /// data is a string here, not a nested object, so this reply carries no typed payload.
    /// </summary>
    [JsonProperty("data")]
    public string data { get; set; }
}

[Serializable]
public class LuxuryRoomPictureWallRankResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    /// <summary>
    /// A JSON null or a missing data key leaves this list null rather than empty.
    /// </summary>
    [JsonProperty("data")]
    public List<PicWallRank> data { get; set; }
}
[Serializable]
public class PicWallRank
{
    [JsonProperty("rank")]
    public int rank { get; set; }
    /// <summary>
    /// Declared int, so it holds values up to 2,147,483,647; a larger number in the reply makes
    /// Newtonsoft.Json throw while reading.
    /// </summary>
    [JsonProperty("userId")]
    public int userId { get; set; }
    [JsonProperty("nickname")]
    public string nickname { get; set; }
    [JsonProperty("headImg")]
    public string headImg { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    [JsonProperty("seasonRankLevel")]
    public int seasonRankLevel { get; set; }
    [JsonProperty("ratingName")]
    public string ratingName { get; set; }
    [JsonProperty("tableCount")]
    public int tableCount { get; set; }
    [JsonProperty("tableName")]
    public string tableName { get; set; }
    [JsonProperty("titleUrl")]
    public string titleUrl { get; set; }
}

[Serializable]
public class LuxuryRoomPictureWallNoticeResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public List<PicWallNotice> data { get; set; }
}
[Serializable]
public class PicWallNotice
{
    [JsonProperty("noticeId")]
    public int noticeId { get; set; }
    [JsonProperty("tag")]
    public string tag { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    [JsonProperty("linkUrl")]
    public string linkUrl { get; set; }
    /// <summary>
    /// A long is needed because a 13-digit value exceeds the int maximum of 2,147,483,647.
    /// </summary>
    [JsonProperty("date")]
    public long date { get; set; }//13位时间戳
    /// <summary>
    /// Defaults to false when the key is absent from a notice.
    /// </summary>
    [JsonProperty("redPoint")]
    public bool redPoint { get; set; }
}

[Serializable]
public class LuxuryRoomBannerResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public List<LuxuryRoomBannerData> data { get; set; }
}
[Serializable]
public class LuxuryRoomBannerData
{
    [JsonProperty("imgUrl")]
    public string imgUrl { get; set; }
    [JsonProperty("linkUrl")]
    public string linkUrl { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    /// <summary>
    /// sort is carried as received; nothing in this model orders the banner list by it.
    /// </summary>
    [JsonProperty("sort")]
    public int sort { get; set; }
}
/// <summary>
/// rank list
/// </summary>
[Serializable]
public class LuxuryRoomRankListResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public List<LuxuryRoomRankListItemData> data { get; set; }
}

[Serializable]
public class LuxuryRoomRankListItemData
{
    [JsonProperty("rank")]
    public int rank { get; set; }
    [JsonProperty("roomId")]
    public int roomId { get; set; }
    [JsonProperty("roomName")]
    public string roomName { get; set; }
    [JsonProperty("cityName")]
    public string cityName { get; set; }
    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }
    [JsonProperty("imgCover")]
    public string imgCover { get; set; }
    [JsonProperty("playerCountNow")]
    public int playerCountNow { get; set; }
    [JsonProperty("playerCountMaX")]
    public int playerCountMaX { get; set; }
    /// <summary>
    /// newRoom, hasFriend and hasJoinRoom each default to false when their keys are absent.
    /// </summary>
    [JsonProperty("newRoom")]
    public bool newRoom { get; set; }
    [JsonProperty("hasFriend")]
    public bool hasFriend { get; set; }
    [JsonProperty("hasJoinRoom")]
    public bool hasJoinRoom { get; set; }
    [JsonProperty("pcid")]
    public int pcid { get; set; }
}

/// <summary>
/// 赛季 升级页 Export 模型
/// </summary>

[Serializable]
public class LuxuryRoomSaijiUpgradePageResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public LuxuryRoomSaijiUpgradePageData data { get; set; }
}
