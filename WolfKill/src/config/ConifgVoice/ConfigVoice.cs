
    /// <summary>
    /// Plain classes that Newtonsoft.Json fills from JSON payloads and writes back to JSON, with no
    /// methods, no shared state and no required call order. Every property carries a JsonProperty
    /// attribute naming its JSON key, so renaming a C# property leaves the key unchanged, but
    /// editing an attribute string changes what is read or written. Many option types repeat one
    /// shape: id, name, value, icon, index, lock and lockDesc. RoomRight gathers lists of those
    /// types. Several response types wrap a typed data member with an int code and a string
    /// message.
    /// </summary>
    public class GameType {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword lock serve as a property name, while the attribute
        /// fixes the JSON key as "lock". Because the property is an int, an absent key leaves it at
        /// 0, but a JSON null makes Newtonsoft throw instead of using 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// GrabRole has the same seven keys as GameType but is a separate type. A List&lt;GameType&gt;
    /// therefore can't be assigned to a List&lt;GrabRole&gt;; the fields have to be copied across.
    /// </summary>
    public class GrabRole {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// HomePageMatch repeats the shared option shape. value is a string here as in its siblings, so
    /// any numeric use of it needs explicit parsing.
    /// </summary>
    public class HomePageMatch {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// ImageAttachment mixes int, string and bool fields. The string-typed times are text, not
    /// DateTime values, so comparing or sorting them needs parsing first.
    /// </summary>
    public class ImageAttachment {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("bizId")]
		public string bizId { get; set; }
        [Newtonsoft.Json.JsonProperty("bucketName")]
		public string bucketName { get; set; }
        [Newtonsoft.Json.JsonProperty("fileName")]
		public string fileName { get; set; }
        /// <summary>
        /// fileSize, duration, width and height are Int32. A JSON number above 2,147,483,647 makes
        /// deserialization fail instead of wrapping around.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fileSize")]
		public int fileSize { get; set; }
        [Newtonsoft.Json.JsonProperty("positionNum")]
		public int positionNum { get; set; }
        [Newtonsoft.Json.JsonProperty("attachStatus")]
		public int attachStatus { get; set; }
        [Newtonsoft.Json.JsonProperty("isUse")]
		public int isUse { get; set; }
        [Newtonsoft.Json.JsonProperty("fileType")]
		public int fileType { get; set; }
        [Newtonsoft.Json.JsonProperty("duration")]
		public int duration { get; set; }
        [Newtonsoft.Json.JsonProperty("width")]
		public int width { get; set; }
        [Newtonsoft.Json.JsonProperty("height")]
		public int height { get; set; }
        [Newtonsoft.Json.JsonProperty("createTime")]
		public string createTime { get; set; }
        [Newtonsoft.Json.JsonProperty("updateTime")]
		public string updateTime { get; set; }
        [Newtonsoft.Json.JsonProperty("dunTaskId")]
		public string dunTaskId { get; set; }
        [Newtonsoft.Json.JsonProperty("dunBusinessId")]
		public string dunBusinessId { get; set; }
        [Newtonsoft.Json.JsonProperty("userId")]
		public int userId { get; set; }
        [Newtonsoft.Json.JsonProperty("orderNum")]
		public int orderNum { get; set; }
        [Newtonsoft.Json.JsonProperty("lockStatus")]
		public int lockStatus { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
        /// <summary>
        /// The four bool flags are independent properties. Nothing in this type stops more than one
        /// of them from being true at once, and an absent key leaves a flag false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("photo")]
		public bool photo { get; set; }
        [Newtonsoft.Json.JsonProperty("video")]
		public bool video { get; set; }
        [Newtonsoft.Json.JsonProperty("voice")]
		public bool voice { get; set; }
        [Newtonsoft.Json.JsonProperty("cover")]
		public bool cover { get; set; }
    }

    /// <summary>
    /// When the "optionRoleIds" key is absent, Newtonsoft leaves optionRoleIds null rather than
    /// empty, so check for null before iterating it.
    /// </summary>
    public class OptionRoleRight {
        [Newtonsoft.Json.JsonProperty("gameType")]
		public int gameType { get; set; }
        [Newtonsoft.Json.JsonProperty("optionRoleIds")]
		public System.Collections.Generic.List<int> optionRoleIds { get; set; }
    }

    /// <summary>
    /// Limits holds three int lists with no link between their lengths. For example, code that
    /// reads roundLimits[i] for each index of a three-item coinLimits must first check
    /// roundLimits.Count.
    /// </summary>
    public class Limits {
        [Newtonsoft.Json.JsonProperty("coinLimits")]
		public System.Collections.Generic.List<int> coinLimits { get; set; }
        [Newtonsoft.Json.JsonProperty("diamondLimits")]
		public System.Collections.Generic.List<int> diamondLimits { get; set; }
        [Newtonsoft.Json.JsonProperty("roundLimits")]
		public System.Collections.Generic.List<int> roundLimits { get; set; }
    }

    /// <summary>
    /// NeedCoinsLimit repeats the shared seven-field option shape and adds no members of its own.
    /// </summary>
    public class NeedCoinsLimit {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// The two lists are independent; no key in this type ties an entry of
    /// wolfChannelStateGameTypeList to an entry of wolfChannelStateValues. Either list is null when
    /// its key is absent.
    /// </summary>
    public class WolfChannelStateLimits {
        [Newtonsoft.Json.JsonProperty("wolfChannelStateGameTypeList")]
		public System.Collections.Generic.List<int> wolfChannelStateGameTypeList { get; set; }
        [Newtonsoft.Json.JsonProperty("wolfChannelStateValues")]
		public System.Collections.Generic.List<WolfChannelStateValue> wolfChannelStateValues { get; set; }
    }

    /// <summary>
    /// WolfChannelStateValue is the element type of wolfChannelStateValues and repeats the shared
    /// option shape.
    /// </summary>
    public class WolfChannelStateValue {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// OwnerWheat repeats the shared option shape and is the element type of RoomRight.ownerWheats.
    /// </summary>
    public class OwnerWheat {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// PublishReward repeats the shared option shape and is the element type of
    /// RoomRight.publishRewards.
    /// </summary>
    public class PublishReward {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// RewardInfoConfig nests Limits. A missing "limits" key leaves limits null, so reaching
    /// limits.coinLimits needs two null checks: one on limits and one on the list.
    /// </summary>
    public class RewardInfoConfig {
        [Newtonsoft.Json.JsonProperty("money")]
		public int money { get; set; }
        [Newtonsoft.Json.JsonProperty("costType")]
		public int costType { get; set; }
        [Newtonsoft.Json.JsonProperty("limits")]
		public Limits limits { get; set; }
    }

    /// <summary>
    /// RoomManager stores roomId and userId as ints. In contrast, WkJoinV2Data.gamingRoomId is a
    /// string, so matching room ids across these types needs a conversion.
    /// </summary>
    public class RoomManager {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("userId")]
		public int userId { get; set; }
        [Newtonsoft.Json.JsonProperty("userName")]
		public string userName { get; set; }
        [Newtonsoft.Json.JsonProperty("userAvatar")]
		public string userAvatar { get; set; }
        [Newtonsoft.Json.JsonProperty("roomId")]
		public int roomId { get; set; }
        [Newtonsoft.Json.JsonProperty("roleType")]
		public int roleType { get; set; }
        [Newtonsoft.Json.JsonProperty("roleName")]
		public string roleName { get; set; }
        [Newtonsoft.Json.JsonProperty("createTime")]
		public string createTime { get; set; }
        [Newtonsoft.Json.JsonProperty("giveScore")]
		public int giveScore { get; set; }
    }

    /// <summary>
    /// id is declared as object. Newtonsoft stores a JSON integer there as a long, a JSON string as
    /// a string and JSON null as null, so callers must test the runtime type before casting;
    /// casting a boxed long straight to int throws.
    /// </summary>
    public class RoomMatchInfo {
        [Newtonsoft.Json.JsonProperty("id")]
		public object id { get; set; }
        [Newtonsoft.Json.JsonProperty("roomId")]
		public int roomId { get; set; }
        /// <summary>
        /// The hide, unable and seatShuffle flags are ints, not bools. Readers compare numbers, and
        /// this type does not restrict the values to 0 and 1.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hideUserInfo")]
		public int hideUserInfo { get; set; }
        [Newtonsoft.Json.JsonProperty("hideUserHead")]
		public int hideUserHead { get; set; }
        [Newtonsoft.Json.JsonProperty("unableSendGift")]
		public int unableSendGift { get; set; }
        [Newtonsoft.Json.JsonProperty("seatShuffle")]
		public int seatShuffle { get; set; }
        [Newtonsoft.Json.JsonProperty("unableBroadcast")]
		public int unableBroadcast { get; set; }
    }

    /// <summary>
    /// RoomOffsetTop repeats the shared option shape and is the element type of
    /// RoomRight.roomOffsetTop.
    /// </summary>
    public class RoomOffsetTop {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// Every member of RoomRight except roomManagerSize is a list, and each list stays null when
    /// its key is absent from the JSON. roomManagerSize is the only scalar and defaults to 0.
    /// </summary>
    public class RoomRight {
        [Newtonsoft.Json.JsonProperty("publishRewards")]
		public System.Collections.Generic.List<PublishReward> publishRewards { get; set; }
        [Newtonsoft.Json.JsonProperty("grabRole")]
		public System.Collections.Generic.List<GrabRole> grabRole { get; set; }
        [Newtonsoft.Json.JsonProperty("roomOffsetTop")]
		public System.Collections.Generic.List<RoomOffsetTop> roomOffsetTop { get; set; }
        [Newtonsoft.Json.JsonProperty("gameTypes")]
		public System.Collections.Generic.List<GameType> gameTypes { get; set; }
        /// <summary>
        /// gameTypeRedPoints is a bare list of ints, unlike gameTypes, which holds full option
        /// objects.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gameTypeRedPoints")]
		public System.Collections.Generic.List<int> gameTypeRedPoints { get; set; }
        [Newtonsoft.Json.JsonProperty("speakDurations")]
		public System.Collections.Generic.List<SpeakDuration> speakDurations { get; set; }
        [Newtonsoft.Json.JsonProperty("gameRatings")]
		public System.Collections.Generic.List<GameRating> gameRatings { get; set; }
        [Newtonsoft.Json.JsonProperty("homePageMatch")]
		public System.Collections.Generic.List<HomePageMatch> homePageMatch { get; set; }
        [Newtonsoft.Json.JsonProperty("freeWheats")]
		public System.Collections.Generic.List<FreeWheat> freeWheats { get; set; }
        [Newtonsoft.Json.JsonProperty("ownerWheats")]
		public System.Collections.Generic.List<OwnerWheat> ownerWheats { get; set; }
        [Newtonsoft.Json.JsonProperty("imageAttachments")]
		public System.Collections.Generic.List<ImageAttachment> imageAttachments { get; set; }
        [Newtonsoft.Json.JsonProperty("audioModes")]
		public System.Collections.Generic.List<AudioMode> audioModes { get; set; }
        /// <summary>
        /// roomManagerSize is a plain int with no bound enforced here. A negative or oversized
        /// value passes straight through deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("roomManagerSize")]
		public int roomManagerSize { get; set; }
        [Newtonsoft.Json.JsonProperty("optionRoleRight")]
		public System.Collections.Generic.List<OptionRoleRight> optionRoleRight { get; set; }
        [Newtonsoft.Json.JsonProperty("bgPriorityShows")]
		public System.Collections.Generic.List<RoomSetRightDic> bgPriorityShows { get; set; }
        [Newtonsoft.Json.JsonProperty("modeShows")]
		public System.Collections.Generic.List<RoomSetGameMode> modeShows { get; set; }
        [Newtonsoft.Json.JsonProperty("bgmOptionShows")]
		public System.Collections.Generic.List<RoomSetBgmOption> bgmOptionShows { get; set; }
    }

    /// <summary>
    /// RoomRightsDesc describes one right with an int code and level and several text fields.
    /// rightLevel has no range enforced in this type.
    /// </summary>
    public class RoomRightsDesc {
        [Newtonsoft.Json.JsonProperty("rightCode")]
		public int rightCode { get; set; }
        [Newtonsoft.Json.JsonProperty("rightField")]
		public string rightField { get; set; }
        [Newtonsoft.Json.JsonProperty("rightName")]
		public string rightName { get; set; }
        [Newtonsoft.Json.JsonProperty("rightLevel")]
		public int rightLevel { get; set; }
        [Newtonsoft.Json.JsonProperty("rightToast")]
		public string rightToast { get; set; }
        [Newtonsoft.Json.JsonProperty("rightDesc")]
		public string rightDesc { get; set; }
    }

    /// <summary>
    /// GetRoomSetInfoResponse is a code/message/data envelope whose data is typed as RoomSetInfo.
    /// If the JSON carries "data": null, or leaves the key out, data is null whatever code holds.
    /// </summary>
    public class GetRoomSetInfoResponse {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public RoomSetInfo data { get; set; }
    }

    /// <summary>
    /// SpeakDuration repeats the shared option shape and is the element type of
    /// RoomRight.speakDurations.
    /// </summary>
    public class SpeakDuration {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// ImageDayBg holds a single string field, day, and nothing else.
    /// </summary>
    public class ImageDayBg {
        [Newtonsoft.Json.JsonProperty("day")]
		public string day { get; set; }
    }

    /// <summary>
    /// SetRoomImgCover pairs a cover string with an int roomId. It is also the data payload of
    /// SetRoomImgCoverResponse, so the same shape serves both directions.
    /// </summary>
    public class SetRoomImgCover {
        [Newtonsoft.Json.JsonProperty("roomCover")]
		public string roomCover { get; set; }
		[Newtonsoft.Json.JsonProperty("roomId")]
		public int roomId { get; set; }
    }

    /// <summary>
    /// SetRoomImgCoverResponse follows the code/message/data envelope with SetRoomImgCover as its
    /// data.
    /// </summary>
    public class SetRoomImgCoverResponse {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public SetRoomImgCover data { get; set; }
    }

    /// <summary>
    /// data is declared as object, so Newtonsoft fills it with a JObject, a JArray or a primitive
    /// value. Once code has been checked, callers can turn a JToken into one of the typed classes
    /// here with ToObject&lt;T&gt;().
    /// </summary>
    public class RootHttpResponse {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public object data { get; set; }
    }

    /// <summary>
    /// playersType is a string here but an int in WKCanJoinData, so code that handles both types
    /// can't share one parsing path for that field.
    /// </summary>
    public class WkJoinV2Data {
        [Newtonsoft.Json.JsonProperty("canJoin")]
		public int canJoin { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
		public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("gamingRoomId")]
		public string gamingRoomId { get; set; }
        [Newtonsoft.Json.JsonProperty("playersType")]
		public string playersType { get; set; }
        [Newtonsoft.Json.JsonProperty("loadThemeId")]
		public int loadThemeId { get; set; }
        [Newtonsoft.Json.JsonProperty("loadThemeUrl")]
		public string loadThemeUrl { get; set; }
        /// <summary>
        /// loadThemeMd5 is carried as text next to loadThemeUrl. Nothing in this type checks one
        /// against the other.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("loadThemeMd5")]
		public string loadThemeMd5 { get; set; }
    }

    /// <summary>
    /// WKCanJoinData carries canJoin as an int along with display text and routing fields.
    /// </summary>
    public class WKCanJoinData {
        [Newtonsoft.Json.JsonProperty("canJoin")]
		public int canJoin { get; set; }
        [Newtonsoft.Json.JsonProperty("title")]
		public string title { get; set; }
        [Newtonsoft.Json.JsonProperty("content")]
		public string content { get; set; }
        /// <summary>
        /// button is declared as object, so its runtime type depends on the JSON. It may be a
        /// JObject, a JArray, a long, a string or null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("button")]
		public object button { get; set; }
        [Newtonsoft.Json.JsonProperty("fid")]
		public int fid { get; set; }
        [Newtonsoft.Json.JsonProperty("type")]
		public int type { get; set; }
        [Newtonsoft.Json.JsonProperty("gameid")]
		public int gameid { get; set; }
        [Newtonsoft.Json.JsonProperty("verTypeid")]
		public int verTypeid { get; set; }
        /// <summary>
        /// type_icon, game_position, channel_name and h5_url use snake_case keys, while most keys
        /// elsewhere are camelCase. Newtonsoft falls back to case-insensitive matching but not to
        /// underscore-insensitive matching, so these attribute strings must be kept exactly as
        /// written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type_icon")]
		public string type_icon { get; set; }
        [Newtonsoft.Json.JsonProperty("game_position")]
		public int game_position { get; set; }
        /// <summary>
        /// cid is declared as object like button, so callers must check its runtime type before
        /// using it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cid")]
		public object cid { get; set; }
        [Newtonsoft.Json.JsonProperty("typeid")]
		public int typeid { get; set; }
        [Newtonsoft.Json.JsonProperty("channel_name")]
		public string channel_name { get; set; }
        [Newtonsoft.Json.JsonProperty("h5_url")]
		public string h5_url { get; set; }
        [Newtonsoft.Json.JsonProperty("gameVersion")]
		public string gameVersion { get; set; }
        /// <summary>
        /// transPara is a nested object and is null when the key is absent. Read transPara.routeTo
        /// only after a null check.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("transPara")]
		public TransPara transPara { get; set; }
        [Newtonsoft.Json.JsonProperty("gameType")]
		public int gameType { get; set; }
        [Newtonsoft.Json.JsonProperty("gameArea")]
		public string gameArea { get; set; }
        [Newtonsoft.Json.JsonProperty("joinType")]
		public int joinType { get; set; }
        /// <summary>
        /// playersType is an int here, so a JSON value such as "5" is converted to 5 by Newtonsoft,
        /// but a non-numeric string makes deserialization fail.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("playersType")]
		public int playersType { get; set; }
        [Newtonsoft.Json.JsonProperty("gameNativeVersion")]
		public string gameNativeVersion { get; set; }
    }

    /// <summary>
    /// TransPara wraps the single int routeTo, which defaults to 0 when absent.
    /// </summary>
    public class TransPara {
        [Newtonsoft.Json.JsonProperty("routeTo")]
		public int routeTo { get; set; }
    }

    /// <summary>
    /// RoomSetGameMode adds gameTypeList to the shared option shape. An absent key leaves the list
    /// null rather than empty.
    /// </summary>
    public class RoomSetGameMode {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
        [Newtonsoft.Json.JsonProperty("gameTypeList")]
		public System.Collections.Generic.List<int> gameTypeList { get; set; }
    }

    /// <summary>
    /// RoomSetBgmOption repeats the shared option shape and is the element type of
    /// RoomRight.bgmOptionShows.
    /// </summary>
    public class RoomSetBgmOption {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
        [Newtonsoft.Json.JsonProperty("value")]
		public string value { get; set; }
        [Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
        [Newtonsoft.Json.JsonProperty("index")]
		public int index { get; set; }
        [Newtonsoft.Json.JsonProperty("lock")]
		public int @lock { get; set; }
        [Newtonsoft.Json.JsonProperty("lockDesc")]
		public string lockDesc { get; set; }
    }

    /// <summary>
    /// Every field of GiftPack_Data is a string, including level, sort and countDown. Sorting by
    /// sort without parsing is lexical, so "10" comes before "9"; a JSON number arriving here is
    /// turned into its text by Newtonsoft.
    /// </summary>
    public class GiftPack_Data {
        [Newtonsoft.Json.JsonProperty("configId")]
		public string configId { get; set; }
		[Newtonsoft.Json.JsonProperty("rewardName")]
		public string rewardName { get; set; }
		[Newtonsoft.Json.JsonProperty("level")]
		public string level { get; set; }
		[Newtonsoft.Json.JsonProperty("packageId")]
		public string packageId { get; set; }
		[Newtonsoft.Json.JsonProperty("templateId")]
		public string templateId { get; set; }
		[Newtonsoft.Json.JsonProperty("sort")]
		public string sort { get; set; }
		[Newtonsoft.Json.JsonProperty("showType")]
		public string showType { get; set; }
		[Newtonsoft.Json.JsonProperty("platform")]
		public string platform { get; set; }
		[Newtonsoft.Json.JsonProperty("countDown")]
		public string countDown { get; set; }
    }

    /// <summary>
    /// GiftPack_response carries a list as its data instead of a single object. That list is null
    /// if data is JSON null or the key is missing.
    /// </summary>
    public class GiftPack_response {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public System.Collections.Generic.List<GiftPack_Data> data { get; set; }
    }

    /// <summary>
    /// Tab keeps is_show as an int, not a bool, so readers compare it numerically; num defaults to
    /// 0 when absent.
    /// </summary>
    public class Tab {
        [Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
        [Newtonsoft.Json.JsonProperty("title")]
		public string title { get; set; }
        [Newtonsoft.Json.JsonProperty("num")]
		public int num { get; set; }
        [Newtonsoft.Json.JsonProperty("is_show")]
		public int is_show { get; set; }
    }

    /// <summary>
    /// WKGiftResponse reports status through error and error_msg instead of code and message.
    /// Handling written for the code/message envelopes therefore does not fit this type.
    /// </summary>
    public class WKGiftResponse {
        [Newtonsoft.Json.JsonProperty("data")]
        public System.Collections.Generic.List<WKGiftItemResponse> data { get; set; }
        [Newtonsoft.Json.JsonProperty("error")]
        public int error { get; set; }
        [Newtonsoft.Json.JsonProperty("error_msg")]
        public string error_msg { get; set; }
        [Newtonsoft.Json.JsonProperty("navid")]
        public int navid { get; set; }
        /// <summary>
        /// tabs and data are separate lists, and nothing in this type ties a Tab to any item in
        /// data.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tabs")]
        public System.Collections.Generic.List<Tab> tabs { get; set; }
    }

    /// <summary>
    /// AucGiftData keeps max_uid and the counts as ints. uids is null when its key is absent, so
    /// check it before looping.
    /// </summary>
    public class AucGiftData {
        [Newtonsoft.Json.JsonProperty("state")]
		public int state { get; set; }
		[Newtonsoft.Json.JsonProperty("msg")]
		public string msg { get; set; }
		[Newtonsoft.Json.JsonProperty("max_num")]
		public int max_num { get; set; }
		[Newtonsoft.Json.JsonProperty("max_uid")]
		public int max_uid { get; set; }
		[Newtonsoft.Json.JsonProperty("less_num")]
		public int less_num { get; set; }
		[Newtonsoft.Json.JsonProperty("max_msg")]
		public string max_msg { get; set; }
		[Newtonsoft.Json.JsonProperty("uids")]
		public System.Collections.Generic.List<AucItemUid> uids { get; set; }
    }

    /// <summary>
    /// AucItemUid pairs a uid with its num. Both are ints and default to 0 if their keys are
    /// missing.
    /// </summary>
    public class AucItemUid {
        [Newtonsoft.Json.JsonProperty("uid")]
		public int uid { get; set; }
		[Newtonsoft.Json.JsonProperty("num")]
		public int num { get; set; }
    }

    /// <summary>
    /// HaoHuaShengYanMainRoot follows the same code/message/data envelope. Its data is null when
    /// the JSON data is null or absent.
    /// </summary>
    public class HaoHuaShengYanMainRoot {
        [Newtonsoft.Json.JsonProperty("code")]
        public int code { get; set; }
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { get; set; }
        [Newtonsoft.Json.JsonProperty("data")]
        public HaoHuaShengYanMainData data { get; set; }
    }
