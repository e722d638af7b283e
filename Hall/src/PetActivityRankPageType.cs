/// <summary>
/// RankPage is 0, so an unset page value reads as the ranking page.
/// </summary>
public enum PetActivityRankPageType
{
    /// <summary>
    /// 排行榜界面
    /// </summary>
    RankPage = 0,
    /// <summary>
    /// 我的记录
    /// </summary>
    MyRankPage = 1
}
