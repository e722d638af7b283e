/*
 * Offers two URL helpers: a case-insensitive suffix check and extraction of the last path segment.
 */
using System;

public static class StringUtil
{
    public static bool EndsWithSuffix(string url, string suffix)
    {
        return url.EndsWith(suffix, StringComparison.OrdinalIgnoreCase);
    }
    public static string ExtractFieldFromUrl(string url)//从url中提取文件名
    {
        Uri uriAddress = new Uri(url);
        // AbsolutePath excludes the query, so ".../a/c.png?x=1" yields "c.png".
        string path = uriAddress.AbsolutePath;
        int lastSlashIndex = path.LastIndexOf('/');
        if (lastSlashIndex == -1)
        {
            return path;
        }
        else
        {
            return path.Substring(lastSlashIndex + 1);
        }
    }
}
