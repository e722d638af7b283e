    // The room settings reply's own data (GetRoomSetInfoResponse.data) and the option kinds its
    // rights list, in the form of the classes beside them (ConfigVoice.cs).

    /// <summary>
    /// A room's settings as the owner's settings page reads them. limitRating, homePageMatch,
    /// freeWheat and wolfChannelState come untyped and may be null; the page reads null as 0.
    /// </summary>
    public class RoomSetInfo {
        /// <summary>
        /// Each attribute pins the JSON key the property binds to, so a C# rename leaves the wire
        /// format alone. A typo in the key string is not an error: Newtonsoft.Json skips keys it
        /// can't match, and the property keeps its default (null or 0).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("roomRight")]
		public RoomRight roomRight { get; set; }
        [Newtonsoft.Json.JsonProperty("bossCreateDeskInfo")]
		public BossCreateDeskInfoBySelectRoomExtend bossCreateDeskInfo { get; set; }
        /// <summary>
        /// For the int properties, a key missing from the reply leaves 0. An explicit JSON null
        /// makes Newtonsoft.Json throw while deserializing, since an int can't hold null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("roomId")]
		public int roomId { get; set; }
        [Newtonsoft.Json.JsonProperty("cid")]
		public int cid { get; set; }
        [Newtonsoft.Json.JsonProperty("roomName")]
		public string roomName { get; set; }
        [Newtonsoft.Json.JsonProperty("roomNotice")]
		public string roomNotice { get; set; }
        [Newtonsoft.Json.JsonProperty("chatName")]
		public string chatName { get; set; }
        [Newtonsoft.Json.JsonProperty("gameType")]
		public int gameType { get; set; }
        /// <summary>
        /// A list the reply leaves out stays null rather than empty, so code walking gameTypes,
        /// imageAttachments or the other lists must check for null first.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gameTypes")]
		public System.Collections.Generic.List<GameType> gameTypes { get; set; }
        [Newtonsoft.Json.JsonProperty("imgCover")]
		public string imgCover { get; set; }
        [Newtonsoft.Json.JsonProperty("roomBgImg")]
		public int roomBgImg { get; set; }
        [Newtonsoft.Json.JsonProperty("imageAttachments")]
		public System.Collections.Generic.List<ImageAttachment> imageAttachments { get; set; }
        [Newtonsoft.Json.JsonProperty("roomTag")]
		public string roomTag { get; set; }
        [Newtonsoft.Json.JsonProperty("naming")]
		public string naming { get; set; }
        [Newtonsoft.Json.JsonProperty("showNaming")]
		public string showNaming { get; set; }
        [Newtonsoft.Json.JsonProperty("killWolf")]
		public int killWolf { get; set; }
        [Newtonsoft.Json.JsonProperty("buildTypeId")]
		public int buildTypeId { get; set; }
        [Newtonsoft.Json.JsonProperty("daySpeakDuration")]
		public int daySpeakDuration { get; set; }
        [Newtonsoft.Json.JsonProperty("grabIdentity")]
		public int grabIdentity { get; set; }
        [Newtonsoft.Json.JsonProperty("ownerWheat")]
		public int ownerWheat { get; set; }
        /// <summary>
        /// Typed object, these four take whatever JSON the reply carries, and Newtonsoft.Json hands
        /// it back as a JToken (a JValue for a number or a string). Reading one as a number needs a
        /// token conversion, not an unboxing cast to int.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("limitRating")]
		public object limitRating { get; set; }
        [Newtonsoft.Json.JsonProperty("homePageMatch")]
		public object homePageMatch { get; set; }
        [Newtonsoft.Json.JsonProperty("freeWheat")]
		public object freeWheat { get; set; }
        [Newtonsoft.Json.JsonProperty("wolfChannelState")]
		public object wolfChannelState { get; set; }
        [Newtonsoft.Json.JsonProperty("wolfChannelStateLimits")]
		public WolfChannelStateLimits wolfChannelStateLimits { get; set; }
        [Newtonsoft.Json.JsonProperty("audioModeId")]
		public int audioModeId { get; set; }
        [Newtonsoft.Json.JsonProperty("coinsRoom")]
		public int coinsRoom { get; set; }
        [Newtonsoft.Json.JsonProperty("needCoins")]
		public int needCoins { get; set; }
        [Newtonsoft.Json.JsonProperty("needCoinsLimits")]
		public System.Collections.Generic.List<NeedCoinsLimit> needCoinsLimits { get; set; }
        /// <summary>
        /// Nullable, unlike the other numbers: an absent or null roomRewardCosts reads as null,
        /// which a reader can tell apart from a real cost of 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("roomRewardCosts")]
		public long? roomRewardCosts { get; set; }
        /// <summary>
        /// currDisableRoleIds and showOptions are bare id lists. An absent key gives null, while an
        /// empty JSON array gives an empty list, so the two cases differ.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("currDisableRoleIds")]
		public System.Collections.Generic.List<int> currDisableRoleIds { get; set; }
        [Newtonsoft.Json.JsonProperty("showOptions")]
		public System.Collections.Generic.List<int> showOptions { get; set; }
        [Newtonsoft.Json.JsonProperty("roomRightsDesc")]
		public System.Collections.Generic.List<RoomRightsDesc> roomRightsDesc { get; set; }
        [Newtonsoft.Json.JsonProperty("bgPriority")]
		public int bgPriority { get; set; }
        [Newtonsoft.Json.JsonProperty("mode")]
		public int mode { get; set; }
        [Newtonsoft.Json.JsonProperty("bgmOption")]
		public int bgmOption { get; set; }
    }

    /// <summary>
    /// GameRating, FreeWheat, AudioMode and RoomSetRightDic have the same seven properties under
    /// the same JSON keys, so one JSON option object binds to any of them. A field added to one of
    /// them is not added to the others.
    /// </summary>
    public class GameRating {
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
    /// A separate class with GameRating's members, so code that takes a GameRating doesn't accept a
    /// FreeWheat; moving one into the other means copying field by field.
    /// </summary>
    public class FreeWheat {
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

    public class AudioMode {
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

    public class RoomSetRightDic {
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
