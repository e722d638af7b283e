// A folder's file list in the form the update code reads (UpdateManager.UnpackFileList): one line a
// file, "name|md5|size|downTp", the md5 in lower-case hex, downTp 0 (not compressed). The build
// writes the package's lists with it, and the update server's stand-in lists its folder with it.
using System.IO;
using System.Linq;
using System.Security.Cryptography;

public static class FileList
{
    /// <summary>The files directly in dir that match the pattern, by name in ordinal order.</summary>
    public static string Of(string dir, string pattern)
    {
        var lines = Directory.GetFiles(dir, pattern).OrderBy(f => f, System.StringComparer.Ordinal).Select(f =>
            Path.GetFileName(f) + "|" + System.Convert.ToHexString(MD5.HashData(File.ReadAllBytes(f))).ToLowerInvariant() + "|" + new FileInfo(f).Length + "|0");
        return string.Join("\n", lines);
    }
}
