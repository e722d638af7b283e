/// <summary>
/// Values are explicit 0 to 4, so an unset field reads as Cjw (0).
/// </summary>
public enum ObjTp
{
    /// <summary>
    /// 初音未来
    /// </summary>
    Cjw = 0,

    /// <summary>
    /// 男女NPC
    /// </summary>
    Npc = 1,

    /// <summary>
    /// 特效
    /// </summary>
    Effect = 2,

    /// <summary>
    /// 玩家
    /// </summary>
    Player = 3,

    /// <summary>
    /// 窝
    /// </summary>
    ZaiJu = 4,
}
