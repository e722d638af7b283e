// Stand-in of the Pro GIF player (PGif, ProGifPlayerTexture2D, GifTexture, ProGifDecoder.GifInfo):
// a GIF read from a file or a URL is decoded by the ImageSharp package into one texture and
// sprite a frame, and the player shows its frames in turn on the object's Image, each for the
// frame's own delay.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;

public class GifTexture
{
    public Texture2D m_texture2d;
    public Sprite m_Sprite;
    public Color32[] m_Colors;
    public float m_delaySec;
}

public static class ProGifDecoder
{
    public class GifInfo
    {
        public int m_Width;
        public int m_Height;
        public int m_FrameCount;
        public int m_LoopCount;
    }

    internal sealed class Frames
    {
        public GifInfo info;
        public List<(Color32[] pixels, float delay)> frames = new List<(Color32[], float)>();
    }

    static readonly HttpClient s_Client = new HttpClient();

    internal static async Task<byte[]> Read(string url)
    {
        string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
        if (File.Exists(path)) return await File.ReadAllBytesAsync(path);
        return await s_Client.GetByteArrayAsync(url);
    }

    /// <summary>The frames, bottom row first as textures store them.</summary>
    internal static Frames Decode(byte[] data, bool pixels)
    {
        using SixLabors.ImageSharp.Image<Rgba32> image = SixLabors.ImageSharp.Image.Load<Rgba32>(data);
        var result = new Frames
        {
            info = new GifInfo
            {
                m_Width = image.Width,
                m_Height = image.Height,
                m_FrameCount = image.Frames.Count,
                m_LoopCount = image.Metadata.GetGifMetadata().RepeatCount,
            },
        };
        if (!pixels) return result;
        foreach (SixLabors.ImageSharp.ImageFrame<Rgba32> frame in image.Frames)
        {
            var colors = new Color32[image.Width * image.Height];
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    Rgba32 p = frame[x, y];
                    colors[(image.Height - 1 - y) * image.Width + x] = new Color32(p.R, p.G, p.B, p.A);
                }
            }
            int delay = frame.Metadata.GetGifMetadata().FrameDelay;
            result.frames.Add((colors, delay > 0 ? delay / 100f : 0.1f));
        }
        return result;
    }
}

public class ProGifPlayerComponent : MonoBehaviour
{
}

/// <summary>
/// Plays a decoded GIF on its object's Image.
/// </summary>
public class ProGifPlayerTexture2D : ProGifPlayerComponent
{
    public string loadPath;
    public List<GifTexture> gifTextures;
    public Sprite _sprite;
    public Texture2D _gifTexture;

    int m_Frame;
    float m_NextAt;

    internal void Show(string url, List<GifTexture> frames)
    {
        loadPath = url;
        gifTextures = frames;
        m_Frame = 0;
        ShowFrame();
    }

    void ShowFrame()
    {
        if (gifTextures == null || gifTextures.Count == 0) return;
        GifTexture frame = gifTextures[m_Frame];
        _gifTexture = frame.m_texture2d;
        _sprite = frame.m_Sprite;
        UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
        if (image != null) image.sprite = _sprite;
        m_NextAt = Time.time + frame.m_delaySec;
    }

    private void Update()
    {
        if (gifTextures == null || gifTextures.Count < 2 || Time.time < m_NextAt) return;
        m_Frame = (m_Frame + 1) % gifTextures.Count;
        ShowFrame();
    }
}

public static class PGif
{
    /// <summary>
    /// Loads and decodes the GIF, then plays it on target; onLoaded gets the first frame's texture,
    /// or null when the GIF can't be had.
    /// </summary>
    public static void iPlayGif(string url, GameObject target, string name, Action<Texture2D> onLoaded)
    {
        SynchronizationContext main = SynchronizationContext.Current;
        Task.Run(async () =>
        {
            try
            {
                return ProGifDecoder.Decode(await ProGifDecoder.Read(url), true);
            }
            catch (Exception e)
            {
                Debug.LogWarning("<PGif> " + url + ": " + e.Message);
                return null;
            }
        }).ContinueWith(t => Post(main, () =>
        {
            ProGifDecoder.Frames decoded = t.Result;
            if (decoded == null || target == null || decoded.frames.Count == 0)
            {
                onLoaded?.Invoke(null);
                return;
            }
            var textures = new List<GifTexture>();
            foreach (var (pixels, delay) in decoded.frames)
            {
                var texture = new Texture2D(decoded.info.m_Width, decoded.info.m_Height) { name = name };
                texture.SetPixels32(pixels);
                texture.Apply();
                textures.Add(new GifTexture
                {
                    m_texture2d = texture,
                    m_Colors = pixels,
                    m_delaySec = delay,
                    m_Sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)),
                });
            }
            ProGifPlayerTexture2D player = target.GetComponent<ProGifPlayerTexture2D>() ?? target.AddComponent<ProGifPlayerTexture2D>();
            player.Show(url, textures);
            onLoaded?.Invoke(textures[0].m_texture2d);
        }));
    }

    /// <summary>Reads the GIF's size and frame count; nothing is called when it can't be had.</summary>
    public static void GetGifInfo(string url, Action<ProGifDecoder.GifInfo> onInfo)
    {
        SynchronizationContext main = SynchronizationContext.Current;
        Task.Run(async () => ProGifDecoder.Decode(await ProGifDecoder.Read(url), false).info)
            .ContinueWith(t =>
            {
                if (t.IsFaulted) Debug.LogWarning("<PGif> " + url + ": " + t.Exception.InnerException?.Message);
                else Post(main, () => onInfo?.Invoke(t.Result));
            });
    }

    static void Post(SynchronizationContext context, Action action)
    {
        if (context != null) context.Post(_ => action(), null);
        else action();
    }
}
