/*
 * Describes one stored image file attached to a room, listed in
 * FollowRoomSearchResponseDatum.imageAttachments. It carries storage location fields, size and
 * dimensions, ordering values and status codes, with photo, video, voice and cover as separate
 * booleans. The two DateTime members are parsed by the serializer's date handling. A missing key
 * leaves DateTime.MinValue, and an unparseable string fails deserialization.
 */
using System;
using Newtonsoft.Json;

public class FollowRoomSearchResponseImageAttachment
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
    /// Held as an int, so a size above Int32.MaxValue, about 2 GiB, fails to load.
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

    [JsonProperty("createTime")]
    public DateTime createTime { get; set; }

    [JsonProperty("updateTime")]
    public DateTime updateTime { get; set; }

    /// <summary>
    /// Declared as object, so null or any JSON value loads here without a type check.
    /// </summary>
    [JsonProperty("dunTaskId")]
    public object dunTaskId { get; set; }

    [JsonProperty("dunBusinessId")]
    public object dunBusinessId { get; set; }

    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("orderNum")]
    public int orderNum { get; set; }

    [JsonProperty("lockStatus")]
    public int lockStatus { get; set; }

    [JsonProperty("lockDesc")]
    public string lockDesc { get; set; }

    [JsonProperty("photo")]
    public bool photo { get; set; }

    [JsonProperty("video")]
    public bool video { get; set; }

    [JsonProperty("voice")]
    public bool voice { get; set; }

    [JsonProperty("cover")]
    public bool cover { get; set; }
}
