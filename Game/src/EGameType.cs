/// <summary>
/// The game a launch goes to; Boot starts WolfKill, AppConst.Init resets it to None.
/// </summary>
public enum EGameType
{
    None,
    WolfKill,
    Werewolf,
    Rank,
    /// <summary>Back in the hall from a game.</summary>
    _SKIPHALL,
    /// <summary>The game a simple room's start button opens (DlgSimpleRoom).</summary>
    GAMETYPE_RUYANG,
}

/// <summary>
/// Hall's ILCodeMain.DoFunc, bound once ILCodeHelper has loaded the hot-update assemblies.
/// </summary>
public delegate void ILCodeMainDoFuncDelegate();
