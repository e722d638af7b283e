/// <summary>
/// Protobuf-backed enums for speech type, round stage, client update state, death state and death
/// reason. Each member's OriginalName attribute gives the name protobuf reflection maps to it. The
/// numeric value is what goes on the wire, so existing numbers must not change.
/// </summary>
public enum PBSpeakTypeEnum
{
    /// <summary>
    /// 普通发言
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("SPEAK_TYPE_NORMAL")]
    SpeakTypeNormal = 0,

    /// <summary>
    /// 遗言
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("SPEAK_TYPE_LAST_WORD")]
    SpeakTypeLastWord = 1,
}

/// <summary>
/// The summaries only repeat each member's number; Heart is 4, after End, so ordering stages by
/// number puts Heart last.
/// </summary>
public enum PBTimeStageEnum
{
    /// <summary>
    /// 0
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("START")]
    Start = 0,

    /// <summary>
    /// 1
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("NIGHT")]
    Night = 1,

    /// <summary>
    /// 2
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("DAY")]
    Day = 2,

    /// <summary>
    /// 3
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("END")]
    End = 3,

    /// <summary>
    /// 4
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("HEART")]
    Heart = 4,
}

public enum UpdateState
{
    /// <summary>
    /// OriginalName is the same attribute as OriginalNameAttribute, since C# lets the suffix be
    /// dropped; 0 is the no-update value that an unset field reads as.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("NONE")]
    None = 0, [Google.Protobuf.Reflection.OriginalName("NEW_VERSION_NOT_MUST_UPDATE")] NewVersionNotMustUpdate = 1, [Google.Protobuf.Reflection.OriginalName("NEW_VERSION_MUST_UPDATE")] NewVersionMustUpdate = 2,
}

#region Enums
/// <summary>
/// Alive is 2, so an unset or zero state reads as DeathStateDead rather than alive.
/// </summary>
public enum PBDeathStateEnum
{
    /// <summary>
    /// 死亡
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("DEATH_STATE_DEAD")]
    DeathStateDead = 0,

    /// <summary>
    /// 假死
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("DEATH_STATE_FAKE_DEAD")]
    DeathStateFakeDead = 1,

    /// <summary>
    /// 活着
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("DEATH_STATE_ALIVE")]
    DeathStateAlive = 2,
}

/// <summary>
/// None is 0, so a death with no reason set reads as None.
/// </summary>
public enum PBDeathReasonEnum
{
    /// <summary>
    /// 无
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("NONE")]
    None = 0,

    /// <summary>
    /// 技能
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("SKILL")]
    Skill = 1,

    /// <summary>
    /// 投票
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("VOTE")]
    Vote = 2,

    /// <summary>
    /// 自爆
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("BOOM")]
    Boom = 3,

    /// <summary>
    /// 决斗胜利
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("DUEL_WIN")]
    DuelWin = 4,

    /// <summary>
    /// 决斗失败
    /// </summary>
    [Google.Protobuf.Reflection.OriginalNameAttribute("DUEL_FAIL")]
    DuelFail = 5,
}

#endregion
