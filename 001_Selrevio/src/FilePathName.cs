using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The folders that downloaded files are cached in: kind 0 is the kept cache, kind 1 the temporary
/// one, kind 2 the SVGA cache that SvgaPlayer saves under the kept one. Boot indexes the three at
/// start; the setting page measures and clears them.
/// </summary>
public class FilePathName
{
    public static readonly FilePathName Instance = new FilePathName();

    private readonly Dictionary<int, Dictionary<string, string>> _filesDic = new Dictionary<int, Dictionary<string, string>>();

    public string GetSaveDirectory(bool isTemp)
    {
        return Application.persistentDataPath + (isTemp ? "/TempCache" : "/FileCache");
    }

    private string GetDirectory(int kind)
    {
        return kind == 2 ? GetSaveDirectory(false) + "/SVGA_NEW" : GetSaveDirectory(kind == 1);
    }

    /// <summary>
    /// Creates the kind's folder when missing and indexes its files by name.
    /// </summary>
    public void LoadFilesDic(int kind)
    {
        string dir = GetDirectory(kind);
        Directory.CreateDirectory(dir);
        var files = new Dictionary<string, string>();
        foreach (var path in Directory.GetFiles(dir))
        {
            files[Path.GetFileName(path)] = path;
        }
        _filesDic[kind] = files;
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
    /// Deletes both caches and starts them again empty.
    /// </summary>
    public void DeleteAllDirectory()
    {
        FileUtil.DeleteDirectoryAndContents(GetSaveDirectory(false));
        FileUtil.DeleteDirectoryAndContents(GetSaveDirectory(true));
        for (int kind = 0; kind < 3; kind++)
        {
            LoadFilesDic(kind);
        }
    }
}
