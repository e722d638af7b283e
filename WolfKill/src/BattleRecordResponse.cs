/*
 * Defines the object tree that Newtonsoft.Json builds from a JSON reply. BattleRecordResponse
 * wraps an int code and a message around Data. Data carries a list of OutComeList rows, one
 * UserGameInfo summary, a string pageCursor and an int hasMore. UserGameInfo in turn nests
 * OutcomeInfo and GameInfoSimpleList lists. Each JsonProperty attribute names the wire key, so C#
 * property names can change without affecting parsing, but editing a key string stops that field
 * from binding. Keys absent from the JSON leave their properties at defaults: 0, false or null.
 */
using System.Collections.Generic;

[System.Serializable()]
public class BattleRecordResponse
{
    /// <summary>
    /// code is a non-nullable int, so Newtonsoft.Json throws if the JSON carries null here, while
    /// an absent key just leaves 0.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("code")] public int code { get; set; }

    [Newtonsoft.Json.JsonProperty("message")]
    public string message { get; set; }

    [Newtonsoft.Json.JsonProperty("data")] public Data data { get; set; }
}

[System.Serializable()]
public class OutcomeInfo
{
    [Newtonsoft.Json.JsonProperty("gameType")]
    public int gameType { get; set; }

    [Newtonsoft.Json.JsonProperty("count")]
    public int count { get; set; }

    [Newtonsoft.Json.JsonProperty("winning")]
    public string winning { get; set; }
}

/// <summary>
/// Declared as Data in the global namespace, so another global type named Data in the same assembly
/// would not compile. hasMore is an int and success is a bool, so code reading hasMore must compare
/// it against a number, because C# will not use an int as a condition.
/// </summary>
[System.Serializable()]
public class Data
{
    [Newtonsoft.Json.JsonProperty("result")]
    public int result { get; set; }

    [Newtonsoft.Json.JsonProperty("msg")]
    public string msg { get; set; }

    /// <summary>
    /// Each element is one OutComeList object despite the list-like type name, so the JSON value
    /// must be an array of objects.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("outComeList")]
    public List<OutComeList> outComeList { get; set; }

    [Newtonsoft.Json.JsonProperty("userGameInfo")]
    public UserGameInfo userGameInfo { get; set; }

    [Newtonsoft.Json.JsonProperty("pageCursor")]
    public string pageCursor { get; set; }

    [Newtonsoft.Json.JsonProperty("hasMore")]
    public int hasMore { get; set; }

    [Newtonsoft.Json.JsonProperty("success")]
    public bool success { get; set; }
}

[System.Serializable()]
public class OutComeList
{
    [Newtonsoft.Json.JsonProperty("id")]
    public int id { get; set; }

    [Newtonsoft.Json.JsonProperty("cid")]
    public int cid { get; set; }

    [Newtonsoft.Json.JsonProperty("gameId")]
    public string gameId { get; set; }

    [Newtonsoft.Json.JsonProperty("gameType")]
    public int gameType { get; set; }

    [Newtonsoft.Json.JsonProperty("gameTypeDesc")]
    public string gameTypeDesc { get; set; }

    [Newtonsoft.Json.JsonProperty("roomId")]
    public int roomId { get; set; }

    [Newtonsoft.Json.JsonProperty("userId")]
    public int userId { get; set; }

    [Newtonsoft.Json.JsonProperty("roleId")]
    public int roleId { get; set; }

    [Newtonsoft.Json.JsonProperty("roleName")]
    public string roleName { get; set; }

    [Newtonsoft.Json.JsonProperty("roleIcon")]
    public string roleIcon { get; set; }

    [Newtonsoft.Json.JsonProperty("roleNewIcon")]
    public string roleNewIcon { get; set; }

    [Newtonsoft.Json.JsonProperty("outcome")]
    public int outcome { get; set; }

    [Newtonsoft.Json.JsonProperty("wolfVictory")]
    public int wolfVictory { get; set; }

    /// <summary>
    /// createTime, gameStartTime and gameEndTime are typed object, so Newtonsoft.Json stores
    /// whatever token arrives: a primitive, or a JObject or JArray for nested values. Readers must
    /// check the runtime type before converting.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("createTime")]
    public object createTime { get; set; }

    [Newtonsoft.Json.JsonProperty("nickname")]
    public string nickname { get; set; }

    [Newtonsoft.Json.JsonProperty("headImg")]
    public string headImg { get; set; }

    [Newtonsoft.Json.JsonProperty("mvp")]
    public int mvp { get; set; }

    [Newtonsoft.Json.JsonProperty("leaderId")]
    public int leaderId { get; set; }

    [Newtonsoft.Json.JsonProperty("teacher")]
    public int teacher { get; set; }

    [Newtonsoft.Json.JsonProperty("teamer")]
    public int teamer { get; set; }

    [Newtonsoft.Json.JsonProperty("teamMater")]
    public string teamMater { get; set; }

    [Newtonsoft.Json.JsonProperty("availableStatus")]
    public int availableStatus { get; set; }

    [Newtonsoft.Json.JsonProperty("gameTime")]
    public int gameTime { get; set; }

    [Newtonsoft.Json.JsonProperty("gameStartTime")]
    public object gameStartTime { get; set; }

    [Newtonsoft.Json.JsonProperty("gameEndTime")]
    public object gameEndTime { get; set; }

    [Newtonsoft.Json.JsonProperty("gameTimeBefore")]
    public int gameTimeBefore { get; set; }

    [Newtonsoft.Json.JsonProperty("gameTimeAfter")]
    public int gameTimeAfter { get; set; }

    [Newtonsoft.Json.JsonProperty("gameOverType")]
    public int gameOverType { get; set; }
}

[System.Serializable()]
public class UserGameInfo
{
    [Newtonsoft.Json.JsonProperty("userId")]
    public int userId { get; set; }

    [Newtonsoft.Json.JsonProperty("headImg")]
    public string headImg { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingId")]
    public int ratingId { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingName")]
    public string ratingName { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingIcon")]
    public string ratingIcon { get; set; }

    [Newtonsoft.Json.JsonProperty("ratingScore")]
    public int ratingScore { get; set; }

    [Newtonsoft.Json.JsonProperty("userScore")]
    public int userScore { get; set; }

    [Newtonsoft.Json.JsonProperty("userTotalScore")]
    public int userTotalScore { get; set; }

    [Newtonsoft.Json.JsonProperty("likedCount")]
    public int likedCount { get; set; }

    [Newtonsoft.Json.JsonProperty("mvpCount")]
    public int mvpCount { get; set; }

    [Newtonsoft.Json.JsonProperty("maxLevel")]
    public int maxLevel { get; set; }

    [Newtonsoft.Json.JsonProperty("count")]
    public int count { get; set; }

    [Newtonsoft.Json.JsonProperty("winCount")]
    public int winCount { get; set; }

    [Newtonsoft.Json.JsonProperty("intro")]
    public string intro { get; set; }

    /// <summary>
    /// outcomeInfos and gameInfoSimpleList are lists with no initializer, so a missing key leaves
    /// them null rather than empty, and loops over them need a null check first.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("outcomeInfos")]
    public List<OutcomeInfo> outcomeInfos { get; set; }

    /// <summary>
    /// winning is a string here, as it is in OutcomeInfo and GameInfoSimpleList, so any arithmetic
    /// on it needs parsing first.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("winning")]
    public string winning { get; set; }

    [Newtonsoft.Json.JsonProperty("roomNum")]
    public string roomNum { get; set; }

    [Newtonsoft.Json.JsonProperty("userName")]
    public string userName { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonsScore")]
    public int seasonsScore { get; set; }

    [Newtonsoft.Json.JsonProperty("seasonRankLevel")]
    public int seasonRankLevel { get; set; }

    [Newtonsoft.Json.JsonProperty("gameInfoSimpleList")]
    public List<GameInfoSimpleList> gameInfoSimpleList { get; set; }
}

/// <summary>
/// Shares count and winning with OutcomeInfo but has mvpCount and userTotalScore in place of
/// gameType.
/// </summary>
[System.Serializable()]
public class GameInfoSimpleList
{
    [Newtonsoft.Json.JsonProperty("count")]
    public int count { get; set; }

    [Newtonsoft.Json.JsonProperty("winning")]
    public string winning { get; set; }

    [Newtonsoft.Json.JsonProperty("mvpCount")]
    public int mvpCount { get; set; }

    [Newtonsoft.Json.JsonProperty("userTotalScore")]
    public int userTotalScore { get; set; }
}
