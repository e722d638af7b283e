/// <summary>
/// Where a DlgFloat was opened from: HomePage is 0 and Search is 1.
/// </summary>
public enum DlgFloatOpenFrom
{
    HomePage = 0,
    Search = 1
}
