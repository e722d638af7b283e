/// <summary>
/// None is 0, so an unset field reads as not yet initialised. Compare by member only, never by
/// numbers taken from ChorusRoleState.
/// </summary>
public enum KTVRoleState
{
    None = 0,   // 未初始化完成
    LeadSinger = 1,   // 领唱
    BackupSinger = 2,  // 伴唱
    Audience = 3,   // 观众
}
