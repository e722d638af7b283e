using System.IO;
using System.Text;

/// <summary>
/// Whole-file reads and writes for the config and cache handlers. A read of a missing file gives
/// null.
/// </summary>
public static class FileUtil
{
    /// <summary>
    /// Reads a file under StreamingAssets or any local path; a "file://" prefix is allowed.
    /// </summary>
    public static byte[] GetDataFromWWW(string path)
    {
        if (path.StartsWith("file://")) path = path.Substring("file://".Length);
        return GetDataFromFile(path);
    }

    public static byte[] GetDataFromFile(string path)
    {
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    /// <summary>
    /// Replaces the file with the text, creating its folder when it is missing.
    /// </summary>
    public static void WriteFile(string path, string content)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllText(path, content, new UTF8Encoding(false));
    }

    public static void DeleteDirectoryAndContents(string path)
    {
        if (Directory.Exists(path)) Directory.Delete(path, true);
    }
}
