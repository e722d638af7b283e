/*
 * Plain Newtonsoft.Json data classes describing the JSON of a post-and-label feed service: label
 * trees, post lists with paging cursors, comment threads, small id/title lists and the
 * code/message/data envelopes that wrap them. Each property's [JsonProperty] name binds it to one
 * JSON key in both directions, so the C# casing has no effect on the wire. None of the classes has
 * a constructor or logic. A missing key leaves 0, false or null, and a JSON null sent to an int,
 * float, bool or DateTime property makes deserialization throw.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// One top-level label. Its children arrive already nested in subLabels, and parentId holds the
/// parent's id.
/// </summary>
public class SquareGroupLabel
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("labelName")]
    public string labelName { get; set; }

    [JsonProperty("labelDesc")]
    public string labelDesc { get; set; }

    [JsonProperty("isShowReleasePost")]
    public int isShowReleasePost { get; set; }

    [JsonProperty("visible")]
    public int visible { get; set; }

    [JsonProperty("parentId")]
    public int parentId { get; set; }

    [JsonProperty("select")]
    public int select { get; set; }

    [JsonProperty("labelOperType")]
    public int labelOperType { get; set; }

    /// <summary>
    /// The only typed level of nesting. SubLabel declares its own subLabels as object, so a third
    /// level stays untyped JSON rather than more SubLabel instances.
    /// </summary>
    [JsonProperty("subLabels")]
    public List<SubLabel> subLabels { get; set; }

    [JsonProperty("tagType")]
    public int tagType { get; set; }

    [JsonProperty("labelType")]
    public int labelType { get; set; }

    [JsonProperty("postCount")]
    public int postCount { get; set; }

    [JsonProperty("url")]
    public string url { get; set; }

    [JsonProperty("color")]
    public string color { get; set; }

    [JsonProperty("isActive")]
    public int isActive { get; set; }

    [JsonProperty("sortScore")]
    public int sortScore { get; set; }

    /// <summary>
    /// Declared as object, so Newtonsoft stores whatever the key holds as a JToken (JValue, JObject
    /// or JArray), or null for JSON null. Callers have to inspect the token type before using it.
    /// </summary>
    [JsonProperty("urlType")]
    public object urlType { get; set; }
}

/// <summary>
/// Envelope for a label fetch. Read code and message before data, because data may be null when the
/// call fails or the key is left out.
/// </summary>
public class SquareGroupGetLabels
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// Without a constructor this list is never pre-created, so it stays null unless the JSON
    /// supplies an array.
    /// </summary>
    [JsonProperty("data")]
    public List<SquareGroupLabel> data { get; set; }
}

/// <summary>
/// Same keys and types as SquareGroupLabel except subLabels, which is untyped here.
/// </summary>
public class SubLabel
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("labelName")]
    public string labelName { get; set; }

    [JsonProperty("labelDesc")]
    public string labelDesc { get; set; }

    [JsonProperty("isShowReleasePost")]
    public int isShowReleasePost { get; set; }

    [JsonProperty("visible")]
    public int visible { get; set; }

    [JsonProperty("parentId")]
    public int parentId { get; set; }

    [JsonProperty("select")]
    public int select { get; set; }

    [JsonProperty("labelOperType")]
    public int labelOperType { get; set; }

    /// <summary>
    /// Kept as raw JSON (a JToken or null), so deeper label levels are never turned into SubLabel
    /// objects.
    /// </summary>
    [JsonProperty("subLabels")]
    public object subLabels { get; set; }

    [JsonProperty("tagType")]
    public int tagType { get; set; }

    [JsonProperty("labelType")]
    public int labelType { get; set; }

    [JsonProperty("postCount")]
    public int postCount { get; set; }

    [JsonProperty("url")]
    public string url { get; set; }

    [JsonProperty("color")]
    public string color { get; set; }

    [JsonProperty("isActive")]
    public int isActive { get; set; }

    [JsonProperty("sortScore")]
    public int sortScore { get; set; }

    [JsonProperty("urlType")]
    public object urlType { get; set; }
}

/// <summary>
/// One feed post as returned in SquarePostList.PostInfoBeans. UserInfo, ChatroomInfo, Attachments
/// and PostTags are nested objects that may each be null.
/// </summary>
public class SquarePostInfo
{
    [JsonProperty("postCommentId")]
    public int PostCommentId { get; set; }

    [JsonProperty("userId")]
    public int UserId { get; set; }

    /// <summary>
    /// Null when the key is absent or null, so check it before reading NickName or HeadImg.
    /// </summary>
    [JsonProperty("userInfo")]
    public PostUserInfo UserInfo { get; set; }

    [JsonProperty("chatroomInfo")]
    public ChatroomInfo ChatroomInfo { get; set; }

    [JsonProperty("postContent")]
    public string PostContent { get; set; }

    [JsonProperty("attachments")]
    public List<Attachment> Attachments { get; set; }

    [JsonProperty("commentCount")]
    public int CommentCount { get; set; }

    [JsonProperty("likeCount")]
    public int LikeCount { get; set; }

    [JsonProperty("shareCount")]
    public int ShareCount { get; set; }

    [JsonProperty("distanceInfo")]
    public string DistanceInfo { get; set; }

    [JsonProperty("city")]
    public string City { get; set; }

    /// <summary>
    /// A float keeps about seven significant digits, so 116.397128 is held as roughly 116.39713.
    /// Digits beyond that are lost on the way in and stay lost on re-serialization.
    /// </summary>
    [JsonProperty("latitude")]
    public float Latitude { get; set; }

    [JsonProperty("longitude")]
    public float Longitude { get; set; }

    [JsonProperty("groupId")]
    public int GroupId { get; set; }

    [JsonProperty("groupName")]
    public string GroupName { get; set; }

    [JsonProperty("groupColor")]
    public object GroupColor { get; set; }

    [JsonProperty("isLike")]
    public int IsLike { get; set; }

    [JsonProperty("isTop")]
    public int IsTop { get; set; }

    [JsonProperty("isDigest")]
    public int IsDigest { get; set; }

    [JsonProperty("parentPostId")]
    public int ParentPostId { get; set; }

    [JsonProperty("isFavs")]
    public int IsFavs { get; set; }

    [JsonProperty("floor")]
    public int Floor { get; set; }

    /// <summary>
    /// Kept as the server's text with no parsing. Display code should show it as it is.
    /// </summary>
    [JsonProperty("showTime")]
    public string ShowTime { get; set; }

    [JsonProperty("viewTimes")]
    public object ViewTimes { get; set; }

    /// <summary>
    /// A string here, so any date format deserializes without error. PostCommentInfo declares the
    /// same key as DateTime, which Newtonsoft parses.
    /// </summary>
    [JsonProperty("createTime")]
    public string CreateTime { get; set; }

    [JsonProperty("updateTime")]
    public string UpdateTime { get; set; }

    [JsonProperty("postWeight")]
    public int PostWeight { get; set; }

    [JsonProperty("attachmentType")]
    public int AttachmentType { get; set; }

    /// <summary>
    /// A string, whereas label ids elsewhere are int. The key text must stay spelled exactly as
    /// written, or the binding to the JSON key is lost.
    /// </summary>
    [JsonProperty("subLableId")]
    public string SubLableId { get; set; }

    [JsonProperty("subLableName")]
    public string SubLableName { get; set; }

    [JsonProperty("postStatus")]
    public int PostStatus { get; set; }

    [JsonProperty("labelBizType")]
    public int LabelBizType { get; set; }

    /// <summary>
    /// Typed as a list of PostTag here, while PostCommentInfo and SquareSavePost declare the same
    /// key as object.
    /// </summary>
    [JsonProperty("postTags")]
    public List<PostTag> PostTags { get; set; }

    /// <summary>
    /// A real bool, unlike the int-typed flags around it such as IsLike and IsTop.
    /// </summary>
    [JsonProperty("video")]
    public bool Video { get; set; }

    [JsonProperty("pageIndex")]
    public string PageIndex { get; set; }

    [JsonProperty("postType")]
    public int PostType { get; set; }

    [JsonProperty("postMode")]
    public int PostMode { get; set; }

    [JsonProperty("postTitle")]
    public string PostTitle { get; set; }

    [JsonProperty("postSubject")]
    public string PostSubject { get; set; }

    /// <summary>
    /// Untyped JSON for each post. The typed label details for a whole page come in
    /// SquarePostList.LabelDetail.
    /// </summary>
    [JsonProperty("labelDetail")]
    public object LabelDetail { get; set; }
}

/// <summary>
/// Author summary shared by posts, comments, sub-comments and like lists. Every place that carries
/// userInfo, except SquareSavePost, deserializes into this class.
/// </summary>
public class PostUserInfo
{
    [JsonProperty("userId")]
    public int UserId { get; set; }

    [JsonProperty("nickName")]
    public string NickName { get; set; }

    [JsonProperty("headImg")]
    public string HeadImg { get; set; }

    [JsonProperty("sex")]
    public int Sex { get; set; }

    [JsonProperty("age")]
    public int Age { get; set; }

    [JsonProperty("mood")]
    public string Mood { get; set; }

    [JsonProperty("online")]
    public int Online { get; set; }

    [JsonProperty("isFollow")]
    public int IsFollow { get; set; }
}

/// <summary>
/// Envelope for calls whose data has no fixed shape. data becomes a JToken, which callers can turn
/// into a typed class with ToObject&lt;T&gt;() once code says the call succeeded.
/// </summary>
public class SquareSimpleResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// Null for JSON null. For other values it holds a JObject, JArray or JValue, depending on the
    /// payload.
    /// </summary>
    [JsonProperty("data")]
    public object data { get; set; }
}

public class ParentIdList
{
    [JsonProperty("parentId")]
    public int ParentId { get; set; }

    [JsonProperty("title")]
    public string Title { get; set; }
}

/// <summary>
/// An id/title list together with DefaultId, the entry's ParentId to select first. Nothing in this
/// class checks that DefaultId appears in List.
/// </summary>
public class ParentIdListData
{
    [JsonProperty("defaultId")]
    public int DefaultId { get; set; }

    [JsonProperty("list")]
    public List<ParentIdList> List { get; set; }
}
public class LabelTab
{
    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("title")]
    public string Title { get; set; }
}

/// <summary>
/// Same shape as ParentIdListData but keyed by each tab's Id instead of ParentId.
/// </summary>
public class LabelTabListData
{
    [JsonProperty("defaultId")]
    public int DefaultId { get; set; }

    [JsonProperty("list")]
    public List<LabelTab> List { get; set; }
}

/// <summary>
/// One media file of a post. There are three URL keys for the same file, plus a cover, size,
/// dimensions and PositionNum for its position among the post's attachments.
/// </summary>
public class Attachment
{
    [JsonProperty("attachmentId")]
    public int AttachmentId { get; set; }

    [JsonProperty("fileUrl")]
    public string FileUrl { get; set; }

    [JsonProperty("sdFileUrl")]
    public string SdFileUrl { get; set; }

    [JsonProperty("ldFileUrl")]
    public string LdFileUrl { get; set; }

    [JsonProperty("coverUrl")]
    public string CoverUrl { get; set; }

    /// <summary>
    /// Must fit in Int32, so a size above 2147483647 cannot be represented and fails
    /// deserialization.
    /// </summary>
    [JsonProperty("fileSize")]
    public int FileSize { get; set; }

    [JsonProperty("positionNum")]
    public int PositionNum { get; set; }

    [JsonProperty("fileType")]
    public int FileType { get; set; }

    [JsonProperty("duration")]
    public int Duration { get; set; }

    [JsonProperty("width")]
    public int Width { get; set; }

    [JsonProperty("height")]
    public int Height { get; set; }

    
}

/// <summary>
/// Chat room linked to a post or comment. Only Id, Title, ChannelName, TypeId and Number are typed;
/// the rest stay raw JSON tokens.
/// </summary>
public class ChatroomInfo
{
    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("title")]
    public string Title { get; set; }

    [JsonProperty("channelName")]
    public string ChannelName { get; set; }

    [JsonProperty("typeId")]
    public int TypeId { get; set; }

    [JsonProperty("number")]
    public int Number { get; set; }

    [JsonProperty("anchor")]
    public object Anchor { get; set; }

    [JsonProperty("cover")]
    public object Cover { get; set; }

    [JsonProperty("roomTag")]
    public object RoomTag { get; set; }

    [JsonProperty("roomTagColor")]
    public object RoomTagColor { get; set; }

    [JsonProperty("chatroomDesc")]
    public object ChatroomDesc { get; set; }
}

/// <summary>
/// One page of posts. IsMore is an int flag and PageCursor is the token to send back for the next
/// page, so both must be read from the same response that supplied PostInfoBeans.
/// </summary>
public class SquarePostList
{
    /// <summary>
    /// Largest post id the server reports for this page, received as a plain int.
    /// </summary>
    [JsonProperty("maxPostId")]
    public int MaxPostId { get; set; }

    [JsonProperty("isMore")]
    public int IsMore { get; set; }

    [JsonProperty("pageCursor")]
    public string PageCursor { get; set; }

    [JsonProperty("postInfoBeans")]
    public List<SquarePostInfo> PostInfoBeans { get; set; }

    /// <summary>
    /// Typed label details for the page, using LabelDetailInfo rather than the untyped labelDetail
    /// on each post.
    /// </summary>
    [JsonProperty("labelDetail")]
    public List<LabelDetailInfo> LabelDetail { get; set; }
}

public class LabelDetailInfo
{
    [JsonProperty("labelId")]
    public int LabelId { get; set; }

    [JsonProperty("parentId")]
    public int ParentId { get; set; }

    [JsonProperty("labelName")]
    public string LabelName { get; set; }

    [JsonProperty("labelDesc")]
    public string LabelDesc { get; set; }

    [JsonProperty("labelPic")]
    public string LabelPic { get; set; }

    [JsonProperty("url")]
    public string Url { get; set; }

    [JsonProperty("activeUrl")]
    public string ActiveUrl { get; set; }

    /// <summary>
    /// Both times are Int32, so a value above 2147483647 sent as a number cannot be held and fails
    /// deserialization.
    /// </summary>
    [JsonProperty("activeStartTime")]
    public int ActiveStartTime { get; set; }

    [JsonProperty("activeEndTime")]
    public int ActiveEndTime { get; set; }

    [JsonProperty("postNum")]
    public int PostNum { get; set; }
}


/// <summary>
/// One page of comments. The paging flag here is the bool More rather than the int IsMore that
/// SquarePostList uses, so the two paging loops cannot share a check.
/// </summary>
public class PostCommentList
{
    [JsonProperty("list")]
    public List<PostCommentInfo> List { get; set; }

    [JsonProperty("pageCursor")]
    public string PageCursor { get; set; }

    /// <summary>
    /// A JSON true or false is expected here. A missing key reads as false, which ends paging.
    /// </summary>
    [JsonProperty("more")]
    public bool More { get; set; }
}

/// <summary>
/// A post used as a comment. It repeats the SquarePostInfo keys, adds replies (Comments), likers
/// (LikeUserInfos) and Reply, and declares several shared keys with different types.
/// </summary>
public class PostCommentInfo
{
    [JsonProperty("postCommentId")]
    public int PostCommentId { get; set; }

    [JsonProperty("userId")]
    public int UserId { get; set; }

    [JsonProperty("userInfo")]
    public PostUserInfo UserInfo { get; set; }

    [JsonProperty("chatroomInfo")]
    public ChatroomInfo ChatroomInfo { get; set; }

    [JsonProperty("postContent")]
    public string PostContent { get; set; }

    [JsonProperty("attachments")]
    public List<object> Attachments { get; set; }

    [JsonProperty("commentCount")]
    public int CommentCount { get; set; }

    [JsonProperty("likeCount")]
    public int LikeCount { get; set; }

    [JsonProperty("shareCount")]
    public int ShareCount { get; set; }

    [JsonProperty("distanceInfo")]
    public string DistanceInfo { get; set; }

    [JsonProperty("city")]
    public string City { get; set; }

    /// <summary>
    /// Latitude and Longitude are int in this class, so they hold whole numbers only, unlike the
    /// float pair in SquarePostInfo.
    /// </summary>
    [JsonProperty("latitude")]
    public int Latitude { get; set; }

    [JsonProperty("longitude")]
    public int Longitude { get; set; }

    [JsonProperty("groupId")]
    public int GroupId { get; set; }

    [JsonProperty("groupName")]
    public string GroupName { get; set; }

    [JsonProperty("groupColor")]
    public object GroupColor { get; set; }

    [JsonProperty("isLike")]
    public int IsLike { get; set; }

    [JsonProperty("isTop")]
    public int IsTop { get; set; }

    [JsonProperty("isDigest")]
    public int IsDigest { get; set; }

    [JsonProperty("parentPostId")]
    public int ParentPostId { get; set; }

    [JsonProperty("isFavs")]
    public int IsFavs { get; set; }

    [JsonProperty("floor")]
    public int Floor { get; set; }

    [JsonProperty("showTime")]
    public string ShowTime { get; set; }

    [JsonProperty("viewTimes")]
    public object ViewTimes { get; set; }

    /// <summary>
    /// Parsed into DateTime by Newtonsoft. A text it cannot read as a date, or a JSON null, makes
    /// the whole comment list fail to deserialize.
    /// </summary>
    [JsonProperty("createTime")]
    public DateTime CreateTime { get; set; }

    [JsonProperty("updateTime")]
    public DateTime UpdateTime { get; set; }

    [JsonProperty("postWeight")]
    public int PostWeight { get; set; }

    [JsonProperty("attachmentType")]
    public int AttachmentType { get; set; }

    [JsonProperty("subLableId")]
    public string SubLableId { get; set; }

    [JsonProperty("subLableName")]
    public string SubLableName { get; set; }

    [JsonProperty("postStatus")]
    public int PostStatus { get; set; }

    [JsonProperty("labelBizType")]
    public int LabelBizType { get; set; }

    /// <summary>
    /// Untyped here, so tags on comments stay raw JSON instead of PostTag objects.
    /// </summary>
    [JsonProperty("postTags")]
    public object PostTags { get; set; }

    [JsonProperty("video")]
    public bool Video { get; set; }

    [JsonProperty("pageIndex")]
    public string PageIndex { get; set; }

    [JsonProperty("postType")]
    public int PostType { get; set; }

    [JsonProperty("postMode")]
    public int PostMode { get; set; }

    [JsonProperty("postTitle")]
    public string PostTitle { get; set; }

    [JsonProperty("postSubject")]
    public string PostSubject { get; set; }

    [JsonProperty("labelDetail")]
    public object LabelDetail { get; set; }

    /// <summary>
    /// Nested replies shown under this comment. The list is null when the key is absent, so test it
    /// before counting or iterating.
    /// </summary>
    [JsonProperty("comments")]
    public List<SubCommentInfo> Comments { get; set; }

    /// <summary>
    /// Users who liked the comment, reusing PostUserInfo. It is null rather than empty when the key
    /// is missing.
    /// </summary>
    [JsonProperty("likeUserInfos")]
    public List<PostUserInfo> LikeUserInfos { get; set; }

    [JsonProperty("reply")]
    public bool Reply { get; set; }
}

public class PostTag
{
    [JsonProperty("tagId")]
    public int TagId { get; set; }

    [JsonProperty("tagName")]
    public string TagName { get; set; }

    [JsonProperty("tagColor")]
    public string TagColor { get; set; }

    [JsonProperty("tagBgColor")]
    public string TagBgColor { get; set; }
}

/// <summary>
/// A reply inside PostCommentInfo.Comments. ReplyUserName and Reply carry the target of the reply,
/// and CreateTime stays unparsed text.
/// </summary>
public class SubCommentInfo
{
    [JsonProperty("commentId")]
    public int CommentId { get; set; }

    [JsonProperty("content")]
    public string Content { get; set; }

    [JsonProperty("userInfo")]
    public PostUserInfo UserInfo { get; set; }

    [JsonProperty("createTime")]
    public string CreateTime { get; set; }

    [JsonProperty("replyUserName")]
    public string ReplyUserName { get; set; }

    [JsonProperty("reply")]
    public bool Reply { get; set; }
}


/// <summary>
/// Same keys and property types as LabelDetailInfo, declared as a separate class.
/// </summary>
public class LabelDetailData
{
    [JsonProperty("labelId")]
    public int LabelId { get; set; }

    [JsonProperty("parentId")]
    public int ParentId { get; set; }

    [JsonProperty("labelName")]
    public string LabelName { get; set; }

    [JsonProperty("labelDesc")]
    public string LabelDesc { get; set; }

    [JsonProperty("labelPic")]
    public string LabelPic { get; set; }

    [JsonProperty("url")]
    public string Url { get; set; }

    [JsonProperty("activeUrl")]
    public string ActiveUrl { get; set; }

    [JsonProperty("activeStartTime")]
    public int ActiveStartTime { get; set; }

    [JsonProperty("activeEndTime")]
    public int ActiveEndTime { get; set; }

    [JsonProperty("postNum")]
    public int PostNum { get; set; }
}

/// <summary>
/// The post echoed back after saving, as read from SquareSavePostResponse.data. It keeps the post
/// keys with lower-case property names, and its attachments, chatroomInfo and postTags are untyped.
/// </summary>
public class SquareSavePost
{
    [JsonProperty("postCommentId")]
    public int postCommentId { get; set; }

    [JsonProperty("userId")]
    public int userId { get; set; }

    /// <summary>
    /// Typed as SquareSavePostUserInfo, not the PostUserInfo used by the other post classes.
    /// </summary>
    [JsonProperty("userInfo")]
    public SquareSavePostUserInfo userInfo { get; set; }

    [JsonProperty("chatroomInfo")]
    public object chatroomInfo { get; set; }

    [JsonProperty("postContent")]
    public string postContent { get; set; }

    [JsonProperty("attachments")]
    public List<object> attachments { get; set; }

    [JsonProperty("commentCount")]
    public int commentCount { get; set; }

    [JsonProperty("likeCount")]
    public int likeCount { get; set; }

    [JsonProperty("shareCount")]
    public int shareCount { get; set; }

    [JsonProperty("distanceInfo")]
    public string distanceInfo { get; set; }

    [JsonProperty("city")]
    public string city { get; set; }

    [JsonProperty("latitude")]
    public int latitude { get; set; }

    [JsonProperty("longitude")]
    public int longitude { get; set; }

    [JsonProperty("groupId")]
    public int groupId { get; set; }

    [JsonProperty("groupName")]
    public string groupName { get; set; }

    [JsonProperty("groupColor")]
    public object groupColor { get; set; }

    [JsonProperty("isLike")]
    public int isLike { get; set; }

    [JsonProperty("isTop")]
    public int isTop { get; set; }

    [JsonProperty("isDigest")]
    public int isDigest { get; set; }

    [JsonProperty("parentPostId")]
    public int parentPostId { get; set; }

    [JsonProperty("isFavs")]
    public int isFavs { get; set; }

    [JsonProperty("floor")]
    public int floor { get; set; }

    [JsonProperty("showTime")]
    public string showTime { get; set; }

    [JsonProperty("viewTimes")]
    public object viewTimes { get; set; }

    [JsonProperty("createTime")]
    public string createTime { get; set; }

    [JsonProperty("updateTime")]
    public string updateTime { get; set; }

    [JsonProperty("postWeight")]
    public int postWeight { get; set; }

    [JsonProperty("attachmentType")]
    public int attachmentType { get; set; }

    [JsonProperty("subLableId")]
    public string subLableId { get; set; }

    [JsonProperty("subLableName")]
    public string subLableName { get; set; }

    [JsonProperty("postStatus")]
    public int postStatus { get; set; }

    [JsonProperty("labelBizType")]
    public int labelBizType { get; set; }

    [JsonProperty("postTags")]
    public object postTags { get; set; }

    [JsonProperty("video")]
    public bool video { get; set; }

    [JsonProperty("pageIndex")]
    public string pageIndex { get; set; }

    [JsonProperty("postType")]
    public int postType { get; set; }

    [JsonProperty("postMode")]
    public int postMode { get; set; }

    [JsonProperty("postTitle")]
    public string postTitle { get; set; }

    [JsonProperty("postSubject")]
    public string postSubject { get; set; }

    [JsonProperty("labelDetail")]
    public object labelDetail { get; set; }
}

/// <summary>
/// Envelope for a save call. data is typed, so a data value that is not an object, or that has
/// mismatched field types, throws during deserialization instead of staying raw.
/// </summary>
public class SquareSavePostResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public SquareSavePost data { get; set; }
}
