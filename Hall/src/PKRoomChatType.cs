/// <summary>
/// Names parallel MsgType.PKScore, PKResult, PKCD and PKPlayerRank (161, 162, 165, 166), but the
/// values here are 0 to 3. A raw MsgType number cast to this type gives an unnamed value.
/// </summary>
public enum PKRoomChatType
{
    /// <summary>
    /// 更新分数
    /// </summary>
    PK_UpdateScore = 0,
    /// <summary>
    /// 结果
    /// </summary>
    PK_Result = 1,
    /// <summary>
    /// 倒计时
    /// </summary>
    PK_CD = 2,
    /// <summary>
    /// 段位排行
    /// </summary>
    PK_PlayerRank = 3
}
