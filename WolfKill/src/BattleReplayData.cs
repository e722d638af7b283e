/*
 * Holds the JSON binding types for a replay reply. BattleReplayResponse carries its payload in
 * data as plain text. BattleReplayData and its nested classes describe a structured record made of
 * per-day entries, player entries and skill actions. Nothing shown links the two, so turning the
 * text in data into a structured form is a separate step. Players are referred to throughout by
 * int seat-id fields, and BattleRecordReplayPlayerInfo carries seatId alongside userId and name.
 */
using System.Collections.Generic;

[System.Serializable()]
public class BattleReplayResponse
{
    [Newtonsoft.Json.JsonProperty("code")] public int code { get; set; }

    [Newtonsoft.Json.JsonProperty("message")]
    public string message { get; set; }

    /// <summary>
    /// Typed string, so Newtonsoft.Json binds a JSON string here but throws on a nested object or
    /// array. The payload must therefore arrive as text.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("data")] public string data { get; set; }
}

[System.Serializable()]
public class BattleReplayData
{
    /// <summary>
    /// battleId and createTime here, and castTime in SkillAction, are long. Narrowing them to int
    /// would make any value above int.MaxValue fail to deserialize.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("battleId")]
    public long battleId { get; set; }

    [Newtonsoft.Json.JsonProperty("skillBoxStageInfo")]
    public BattleRecordSkillBoxStageInfo skillBoxStageInfo { get; set; }

    [Newtonsoft.Json.JsonProperty("battleRecordDayInfo")]
    public List<BattleRecordDayInfo> battleRecordDayInfo { get; set; }

    /// <summary>
    /// The C# name battleRecordReplayPlayerInfo differs from the wire key battleRecordPlayerInfo.
    /// Only the attribute string decides binding, so renaming the property is harmless, but editing
    /// the key breaks it.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("battleRecordPlayerInfo")]
    public List<BattleRecordReplayPlayerInfo> battleRecordReplayPlayerInfo { get; set; }

    [Newtonsoft.Json.JsonProperty("createTime")]
    public long createTime { get; set; }

    [Newtonsoft.Json.JsonProperty("mvp")] public int mvp { get; set; }

    [Newtonsoft.Json.JsonProperty("tableId")]
    public int tableId { get; set; }

    [Newtonsoft.Json.JsonProperty("winCamp")]
    public int winCamp { get; set; }

    [Newtonsoft.Json.JsonProperty("gameOverType")]
    public int gameOverType { get; set; }

    [Newtonsoft.Json.JsonProperty("surrenderCamp")]
    public int surrenderCamp { get; set; }

    [Newtonsoft.Json.JsonProperty("endTimeStage")]
    public int endTimeStage { get; set; }
}

[System.Serializable()]
public class BattleRecordSkillBoxStageInfo
{
    [Newtonsoft.Json.JsonProperty("skillBoxAction")]
    public List<SkillAction> skillBoxAction { get; set; }
}

/// <summary>
/// The night actions, day actions and speak votes come as three separate lists in each day entry,
/// numbered by day. trialVote is a single object and stays null when its key is absent.
/// </summary>
[System.Serializable()]
public class BattleRecordDayInfo
{
    [Newtonsoft.Json.JsonProperty("nightSkillAction")]
    public List<SkillAction> nightSkillAction { get; set; }

    [Newtonsoft.Json.JsonProperty("daySkillAction")]
    public List<SkillAction> daySkillAction { get; set; }

    [Newtonsoft.Json.JsonProperty("speakVoteShow")]
    public List<SpeakVoteShow> speakVoteShow { get; set; }

    [Newtonsoft.Json.JsonProperty("trialVote")]
    public TrialVote trialVote { get; set; }

    [Newtonsoft.Json.JsonProperty("safeNight")]
    public bool safeNight { get; set; }

    [Newtonsoft.Json.JsonProperty("safeDay")]
    public bool safeDay { get; set; }

    [Newtonsoft.Json.JsonProperty("day")]
    public int day { get; set; }
}

[System.Serializable()]
public class BattleRecordReplayPlayerInfo
{
    [Newtonsoft.Json.JsonProperty("roleID")]
    public int roleID { get; set; }

    [Newtonsoft.Json.JsonProperty("changeRoleId")]
    public int changeRoleId { get; set; }

    [Newtonsoft.Json.JsonProperty("campType")]
    public int campType { get; set; }

    [Newtonsoft.Json.JsonProperty("seatId")]
    public int seatId { get; set; }

    [Newtonsoft.Json.JsonProperty("iconUrl")]
    public string iconUrl { get; set; }

    [Newtonsoft.Json.JsonProperty("userId")]
    public int userId { get; set; }

    [Newtonsoft.Json.JsonProperty("name")]
    public string name { get; set; }
}

/// <summary>
/// Carries both a single castSeatId and a castSeatIds list, plus targetSeatIds. param and param2
/// are plain strings that this class does not interpret.
/// </summary>
[System.Serializable()]
public class SkillAction
{
    [Newtonsoft.Json.JsonProperty("castSeatId")]
    public int castSeatId { get; set; }

    [Newtonsoft.Json.JsonProperty("skillSn")]
    public int skillSn { get; set; }

    [Newtonsoft.Json.JsonProperty("param")]
    public string param { get; set; }

    [Newtonsoft.Json.JsonProperty("param2")]
    public string param2 { get; set; }

    [Newtonsoft.Json.JsonProperty("castTime")]
    public long castTime { get; set; }

    [Newtonsoft.Json.JsonProperty("targetSeatIds")]
    public List<int> targetSeatIds { get; set; }

    [Newtonsoft.Json.JsonProperty("castSeatIds")]
    public List<int> castSeatIds { get; set; }
}

/// <summary>
/// voteTime is typed object, so it keeps whatever JSON token is supplied. Each Select entry pairs a
/// seatID with a list of seatIDs, and abandon is a flat list of seat ids.
/// </summary>
[System.Serializable()]
public class SpeakVoteShow
{
    [Newtonsoft.Json.JsonProperty("voteTime")]
    public object voteTime { get; set; }

    [Newtonsoft.Json.JsonProperty("select")]
    public List<Select> select { get; set; }

    [Newtonsoft.Json.JsonProperty("abandon")]
    public List<int> abandon { get; set; }

    [Newtonsoft.Json.JsonProperty("type")]
    public int type { get; set; }

    [Newtonsoft.Json.JsonProperty("targetSeatID")]
    public int targetSeatID { get; set; }

    [Newtonsoft.Json.JsonProperty("finalVote")]
    public bool finalVote { get; set; }
}

[System.Serializable()]
public class Select
{
    [Newtonsoft.Json.JsonProperty("seatID")]
    public int seatID { get; set; }

    [Newtonsoft.Json.JsonProperty("seatIDs")]
    public List<int> seatIDs { get; set; }
}

/// <summary>
/// Unlike the other classes here, the properties use PascalCase, while JsonProperty keeps the wire
/// keys camelCase, so binding is unaffected. The yes, no and abandon seat lists are independent
/// arrays, and nothing here ties them to JurorSeatIds.
/// </summary>
[System.Serializable()]
public class TrialVote
{
    [Newtonsoft.Json.JsonProperty("wardenSeatId")]
    public int WardenSeatId { get; set; }

    [Newtonsoft.Json.JsonProperty("trialSeatId")]
    public int TrialSeatId { get; set; }

    [Newtonsoft.Json.JsonProperty("jurorSeatIds")]
    public List<int> JurorSeatIds { get; set; }

    [Newtonsoft.Json.JsonProperty("yesSeatIds")]
    public List<int> YesSeatIds { get; set; }

    [Newtonsoft.Json.JsonProperty("noSeatIds")]
    public List<int> NoSeatIds { get; set; }

    [Newtonsoft.Json.JsonProperty("abandonSeatIds")]
    public List<int> AbandonSeatIds { get; set; }

    [Newtonsoft.Json.JsonProperty("result")]
    public bool Result { get; set; }
}
