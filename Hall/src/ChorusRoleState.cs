/// <summary>
/// Members named like those in KTVRoleState do not share values: BackupSinger is 3 here but 2
/// there, and Audience is 4 here but 3 there.
/// </summary>
public enum ChorusRoleState
{
    None = 0,   // 未初始化完成
    Host = 1,   // 点歌人（领唱）
    Guest = 2,  // 合唱
    BackupSinger = 3, // 伴唱
    Audience = 4,   // 观众
    BackupHost = 5, // the host's stand-in
}
