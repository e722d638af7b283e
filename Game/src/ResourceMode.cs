/// <summary>
/// Values of AppConst.resourceMode: 0 always reads asset bundles, 1 uses them, 2 (Editor) reads no
/// bundles, so the start's resource update is skipped.
/// </summary>
public static class ResourceMode
{
    public const int Editor = 2;
}
