/// <summary>
/// None is -1, so default(SourceDlgType) is DlgSquarePage (0), not None.
/// </summary>
public enum SourceDlgType
{
    None = -1,
    DlgSquarePage = 0,
    SquarePage = DlgSquarePage,
    /// <summary>The broadcast dialog's posts.</summary>
    BroadcastDlg = 1,
}
