using System.Collections.Generic;
using Newtonsoft.Json;

// The web API's replies that WolfKill reads, in the form of the reply
// classes beside them (KWServerDataDefine.cs): the members the game reads, under their JSON names.

/// <summary>The player's diamonds and magic balance (LE_API_WolfKill.GET_MONEY), each with its display text.</summary>
public class WKMoneyResponse
{
    [JsonProperty("diamond")]
    public int diamond { get; set; }
    [JsonProperty("diamond_str")]
    public string diamond_str { get; set; }
    [JsonProperty("number")]
    public int number { get; set; }
    [JsonProperty("number_str")]
    public string number_str { get; set; }
}

/// <summary>One entry of the gift, magic card or backpack list; Tag set marks a magic card.</summary>
public class WKGiftItemResponse
{
    [JsonProperty("id")]
    public int id { get; set; }
    [JsonProperty("Worth")]
    public int Worth { get; set; }
    [JsonProperty("Type")]
    public int Type { get; set; }
    [JsonProperty("Num")]
    public int Num { get; set; }
    [JsonProperty("Tag")]
    public string Tag { get; set; }
    [JsonProperty("Title")]
    public string Title { get; set; }
    [JsonProperty("Pic")]
    public string Pic { get; set; }
    [JsonProperty("Price")]
    public int Price { get; set; }
}

/// <summary>A gift shown to the whole room: its animation, its picture or its video.</summary>
public class WKTotalRoomGiftData
{
    [JsonProperty("teacherid")]
    public int teacherid { get; set; }
    [JsonProperty("giftid")]
    public int giftid { get; set; }
    [JsonProperty("svga_app")]
    public string svga_app { get; set; }
    [JsonProperty("pathpic")]
    public string pathpic { get; set; }
    [JsonProperty("attr")]
    public List<Selrevio.AttrResponse> attr { get; set; }
    [JsonProperty("video_app_url")]
    public string video_app_url { get; set; }
    [JsonProperty("video_type")]
    public int video_type { get; set; }
    [JsonProperty("video_sound")]
    public int video_sound { get; set; }
}

/// <summary>A gift given to some players, shown to them.</summary>
public class WKShowGiftResponse
{
    public class ToUserInfo
    {
        [JsonProperty("userid")]
        public int userid { get; set; }
    }

    [JsonProperty("giftid")]
    public int giftid { get; set; }
    [JsonProperty("pathpic")]
    public string pathpic { get; set; }
    [JsonProperty("pathsvga")]
    public string pathsvga { get; set; }
    [JsonProperty("touserinfo")]
    public List<ToUserInfo> touserinfo { get; set; }
    [JsonProperty("video_app_url")]
    public string video_app_url { get; set; }
    [JsonProperty("video_type")]
    public int video_type { get; set; }
    [JsonProperty("video_sound")]
    public int video_sound { get; set; }
}

/// <summary>A seat of the voice room (its "wheat"): who sits there and the charm they hold.</summary>
public class WK_WheatResponse
{
    [JsonProperty("position")]
    public int position { get; set; }
    [JsonProperty("uid")]
    public int uid { get; set; }
    [JsonProperty("nickname")]
    public string nickname { get; set; }
    [JsonProperty("avatar")]
    public string avatar { get; set; }
    [JsonProperty("charm")]
    public int charm { get; set; }
}

/// <summary>The voice room the player enters: its channel, its socket server and the sign-in values for it.</summary>
public class WK_LoginRoomInfoData
{
    [JsonProperty("cid")]
    public int Cid { get; set; }
    [JsonProperty("uid")]
    public int Uid { get; set; }
    [JsonProperty("typeid")]
    public int Typeid { get; set; }
    [JsonProperty("channel")]
    public string Channel { get; set; }
    [JsonProperty("channelKey")]
    public string ChannelKey { get; set; }
    [JsonProperty("desc")]
    public string Desc { get; set; }
    [JsonProperty("time")]
    public int Time { get; set; }
    [JsonProperty("socketToken")]
    public string SocketToken { get; set; }
    [JsonProperty("socketDomain")]
    public string SocketDomain { get; set; }
    [JsonProperty("socketPort")]
    public int SocketPort { get; set; }
}

public class WK_LoginRoomInfoResponse
{
    [JsonProperty("error")]
    public int error { get; set; }
    [JsonProperty("data")]
    public WK_LoginRoomInfoData data { get; set; }
}

/// <summary>What the voice room's socket is told on "login".</summary>
public class WK_LoginSignRequest
{
    public int room { get; set; }
    public int uid { get; set; }
    public int time { get; set; }
    public string token { get; set; }
    public int ver { get; set; }
    public WK_LoginPlatform data_statistics { get; set; }
}

public class WK_LoginPlatform
{
    public int platform { get; set; }
    public string appcode { get; set; }
    public string systemcode { get; set; }
    public string phonemodel { get; set; }
    public int userid { get; set; }
    public string umengcode { get; set; }
    public string clientmac { get; set; }
    public string sessionid { get; set; }
    public string deviceid { get; set; }
}

/// <summary>The hall's room that the game runs in (RoomMod.RoomInfo): its voice channel and type.</summary>
public class WKLoginRoomInfoData
{
    [JsonProperty("cid")]
    public int Cid { get; set; }
    [JsonProperty("typeid")]
    public int Typeid { get; set; }
    [JsonProperty("channel")]
    public string Channel { get; set; }
    [JsonProperty("channelKey")]
    public string ChannelKey { get; set; }
}

/// <summary>A player of a luxury room's member ranking; rank is text, a number when ranked.</summary>
public class DeluxeRankMemberPower
{
    [JsonProperty("rank")]
    public string rank { get; set; }
    [JsonProperty("userId")]
    public int userId { get; set; }
    [JsonProperty("userName")]
    public string userName { get; set; }
    [JsonProperty("name")]
    public string name { get; set; }
    [JsonProperty("avatar")]
    public string avatar { get; set; }
    [JsonProperty("level")]
    public int level { get; set; }
    [JsonProperty("seasonLevel")]
    public int seasonLevel { get; set; }
}

/// <summary>A player on a luxury room's black list.</summary>
public class BlackListMember
{
    [JsonProperty("uid")]
    public int uid { get; set; }
    [JsonProperty("name")]
    public string name { get; set; }
    [JsonProperty("avatar")]
    public string avatar { get; set; }
    [JsonProperty("sex")]
    public int sex { get; set; }
    [JsonProperty("userRatingInfo")]
    public UserRatingInfo userRatingInfo { get; set; }
    [JsonProperty("remainTime")]
    public string remainTime { get; set; }
}

/// <summary>The price of a thing: in diamonds (1) or in coins (2), as the web API numbers them.</summary>
public enum eCostType
{
    Diamond = 1,
    Coin = 2,
}

/// <summary>The room's black list reply (DeluxeRoomMod).</summary>
public class GetBlackListResponse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public GetBlackListData data { get; set; }
}

/// <summary>A luxury room's level and score, and what the player has to give to it.</summary>
public class ContributionInfo
{
    [JsonProperty("roomId")]
    public int roomId { get; set; }
    [JsonProperty("roomLevel")]
    public int roomLevel { get; set; }
    [JsonProperty("curScore")]
    public int curScore { get; set; }
    [JsonProperty("curLevelMaxScore")]
    public int curLevelMaxScore { get; set; }
    [JsonProperty("userCoins")]
    public long userCoins { get; set; }
    [JsonProperty("userDiamonds")]
    public long userDiamonds { get; set; }
    [JsonProperty("currWeekHasDonateDiamonds")]
    public int currWeekHasDonateDiamonds { get; set; }
    [JsonProperty("dbScoreMaxDonateDiamonds")]
    public int dbScoreMaxDonateDiamonds { get; set; }
}

/// <summary>The halls a luxury room can move to (DeluxeRoomMod's change-hall and search replies).</summary>
public class ChangeHallRepsonse
{
    [JsonProperty("code")]
    public int code { get; set; }
    [JsonProperty("message")]
    public string message { get; set; }
    [JsonProperty("data")]
    public HallData data { get; set; }
}
