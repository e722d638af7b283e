/// <summary>
/// Value type grouping an asset's name, bundle name, path and integer type, all set together by its
/// constructor.
/// </summary>
public struct AssetInfo
{
    public string assetName;
    public string abName;
    public string path;
    public int type;

    public AssetInfo(string assetName, string abName, string path, int type)
    {
        this.assetName = assetName;
        this.abName = abName;
        this.path = path;
        this.type = type;
    }
}
