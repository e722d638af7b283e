using System.Collections.Generic;
using Newtonsoft.Json;

// Web API replies that the game's root files read and that no file held, in the form of the reply
// classes beside them (WKStarRiseData.cs, KWServerDataDefine.cs): the members their users read,
// under their JSON names.

/// <summary>The gift a send-gift reply names: its animation file.</summary>
public class WKGiftinfo
{
    [JsonProperty("svga")]
    public string svga { get; set; }
}

/// <summary>One room of a luxury-room ranking: rank as text, the room, its owner and its score.</summary>
public class RankList
{
    [JsonProperty("rank")]
    public string rank { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("ownerId")]
    public int ownerId { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("roomAvatar")]
    public string roomAvatar { get; set; }

    [JsonProperty("score")]
    public long score { get; set; }
}

/// <summary>The reward box of the ranks startRank to endRank (both included) and what it holds.</summary>
public class RewardsList
{
    [JsonProperty("startRank")]
    public int startRank { get; set; }

    [JsonProperty("endRank")]
    public int endRank { get; set; }

    [JsonProperty("closedMinBoxIcon")]
    public string closedMinBoxIcon { get; set; }

    [JsonProperty("rewards")]
    public List<Reward> rewards { get; set; }
}

/// <summary>One item of a reward box, with what its tips show.</summary>
public class Reward
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("propType")]
    public string propType { get; set; }

    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }

    [JsonProperty("minIcon")]
    public string minIcon { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("goodDesc")]
    public string goodDesc { get; set; }
}

/// <summary>One room of the room-power ranking: rank as text, the room, its owner's avatar, its power.</summary>
public class DeluxeRankRoomPower
{
    [JsonProperty("rank")]
    public string rank { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("roomName")]
    public string roomName { get; set; }

    [JsonProperty("ownerAvatar")]
    public string ownerAvatar { get; set; }

    [JsonProperty("power")]
    public long power { get; set; }
}

/// <summary>One user of a user-info reply.</summary>
public class WKUserInfoResponsedData
{
    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("nickname")]
    public string nickname { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }
}

/// <summary>A gift banner: who sent how many of which gift to whom, and whether it is for this player.</summary>
public class WKGiftBarrageData
{
    public int senderUid;
    public string giftSenderName;
    public string giftUserName;
    public string receiverUids;
    public int giftId;
    public int giftnum;
    public string giftImg;
    public string userHeadImg;
    public bool isSelf;
}
