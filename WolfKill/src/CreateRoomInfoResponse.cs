/*
 * Json.NET shapes for the room-creation options reply. CreateRoomInfoResponse is the outer
 * envelope. Its data is a CreateRoomInfoResponse_GetWkRoomInfo that carries its own code, message,
 * success flag and string data, plus the list of buildable room kinds and the current room
 * settings. Each CreateRoomInfoResponse_BuildTypeInfo lists costs, image attachments and room
 * types, along with three room-kind flags. CreateRoomInfoResponse_RoomInfo nests a RewardInfo
 * whose limits hold three integer lists. Keys missing from the JSON leave lists and objects null
 * and numbers 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 创建房间信息响应
/// </summary>
public class CreateRoomInfoResponse_BuildTypeInfo
{
	[JsonProperty("typeId")]
	public int typeId { get; set; }
	[JsonProperty("typeName")]
	public string typeName { get; set; }
	/// <summary>
	/// Null when the key is absent, while an empty JSON array gives an empty list, so iterate only
	/// after a null check.
	/// </summary>
	[JsonProperty("costInfo")]
	public List<CostInfo> costInfo { get; set; }
	[JsonProperty("costDesc")]
	public string costDesc { get; set; }
	/// <summary>
	/// Elements are untyped, so each description stays a raw JSON token.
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
	public List<CreateRoomInfoResponse_ImageAttachment> imageAttachments { get; set; }
	[JsonProperty("roomTypes")]
	public List<CreateRoomInfoResponse_RoomType> roomTypes { get; set; }
	/// <summary>
	/// standardRoom, permanentRoom and deluxeRoom are independent booleans, and nothing here keeps
	/// exactly one of them true.
	/// </summary>
	[JsonProperty("standardRoom")]
	public bool standardRoom { get; set; }
	[JsonProperty("permanentRoom")]
	public bool permanentRoom { get; set; }
	[JsonProperty("deluxeRoom")]
	public bool deluxeRoom { get; set; }
}
public class CostInfo
{
	[JsonProperty("costType")]
	public int costType { get; set; }
	[JsonProperty("costNum")]
	public int costNum { get; set; }
}
/// <summary>
/// Inner payload that repeats code and message and adds success. These values are separate from the
/// outer CreateRoomInfoResponse code and can differ from it.
/// </summary>
public class CreateRoomInfoResponse_GetWkRoomInfo
{
	[JsonProperty("code")]
	public int code { get; set; }
	[JsonProperty("message")]
	public string message { get; set; }
	/// <summary>
	/// At this level data is a string, unlike the typed data of the outer envelope.
	/// </summary>
	[JsonProperty("data")]
	public string data { get; set; }
	[JsonProperty("buildTypeInfos")]
	public List<CreateRoomInfoResponse_BuildTypeInfo> buildTypeInfos { get; set; }
	[JsonProperty("roomInfo")]
	public CreateRoomInfoResponse_RoomInfo roomInfo { get; set; }
	[JsonProperty("success")]
	public bool success { get; set; }
}
public class CreateRoomInfoResponse_ImageAttachment
{
	[JsonProperty("id")]
	public int id { get; set; }
	[JsonProperty("fileName")]
	public string fileName { get; set; }
}
public class CreateRoomInfoResponse_Limits
{
	/// <summary>
	/// Three independent integer lists whose lengths are not tied together, so index each one
	/// against its own Count.
	/// </summary>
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
	/// <summary>
	/// Raw integer code read the same way as CostInfo.costType, with no enum mapping.
	/// </summary>
	[JsonProperty("costType")]
	public int costType { get; set; }
	[JsonProperty("limits")]
	public CreateRoomInfoResponse_Limits limits { get; set; }
}
public class CreateRoomInfoResponse_RoomInfo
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
	[JsonProperty("gameVersion")]
	public int gameVersion { get; set; }
	/// <summary>
	/// Same element type as CreateRoomInfoResponse_BuildTypeInfo.roomTypes.
	/// </summary>
	[JsonProperty("roomTypes")]
	public List<CreateRoomInfoResponse_RoomType> roomTypes { get; set; }
	[JsonProperty("roomBgImg")]
	public int roomBgImg { get; set; }
	[JsonProperty("pushTeacher")]
	public bool pushTeacher { get; set; }
	/// <summary>
	/// Null when the reply omits rewardInfo. Its limits can also be null on their own.
	/// </summary>
	[JsonProperty("rewardInfo")]
	public RewardInfo rewardInfo { get; set; }
	[JsonProperty("rechargeDiamonds")]
	public int rechargeDiamonds { get; set; }
}
public class CreateRoomInfoResponse_RoomType
{
	[JsonProperty("id")]
	public int id { get; set; }
	[JsonProperty("name")]
	public string name { get; set; }
}
public class CreateRoomInfoResponse
{
	[JsonProperty("code")]
	public int code { get; set; }
	[JsonProperty("message")]
	public string message { get; set; }
	/// <summary>
	/// Typed as the inner GetWkRoomInfo, so one DeserializeObject call on the envelope fills the
	/// whole tree.
	/// </summary>
	[JsonProperty("data")]
	public CreateRoomInfoResponse_GetWkRoomInfo data { get; set; }
}
