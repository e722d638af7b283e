using System.Collections.Generic;

/// <summary>
/// One entry of a language file: the text id and its text.
/// </summary>
public class MMap
{
    public string key;
    public string value;
}

/// <summary>
/// The texts of the loaded language by id; a later entry for an id wins.
/// </summary>
public class MTable
{
    private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

    public void FillData(List<MMap> pairs)
    {
        foreach (var pair in pairs)
        {
            _values[pair.key] = pair.value;
        }
    }
}

/// <summary>
/// The language the client runs in, from AppConst.lngType (0 English, 1 Chinese).
/// </summary>
public static class SystemManager
{
    public static string Language => AppConst.lngType == 0 ? "en" : "zh";
}

/// <summary>
/// Reads script data shipped with the package: StreamingAssets/&lt;folder&gt;/&lt;name&gt;.json.
/// </summary>
public static class AssetLoader
{
    /// <summary>
    /// The file's text, or null when it is missing.
    /// </summary>
    public static string LoadScriptsStr(string folder, string name)
    {
        byte[] data = FileUtil.GetDataFromWWW(AppConst.packagePath + folder + "/" + name + ".json");
        return data == null ? null : StringUtil.ByteToString(data);
    }
}
