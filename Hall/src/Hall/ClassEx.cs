/*
 * Defines plain data shapes that Newtonsoft.Json fills from JSON and that other code reads. Every
 * type except the last two pairs each property with a JsonProperty attribute naming its JSON key,
 * so a property can be renamed in C# without changing which key it binds to. Search results nest
 * top-down: an envelope holding code, message and data, then a data object, then lists of room,
 * user or group records. No type here has methods, constructors or shared state, so there is no
 * call order to keep. Each value is whatever the deserializer assigned, or the type's default when
 * its key is absent.
 */
using System.Collections.Generic;

namespace Hall
{
    /// <summary>
    /// Holds per-level asset lists. Every list property stays null, not empty, when its key is
    /// missing, so readers must check before indexing. Several lists share a stem, such as
    /// room_svgas, room_svgas_md5 and room_svgas_vap. Nothing in this type ties their lengths or
    /// order together, so any pairing by index depends only on the payload.
    /// </summary>
    public class Source
    {
        /// <summary>
        /// An absent key leaves level at 0, but a JSON null under it makes Newtonsoft throw,
        /// because int cannot hold null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("level")]
        public int level { get; set; }
        [Newtonsoft.Json.JsonProperty("svgas")]
        public List<string> svgas { get; set; }
        [Newtonsoft.Json.JsonProperty("vap")]
        public List<string> vap { get; set; }
        [Newtonsoft.Json.JsonProperty("vap_md5")]
        public List<string> vap_md5 { get; set; }

        [Newtonsoft.Json.JsonProperty("vap_vap")]
        public List<string> vap_vap { get; set; }
        [Newtonsoft.Json.JsonProperty("room_svgas")]
        public List<string> room_svgas { get; set; }
        [Newtonsoft.Json.JsonProperty("room_svgas_md5")]
        public List<string> room_svgas_md5 { get; set; }
        [Newtonsoft.Json.JsonProperty("room_svgas_vap")]
        public List<string> room_svgas_vap { get; set; }
        [Newtonsoft.Json.JsonProperty("room_draw_svgas")]
        public List<string> room_draw_svgas { get; set; }
        [Newtonsoft.Json.JsonProperty("room_draw_svgas_md5")]
        public List<string> room_draw_svgas_md5 { get; set; }
        [Newtonsoft.Json.JsonProperty("room_draw_svgas_vap")]
        public List<string> room_draw_svgas_vap { get; set; }
        /// <summary>
        /// old_room_svgas and old_room_draw_svgas are single strings, unlike the list-typed
        /// room_svgas and room_draw_svgas above. A JSON array under either key fails to bind and
        /// raises an error during deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("old_room_svgas")]
        public string old_room_svgas { get; set; }
        [Newtonsoft.Json.JsonProperty("old_room_draw_svgas")]
        public string old_room_draw_svgas { get; set; }
        [Newtonsoft.Json.JsonProperty("change_svgas")]
        public List<string> change_svgas { get; set; }
        [Newtonsoft.Json.JsonProperty("change_vap")]
        public List<string> change_vap { get; set; }
        /// <summary>
        /// petAnimation is a list, while its md5 and vap companions below are single strings. This
        /// is a different shape from the vap, vap_md5 and vap_vap trio, which are all lists.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("petAnimation")]
        public List<string> petAnimation { get; set; }
        [Newtonsoft.Json.JsonProperty("petAnimationMd5")]
        public string petAnimationMd5 { get; set; }
        [Newtonsoft.Json.JsonProperty("petAnimationVap")]
        public string petAnimationVap { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
        public string icon { get; set; }
        /// <summary>
        /// speed is kept as text, so any comparison or arithmetic on it needs parsing by the caller
        /// first.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("speed")]
        public string speed { get; set; }
        /// <summary>
        /// buttonStatus is 0 when the key is absent, which a reader cannot tell apart from an
        /// explicit 0 in the payload.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("buttonStatus")]
        public int buttonStatus { get; set; }

    }

    /// <summary>
    /// Holds per-level icon sets, split into separate app and PC lists. Either list is null when
    /// its key is missing.
    /// </summary>
    public class StarSource
    {
        [Newtonsoft.Json.JsonProperty("level")]
        public int level { get; set; }
        [Newtonsoft.Json.JsonProperty("app_star_icons")]
        public List<string> app_star_icons { get; set; }
        [Newtonsoft.Json.JsonProperty("pc_star_icons")]
        public List<string> pc_star_icons { get; set; }
    }
    
    /// <summary>
    /// Wraps one rule string. An absent key leaves rule null.
    /// </summary>
    public class GetCallPetRule
    {
        [Newtonsoft.Json.JsonProperty("rule")]
        public string rule { get; set; }
    }
    
    /// <summary>
    /// money and moneyType are ints, so a fractional or non-numeric JSON value under them makes
    /// deserialization throw. checkPetChangePower is false when its key is absent, which looks the
    /// same as an explicit false.
    /// </summary>
    public class PetEditCheck
    {
        [Newtonsoft.Json.JsonProperty("content")]
        public string content { get; set; }
        [Newtonsoft.Json.JsonProperty("moneyType")]
        public int moneyType { get; set; }
        [Newtonsoft.Json.JsonProperty("moneyTitle")]
        public string moneyTitle { get; set; }
        [Newtonsoft.Json.JsonProperty("money")]
        public int money { get; set; }
        [Newtonsoft.Json.JsonProperty("checkPetChangePower")]
        public bool checkPetChangePower { get; set; }
    }

    /// <summary>
    /// Groups three independent result sections. Any of rooms, users or groups is null when its key
    /// is missing, and each section carries its own typeId next to its list.
    /// </summary>
    public class SearchAllData
    {
        [Newtonsoft.Json.JsonProperty("rooms")]
        public SearchAllRoom rooms { get; set; }
        [Newtonsoft.Json.JsonProperty("users")]
        public SearchAllUser users { get; set; }
        [Newtonsoft.Json.JsonProperty("groups")]
        public SearchAllGroup groups { get; set; }
    }

    /// <summary>
    /// Flag-like fields here (isBlack, isFollow, isGroupManager, isHaveNewPost) are ints rather
    /// than bools, so they are compared by value and read as 0 when absent. createTime and
    /// updateTime stay as strings, and no date parsing happens in this type.
    /// </summary>
    public class SearchAllGroupInfo
    {
        [Newtonsoft.Json.JsonProperty("cid")]
        public int cid { get; set; }
        [Newtonsoft.Json.JsonProperty("createTime")]
        public string createTime { get; set; }
        [Newtonsoft.Json.JsonProperty("fansName")]
        public string fansName { get; set; }
        [Newtonsoft.Json.JsonProperty("groupCover")]
        public string groupCover { get; set; }
        [Newtonsoft.Json.JsonProperty("groupDesc")]
        public string groupDesc { get; set; }
        [Newtonsoft.Json.JsonProperty("groupName")]
        public string groupName { get; set; }
        [Newtonsoft.Json.JsonProperty("groupStatus")]
        public int groupStatus { get; set; }
        [Newtonsoft.Json.JsonProperty("id")]
        public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("isBlack")]
        public int isBlack { get; set; }
        [Newtonsoft.Json.JsonProperty("isFollow")]
        public int isFollow { get; set; }
        [Newtonsoft.Json.JsonProperty("isGroupManager")]
        public int isGroupManager { get; set; }
        [Newtonsoft.Json.JsonProperty("isHaveNewPost")]
        public int isHaveNewPost { get; set; }
        [Newtonsoft.Json.JsonProperty("labelId")]
        public int labelId { get; set; }
        [Newtonsoft.Json.JsonProperty("lastPostId")]
        public int lastPostId { get; set; }
        [Newtonsoft.Json.JsonProperty("members")]
        public int members { get; set; }
        [Newtonsoft.Json.JsonProperty("parentId")]
        public int parentId { get; set; }
        [Newtonsoft.Json.JsonProperty("posts")]
        public int posts { get; set; }
        [Newtonsoft.Json.JsonProperty("roomId")]
        public int roomId { get; set; }
        [Newtonsoft.Json.JsonProperty("updateTime")]
        public string updateTime { get; set; }
        [Newtonsoft.Json.JsonProperty("userAuth")]
        public int userAuth { get; set; }
    }

    /// <summary>
    /// Section wrapper for group hits. groups is null rather than empty when the key is missing.
    /// </summary>
    public class SearchAllGroup
    {
        [Newtonsoft.Json.JsonProperty("typeId")]
        public int typeId { get; set; }
        [Newtonsoft.Json.JsonProperty("groups")]
        public List<SearchAllGroupInfo> groups { get; set; }
    }

    /// <summary>
    /// Has the same property set as Room and SearchByTypeRoom below. The three are separate
    /// classes, so a key added to one is not read by the others; it must be added to each type that
    /// should bind it.
    /// </summary>
    public class SearchAllRoomInfo
    {
        [Newtonsoft.Json.JsonProperty("channel_name")]
        public string channel_name { get; set; }
        [Newtonsoft.Json.JsonProperty("cid")]
        public int cid { get; set; }
        [Newtonsoft.Json.JsonProperty("collect")]
        public int collect { get; set; }
        [Newtonsoft.Json.JsonProperty("gameicon")]
        public string gameicon { get; set; }
        [Newtonsoft.Json.JsonProperty("host")]
        public string host { get; set; }
        [Newtonsoft.Json.JsonProperty("host_avatar")]
        public string host_avatar { get; set; }
        /// <summary>
        /// Typed object, so Newtonsoft keeps whatever token arrives. By default an integer arrives
        /// as long, text as string (date-like text may arrive as DateTime), and objects or arrays
        /// as JToken instances. Readers must check the runtime type before converting. In
        /// SearchResponseRoom the same key is declared as int.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host_uid")]
        public object host_uid { get; set; }
        [Newtonsoft.Json.JsonProperty("img")]
        public string img { get; set; }
        [Newtonsoft.Json.JsonProperty("naming")]
        public string naming { get; set; }
        [Newtonsoft.Json.JsonProperty("num")]
        public int num { get; set; }
        [Newtonsoft.Json.JsonProperty("program")]
        public string program { get; set; }
        [Newtonsoft.Json.JsonProperty("tags")]
        public string tags { get; set; }
        [Newtonsoft.Json.JsonProperty("tags_color")]
        public string tags_color { get; set; }
        [Newtonsoft.Json.JsonProperty("title")]
        public string title { get; set; }
        [Newtonsoft.Json.JsonProperty("title_ext")]
        public string title_ext { get; set; }
        [Newtonsoft.Json.JsonProperty("title_simple")]
        public string title_simple { get; set; }
        [Newtonsoft.Json.JsonProperty("typeid")]
        public int typeid { get; set; }
        [Newtonsoft.Json.JsonProperty("vipid")]
        public int vipid { get; set; }
    }

    /// <summary>
    /// Section wrapper for room hits. Its typeId sits beside the rooms list, and rooms is null when
    /// missing.
    /// </summary>
    public class SearchAllRoom
    {
        [Newtonsoft.Json.JsonProperty("typeId")]
        public int typeId { get; set; }
        [Newtonsoft.Json.JsonProperty("rooms")]
        public List<SearchAllRoomInfo> rooms { get; set; }
    }

    /// <summary>
    /// Envelope for the combined search. code and message bind independently of data, and data is
    /// null when absent, so check it before reaching rooms, users or groups.
    /// </summary>
    public class SearchAllResponse
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public SearchAllData data { get; set; }
    }

    /// <summary>
    /// Has the same properties as User below, except that User also has uid. A payload's uid key is
    /// therefore dropped when read into this type.
    /// </summary>
    public class SearchAllUserInfo
    {
        [Newtonsoft.Json.JsonProperty("RefreshTime")]
        public string RefreshTime { get; set; }
        [Newtonsoft.Json.JsonProperty("age")]
        public int age { get; set; }
        [Newtonsoft.Json.JsonProperty("avatar")]
        public string avatar { get; set; }
        [Newtonsoft.Json.JsonProperty("channel")]
        public string channel { get; set; }
        [Newtonsoft.Json.JsonProperty("chatname")]
        public string chatname { get; set; }
        [Newtonsoft.Json.JsonProperty("cid")]
        public int cid { get; set; }
        [Newtonsoft.Json.JsonProperty("city")]
        public string city { get; set; }
        /// <summary>
        /// Each element is left untyped. Under Newtonsoft, objects become JObject and scalars
        /// become primitives, so readers must inspect each entry's runtime type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("icons")]
        public List<object> icons { get; set; }
        [Newtonsoft.Json.JsonProperty("isFollow")]
        public int isFollow { get; set; }
        [Newtonsoft.Json.JsonProperty("mains")]
        public int mains { get; set; }
        [Newtonsoft.Json.JsonProperty("nickname")]
        public string nickname { get; set; }
        [Newtonsoft.Json.JsonProperty("online")]
        public int online { get; set; }
        /// <summary>
        /// onlinetime is an int and onlinetimeShow a separate string. Neither is derived from the
        /// other in this type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("onlinetime")]
        public int onlinetime { get; set; }
        [Newtonsoft.Json.JsonProperty("onlinetimeShow")]
        public string onlinetimeShow { get; set; }
        [Newtonsoft.Json.JsonProperty("sex")]
        public int sex { get; set; }
        [Newtonsoft.Json.JsonProperty("short_desc")]
        public string short_desc { get; set; }
        [Newtonsoft.Json.JsonProperty("sid")]
        public int sid { get; set; }
        [Newtonsoft.Json.JsonProperty("teacherInfoId")]
        public int teacherInfoId { get; set; }
        [Newtonsoft.Json.JsonProperty("teacherid")]
        public int teacherid { get; set; }
        [Newtonsoft.Json.JsonProperty("tids")]
        public string tids { get; set; }
        [Newtonsoft.Json.JsonProperty("typeid")]
        public int typeid { get; set; }
    }

    /// <summary>
    /// Section wrapper for user hits. users is null when its key is missing.
    /// </summary>
    public class SearchAllUser
    {
        [Newtonsoft.Json.JsonProperty("typeId")]
        public int typeId { get; set; }
        [Newtonsoft.Json.JsonProperty("users")]
        public List<SearchAllUserInfo> users { get; set; }
    }
    
    /// <summary>
    /// Paged-looking room section. isMore is a plain int with no logic attached here, and it reads
    /// 0 when absent.
    /// </summary>
    public class SearchByTypesData
    {
        [Newtonsoft.Json.JsonProperty("typeId")]
        public int typeId { get; set; }
        [Newtonsoft.Json.JsonProperty("rooms")]
        public List<Room> rooms { get; set; }
        [Newtonsoft.Json.JsonProperty("isMore")]
        public int isMore { get; set; }
    }
    
    /// <summary>
    /// Room record used by SearchByTypesData. Its properties match SearchAllRoomInfo and
    /// SearchByTypeRoom one for one.
    /// </summary>
    public class Room
    {
        [Newtonsoft.Json.JsonProperty("channel_name")]
        public string channel_name { get; set; }
        [Newtonsoft.Json.JsonProperty("cid")]
        public int cid { get; set; }
        [Newtonsoft.Json.JsonProperty("collect")]
        public int collect { get; set; }
        [Newtonsoft.Json.JsonProperty("gameicon")]
        public string gameicon { get; set; }
        [Newtonsoft.Json.JsonProperty("host")]
        public string host { get; set; }
        [Newtonsoft.Json.JsonProperty("host_avatar")]
        public string host_avatar { get; set; }
        /// <summary>
        /// Same as the other object-typed host_uid fields: integers arrive as long and text as
        /// string, so convert only after checking the type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host_uid")]
        public object host_uid { get; set; }
        [Newtonsoft.Json.JsonProperty("img")]
        public string img { get; set; }
        [Newtonsoft.Json.JsonProperty("naming")]
        public string naming { get; set; }
        [Newtonsoft.Json.JsonProperty("num")]
        public int num { get; set; }
        [Newtonsoft.Json.JsonProperty("program")]
        public string program { get; set; }
        [Newtonsoft.Json.JsonProperty("tags")]
        public string tags { get; set; }
        [Newtonsoft.Json.JsonProperty("tags_color")]
        public string tags_color { get; set; }
        [Newtonsoft.Json.JsonProperty("title")]
        public string title { get; set; }
        [Newtonsoft.Json.JsonProperty("title_ext")]
        public string title_ext { get; set; }
        [Newtonsoft.Json.JsonProperty("title_simple")]
        public string title_simple { get; set; }
        [Newtonsoft.Json.JsonProperty("typeid")]
        public int typeid { get; set; }
        [Newtonsoft.Json.JsonProperty("vipid")]
        public int vipid { get; set; }
    }
    
    /// <summary>
    /// Envelope whose data is a SearchByTypesData. A missing data key leaves it null.
    /// </summary>
    public class SearchByTypesResponse
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public SearchByTypesData data { get; set; }
    }
    
    /// <summary>
    /// Pairs a numeric typeId with its display name.
    /// </summary>
    public class SearchLabelsData
    {
        [Newtonsoft.Json.JsonProperty("typeId")]
        public int typeId { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
        public string name { get; set; }
    }
    
    /// <summary>
    /// Unlike the other envelopes, data here is a list directly rather than a wrapper object. A
    /// JSON object under the key fails to bind, and a missing key leaves it null.
    /// </summary>
    public class SearchLabelsResponse
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public List<SearchLabelsData> data { get; set; }
    }
    
    /// <summary>
    /// Room section for a single type. Unlike SearchByTypesData, it has no isMore field.
    /// </summary>
    public class SearchByTypeData
    {
        [Newtonsoft.Json.JsonProperty("typeId")]
        public int typeId { get; set; }
        [Newtonsoft.Json.JsonProperty("rooms")]
        public List<SearchByTypeRoom> rooms { get; set; }
    }
    
    /// <summary>
    /// Same properties as Room and SearchAllRoomInfo.
    /// </summary>
    public class SearchByTypeRoom
    {
        [Newtonsoft.Json.JsonProperty("channel_name")]
        public string channel_name { get; set; }
        [Newtonsoft.Json.JsonProperty("cid")]
        public int cid { get; set; }
        [Newtonsoft.Json.JsonProperty("collect")]
        public int collect { get; set; }
        [Newtonsoft.Json.JsonProperty("gameicon")]
        public string gameicon { get; set; }
        [Newtonsoft.Json.JsonProperty("host")]
        public string host { get; set; }
        [Newtonsoft.Json.JsonProperty("host_avatar")]
        public string host_avatar { get; set; }
        /// <summary>
        /// Object-typed, like the host_uid fields above; check the runtime type before use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host_uid")]
        public object host_uid { get; set; }
        [Newtonsoft.Json.JsonProperty("img")]
        public string img { get; set; }
        [Newtonsoft.Json.JsonProperty("naming")]
        public string naming { get; set; }
        [Newtonsoft.Json.JsonProperty("num")]
        public int num { get; set; }
        [Newtonsoft.Json.JsonProperty("program")]
        public string program { get; set; }
        [Newtonsoft.Json.JsonProperty("tags")]
        public string tags { get; set; }
        [Newtonsoft.Json.JsonProperty("tags_color")]
        public string tags_color { get; set; }
        [Newtonsoft.Json.JsonProperty("title")]
        public string title { get; set; }
        [Newtonsoft.Json.JsonProperty("title_ext")]
        public string title_ext { get; set; }
        [Newtonsoft.Json.JsonProperty("title_simple")]
        public string title_simple { get; set; }
        [Newtonsoft.Json.JsonProperty("typeid")]
        public int typeid { get; set; }
        [Newtonsoft.Json.JsonProperty("vipid")]
        public int vipid { get; set; }
    }
    
    /// <summary>
    /// Envelope whose data is a SearchByTypeData.
    /// </summary>
    public class SearchByTypeResponse
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public SearchByTypeData data { get; set; }
    }
    
    /// <summary>
    /// rooms binds to Selrevio.Proto.RoomItemResponse, so how each room is filled depends on that
    /// type's members. groups stays untyped, so each element is whatever Newtonsoft produces for
    /// it.
    /// </summary>
    public class Data
    {
        [Newtonsoft.Json.JsonProperty("groups")]
        public List<object> groups { get; set; }
        [Newtonsoft.Json.JsonProperty("rooms")]
        public List<Selrevio.Proto.RoomItemResponse> rooms { get; set; }
    }
    
    
    /// <summary>
    /// A wider room record with image variants and recommendation fields. Here host_uid is an int
    /// rather than object, so a non-numeric value under that key makes deserialization throw.
    /// </summary>
    public class SearchResponseRoom
    {
        [Newtonsoft.Json.JsonProperty("attent")]
        public int attent { get; set; }
        [Newtonsoft.Json.JsonProperty("channel_name")]
        public string channel_name { get; set; }
        [Newtonsoft.Json.JsonProperty("cid")]
        public int cid { get; set; }
        [Newtonsoft.Json.JsonProperty("data_from")]
        public string data_from { get; set; }
        [Newtonsoft.Json.JsonProperty("gameicon")]
        public string gameicon { get; set; }
        [Newtonsoft.Json.JsonProperty("gameid")]
        public int gameid { get; set; }
        [Newtonsoft.Json.JsonProperty("group_id")]
        public string group_id { get; set; }
        [Newtonsoft.Json.JsonProperty("group_img")]
        public string group_img { get; set; }
        [Newtonsoft.Json.JsonProperty("hits")]
        public int hits { get; set; }
        [Newtonsoft.Json.JsonProperty("host")]
        public string host { get; set; }
        [Newtonsoft.Json.JsonProperty("host_avatar")]
        public string host_avatar { get; set; }
        /// <summary>
        /// Declared as int here, unlike the object-typed host_uid in the other room records.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host_uid")]
        public int host_uid { get; set; }
        [Newtonsoft.Json.JsonProperty("img")]
        public string img { get; set; }
        [Newtonsoft.Json.JsonProperty("img_cover")]
        public string img_cover { get; set; }
        [Newtonsoft.Json.JsonProperty("img_pc")]
        public string img_pc { get; set; }
        [Newtonsoft.Json.JsonProperty("is_active")]
        public int is_active { get; set; }
        [Newtonsoft.Json.JsonProperty("is_rec")]
        public int is_rec { get; set; }
        [Newtonsoft.Json.JsonProperty("naming")]
        public string naming { get; set; }
        [Newtonsoft.Json.JsonProperty("num")]
        public int num { get; set; }
        [Newtonsoft.Json.JsonProperty("program")]
        public string program { get; set; }
        [Newtonsoft.Json.JsonProperty("rec")]
        public int rec { get; set; }
        [Newtonsoft.Json.JsonProperty("tags")]
        public string tags { get; set; }
        [Newtonsoft.Json.JsonProperty("tags_color")]
        public string tags_color { get; set; }
        [Newtonsoft.Json.JsonProperty("title")]
        public string title { get; set; }
        [Newtonsoft.Json.JsonProperty("title_ext")]
        public string title_ext { get; set; }
        [Newtonsoft.Json.JsonProperty("title_naming")]
        public string title_naming { get; set; }
        [Newtonsoft.Json.JsonProperty("title_simple")]
        public string title_simple { get; set; }
        [Newtonsoft.Json.JsonProperty("tpl_id")]
        public int tpl_id { get; set; }
        [Newtonsoft.Json.JsonProperty("typeid")]
        public int typeid { get; set; }
    }

    /// <summary>
    /// Envelope whose data is the Data type above. Check data for null before reading rooms or
    /// groups.
    /// </summary>
    public class SearchRecommendInfo
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public Data data { get; set; }
    }
    
    /// <summary>
    /// User section for a single type. users is null when the key is missing.
    /// </summary>
    public class SearchUserByTypeData
    {
        [Newtonsoft.Json.JsonProperty("typeId")]
        public int typeId { get; set; }
        [Newtonsoft.Json.JsonProperty("users")]
        public List<User> users { get; set; }
    }
    
    /// <summary>
    /// Envelope whose data is a SearchUserByTypeData.
    /// </summary>
    public class SearchUserByTypeResponse
    {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public SearchUserByTypeData data { get; set; }
    }
    
    /// <summary>
    /// User record. It matches SearchAllUserInfo plus a uid property.
    /// </summary>
    public class User
    {
        /// <summary>
        /// uid is a string here. A JSON number under it is converted to text by Newtonsoft rather
        /// than rejected.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("uid")]
        public string uid { get; set; }
        [Newtonsoft.Json.JsonProperty("RefreshTime")]
        public string RefreshTime { get; set; }
        [Newtonsoft.Json.JsonProperty("age")]
        public int age { get; set; }
        [Newtonsoft.Json.JsonProperty("avatar")]
        public string avatar { get; set; }
        [Newtonsoft.Json.JsonProperty("channel")]
        public string channel { get; set; }
        [Newtonsoft.Json.JsonProperty("chatname")]
        public string chatname { get; set; }
        [Newtonsoft.Json.JsonProperty("cid")]
        public int cid { get; set; }
        [Newtonsoft.Json.JsonProperty("city")]
        public string city { get; set; }
        /// <summary>
        /// Untyped elements, as in SearchAllUserInfo.icons. Inspect each one before use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("icons")]
        public List<object> icons { get; set; }
        [Newtonsoft.Json.JsonProperty("isFollow")]
        public int isFollow { get; set; }
        [Newtonsoft.Json.JsonProperty("mains")]
        public int mains { get; set; }
        [Newtonsoft.Json.JsonProperty("nickname")]
        public string nickname { get; set; }
        [Newtonsoft.Json.JsonProperty("online")]
        public int online { get; set; }
        [Newtonsoft.Json.JsonProperty("onlinetime")]
        public int onlinetime { get; set; }
        [Newtonsoft.Json.JsonProperty("onlinetimeShow")]
        public string onlinetimeShow { get; set; }
        [Newtonsoft.Json.JsonProperty("sex")]
        public int sex { get; set; }
        [Newtonsoft.Json.JsonProperty("short_desc")]
        public string short_desc { get; set; }
        [Newtonsoft.Json.JsonProperty("sid")]
        public int sid { get; set; }
        [Newtonsoft.Json.JsonProperty("teacherInfoId")]
        public int teacherInfoId { get; set; }
        [Newtonsoft.Json.JsonProperty("teacherid")]
        public int teacherid { get; set; }
        [Newtonsoft.Json.JsonProperty("tids")]
        public string tids { get; set; }
        [Newtonsoft.Json.JsonProperty("typeid")]
        public int typeid { get; set; }
    }

    /// <summary>
    /// Has no JsonProperty attributes, so Newtonsoft binds by property name. When reading, an exact
    /// match is tried first and then a case-insensitive one, so renaming a property changes which
    /// key it reads.
    /// </summary>
    public class MoneyIndexShowListBuy  
    {
        public int id { get; set; }

        public int typeid { get; set; }
        public string  icon  { get; set; }
        public string  title  { get; set; }

        public int  money  {get;set;}
        public int  num  {get;set;}
        public string  unit  {get;set;}
        /// <summary>
        /// time_type is text and isPermanent an int. No rule linking the two is enforced here.
        /// </summary>
        public string  time_type  {get;set;}
        public int  isPermanent  {get;set;}
    }

    /// <summary>
    /// Repeats the first nine properties of MoneyIndexShowListBuy and adds three real_pay fields.
    /// The two classes are not related by inheritance, so one cannot be passed where the other is
    /// expected.
    /// </summary>
    public class MoneyListBuy  
    {
        public int id { get; set; }

        public int typeid { get; set; }
        public string  icon  { get; set; }
        public string  title  { get; set; }

        public int  money  {get;set;}
        public int  num  {get;set;}
        public string  unit  {get;set;}
        public string  time_type  {get;set;}
        public int  isPermanent  {get;set;}

        /// <summary>
        /// real_pay_type, real_pay_title and real_pay_money bind independently, and each falls back
        /// to 0 or null when its key is missing.
        /// </summary>
        public int  real_pay_type  {get;set;}

        public string  real_pay_title  {get;set;}
        public int  real_pay_money  {get;set;}
    }
}
