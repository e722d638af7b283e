// Stand-in of the engine's textures: Texture, Texture2D and RenderTexture hold a size and
// pixels in memory; nothing is drawn. LoadImage reads the size from a PNG or JPEG header.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, ETC_RGB4 = 34, ETC2_RGBA8 = 47, ASTC_4x4 = 48, ASTC_6x6 = 50 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8, DefaultHDR = 9, ARGBFloat = 11, RFloat = 14, RHalf = 15, R8 = 16 }
    public enum RenderTextureReadWrite { Default, Linear, sRGB }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        Color32[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// mipChain is not used: this stub keeps only one level of pixels, where Unity would add
        /// mip levels when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            m_Pixels = new Color32[Math.Max(0, width * height)];
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }

        public TextureFormat format { get; private set; }

        /// <summary>
        /// Each read builds a new 4x4 texture here, whereas Unity hands back one shared built-in
        /// white texture.
        /// </summary>
        public static Texture2D whiteTexture => Filled(Color.white);

        static Texture2D Filled(Color c)
        {
            var t = new Texture2D(4, 4);
            for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = c;
            return t;
        }

        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return m_Pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            m_Pixels[y * width + x] = color;
        }

        public Color[] GetPixels() => Array.ConvertAll(m_Pixels, c => (Color)c);

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    result[j * blockWidth + i] = GetPixel(x + i, y + j);
            return result;
        }

        public Color32[] GetPixels32() => (Color32[])m_Pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++) m_Pixels[i] = colors[i];
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        public void SetPixels32(Color32[] colors)
        {
            for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++) m_Pixels[i] = colors[i];
        }

        /// <summary>
        /// Lays the textures out in rows, left to right, padding apart and no wider than
        /// maximumAtlasSize; this texture becomes the atlas. Returns each one's rect in UV space.
        /// </summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize = 2048, bool makeNoLongerReadable = false)
        {
            // makeNoLongerReadable is ignored, so the atlas pixels stay readable here, where Unity
            // drops their readable copy when it is true.
            var places = new Vector2Int[textures.Length];
            int x = 0, y = 0, rowHeight = 0, w = 0;
            for (int i = 0; i < textures.Length; i++)
            {
                if (x > 0 && x + textures[i].width > maximumAtlasSize)
                {
                    x = 0;
                    y += rowHeight + padding;
                    rowHeight = 0;
                }
                places[i] = new Vector2Int(x, y);
                x += textures[i].width + padding;
                w = Math.Max(w, x - padding);
                rowHeight = Math.Max(rowHeight, textures[i].height);
            }
            int h = y + rowHeight;
            Reinitialize(Math.Max(1, w), Math.Max(1, h));
            var rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                SetPixels(places[i].x, places[i].y, t.width, t.height, t.GetPixels());
                rects[i] = new Rect((float)places[i].x / width, (float)places[i].y / height, (float)t.width / width, (float)t.height / height);
            }
            return rects;
        }

        /// <summary>
        /// Nothing is uploaded here because the pixels live only in memory, whereas Unity sends
        /// them to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        public bool Reinitialize(int w, int h)
        {
            width = w;
            height = h;
            m_Pixels = new Color32[Math.Max(0, w * h)];
            return true;
        }

        /// <summary>Packs the textures into this one in rows (tallest first, padding apart, no wider
        /// than maximumAtlasSize); returns each one's rect in 0..1, in the order given.</summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            var order = new int[textures.Length];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (a, b) => textures[b].height.CompareTo(textures[a].height));
            var at = new (int x, int y)[textures.Length];
            int x = 0, y = 0, rowHeight = 0, width = 0;
            foreach (int i in order)
            {
                Texture2D t = textures[i];
                if (x > 0 && x + t.width > maximumAtlasSize)
                {
                    y += rowHeight + padding;
                    x = 0;
                    rowHeight = 0;
                }
                at[i] = (x, y);
                x += t.width + padding;
                width = Math.Max(width, x - padding);
                rowHeight = Math.Max(rowHeight, t.height);
            }
            int height = y + rowHeight;
            Reinitialize(Math.Max(1, width), Math.Max(1, height));
            var rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                for (int ty = 0; ty < t.height; ty++)
                    for (int tx = 0; tx < t.width; tx++)
                        m_Pixels[(at[i].y + ty) * this.width + at[i].x + tx] = t.m_Pixels[ty * t.width + tx];
                rects[i] = new Rect((float)at[i].x / this.width, (float)at[i].y / this.height, (float)t.width / this.width, (float)t.height / this.height);
            }
            return rects;
        }

        /// <summary>The pixels as a PNG file (8-bit RGBA, rows top-down as PNG stores them).</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = m_Pixels[y * width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var idat = new System.IO.MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(idat, System.IO.Compression.CompressionLevel.Optimal, true))
                raw.WriteTo(z);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new byte[13];
            PutBigEndian(ihdr, 0, width);
            PutBigEndian(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            PngChunk(png, "IHDR", ihdr);
            PngChunk(png, "IDAT", idat.ToArray());
            PngChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void PutBigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void PngChunk(System.IO.Stream png, string type, byte[] data)
        {
            var head = new byte[8];
            PutBigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            PutBigEndian(tail, 0, (int)~crc);
            png.Write(tail, 0, 4);
        }

        /// <summary>Takes the image's size from its PNG or JPEG header; the pixels stay blank.</summary>
        public bool LoadImage(byte[] data) => LoadImage(data, false);

        /// <summary>
        /// markNonReadable is ignored here, so the texture stays readable.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                return Reinitialize(BigEndian(data, 16), BigEndian(data, 20));
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                        return Reinitialize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]);
                    i += 2 + len;
                }
            }
            return false;
        }

        static int BigEndian(byte[] d, int o) => (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3];

        /// <summary>
        /// Copies nothing here: there are no rendered pixels, so this texture keeps what it held,
        /// whereas Unity reads from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }

        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        /// <summary>
        /// Always true with nothing allocated, and Release likewise frees nothing.
        /// </summary>
        public bool Create() => true;
        public void Release() { }
        /// <summary>
        /// Each call makes a new texture here, whereas Unity reuses released temporaries from a
        /// pool; ReleaseTemporary therefore does nothing, and the readWrite argument below is
        /// ignored.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height, depthBuffer);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) => new RenderTexture(width, height, depthBuffer, format);
        public static RenderTexture GetTemporary(RenderTextureDescriptor desc) => new RenderTexture(desc.width, desc.height, desc.depthBufferBits, desc.colorFormat);

        /// <summary>Nothing is rendered, so there is no restore to expect.</summary>
        public void MarkRestoreExpected() { }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }
}
