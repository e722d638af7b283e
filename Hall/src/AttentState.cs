/// <summary>
/// Values are implicit 0 to 2. Attent is 0 and, per its comment, means not followed, so an unset
/// value reads as not followed.
/// </summary>
public enum AttentState
{ 
    /// <summary>
    //未关注
    /// </summary>
    Attent,


    /// <summary>
    //关注回来的
    /// </summary>
    AttentBack,

    /// <summary>
    //已关注
    /// </summary>
    Attented

}
