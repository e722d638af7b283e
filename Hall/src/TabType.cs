using UnityEngine;

/// <summary>
/// Values start at 1, so default(TabType), which is 0, is no tab. The type is internal, so it is
/// visible only within this assembly.
/// </summary>
internal enum TabType
{
    /// <summary>
    /// 服装页
    /// </summary>
    Cloth = 1,
    
    /// <summary>
    /// 脸型页
    /// </summary>
    Face = 2,
    /// <summary>
    /// 装饰页
    /// </summary>
    Character = 3,
}
