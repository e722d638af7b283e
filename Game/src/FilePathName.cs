using System;
using System.Collections.Concurrent;
using System.IO;
using UnityEngine;

/// <summary>
/// Where downloaded images are kept: a kept cache (textures, GIFs, SVGA animations) and a
/// temporary one for downloads in progress. Each saved file is named by its URL's hash, and
/// FileDic records the type of each (0 an image, 1 a GIF, 2 an SVGA); Boot fills it from the disk
/// at start.
/// </summary>
public class FilePathName
{
    public static readonly FilePathName Instance = new FilePathName();

    /// <summary>
    /// The folders of the kinds LoadFilesDic indexes: 0 textures, 1 GIFs, 2 SVGA animations.
    /// </summary>
    private static readonly string[] KindDirectories = { "Texture", "Gif", "SVGA" };

    public readonly ConcurrentDictionary<string, int> FileDic = new ConcurrentDictionary<string, int>();

    public string GetSaveDirectory(bool isTemp, string subDir = "", bool create = false)
    {
        string dir = Application.persistentDataPath + (isTemp ? "/TempCache" : "/FileCache");
        if (!string.IsNullOrEmpty(subDir)) dir += "/" + subDir;
        if (create) Directory.CreateDirectory(dir);
        return dir;
    }

    public string GetDownloadedTextureSaveFullPath(string subDir, string url)
    {
        return SavePath("Texture", subDir, url);
    }

    public string GetDownloadedGifSaveFullPath(string subDir, string url)
    {
        return SavePath("Gif", subDir, url);
    }

    public string GetDownloadedSVGASaveFullPath(string subDir, string url)
    {
        return SavePath("SVGA", subDir, url);
    }

    /// <summary>
    /// The name a download of url is saved and recorded under: the URL's hash.
    /// </summary>
    public string GetFileName(string url)
    {
        return url.GetHashCode().ToString();
    }

    private string SavePath(string kind, string subDir, string url)
    {
        string dir = string.IsNullOrEmpty(subDir) ? kind : kind + "/" + subDir;
        return Path.Combine(GetSaveDirectory(false, dir), GetFileName(url));
    }

    /// <summary>
    /// Records the files saved under a kind's folder in FileDic, creating the folder when missing.
    /// </summary>
    public void LoadFilesDic(int kind)
    {
        string dir = GetSaveDirectory(false, KindDirectories[kind], true);
        foreach (var path in Directory.GetFiles(dir))
        {
            FileDic.TryAdd(Path.GetFileName(path), kind);
        }
    }

    /// <summary>
    /// The image format that a file's first bytes show: "GIF", "PNG", "JPG", "BMP", "WEBP",
    /// "Unknown file type", or "Error: ..." when it can't be read.
    /// </summary>
    public static string GetFileType(string path)
    {
        try
        {
            var head = new byte[12];
            int n;
            using (var stream = File.OpenRead(path)) n = stream.Read(head, 0, head.Length);
            if (n >= 4 && head[0] == 'G' && head[1] == 'I' && head[2] == 'F' && head[3] == '8') return "GIF";
            if (n >= 4 && head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G') return "PNG";
            if (n >= 3 && head[0] == 0xFF && head[1] == 0xD8 && head[2] == 0xFF) return "JPG";
            if (n >= 2 && head[0] == 'B' && head[1] == 'M') return "BMP";
            if (n >= 12 && head[0] == 'R' && head[1] == 'I' && head[2] == 'F' && head[3] == 'F'
                && head[8] == 'W' && head[9] == 'E' && head[10] == 'B' && head[11] == 'P') return "WEBP";
            return "Unknown file type";
        }
        catch (Exception e)
        {
            return "Error: " + e.Message;
        }
    }

    /// <summary>
    /// The file's bytes, or null when it is missing.
    /// </summary>
    public byte[] ReadFileToBytes(string path)
    {
        return FileUtil.GetDataFromFile(path);
    }

    /// <summary>
    /// Writes the file, creating its folder; false when there is nothing to write or it fails.
    /// </summary>
    public bool FileStreamTo(string path, byte[] bytes)
    {
        if (bytes == null) return false;
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using var stream = new FileStream(path, FileMode.Create, FileAccess.Write);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }
        catch (IOException e)
        {
            Debugger.LogWarning("<FilePathName> " + path + ": " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// The size of both caches in MB, to two decimals.
    /// </summary>
    public double GetAllCacheSize()
    {
        long bytes = 0;
        foreach (var dir in new[] { GetSaveDirectory(false), GetSaveDirectory(true) })
        {
            if (!Directory.Exists(dir)) continue;
            foreach (var path in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                bytes += new FileInfo(path).Length;
            }
        }
        return Math.Round(bytes / 1024.0 / 1024.0, 2);
    }

    /// <summary>
    /// Deletes both caches and forgets the saved files.
    /// </summary>
    public void DeleteAllDirectory()
    {
        FileUtil.DeleteDirectoryAndContents(GetSaveDirectory(false));
        FileUtil.DeleteDirectoryAndContents(GetSaveDirectory(true));
        FileDic.Clear();
    }
}
