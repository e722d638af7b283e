/*
 * Maps a room's extended settings from JSON through Newtonsoft.Json, with each JsonProperty key
 * matching its property name. Scalar settings sit beside nested lists and objects whose types are
 * declared elsewhere, and LimitsBySelectRoomExtend nests inside RewardInfoConfigBySelectRoomExtend
 * through limits. Keys the JSON leaves out keep their defaults of 0, false or null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SelectRoomExtendInfo
{
	[JsonProperty("cid")]
	public int cid{ get; set; }

	[JsonProperty("chatName")]
	public string chatName{ get; set; }

	[JsonProperty("channelName")]
	public string channelName{ get; set; }

	[JsonProperty("typeId")]
	public int typeId{ get; set; }

	[JsonProperty("roomId")]
	public int roomId{ get; set; }

	[JsonProperty("roomName")]
	public string roomName{ get; set; }

	[JsonProperty("roomNotice")]
	public string roomNotice{ get; set; }

	/// <summary>
	/// roomBgImg is an int, while imgCover, roomListBgUrl and roomInChatListBgUrl are strings, so
	/// this field cannot hold a URL.
	/// </summary>
	[JsonProperty("roomBgImg")]
	public int roomBgImg{ get; set; }

	[JsonProperty("roomBgMusic")]
	public string roomBgMusic{ get; set; }

	/// <summary>
	/// 玩法类型：1，经典场 8：极速 11：医院
	/// </summary>
	[JsonProperty("gameType")]
	public int gameType{ get; set; }

	/// <summary>
	/// helpGameType is a single int and helpGameTypes further down is a list; they come from
	/// separate keys and nothing here ties them together.
	/// </summary>
	[JsonProperty("helpGameType")]
	public int helpGameType{ get; set; }

	/// <summary>
	/// 旧版大厅使用
	/// </summary>
	[JsonProperty("firstGameType")]
	public int firstGameType{ get; set; }

	[JsonProperty("roomTag")]
	public string roomTag{ get; set; }

	[JsonProperty("fontColor")]
	public string fontColor{ get; set; }

	/// <summary>
	/// 角色命名方式 1：清白自定义 2：清白系统分配  5:【医院】=清白自定义 6:【医院】=清白系统分配
	/// </summary>
	[JsonProperty("naming")]
	public string naming{ get; set; }

	[JsonProperty("imgCover")]
	public string imgCover{ get; set; }
	
	/// <summary>
	/// 房主设置发言时长， int类型
	/// </summary>
	[JsonProperty("daySpeakDuration")]
	public int daySpeakDuration{ get; set; }
	
	
	/// <summary>
	/// 抢麦身份大于多少才可以抢:0=全部玩家，1=铂金以上，2=钻石以上，3=黑钻以上
	/// </summary>
	[JsonProperty("grabIdentity")]
	public int grabIdentity{ get; set; }

	/// <summary>
	/// 发言时长：0=不限制，10=10秒，15=15秒，25=25秒，60=60秒
	/// </summary>
	[JsonProperty("speakDurationOptions")]
	public string speakDurationOptions{ get; set; }

	[JsonProperty("showNaming")]
	public string showNaming{ get; set; }

	/// <summary>
	/// killWolf is a string and killWolfMode below is a bool; each is read from its own key and
	/// neither is derived from the other.
	/// </summary>
	[JsonProperty("killWolf")]
	public string killWolf{ get; set; }

	// "matchType" : 1 //1 普通赛制，2西部赛制 3 赛石赛制,
	[JsonProperty("matchType")]
	public int matchType{ get; set; }

	/// <summary>
	/// coinsRoom is an int and coinRoom below is a bool, and needCoins and roomNeedCoins are also
	/// separate keys, so reading one of a pair does not tell you the other's value.
	/// </summary>
	[JsonProperty("coinsRoom")]
	public int coinsRoom{ get; set; }

	[JsonProperty("needCoins")]
	public int needCoins{ get; set; }

	/// <summary>
	/// limitRating through ownerWheat are typed object. Each holds a JToken for a JSON object or
	/// array, a primitive for a number, string or boolean, or null, so test the type before use.
	/// </summary>
	[JsonProperty("limitRating")]
	public object limitRating{ get; set; }

	[JsonProperty("roomOffsetTop")]
	public object roomOffsetTop{ get; set; }

	[JsonProperty("homePageMatch")]
	public object homePageMatch{ get; set; }

	[JsonProperty("freeWheat")]
	public object freeWheat{ get; set; }

	[JsonProperty("hallClosed")]
	public object hallClosed{ get; set; }


	[JsonProperty("ownerWheat")]
	public object ownerWheat{ get; set; }

	/// <summary>
	/// 房间简介
	/// </summary>
	[JsonProperty("roomDesc")]
	public string roomDesc{ get; set; }

	/// <summary>
	/// 房间选项：0=可快速加入，1=用车加入，2=开放社区，3=显示BOSS
	/// </summary>
	[JsonProperty("showOptions")]
	public List<int> showOptions{ get; set; }


	/// <summary>
	/// resetTimes, createTime and updateTime are strings, so no date parsing happens during
	/// deserialization.
	/// </summary>
	[JsonProperty("resetTimes")]
	public string resetTimes{ get; set; }

	[JsonProperty("gameTypes")]
	public List<GameTypeBySelectRoomExtend> gameTypes{ get; set; }


	[JsonProperty("createTime")]
	public string createTime{ get; set; }

	[JsonProperty("updateTime")]
	public string updateTime{ get; set; }


	[JsonProperty("createUserId")]
	public int createUserId{ get; set; }

	/// <summary>
	/// roomTagList holds untyped entries and is separate from the single roomTag string above;
	/// musicAttachments is untyped too, unlike imageAttachments.
	/// </summary>
	[JsonProperty("roomTagList")]
	public List<object> roomTagList{ get; set; }

	[JsonProperty("imageAttachments")]
	public List<ImageAttachmentBySelectRoomExtend> imageAttachments{ get; set; }

	[JsonProperty("musicAttachments")]
	public List<object> musicAttachments{ get; set; }


	[JsonProperty("buildTypeId")]
	public int buildTypeId{ get; set; }


	[JsonProperty("onlineStatus")]
	public int onlineStatus{ get; set; }

	/// <summary>
	/// roomRewardCosts and roomRewardCostType are strings, so numeric use needs parsing first.
	/// </summary>
	[JsonProperty("roomRewardCosts")]
	public string roomRewardCosts{ get; set; }

	[JsonProperty("roomRewardCostType")]
	public string roomRewardCostType{ get; set; }

	[JsonProperty("roomListBgUrl")]
	public string roomListBgUrl{ get; set; }

	[JsonProperty("roomInChatListBgUrl")]
	public string roomInChatListBgUrl{ get; set; }

	[JsonProperty("bossCreateDeskInfo")]
	public BossCreateDeskInfoBySelectRoomExtend bossCreateDeskInfo{ get; set; }

	[JsonProperty("roomMatchInfo")]
	public RoomMatchInfoBySelectRoomExtend roomMatchInfo{ get; set; }

	[JsonProperty("follow")]
	public int follow{ get; set; }

	[JsonProperty("userLiveStatus")]
	public int userLiveStatus{ get; set; }

	[JsonProperty("userModeStatus")]
	public int userModeStatus{ get; set; }

	[JsonProperty("helpGameTypes")]
	public List<int> helpGameTypes{ get; set; }
	
	[JsonProperty("matchRoom")]
	public bool matchRoom{ get; set; }

	[JsonProperty("coinRoom")]
	public bool coinRoom{ get; set; }

	[JsonProperty("killWolfMode")]
	public bool killWolfMode{ get; set; }

	[JsonProperty("roomOffsetSetTop")]
	public bool roomOffsetSetTop{ get; set; }
	
	[JsonProperty("roomNeedCoins")]
	public int roomNeedCoins{ get; set; }
	
	[JsonProperty("hiddenOwnerWheat")]
	public bool hiddenOwnerWheat{ get; set; }

	/// <summary>
	/// customGrabIdentity is read from its own key and is not derived from grabIdentity.
	/// </summary>
	[JsonProperty("customGrabIdentity")]
	public int customGrabIdentity{ get; set; }
	
	
	/// <summary>
	/// coursePassData is null when its key is absent, so check it before reading nested values.
	/// </summary>
	[JsonProperty("coursePassData")]
	public GetPerfectPassStateResponse coursePassData{ get; set; }
}

/// <summary>
/// Groups three int lists for coin, diamond and round limits; a list is null if its key is missing
/// and empty if the JSON sends an empty array.
/// </summary>
public class LimitsBySelectRoomExtend
{
	[JsonProperty("coinLimits")]
	public List<int> coinLimits { get; set; }

	[JsonProperty("diamondLimits")]
	public List<int> diamondLimits { get; set; }

	[JsonProperty("roundLimits")]
	public List<int> roundLimits { get; set; }
}

/// <summary>
/// Reward settings: an int money amount, an int costType and a nested LimitsBySelectRoomExtend
/// under limits.
/// </summary>
public class RewardInfoConfigBySelectRoomExtend
{
	[JsonProperty("money")]
	public int money { get; set; }

	[JsonProperty("costType")]
	public int costType { get; set; }

	[JsonProperty("limits")]
	public LimitsBySelectRoomExtend limits { get; set; }
}
