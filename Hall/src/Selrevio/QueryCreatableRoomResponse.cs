/*
 * Models a nested JSON response. BuildRoomInfoResponse is the outer layer, with code, message and
 * a data object of type BuildRoomInfoResponseData. That inner object repeats code and message and
 * adds a string data, a success flag, a list of BuildTypeInfo options and one RoomInfo. Each
 * BuildTypeInfo lists CostInfo, ImageAttachment and RoomType entries, and RoomInfo holds a
 * RewardInfo whose Limits groups three int lists. RoomType is shared between BuildTypeInfo and
 * RoomInfo.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrevio
{
    public class BuildTypeInfo
    {
        [JsonProperty("typeId")]
        public int typeId { get; set; }

        [JsonProperty("typeName")]
        public string typeName { get; set; }

        /// <summary>
        /// This is a list, so one build type can carry several costType/costNum pairs; it stays
        /// null when the key is missing.
        /// </summary>
        [JsonProperty("costInfo")]
        public List<CostInfo> costInfo { get; set; }

        [JsonProperty("costDesc")]
        public string costDesc { get; set; }

        /// <summary>
        /// Declared as List&lt;object&gt;, so each element stays an untyped JToken after
        /// deserialization and must be converted before its fields can be read.
        /// </summary>
        [JsonProperty("destroyDescs")]
        public List<object> destroyDescs { get; set; }

        [JsonProperty("notifyLeaderCoins")]
        public int notifyLeaderCoins { get; set; }

        [JsonProperty("destroyOpportune")]
        public int destroyOpportune { get; set; }

        [JsonProperty("createdDestroyOpportune")]
        public int createdDestroyOpportune { get; set; }

        [JsonProperty("imageAttachments")]
        public List<ImageAttachment> imageAttachments { get; set; }

        [JsonProperty("roomTypes")]
        public List<RoomType> roomTypes { get; set; }

        /// <summary>
        /// permanentRoom, deluxeRoom and standardRoom are three independent bools, and nothing here
        /// stops more than one of them from being true.
        /// </summary>
        [JsonProperty("permanentRoom")]
        public bool permanentRoom { get; set; }

        [JsonProperty("deluxeRoom")]
        public bool deluxeRoom { get; set; }

        [JsonProperty("standardRoom")]
        public bool standardRoom { get; set; }
    }

    public class CostInfo
    {
        [JsonProperty("costType")]
        public int costType { get; set; }

        [JsonProperty("costNum")]
        public int costNum { get; set; }
    }

    public class BuildRoomInfoResponseData
    {
        /// <summary>
        /// code and message repeat the outer BuildRoomInfoResponse keys one level down. The two
        /// layers are filled independently, so a status can be reported at either level.
        /// </summary>
        [JsonProperty("code")]
        public int code { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        /// <summary>
        /// Unlike the outer BuildRoomInfoResponse.data, which is this whole object, the inner data
        /// is a string, so a JSON object under this key fails to convert.
        /// </summary>
        [JsonProperty("data")]
        public string data { get; set; }

        [JsonProperty("buildTypeInfos")]
        public List<BuildTypeInfo> buildTypeInfos { get; set; }

        [JsonProperty("roomInfo")]
        public RoomInfo roomInfo { get; set; }

        [JsonProperty("success")]
        public bool success { get; set; }
    }

    public class ImageAttachment
    {
        [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("fileName")]
        public string fileName { get; set; }
    }

    public class Limits
    {
        [JsonProperty("coinLimits")]
        public List<int> coinLimits { get; set; }

        [JsonProperty("diamondLimits")]
        public List<int> diamondLimits { get; set; }

        [JsonProperty("roundLimits")]
        public List<int> roundLimits { get; set; }
    }

    public class RewardInfo
    {
        [JsonProperty("money")]
        public int money { get; set; }
        
        [JsonProperty("costType")]
        public int costType { get; set; }

        /// <summary>
        /// Nested Limits object, left null when limits is absent. Reaching the lists from RoomInfo
        /// therefore needs null checks on both rewardInfo and limits.
        /// </summary>
        [JsonProperty("limits")]
        public Limits limits { get; set; }
    }

    public class RoomInfo
    {
        [JsonProperty("cid")]
        public int cid { get; set; }

        [JsonProperty("roomId")]
        public int roomId { get; set; }

        [JsonProperty("roomName")]
        public string roomName { get; set; }

        [JsonProperty("roomType")]
        public int roomType { get; set; }

        [JsonProperty("gameType")]
        public int gameType { get; set; }

        [JsonProperty("roomTypes")]
        public List<RoomType> roomTypes { get; set; }

        /// <summary>
        /// roomBgImg is an int, not an image path or url.
        /// </summary>
        [JsonProperty("roomBgImg")]
        public int roomBgImg { get; set; }

        [JsonProperty("pushTeacher")]
        public bool pushTeacher { get; set; }

        [JsonProperty("rewardInfo")]
        public RewardInfo rewardInfo { get; set; }

        [JsonProperty("rechargeDiamonds")]
        public int rechargeDiamonds { get; set; }
    }

    public class RoomType
    {
        [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("name")]
        public string name { get; set; }
    }
    
    /// <summary>
    /// Outer envelope whose data holds the BuildRoomInfoResponseData object, so a caller reads the
    /// status here and the room details one level down.
    /// </summary>
    public class BuildRoomInfoResponse {
        [JsonProperty("code")]
        public int code { get; set; }
        
        [JsonProperty("message")]
        public string message { get; set; }
        
        [JsonProperty("data")]
        public BuildRoomInfoResponseData data { get; set; }
    }
}
