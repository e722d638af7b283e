/// <summary>
/// None is 0, so an unset field means no solo right has been granted, per the comment.
/// </summary>
public enum LeadSingState
{
    None = 0,   // 未获得独唱权
    Solo = 1,   // 独唱
    Chorus = 2  // 合唱
}
