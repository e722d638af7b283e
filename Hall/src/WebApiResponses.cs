/*
 * Declares the JSON shapes that Newtonsoft.Json maps server replies and message payloads onto.
 * Each property carries a JsonProperty attribute naming its exact key, so renaming a property in
 * C# does not change what it binds to. Several replies use an envelope: an error or code number, a
 * message string, and a data member typed as another class here. One deserialize call on the outer
 * class therefore fills the whole nested tree. Two classes derive from NIM.NIMIMMessage and set a
 * custom message type in their constructors. Keys missing from the JSON leave properties at their
 * defaults of 0, false or null, while a JSON null sent for a plain int makes Newtonsoft throw
 * under its default settings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

/// <summary>
/// User profile as the server sends it. sex, online and isFollow are plain integers, so their
/// values are kept exactly as received and are not range-checked here.
/// </summary>
public class SquareSavePostUserInfo
{
    [JsonProperty("userId")]
    public int userId { get; set; }

    [JsonProperty("nickName")]
    public string nickName { get; set; }

    [JsonProperty("headImg")]
    public string headImg { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("mood")]
    public string mood { get; set; }

    [JsonProperty("online")]
    public int online { get; set; }

    [JsonProperty("isFollow")]
    public int isFollow { get; set; }
}

/// <summary>
/// Payload of GetChannelFidResponse. typeid and live are non-nullable ints, so a JSON null under
/// either key fails deserialization rather than yielding 0.
/// </summary>
public class GetChannelFidResponseData
{
    [JsonProperty("channel")]
    public string channel { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("live")]
    public int live { get; set; }
}

/// <summary>
/// Envelope with error and error_msg beside data. data stays null when its key is missing or null,
/// so read error first and check data before touching channel.
/// </summary>
public class GetChannelFidResponse
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("data")]
    public GetChannelFidResponseData data { get; set; }
}

/// <summary>
/// One build option inside GetWkRoomInfo.buildTypeInfos. Its roomTypes list reuses the RoomType
/// shape also used by RoomInfo.roomTypes. The three bool flags expect JSON true or false.
/// </summary>
public class BuildTypeInfo
{
    [JsonProperty("typeId")]
    public int typeId { get; set; }

    [JsonProperty("typeName")]
    public string typeName { get; set; }

    [JsonProperty("costInfo")]
    public List<CostInfo> costInfo { get; set; }

    [JsonProperty("costDesc")]
    public string costDesc { get; set; }

    /// <summary>
    /// Elements are typed object, so each entry holds whatever Newtonsoft builds for an untyped
    /// target. For example, a JSON object becomes a JObject and a whole number becomes a boxed
    /// long, so callers must test the runtime type.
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

    [JsonProperty("standardRoom")]
    public bool standardRoom { get; set; }

    [JsonProperty("permanentRoom")]
    public bool permanentRoom { get; set; }

    [JsonProperty("deluxeRoom")]
    public bool deluxeRoom { get; set; }
}

/// <summary>
/// Pairs a cost kind with an amount; BuildTypeInfo.costInfo holds a list of these.
/// </summary>
public class CostInfo
{
    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("costNum")]
    public int costNum { get; set; }
}



/// <summary>
/// Sits inside GetWkRoomInfoResponse.data, so code and message appear at both the outer and inner
/// level. This inner data is a string, not an object. A JSON object under that key fails to read
/// into it.
/// </summary>
public class GetWkRoomInfo
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public string data { get; set; }

    /// <summary>
    /// Each element deserializes through BuildTypeInfo, including its nested costInfo,
    /// imageAttachments and roomTypes lists.
    /// </summary>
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

/// <summary>
/// Three integer lists. Any of them is null when its key is absent and empty when the JSON sends
/// [], so callers must handle both cases.
/// </summary>
public class Limits
{
    [JsonProperty("coinLimits")]
    public List<int> coinLimits { get; set; }

    [JsonProperty("diamondLimits")]
    public List<int> diamondLimits { get; set; }

    [JsonProperty("roundLimits")]
    public List<int> roundLimits { get; set; }
}

/// <summary>
/// Reward settings attached to RoomInfo. limits nests a Limits object, which is the deepest level
/// under GetWkRoomInfoResponse.
/// </summary>
public class RewardInfo
{
    [JsonProperty("money")]
    public int money { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("limits")]
    public Limits limits { get; set; }
}

/// <summary>
/// Room details carried by GetWkRoomInfo.roomInfo. roomTypes uses the same RoomType class as
/// BuildTypeInfo, and rewardInfo adds RewardInfo and Limits beneath it.
/// </summary>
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

    [JsonProperty("gameVersion")]
    public int gameVersion { get; set; }

    [JsonProperty("roomTypes")]
    public List<RoomType> roomTypes { get; set; }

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
/// Outer reply for room info. Deserializing this class fills GetWkRoomInfo, RoomInfo, the
/// BuildTypeInfo list and all their nested lists in one pass.
/// </summary>
public class GetWkRoomInfoResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public GetWkRoomInfo data { get; set; }
}


/// <summary>
/// Holds only cd_time, read as an integer, so a fractional value in the JSON is rejected.
/// </summary>
public class InviteResponseData
{
    [JsonProperty("cd_time")]
    public int cd_time { get; set; }
}

/// <summary>
/// Same error, error_msg and data envelope as GetChannelFidResponse, with InviteResponseData as the
/// payload.
/// </summary>
public class InviteResponse
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("data")]
    public InviteResponseData data { get; set; }
}

/// <summary>
/// ratio is a double, so a fractional value such as 1.5 survives intact. thumb and image are kept
/// as the strings sent.
/// </summary>
public class UploadImageData
{
    [JsonProperty("thumb")]
    public string thumb { get; set; }

    [JsonProperty("image")]
    public string image { get; set; }

    [JsonProperty("ratio")]
    public double ratio { get; set; }
}

/// <summary>
/// Unlike the other error envelopes there is no error_msg member. Such a key in the JSON is ignored
/// under Newtonsoft's default missing-member handling.
/// </summary>
public class UploadImageResponse
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("data")]
    public UploadImageData data { get; set; }
}

/// <summary>
/// One announcement entry. publish_time arrives as a string and publish_time_int as an integer, and
/// nothing here converts one into the other or checks that they agree.
/// </summary>
public class AnnouceItemData
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("title_color")]
    public string title_color { get; set; }

    [JsonProperty("cover_pic")]
    public string cover_pic { get; set; }

    [JsonProperty("is_top")]
    public int is_top { get; set; }

    [JsonProperty("sort")]
    public int sort { get; set; }

    [JsonProperty("publish_time")]
    public string publish_time { get; set; }

    [JsonProperty("type_name")]
    public string type_name { get; set; }

    [JsonProperty("h5_url")]
    public string h5_url { get; set; }

    [JsonProperty("publish_time_int")]
    public int publish_time_int { get; set; }

    [JsonProperty("content_all")]
    public string content_all { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

    [JsonProperty("new_pic")]
    public string new_pic { get; set; }
}

/// <summary>
/// One page of announcements plus the category list. page, limit, maxPage and totalPage are copied
/// from the reply without checks, so a page beyond maxPage is not caught here.
/// </summary>
public class AnnoucementResponse
{
    [JsonProperty("list")]
    public List<AnnouceItemData> list { get; set; }

    [JsonProperty("typeList")]
    public List<TypeList> typeList { get; set; }

    [JsonProperty("page")]
    public int page { get; set; }

    [JsonProperty("limit")]
    public int limit { get; set; }

    [JsonProperty("maxPage")]
    public int maxPage { get; set; }

    [JsonProperty("totalPage")]
    public int totalPage { get; set; }
}

public class TypeList
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }
}


/// <summary>
/// One entry of the chat check reply. The key durtion is bound exactly as spelled, so the
/// JsonProperty name must keep that spelling or the value silently stays 0.
/// </summary>
public class CheckChatV4Data
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("voice")]
    public string voice { get; set; }

    [JsonProperty("video")]
    public string video { get; set; }

    [JsonProperty("durtion")]
    public int durtion { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("address")]
    public string address { get; set; }

    [JsonProperty("time")]
    public int time { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("channel")]
    public string channel { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("gameid")]
    public int gameid { get; set; }
}

/// <summary>
/// num is an integer count and list holds untyped elements. Nothing ties num to the length of list.
/// </summary>
public class Quicks
{
    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("list")]
    public List<object> list { get; set; }
}

/// <summary>
/// Although named in the plural, this is the shape of CheckChatV4Response.rooms, which is a single
/// object. A JSON array under rooms would not deserialize into it.
/// </summary>
public class Rooms
{
    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("gameType")]
    public int gameType { get; set; }

    [JsonProperty("gameTypeName")]
    public string gameTypeName { get; set; }

    [JsonProperty("gameUserNum")]
    public int gameUserNum { get; set; }

    [JsonProperty("gameId")]
    public int gameId { get; set; }
}

/// <summary>
/// Envelope for the chat check call. data is a list of CheckChatV4Data, while quicks and rooms are
/// single nested objects that stay null when absent.
/// </summary>
public class CheckChatV4Response
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("is_show_post")]
    public int is_show_post { get; set; }

    [JsonProperty("post")]
    public int post { get; set; }

    [JsonProperty("tipsIm")]
    public int tipsIm { get; set; }

    [JsonProperty("data")]
    public List<CheckChatV4Data> data { get; set; }

    [JsonProperty("quicks")]
    public Quicks quicks { get; set; }

    [JsonProperty("rooms")]
    public Rooms rooms { get; set; }
}

/// <summary>
/// Result of the message filter. text is a string, while tips and check are integers kept as sent.
/// </summary>
public class MsgFilterData
{
    [JsonProperty("text")]
    public string text { get; set; }

    [JsonProperty("tips")]
    public int tips { get; set; }

    [JsonProperty("check")]
    public int check { get; set; }
}

/// <summary>
/// Same error, error_msg and data envelope as the other replies, with MsgFilterData as the payload.
/// </summary>
public class MsgFilterResponse
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("data")]
    public MsgFilterData data { get; set; }
}


/// <summary>
/// Minimal payload of an integer type and a content string; NimMsgAttentResponse adds an integer
/// time to the same pair.
/// </summary>
public class NimMsgResponse
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }
}

public class NimMsgAttentResponse
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

    [JsonProperty("time")]
    public int time { get; set; }
}

/// <summary>
/// price is typed object because its JSON form is not fixed here. A whole number arrives as a boxed
/// long, a fraction as a double and text as a string, so readers must test its type before use.
/// </summary>
public class NimMsgExtResponse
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
    public object price { get; set; }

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

/// <summary>
/// One entry of NimMsgExtitonOpenSendResponse.data. uids is a list of Uid, each pairing a nickname
/// with an integer num and uid.
/// </summary>
public class NimMsgExtitonOpenSendDatum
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

    [JsonProperty("uids")]
    public List<Uid> uids { get; set; }
}

/// <summary>
/// Wrapper with a title, an integer type and a list of NimMsgExtitonOpenSendDatum.
/// </summary>
public class NimMsgExtitonOpenSendResponse
{
    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("data")]
    public List<NimMsgExtitonOpenSendDatum> data { get; set; }
}

public class Uid
{
    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("uid")]
    public int uid { get; set; }
}

/// <summary>
/// Invite payload in which cid, typeid, fid and game_type are integers and every other field,
/// including order, is a string.
/// </summary>
public class NimMsgInviteResponse
{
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
    public string show_title{ get; set; }

    [JsonProperty("game_area_title")]
    public string game_area_title { get; set; }

    [JsonProperty("order")]
    public string order { get; set; }

    [JsonProperty("show_desc")]
    public string show_desc { get; set; }

}

/// <summary>
/// Token reply holding an integer error, an integer accid and the token and appkey strings exactly
/// as returned.
/// </summary>
public class NimTokenResponse
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("accid")]
    public int accid { get; set; }

    [JsonProperty("token")]
    public string token { get; set; }

    [JsonProperty("appkey")]
    public string appkey { get; set; }
}

/// <summary>
/// Extends NIM.NIMIMMessage with extra JSON fields. The constructor runs for every new instance,
/// including one Newtonsoft creates through it, so each starts with MessageType cast from 2000.
/// That value differs from the 3000 set by NimSelreVioExtendMsgJumpToRoom. Casting an int to the
/// enum compiles whether or not a named member has that value.
/// </summary>
public class NimSelreVioExtendMsgImage : NIM.NIMIMMessage
{
    public NimSelreVioExtendMsgImage()
    {
        this.MessageType = (NIM.NIMMessageType)2000;
    }

    [JsonProperty("content")]
    public string content { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("address")]
    public string address { get; set; }
}

/// <summary>
/// Second NIM.NIMIMMessage subtype, whose constructor stamps MessageType cast from 3000. typeid and
/// gameid are int? here, so a null or missing value stays null and can be told apart from 0.
/// CheckChatV4Data uses the same keys as plain ints, which would throw on null.
/// </summary>
public class NimSelreVioExtendMsgJumpToRoom : NIM.NIMIMMessage
{
    public NimSelreVioExtendMsgJumpToRoom()
    {
        this.MessageType = (NIM.NIMMessageType)3000;
    }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("typeid")]
    public int? typeid { get; set; }

    [JsonProperty("channel")]
    public string channel { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("gameid")]
    public int? gameid { get; set; }
}

/// <summary>
/// time is a long, unlike the int time fields elsewhere, so values above 2147483647 still read. The
/// pc_link, pc_link_text and pc_pic strings sit alongside link, link_text and pic as separate
/// fields.
/// </summary>
public class NimPushSysMsg
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

    [JsonProperty("time")]
    public long time { get; set; }

    [JsonProperty("jump_type")]
    public int jump_type { get; set; }

    [JsonProperty("s_type")]
    public int s_type { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("link")]
    public string link { get; set; }

    [JsonProperty("link_text")]
    public string link_text { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("pc_link")]
    public string pc_link { get; set; }

    [JsonProperty("pc_link_text")]
    public string pc_link_text { get; set; }

    [JsonProperty("pc_pic")]
    public string pc_pic { get; set; }

}

/// <summary>
/// One system message. ext is a plain string, so any structure inside it is not parsed here. read
/// is an integer and created_at is kept as the string sent.
/// </summary>
public class SysMsgItemData
{
    [JsonProperty("s_type")]
    public int s_type { get; set; }

    [JsonProperty("t_type")]
    public int t_type { get; set; }

    [JsonProperty("t_subtype")]
    public int t_subtype { get; set; }

    [JsonProperty("to")]
    public int to { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("jump_type")]
    public int jump_type { get; set; }

    [JsonProperty("link")]
    public string link { get; set; }

    [JsonProperty("link_text")]
    public string link_text { get; set; }

    [JsonProperty("pic")]
    public string pic { get; set; }

    [JsonProperty("read")]
    public int read { get; set; }

    [JsonProperty("ext")]
    public string ext { get; set; }

    [JsonProperty("pc_link")]
    public string pc_link { get; set; }

    [JsonProperty("pc_link_text")]
    public string pc_link_text { get; set; }

    [JsonProperty("created_at")]
    public string created_at { get; set; }

    [JsonProperty("pc_pic")]
    public string pc_pic { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("t_type_text")]
    public string t_type_text { get; set; }

    [JsonProperty("t_subtype_text")]
    public string t_subtype_text { get; set; }
}

/// <summary>
/// page is a string while last_page is a bool. A numeric page in the JSON still reads, because
/// Newtonsoft converts a number token to its text for a string target.
/// </summary>
public class SysMessageResponse
{
    [JsonProperty("page")]
    public string page { get; set; }

    [JsonProperty("list")]
    public List<SysMsgItemData> list { get; set; }

    [JsonProperty("last_page")]
    public bool last_page { get; set; }
}

/// <summary>
/// attent and black are integers, kept as sent with no mapping to bool.
/// </summary>
public class Info
{
    [JsonProperty("attent")]
    public int attent { get; set; }

    [JsonProperty("black")]
    public int black { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }
}

/// <summary>
/// Reply combining an integer error with nested service and info objects. Each nested object stays
/// null when its key is absent.
/// </summary>
public class TeacherMainInfo
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("service")]
    public Service service { get; set; }

    [JsonProperty("info")]
    public Info info { get; set; }
}

public class Service
{

}
