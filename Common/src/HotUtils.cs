using System;
using GameCode.Scripts.Manager;
using UnityEngine;

/// <summary>
/// Helpers the hall and WolfKill share: a web image as a texture or a sprite (through the texture
/// cache, as HttpLoad's older loaders), a play time, a version comparison.
/// </summary>
public static class HotUtils
{
    public static void LoadTexture2D(string url, Action<Texture2D> callback)
    {
        if (string.IsNullOrEmpty(url)) return;
        if (TextureCacheMgr.Inst.TryGetTexture(url, out var cached))
        {
            callback?.Invoke(cached);
            return;
        }
        TextureLoader.Inst.AddNewLoadTask(url, false, (u, fileType, path) =>
        {
            // A gif is not a texture; a failed download gives no path.
            if (string.IsNullOrEmpty(path) || fileType == 1) return;
            if (!TextureCacheMgr.Inst.TryGetTexture(url, out var tex))
            {
                tex = TextureCacheMgr.Inst.AddToCache(url, FilePathName.Instance.ReadFileToBytes(path))?.texture;
            }
            callback?.Invoke(tex);
        });
    }

    public static void LoadSprite(string url, Action<Sprite> image)
    {
        LoadTexture2D(url, tex =>
        {
            if (tex == null) return;
            image?.Invoke(Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)));
        });
    }

    /// <summary>Milliseconds as mm:ss, e.g. 150000 as "02:30"; below zero counts as zero.</summary>
    public static string FormatTime(long ms)
    {
        long seconds = Math.Max(0, ms) / 1000;
        return $"{seconds / 60:00}:{seconds % 60:00}";
    }

    /// <summary>Whether dotted version a is above b, part by part ("2.0.10" above "2.0.5").</summary>
    public static bool IsVersionGreater(string a, string b)
    {
        var pa = (a ?? "").Split('.');
        var pb = (b ?? "").Split('.');
        for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
        {
            int x = i < pa.Length && int.TryParse(pa[i], out var va) ? va : 0;
            int y = i < pb.Length && int.TryParse(pb[i], out var vb) ? vb : 0;
            if (x != y) return x > y;
        }
        return false;
    }
}
