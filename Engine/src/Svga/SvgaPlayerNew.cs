using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using static Newtonsoft.Json.JsonConvert;
using System.Text;
using Assets.SvgaPlayer;
using GameCode.Scripts.Manager;


namespace Svga
{
    /// <summary>
    /// Holds all per-player state. The material m receives the atlas, the VAT, the frame count, the
    /// offset and the current frame index, while each child image is given its own UV rectangle and
    /// index.
    /// </summary>
    public class SvgaPlayerNew : MonoBehaviour
    {
        #region Filed

        /// <summary>
        /// Controllers of children whose sprite has at least one unclipped frame, in creation
        /// order. DrawFrame uses only the first entry, so this list must not be empty before
        /// playback starts.
        /// </summary>
        private readonly List<ShaderPropertyController> _subSpritesList = new List<ShaderPropertyController>();

        /// <summary>
        /// Set to true once at least one sprite with an atlas entry has been given a child.
        /// </summary>
        private bool _isStageInited;

        /// <summary>
        /// Shader property IDs are looked up by name once and shared by all players, so each
        /// material write skips a string lookup.
        /// </summary>
        public static int m_FrameIndexID = Shader.PropertyToID("_FrameIndex");
        public static int m_HeightID = Shader.PropertyToID("_Height");
        public static int m_ScaleID = Shader.PropertyToID("_Scale");
        public static int m_ViewBoxWidthID = Shader.PropertyToID("_ViewBoxWidth");
        public static int m_OffsetID = Shader.PropertyToID("_Offset");
        public static int m_MainTexID = Shader.PropertyToID("_MainTex");
        public static int m_VATTexID = Shader.PropertyToID("_VATTex");
        public static int m_FrameCountID = Shader.PropertyToID("_FrameCount");
        public static int m_PivotDataID = Shader.PropertyToID("_PivotData");
        /// <summary>
        /// Top-left position given to each child's anchoredPosition. InitSizeAndOffset sets it to
        /// zero before any child is placed, so the (0, 1) default stays only when the player has no
        /// RectTransform.
        /// </summary>
        public Vector2 m_Offset = new Vector2(0f, 1f);

        /// <summary>
        /// Atlas entries keyed by SVGA image key. A sprite gets a child and a VAT block only when
        /// its image key is found here.
        /// </summary>
        private Dictionary<string, TextInfo> m_arrAtlasInfo { get; set; }

        /// <summary>
        /// Inverse of each child's scale, in child creation or reuse order. InitialView clears it,
        /// and Clear empties it before every load.
        /// </summary>
        public List<float> scaleList = new List<float>();
        /// <summary>
        /// Raw protobuf bytes after inflating. Null means nothing was downloaded or read, and the
        /// download path treats that as a failure.
        /// </summary>
        private byte[] InflatedBytes { get; set; }
        public MovieEntity MovieEntity { get; set; }
        private MovieParams MovieParams => MovieEntity?.Params;
        /// <summary>
        /// Zero when no movie is loaded, through the null-conditional chain.
        /// </summary>
        private int TotalFrame => MovieParams?.Frames ?? 0;
        /// <summary>
        /// Textures by image key that PackageTextureToAtlas packs in place of the embedded image
        /// with the same key.
        /// </summary>
        private Dictionary<string, Texture2D> ReplaceImages = new Dictionary<string, Texture2D>();
        private RepeatedField<SpriteEntity> Sprites => MovieEntity?.Sprites;
        private TextToTexture textToTexture = new TextToTexture();
        /// <summary>
        /// Material given to every child image. Atlas, VAT, offset, frame count and frame index are
        /// all written to it, so players given the same material also share these values.
        /// </summary>
        public Material m;
        #endregion

        /// <summary>
        /// Where one image lies in the atlas. m_UV is the packed rectangle in 0 to 1 texture
        /// coordinates, m_Rect is the same rectangle in pixels, and m_ImageSize is the source
        /// image's size before packing.
        /// </summary>
        private struct TextInfo
        {
            public Rect m_Rect;
            public Vector4 m_UV;
            public Vector2Int m_ImageSize;

            public TextInfo(Rect aRect, Vector2Int atlasSize, Vector2Int imageSize)
            {
                m_UV = new Vector4(aRect.x, aRect.y, aRect.width, aRect.height);
                // Example: a packed rect at x 0.5 with width 0.25 in a 1024-pixel-wide atlas gives
                // pixel x 512 and width 256.
                m_Rect = new Rect(aRect.x * atlasSize.x, aRect.y * atlasSize.y, aRect.width * atlasSize.x, aRect.height * atlasSize.y);
                m_ImageSize = imageSize;
            }
        }

        #region InitView


        /// <summary>
        /// Builds one child per sprite whose image key is in the atlas, in sprite order. m_nIndex
        /// counts only these matched sprites, which matches the order in which CreateVAT writes its
        /// blocks. Each child is anchored top-left at m_Offset, sized to its source image and
        /// scaled to the view box.
        /// </summary>
        void InitialView()
        {
            scaleList.Clear();
            int count = 0;
            for (int i = 0; i < Sprites.Count; i++)
            {
                if (m_arrAtlasInfo.ContainsKey(Sprites[i].ImageKey))
                {
                    var go = new GameObject(Sprites[i].ImageKey, new Type[]
                    {
                        typeof(svgaAltasImage)
                    });
                    var img = go.GetComponent<svgaAltasImage>();
                    img.material = m;
                    img.m_UV = m_arrAtlasInfo[Sprites[i].ImageKey].m_UV;
                    img.m_nIndex = count;
                    count++;
                    go.AddComponent<ShaderPropertyController>();
                    go.transform.SetParent(transform);
                    img.raycastTarget = false;

                    var rt = go.GetComponent<RectTransform>();
                    // Anchor and pivot sit at the top-left corner, so anchoredPosition and
                    // sizeDelta are measured from the parent's top-left.
                    rt.anchorMin = new Vector2(0f, 1f);
                    rt.anchorMax = new Vector2(0f, 1f);
                    rt.pivot = new Vector2(0f, 1f);
                    rt.localScale = Vector3.one;
                    rt.anchoredPosition = m_Offset;
                    var svgaSize = m_arrAtlasInfo[Sprites[i].ImageKey].m_ImageSize;
                    Vector2 m_imageSize = svgaSize;
                    rt.sizeDelta = m_imageSize;

                    var scale = 1f;
                    // Portrait view boxes scale the image to fill the view box width; all others
                    // fill its height. Example: a 750 by 1334 view box and a 375-pixel-wide image
                    // give scale 750/375 = 2, and scaleList gets 0.5.
                    if (MovieParams.ViewBoxHeight > MovieParams.ViewBoxWidth)
                    {
                        scale = MovieParams.ViewBoxWidth / m_imageSize.x;
                    }
                    else
                    {
                        scale = MovieParams.ViewBoxHeight / m_imageSize.y;
                    }
                    rt.localScale = Vector3.one * scale;
                    scaleList.Add(1f / scale);

                    var frameEntities = new List<FrameEntity>();
                    // Frames with a clip path are left out of the controller's list. CreateVAT
                    // writes a zero transform and zero alpha in their slots instead.
                    foreach (var frameEntity in Sprites[i].Frames)
                    {
                        if (string.IsNullOrEmpty(frameEntity.ClipPath))
                        {
                            frameEntities.Add(frameEntity);
                        }
                    }

                    var propertyController = go.GetComponent<ShaderPropertyController>();
                    propertyController.frameEntities = frameEntities;
                    // A sprite whose frames are all clipped still keeps its child and its index,
                    // but its controller is not added to _subSpritesList.
                    if (propertyController.frameEntities.Count > 0)
                    {
                        _subSpritesList.Add(propertyController);
                    }
                    _isStageInited = true;
                }
            }
        }

        /// <summary>
        /// Lays out the children for the download and cache paths, which hide children rather than
        /// destroy them between loads. count is both the child position and the VAT index, so child
        /// n shows the n-th matched sprite. scaleList is not cleared here; Clear empties it before
        /// each load. Children beyond count stay hidden.
        /// </summary>
        void InitialViewNew()
        {
            int count = 0;
            for (int i = 0; i < Sprites.Count; i++)
            {
                if (m_arrAtlasInfo.ContainsKey(Sprites[i].ImageKey))
                {
                    ShaderPropertyController sp = null;
                    // Reuses hidden children by position and creates new ones only when there are
                    // more matched sprites than children. A reused child is rescaled for this
                    // movie.
                    if (count < transform.childCount)
                    {
                        var rt = transform.GetChild(count) as RectTransform;
                        rt.anchoredPosition = m_Offset;
                        sp = rt.GetComponent<ShaderPropertyController>();
                        rt.name = Sprites[i].ImageKey;
                        var size = m_arrAtlasInfo[Sprites[i].ImageKey].m_ImageSize;
                        // Same portrait or landscape rule as CreateChild, using this image's atlas
                        // entry so a reused child fits its new picture. SetShaderProperty sets its
                        // sizeDelta.
                        var scale = MovieParams.ViewBoxHeight > MovieParams.ViewBoxWidth ? MovieParams.ViewBoxWidth / size.x : MovieParams.ViewBoxHeight / size.y;
                        rt.localScale = Vector3.one * scale;
                        scaleList.Add(1f / scale);
                    }
                    else
                    {
                        sp = CreateChild(Sprites[i].ImageKey);
                    }
                    SetShaderProperty(sp, m_arrAtlasInfo[Sprites[i].ImageKey], Sprites[i].Frames, count);
                    // Reused children were hidden by Clear, so each matched one is shown again
                    // here.
                    sp.gameObject.SetActive(true);
                    _isStageInited = true;
                    count++;
                }
            }
        }

        /// <summary>
        /// Points a child at its atlas entry and VAT index, then refills its controller's frame
        /// list with the sprite's unclipped frames. An existing list is cleared and reused rather
        /// than replaced. As in InitialView, only controllers left with at least one frame join
        /// _subSpritesList.
        /// </summary>
        void SetShaderProperty(ShaderPropertyController sp, TextInfo info, RepeatedField<FrameEntity> frames, int index)
        {
            var img = sp.GetComponent<svgaAltasImage>();
            img.material = m;
            img.m_UV = info.m_UV;
            img.m_nIndex = index;
            img.rectTransform.sizeDelta = info.m_ImageSize;
            if (sp.frameEntities == null)
                sp.frameEntities = new List<FrameEntity>();
            else
                sp.frameEntities.Clear();
            foreach (var frameEntity in frames)
            {
                if (string.IsNullOrEmpty(frameEntity.ClipPath))
                {
                    sp.frameEntities.Add(frameEntity);
                }
            }
            if (sp.frameEntities.Count > 0)
            {
                _subSpritesList.Add(sp);
            }
        }

        /// <summary>
        /// Creates a child named after the image key, with the same top-left anchoring and view-box
        /// scaling as InitialView, and adds its controller last. name must be a key of
        /// m_arrAtlasInfo, because the image size is read from there.
        /// </summary>
        ShaderPropertyController CreateChild(string name)
        {
            var go = new GameObject(name, new Type[]
            {
                typeof(svgaAltasImage)
            });
            go.GetComponent<svgaAltasImage>().raycastTarget = false;
            go.transform.SetParent(transform);

            var rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0f, 1f);
            rt.anchorMax = new Vector2(0f, 1f);
            rt.pivot = new Vector2(0f, 1f);
            rt.localScale = Vector3.one;
            rt.anchoredPosition = m_Offset;

            var svgaSize = m_arrAtlasInfo[name].m_ImageSize;
            Vector2 m_imageSize = svgaSize;
            rt.sizeDelta = m_imageSize;

            var scale = 1f;
            if (MovieParams.ViewBoxHeight > MovieParams.ViewBoxWidth)
            {
                scale = MovieParams.ViewBoxWidth / m_imageSize.x;
            }
            else
            {
                scale = MovieParams.ViewBoxHeight / m_imageSize.y;
            }
            rt.localScale = Vector3.one * scale;
            scaleList.Add(1f / scale);
            return go.AddComponent<ShaderPropertyController>();
        }

        #endregion

        #region ParseSvgaData

        /// <summary>
        /// Inflates the compressed SVGA body into InflatedBytes. Seeking to offset 2 skips the
        /// two-byte zlib header, because DeflateStream reads only raw deflate data; the stream
        /// therefore has to be seekable. Disposing the DeflateStream also closes the stream it was
        /// given.
        /// </summary>
        private void InflateSvgaFile(Stream svgaFileBuffer)
        {
            svgaFileBuffer.Seek(2L, SeekOrigin.Begin);
            using (DeflateStream deflateStream = new DeflateStream(svgaFileBuffer, CompressionMode.Decompress))
            {
                using (MemoryStream destination = new MemoryStream())
                {
                    deflateStream.CopyTo(destination);
                    InflatedBytes = destination.ToArray();
                }
            }
        }

        /// <summary>
        /// Parses InflatedBytes as a MovieEntity protobuf message. With no bytes, MovieEntity keeps
        /// its current value.
        /// </summary>
        private void GetMovieEntity()
        {
            if (InflatedBytes != null)
            {
                MovieEntity = MovieEntity.Parser.ParseFrom(InflatedBytes);
            }
        }

        /// <summary>
        /// Packs a float into four bytes for the VAT. r holds the sign in its top bit and the
        /// integer part divided by 256 in its low seven bits; g holds the integer part modulo 256;
        /// b holds the fraction in steps of 1/256; a holds what remains of the fraction in steps of
        /// 1/65536. Example: 300.75 gives r 1, g 44, b 192, a 0, and -1.5 gives r 128, g 1, b 128,
        /// a 0. Magnitudes of 32768 and above lose their higher bits to the 0x7F mask.
        /// </summary>
        private static Color32 ConvertFloatToColor32(float fValue)
        {
            float fCurVal = Mathf.Abs(fValue);
            int rByte = ((int)fCurVal / 256 & 0x7F) + (fValue >= 0 ? 0x00 : 0x80);
            int gByte = (int)fCurVal % 256;
            int bByte = (int)((fCurVal - (int)fCurVal) / (1.0f / 256.0f));
            int aByte = (int)((fCurVal - (int)fCurVal) % (1.0f / 256.0f) / (1.0f / (256.0f * 256.0f)));
            return new Color32((byte)rByte, (byte)gByte, (byte)bByte, (byte)aByte);
        }
        #endregion

        #region
        /// <summary>
        /// Cache entry this player is registered with as a user. Clear unregisters it, so the idle
        /// scan can free the entry.
        /// </summary>
        SvgaCache cache;
        /// <summary>
        /// Decides how Clear tears down: true after LoadSvgaFileDataNew, false after
        /// LoadSvgaFileData.
        /// </summary>
        private bool isNewLoadMode = false;

        /// <summary>
        /// Builds the player from a cache entry without using the network or the disk. The atlas,
        /// the VAT, the atlas info and the MovieEntity are all shared with the entry and with other
        /// players. The player registers as a user first and unregisters at once when the movie has
        /// no images. The children are laid out before the VAT is bound, as in the download path.
        /// </summary>
        void ReadCache(SvgaCache cache)
        {
            this.cache = cache;
            cache.AddUser(this);
            MovieEntity = cache.GetMovieEntity();
            if ((MovieEntity?.Images?.Count ?? 0) == 0) { cache.RemoveUser(this); return; }

            m_arrAtlasInfo = cache.GetInfo();
            m.SetTexture(m_MainTexID, cache.GetAtlasTexture());
            InitSizeAndOffset();
            InitialViewNew();

            // The VAT frame count is that of the first sprite found in the atlas, the same value
            // CreateVAT takes from its first block.
            int count = 0;
            for (int i = 0; i < Sprites.Count; i++)
            {
                if (m_arrAtlasInfo.ContainsKey(Sprites[i].ImageKey))
                {
                    count = Sprites[i].Frames.Count;
                    break;
                }
            }
            m.SetTexture(m_VATTexID, cache.GetVatTexture());
            m.SetInteger(m_FrameCountID, count);
        }

        /// <summary>
        /// Decodes every embedded image, or takes the replacement with the same key, and packs them
        /// into one atlas with 2 pixels of padding and at most atlasMaxSize per side. It then binds
        /// the atlas to the material and records each image's place by key. PackTextures returns
        /// rects in the order of its input, which is what lets rects[idx] be matched to
        /// textures[idx].
        /// </summary>
        void PackageTextureToAtlas(int atlasMaxSize)
        {
            // A new dictionary each time, as the previous one can be held by a cache entry.
            m_arrAtlasInfo = new Dictionary<string, TextInfo>();
            if (MovieEntity == null) { return; }
            var images = MovieEntity?.Images;
            if (images == null) { return; }
            var totalPixels = 0;
            var textures = new List<KeyValuePair<string, Texture2D>>();
            foreach (var item in images)
            {
                Texture2D texture = null;
                ReplaceImages.TryGetValue(item.Key, out texture);
                if (texture == null)
                {
                    var bytes = item.Value.ToByteArray();
                    // LoadImage resizes the 1 by 1 placeholder to the decoded image's size.
                    texture = new Texture2D(1, 1);
                    texture.LoadImage(bytes);
                }
                textures.Add(new KeyValuePair<string, Texture2D>(item.Key, texture));
                totalPixels += texture.width * texture.height;
            }
            Texture2D atlasTexture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            var rects = atlasTexture.PackTextures(textures.Select(s => { return s.Value; }).ToArray(), 2, atlasMaxSize, false);
            // The packed pixels are copied into a fresh ARGB32 texture with no mipmaps and
            // bilinear filtering. The texture PackTextures wrote into is then destroyed.
            var m_Texture = new Texture2D(atlasTexture.width, atlasTexture.height, TextureFormat.ARGB32, false, false);
            m_Texture.filterMode = FilterMode.Bilinear;
            m_Texture.SetPixels(atlasTexture.GetPixels());
            m_Texture.Apply();
            DestroyImmediate(atlasTexture);
            m.SetTexture(m_MainTexID, m_Texture);
            var count = rects.Length;
            var atlasSize = new Vector2Int(m_Texture.width, m_Texture.height);
            for (int idx = 0; idx != count; idx++)
            {
                // m_ImageSize comes from the source texture, not from the packed rect, so a child
                // keeps the source size even when the atlas packs its image smaller.
                var info = new TextInfo(rects[idx], atlasSize, new Vector2Int(textures[idx].Value.width, textures[idx].Value.height));
                m_arrAtlasInfo.Add(textures[idx].Key, info);
            }
            // The packed atlas holds the pixels now, so the decoded and replacement textures go.
            foreach (var item in textures)
                Destroy(item.Value);
        }

        /// <summary>
        /// Writes the vertex-animation texture. For each sprite with an atlas entry, in the same
        /// order as the children's indices, and for each of its frames, it writes seven pixels: a,
        /// b, c, d, tx, ty and alpha, each packed by ConvertFloatToColor32. Rows are 1024 pixels
        /// wide, and the tail is padded with zero pixels. When every matched sprite has F frames,
        /// the block for sprite s and frame f starts at pixel (s*F+f)*7.
        /// </summary>
        void CreateVAT()
        {
            // All-zero transform used for clipped frames and for frames that carry no transform.
            var defaultTransform = new Transform()
            {
                A = 0f,
                B = 0f,
                C = 0f,
                D = 0f,
                Tx = 0f,
                Ty = 0f
            };

            var vat = new List<List<KeyValuePair<Transform, float>>>();
            for (int i = 0; i < Sprites.Count; i++)
            {
                if (m_arrAtlasInfo.ContainsKey(Sprites[i].ImageKey))
                {
                    var curVat = new List<KeyValuePair<Transform, float>>();
                    for (int frameCnt = 0; frameCnt != Sprites[i].Frames.Count; frameCnt++)
                    {
                        if (!string.IsNullOrEmpty(Sprites[i].Frames[frameCnt].ClipPath))
                        {
                            // Clipped frames keep their slot, so frame positions stay aligned, but
                            // they get zero alpha.
                            curVat.Add(new KeyValuePair<Transform, float>(defaultTransform, 0));
                        }
                        else
                        {
                            var t = Sprites[i].Frames[frameCnt].Transform != null
                                ? Sprites[i].Frames[frameCnt].Transform
                                : defaultTransform;
                            var alpha = Sprites[i].Frames[frameCnt].Alpha;
                            curVat.Add(new KeyValuePair<Transform, float>(t, alpha));
                        }
                    }

                    vat.Add(curVat);
                }
            }

            var finalPixels = new List<Color32>();
            // Here frameCnt indexes the per-sprite lists in vat, and the inner loop walks that
            // sprite's frames.
            for (int frameCnt = 0; frameCnt != vat.Count; frameCnt++)
            {
                foreach (var d in vat[frameCnt])
                {
                    var t = d.Key;
                    var matrix = new float[6];
                    // When a and d have opposite signs, b and c are negated. Example: a 1, d -1, b
                    // 0.2, c 0.3 stores b -0.2 and c -0.3, while a 1, d 1 keeps them unchanged.
                    var b = t.A > 0 && t.D < 0 || t.A < 0 && t.D > 0 ? -1 * t.B : t.B;
                    var c = t.A > 0 && t.D < 0 || t.A < 0 && t.D > 0 ? -1 * t.C : t.C;
                    matrix[0] = t.A;
                    matrix[1] = b;
                    matrix[2] = c;
                    matrix[3] = t.D;
                    matrix[4] = t.Tx;
                    matrix[5] = t.Ty;

                    if (transform != null && MovieEntity != null)
                    {
                        // Matrix4x4 takes columns, so m00 is a, m01 is b, m10 is c and m11 is d,
                        // with tx and ty as m03 and m13. The pixels below are written in that
                        // order.
                        var newMartix = new Matrix4x4(new Vector4(matrix[0], matrix[2], 0, 0),
                            new Vector4(matrix[1], matrix[3], 0, 0),
                            new Vector4(0, 0, 0, 0),
                            new Vector4(matrix[4], matrix[5], 0, 1));


                        var m00 = ConvertFloatToColor32(newMartix.m00);
                        finalPixels.Add(m00);
                        var m01 = ConvertFloatToColor32(newMartix.m01);
                        finalPixels.Add(m01);
                        var m10 = ConvertFloatToColor32(newMartix.m10);
                        finalPixels.Add(m10);
                        var m11 = ConvertFloatToColor32(newMartix.m11);
                        finalPixels.Add(m11);
                        var m03 = ConvertFloatToColor32(newMartix.m03);
                        finalPixels.Add(m03);
                        var m13 = ConvertFloatToColor32(newMartix.m13);
                        finalPixels.Add(m13);
                        var alpha = ConvertFloatToColor32(d.Value);
                        finalPixels.Add(alpha);
                    }
                }
            }

            // Example: 3 matched sprites of 100 frames give 2100 pixels, so the height is
            // ceil(2100/1024) = 3, and 972 zero pixels fill the rest of the 3072.
            var textureWidth = 1024;
            var textureHeight = Mathf.CeilToInt(finalPixels.Count / 1024.0f);
            // The texture is linear, with no mipmaps and point filtering, so the stored bytes are
            // read without color conversion or blending between neighbours.
            var vatTexture = new Texture2D(textureWidth, textureHeight, TextureFormat.ARGB32, false, true);
            vatTexture.filterMode = FilterMode.Point;
            var count = finalPixels.Count;
            var dataCount = textureWidth * textureHeight;
            for (int i = count; i < dataCount; i++)
            {
                finalPixels.Add(new Color32());
            }
            vatTexture.SetPixels32(finalPixels.ToArray());
            vatTexture.Apply(false);
            m.SetTexture(m_VATTexID, vatTexture);
            // The frame count bound to the material is the length of the first block.
            m.SetInteger(m_FrameCountID, vat[0].Count);
        }
        /// <summary>
        /// Sizes this RectTransform to the movie's view box, zeroes m_Offset and writes it to the
        /// material. It must run before the children are laid out, since they take their
        /// anchoredPosition from m_Offset. Without a RectTransform, nothing changes.
        /// </summary>
        void InitSizeAndOffset()
        {
            var viewBoxSize = new Vector2(MovieParams.ViewBoxWidth, MovieParams.ViewBoxHeight);
            var rt = GetComponent<RectTransform>();
            if (null == rt)
            {
                return;
            }
            rt.sizeDelta = viewBoxSize;
            m_Offset = Vector2.zero;
            m.SetVector(m_OffsetID, new Vector4(m_Offset.x, m_Offset.y));
        }

        /// <summary>
        /// Stores a decoded picture as the replacement for imageKey, which PackageTextureToAtlas
        /// then packs instead of the embedded image. Dictionary.Add throws when the key already has
        /// a replacement, so each key takes one picture or one text per load.
        /// </summary>
        public void SetImage(byte[] buffer, string imageKey)
        {
            Texture2D texture = new Texture2D(1, 1);
            texture.LoadImage(buffer);
            ReplaceImages.Add(imageKey, texture);
        }

        /// <summary>
        /// Renders text as the replacement image for key on a transparent background. When s_color
        /// does not parse as an HTML color such as #RRGGBB, nothing is stored and the embedded
        /// image stays.
        /// </summary>
        public void SetText(string key, string text, string s_color, int size)
        {
            if (ColorUtility.TryParseHtmlString(s_color, out var color))
            {
                SetText(new TextConfig
                {
                    Font = HttpLoad.inst.GetCustomSvgaFont(),
                    Text = text,
                    TextColor = color,
                    BackgroundColor = new Color(0, 0, 0, 0)
                }, key);
            }
        }

        /// <summary>
        /// Loads synchronously from a stream and builds the player without caching. The order
        /// matters: parsing needs the inflated bytes, the atlas needs the MovieEntity, the children
        /// need the atlas info and the zeroed offset, and CreateVAT walks the sprites in the order
        /// the children took their indices. isNewLoadMode is set before Clear, so Clear destroys
        /// the previous children.
        /// </summary>
        public void LoadSvgaFileData(Stream svgaFileBuffer, int atlasMaxSize = 1024)
        {
            isNewLoadMode = false;
            Clear();
            InflateSvgaFile(svgaFileBuffer);
            GetMovieEntity();
            PackageTextureToAtlas(atlasMaxSize);
            UpdateReplaceImages();
            InitSizeAndOffset();
            InitialView();
            CreateVAT();
        }

        /// <summary>
        /// URLs being loaded, shared by all players. The value is the combined callback of players
        /// waiting for that URL, or null while only the loading player wants it. OnLoad removes the
        /// key on a cache hit, on success, on a failed main download and on stop.
        /// </summary>
        static Dictionary<string, Action<SvgaCache>> loadingDict = new Dictionary<string, Action<SvgaCache>>();
        /// <summary>
        /// svga存在自定义参数写入
        /// </summary>
        public void LoadSvgaFileDataNew(string url, List<Selrevio.AttrResponse> AttrList, int atlasMaxSize, Action callBack)
        {
            // Set before Clear, so Clear hides the children for reuse instead of destroying them.
            isNewLoadMode = true;
            Clear();

            // The URL after ReplacePath is the key for both loadingDict and the cache pool.
            url = HttpLoad.inst.ReplacePath(url);
            // When another player is already loading this URL, this one only adds a callback and
            // reads the cache once that load has produced it. Delegates are immutable, so the
            // combined delegate is written back to the dictionary.
            if (loadingDict.TryGetValue(url, out var loadCallBack))
            {
                if (loadCallBack != null)
                    loadCallBack += (SvgaCache c) =>
                      {
                          ReadCache(c);
                          callBack?.Invoke();
                      };
                else
                    loadCallBack = (SvgaCache c) =>
                     {
                         ReadCache(c);
                         callBack?.Invoke();
                     };
                loadingDict[url] = loadCallBack;
            }
            else
                OnLoad(url, AttrList, atlasMaxSize, callBack);
        }
        /// <summary>
        /// Marks the URL as loading, then asks the cache manager, which answers from the pool or
        /// from disk. On a hit, this player reads the cache and the waiters get the same entry. On
        /// a miss, it downloads the file and its attachments, builds everything with reused
        /// children, saves the result as a cache entry and passes it to the waiters. On both
        /// success paths, this player's callBack runs before the waiters' callbacks.
        /// </summary>
        void OnLoad(string url, List<Selrevio.AttrResponse> AttrList, int atlasMaxSize, Action callBack)
        {
            // Add throws if the URL is already loading, which is why LoadSvgaFileDataNew checks
            // first.
            loadingDict.Add(url, null);
            SvgaCacheMgr.GetCache(url, (cache) =>
            {
                if (cache != null)
                {
                    ReadCache(cache);
                    callBack?.Invoke();
                    // The waiters share this same entry, and each one registers itself as a user
                    // in ReadCache.
                    var funcCache = loadingDict[url];
                    loadingDict.Remove(url);
                    funcCache?.Invoke(cache);
                    return;
                }
                // A leftover reader is stopped, which runs its stop callback, before it is reused
                // with new callbacks.
                if (webReader == null)
                    webReader = new SvgaWebReader();
                else
                    webReader.Stop();

                Debugger.Log("非缓存：" + url);

                // The main callback only inflates the bytes. Building waits for the completion
                // callback, so every replacement picture and text from the attachments is in place
                // before the atlas is packed.
                webReader.Init(url, AttrList, (bytes) =>
                {
                    if (bytes != null)
                    {
                        using (var stream = new MemoryStream(bytes))
                        {
                            InflateSvgaFile(stream);
                        }
                    }
                }, (attrData, bytes) =>
                {
                    if (bytes != null)
                    {
                        SetImage(bytes, attrData.skey);
                    }
                    // The text goes under the same key as the picture, so it is used only when
                    // the attachment has no picture.
                    else if (!string.IsNullOrEmpty(attrData.data.title))
                    {
                        SetText(attrData.skey, attrData.data.title, attrData.data.color, attrData.data.size);
                    }
                }, () =>
                {
                    // A failed main download leaves nothing to build; the URL is freed as on stop.
                    if (InflatedBytes == null)
                    {
                        if (loadingDict.ContainsKey(url))
                            loadingDict.Remove(url);
                        return;
                    }
                    // Same build order as LoadSvgaFileData, with InitialViewNew reusing hidden
                    // children.
                    GetMovieEntity();
                    PackageTextureToAtlas(atlasMaxSize);
                    UpdateReplaceImages();
                    InitSizeAndOffset();
                    InitialViewNew();
                    CreateVAT();
                    // SaveCache returns the existing pool entry when the URL is already cached.
                    // Otherwise it wraps this player's atlas, VAT, MovieEntity and atlas info and
                    // starts writing them to disk.
                    cache = SvgaCacheMgr.SaveCache(url, InflatedBytes, MovieEntity, m.GetTexture(m_MainTexID) as Texture2D, m.GetTexture(m_VATTexID) as Texture2D, m_arrAtlasInfo);
                    this.cache = cache;
                    this.cache.AddUser(this);
                    callBack?.Invoke();
                    if (loadingDict.ContainsKey(url))
                    {
                        var loadCallBack = loadingDict[url];
                        loadingDict.Remove(url);
                        loadCallBack?.Invoke(cache);
                    }
                }, () =>
                {
                    // Freeing the URL here lets a later request for it start a new load.
                    if (loadingDict.ContainsKey(url))
                        loadingDict.Remove(url);
                });
                webReader.Play();
            });
        }

        /// <summary>
        /// Renders the configured text into a texture through textToTexture and stores it as the
        /// replacement for imageKey, with the same one-entry-per-key rule as SetImage.
        /// </summary>
        public void SetText(TextConfig textConfig, string imageKey)
        {
            var texture = textToTexture.GetTextTexture(
                        textConfig.Font,
                        textConfig.Text,
                        textConfig.TextWidth,
                        textConfig.TextHeight,
                        textConfig.DrawOffsetX,
                        textConfig.DrawOffsetY,
                        textConfig.TextGap,
                        textConfig.TextSpaceGap,
                        textConfig.TextColor,
                        textConfig.BackgroundColor);
            ReplaceImages.Add(imageKey, texture);
        }

        void UpdateReplaceImages()
        {
        }
        #endregion
        /// <summary>
        /// Returns the player to an empty state before a load or when it is destroyed. usesCache is
        /// read before cache is cleared, because a cache entry's MovieEntity is shared with other
        /// players and must not be emptied. Stopping the reader runs its stop callback, which frees
        /// the URL in loadingDict, and RemoveUser lets the idle scan free the entry once no player
        /// uses it.
        /// </summary>
        public void Clear()
        {
            var usesCache = cache != null;
            scaleList.Clear();
            webReader?.Stop();
            cache?.RemoveUser(this);
            webReader = null;
            cache = null;
            _isPlaying = false;
            InflatedBytes = null;
            _subSpritesList.Clear();
            ReplaceImages?.Clear();
            // The older path destroys its children and empties its MovieEntity unless a cache
            // holds it. The new path only hides children so they can be reused, and it keeps
            // MovieEntity because that instance is held by the shared cache.
            if (!isNewLoadMode)
            {
                if (MovieEntity != null && !usesCache)
                {
                    MovieEntity.Images.Clear();
                    MovieEntity.Sprites.Clear();
                    MovieEntity = null;
                }
                Utils.ClearChild(transform);
            }
            else
            {
                SetActiveAllChild(transform, false);
            }
        }

        /// <summary>
        /// Hides or shows every direct child, from last to first; grandchildren keep their own
        /// state.
        /// </summary>
        void SetActiveAllChild(UnityEngine.Transform go, bool active)
        {
            if (null == go) return;
            for (int i = go.childCount - 1; i >= 0; i--)
            {
                SafeActive(go.GetChild(i), active);
            }
        }

        /// <summary>
        /// Unity's overloaded null check also treats destroyed objects as null, so destroyed
        /// children are skipped.
        /// </summary>
        void SafeActive(Component o, bool ac)
        {
            if (null == o) return;
            if (null == o.gameObject) return;
            o.gameObject.SetActive(ac);
        }

        /// <summary>
        /// Stops the download, so any later request completions return early, then releases the
        /// cache user through Clear.
        /// </summary>
        private void OnDestroy()
        {
            webReader?.Stop();
            Clear();
        }

        #region Player

        /// <summary>
        /// Loops finished in the current run.
        /// </summary>
        private int PlayedCount { get; set; }
        /// <summary>
        /// Passed to the first controller's DrawFrame with every frame.
        /// </summary>
        public float Scale { get; set; }
        /// <summary>
        /// Loops to play: 0 means forever, and a negative value given to Play shows only the last
        /// frame.
        /// </summary>
        private int LoopCount { get; set; }
        private int _currentFrame;
        /// <summary>
        /// Cleared by Pause and at the end of a run; each coroutine step ends the run when it finds
        /// this false.
        /// </summary>
        public bool _isPlaying = false;
        private Coroutine svgaCorutine;

        /// <summary>
        /// Writes the frame index to the shared material and lets the first sprite controller draw
        /// it with Scale. The other children get the frame only through the material's frame index.
        /// </summary>
        private void DrawFrame(int currentFrame)
        {
            m.SetInteger(m_FrameIndexID, currentFrame);
            _subSpritesList[0].DrawFrame(currentFrame, Scale);
        }

        /// <summary>
        /// Plays frames startFrame to endFrame inclusive for times loops, where 0 loops forever; -1
        /// for either bound means the first or the last frame. Unlike Play, it restarts even while
        /// playing, stopping the previous coroutine. Example: with 60 frames, PlayRange(1, cb)
        /// plays frames 0 to 59 once and then calls cb.
        /// </summary>
        public void PlayRange(int times, Action callBack, int startFrame = -1, int endFrame = -1)
        {
            if (startFrame == -1)
            {
                startFrame = 0;
            }

            if (endFrame == -1)
            {
                endFrame = TotalFrame - 1;
            }
            _currentFrame = startFrame;
            PlayedCount = 0;
            _isPlaying = true;
            LoopCount = times;
            _currentFrame = startFrame;
            if (svgaCorutine != null)
            {
                StopCoroutine(svgaCorutine);
            }
            svgaCorutine = StartCoroutine(UpdateFrameRange(callBack, startFrame, endFrame));
        }

        /// <summary>
        /// Draws the current frame on every rendered frame but advances only once at least 0.03
        /// seconds have built up, then drops the remainder. Playback therefore never moves more
        /// than one movie frame per rendered frame. Example: at 60 fps, about 0.0167 seconds per
        /// frame, the movie advances every second render; at 20 fps, 0.05 seconds per frame, it
        /// advances every render, about 20 movie frames per second.
        /// </summary>
        protected virtual IEnumerator UpdateFrameRange(Action callback, int startFrame, int endFrame)
        {
            float dtm = 0;
            // Stepping past endFrame wraps to startFrame and counts a loop. Example: times 2 over
            // frames 0 to 9 draws 0 to 9 twice and calls back when the second wrap is counted,
            // without drawing frame 0 again.
            while (PlayedCount < LoopCount || LoopCount == 0)
            {
                if (_currentFrame > endFrame)
                {
                    _currentFrame = startFrame;
                    PlayedCount++;

                    if (PlayedCount >= LoopCount && LoopCount != 0)
                    {
                        _isPlaying = false;
                        callback?.Invoke();
                        yield break;
                    }
                }
                DrawFrame(_currentFrame);
                dtm += Time.deltaTime;
                if (dtm >= 0.03f)
                {
                    dtm = 0;
                    _currentFrame++;
                }

                if (!_isPlaying)
                    yield break;
                yield return null;
            }
        }

        /// <summary>
        /// Plays the whole movie from frame 0, and a call while already playing is ignored. times 0
        /// loops forever, and a negative times shows only the last frame. The coroutine starts only
        /// when the GameObject is active in the hierarchy, since Unity does not run coroutines on
        /// inactive objects.
        /// </summary>
        public void Play(int times = 0, Action callback = null)
        {
            if (_isPlaying) { return; }
            PlayedCount = 0;
            _isPlaying = true;
            LoopCount = times;
            _isPlaying = true;
            _currentFrame = 0;
            if (svgaCorutine != null)
            {
                StopCoroutine(svgaCorutine);
            }
            if (gameObject.activeInHierarchy)
                svgaCorutine = StartCoroutine(UpdateFrame(callback));
        }

        /// <summary>
        /// Same timing and loop counting as UpdateFrameRange, over frames 0 to TotalFrame - 1.
        /// </summary>
        private IEnumerator UpdateFrame(Action callback)
        {
            // A negative LoopCount draws the second-to-last frame, waits for the end of the
            // rendered frame, then draws the last one. Example: with 50 frames, frames 48 and 49
            // are drawn and then the callback runs.
            if (LoopCount < 0)
            {
                _currentFrame = TotalFrame - 2;
                DrawFrame(_currentFrame);
                yield return new WaitForEndOfFrame();
                _currentFrame = TotalFrame - 1;
                DrawFrame(_currentFrame);
                _isPlaying = false;
                callback?.Invoke();
                yield break;
            }
            float dtm = 0;
            while (PlayedCount < LoopCount || LoopCount == 0)
            {
                if (_currentFrame > TotalFrame - 1)
                {
                    _currentFrame = 0;
                    PlayedCount++;

                    if (PlayedCount >= LoopCount && LoopCount != 0)
                    {
                        _isPlaying = false;
                        callback?.Invoke();
                        yield break;
                    }
                }
                DrawFrame(_currentFrame);
                dtm += Time.deltaTime;
                if (dtm >= 0.03f)
                {
                    dtm = 0;
                    _currentFrame++;
                }
                if (!_isPlaying)
                    yield break;
                yield return null;
            }
        }

        /// <summary>
        /// Stops the coroutine and keeps _currentFrame, but Play restarts from frame 0 and
        /// PlayRange from its start frame. The stopped run's callback is never called.
        /// </summary>
        public void Pause()
        {
            _isPlaying = false;
            if (null != svgaCorutine)
            {
                StopCoroutine(svgaCorutine);
                svgaCorutine = null;
            }
        }
        #endregion



        /// <summary>
        /// SVGA缓存类
        /// </summary>
        [Serializable]
        private class SvgaCache
        {
            /// <summary>
            /// Only the four JsonProperty fields are written to disk: the atlas info, the inflated
            /// movie bytes and both textures as PNG bytes. LoadJson and ToUse rebuild the rest.
            /// </summary>
            [JsonProperty("atlasInfo")]
            Dictionary<string, TextInfo> atlasInfo;
            [JsonProperty("inflatedBytes")]
            byte[] inflatedBytes;
            [JsonProperty("atlasBytes")]
            byte[] atlasBytes;
            [JsonProperty("vatBytes")]
            byte[] vatBytes;
            /// <summary>
            /// Players using this entry; the idle scan frees the entry only when this set is empty.
            /// </summary>
            [JsonIgnore]
            HashSet<SvgaPlayerNew> userHashSet;
            [JsonIgnore]
            Texture2D atlasTexture;
            [JsonIgnore]
            Texture2D vatTexture;
            [JsonIgnore]
            MovieEntity movieEntity;
            /// <summary>
            /// Refreshed by every getter and by Init, AddUser, RemoveUser, ToUse and Save;
            /// GetIdleTime counts from it.
            /// </summary>
            [JsonIgnore]
            DateTime lastUseTime;
            [JsonIgnore]
            public int UserCount => userHashSet?.Count ?? 0;

            /// <summary>
            /// Wraps the objects from a finished download with an empty user set. The references
            /// are stored as given.
            /// </summary>
            public SvgaCache Init(byte[] inflatedBytes, MovieEntity movieEntity, Texture2D atlasTexture, Texture2D vatTexture, Dictionary<string, TextInfo> atlasInfo)
            {
                userHashSet = new HashSet<SvgaPlayerNew>();

                this.movieEntity = movieEntity;
                this.inflatedBytes = inflatedBytes;
                this.atlasTexture = atlasTexture;
                this.vatTexture = vatTexture;
                this.atlasInfo = atlasInfo;
                UpdateUseTime();
                return this;
            }

            public void AddUser(SvgaPlayerNew user)
            {
                if (user == null) { return; }
                UpdateUseTime(); userHashSet.Add(user);
            }

            public void RemoveUser(SvgaPlayerNew user)
            {
                if (user == null) { return; }
                UpdateUseTime(); userHashSet.Remove(user);
            }

            /// <summary>
            /// 准备使用
            /// </summary>
            public void ToUse()
            {
                // Called after deserializing: it turns the stored PNG bytes back into textures and
                // drops the byte arrays. The VAT is again linear with point filtering, as
                // CreateVAT made it, and since PNG is lossless its packed bytes read back
                // unchanged.
                if (userHashSet != null) { userHashSet.Clear(); }
                else { userHashSet = new HashSet<SvgaPlayerNew>(); }
                atlasTexture = new Texture2D(2, 2);  atlasTexture.LoadImage(atlasBytes);
                vatTexture = new Texture2D(2, 2, TextureFormat.ARGB32, false, true) { filterMode = FilterMode.Point };
                vatTexture.LoadImage(vatBytes);

                atlasBytes = null;
                vatBytes = null;
                // inflatedBytes can go because LoadJson has already parsed it into movieEntity.
                inflatedBytes = null;

                UpdateUseTime();
            }

            /// <summary>
            /// Encodes both textures to PNG before Task.Run, so only the JSON serialization runs on
            /// the thread pool.
            /// </summary>
            async Task<string> ToJson()
            {
                atlasBytes = atlasTexture.EncodeToPNG();
                vatBytes = vatTexture.EncodeToPNG();

                string json = null;

                await Task.Run(() =>
                {
                    var setting = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
                    json = SerializeObject(this, setting);
                });
                return json;
            }

            /// <summary>
            /// 储存
            /// </summary>
            /// <param name="localPath"></param>
            public async void Save(string localPath)
            {
                // The PNG bytes are made before the hop to the thread pool; serializing, clearing
                // the byte arrays and writing the file happen there. The call returns to its
                // caller at the await, so the pool entry is usable while the file is still being
                // written.
                UpdateUseTime();
                atlasBytes = atlasTexture.EncodeToPNG();
                vatBytes = vatTexture.EncodeToPNG();

                await Task.Run(() =>
                {
                    // ReferenceLoopHandling.Ignore makes the serializer skip any property whose
                    // value loops back to an object it is already writing, instead of throwing.
                    var setting = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
                    var json = SerializeObject(this, setting);

                    // After serializing, the in-memory entry keeps only its textures, entity and
                    // atlas info; the byte arrays are needed only in the file.
                    atlasBytes = null;
                    vatBytes = null;

                    inflatedBytes = null;

                    // The directory is created on the first save.
                    var directory = Path.GetDirectoryName(localPath);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                    File.WriteAllText(localPath, json);
                });
            }

            /// <summary>
            /// 读取
            /// </summary>
            public static async void LoadJson(string json, Action<SvgaCache> callBack)
            {
                // Deserializing the JSON and parsing the protobuf run on the thread pool. ToUse,
                // which creates textures, runs after the await on the caller's synchronization
                // context, which in Unity's player loop is the main thread. Any exception from
                // these steps is logged and the callback gets null.
                if (!string.IsNullOrEmpty(json))
                {
                    SvgaCache cache = null;
                    try
                    {
                        await Task.Run(() =>
                        {
                            cache = DeserializeObject<SvgaCache>(json);
                            cache.movieEntity = MovieEntity.Parser.ParseFrom(cache.inflatedBytes);
                        });
                        cache?.ToUse();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        cache = null;
                    }
                    callBack?.Invoke(cache);
                }
                else
                {
                    callBack?.Invoke(null);
                }
            }

            /// <summary>
            /// Each getter refreshes the use time, so a player reading the entry keeps it safe from
            /// the idle scan.
            /// </summary>
            public Texture2D GetAtlasTexture()
            {
                UpdateUseTime(); return atlasTexture;
            }

            public Texture2D GetVatTexture()
            {
                UpdateUseTime(); return vatTexture;
            }

            public Dictionary<string, TextInfo> GetInfo()
            {
                UpdateUseTime(); return atlasInfo;
            }

            public MovieEntity GetMovieEntity()
            {
                UpdateUseTime(); return movieEntity;
            }

            /// <summary>
            /// 空闲时间（单位：秒）
            /// </summary>
            /// <returns></returns>
            public int GetIdleTime()
            {
                // Whole seconds since the last use, truncated. Example: a last use 150.8 seconds
                // ago gives 150, which is past the 120-second limit of the idle scan.
                return (int)(DateTime.Now - lastUseTime).TotalSeconds;
            }

            private void UpdateUseTime()
            {
                lastUseTime = DateTime.Now;
            }

            /// <summary>
            /// Frees the textures and empties the entity and the atlas info in place, which also
            /// empties them for anyone still holding these references. The idle scan calls it only
            /// for entries with no users.
            /// </summary>
            public void Destroy()
            {
                UnityEngine.GameObject.Destroy(atlasTexture);
                UnityEngine.GameObject.Destroy(vatTexture);
                atlasInfo?.Clear();
                if (movieEntity != null)
                {
                    movieEntity.Images?.Clear();
                    movieEntity.Sprites?.Clear();
                    movieEntity.Audios?.Clear();
                    movieEntity = null;
                }
                inflatedBytes = null;
                atlasBytes = null;
                vatBytes = null;
            }
        }

        /// <summary>
        /// svga缓存管理器
        /// </summary>
        private static class SvgaCacheMgr
        {
            /// <summary>
            /// Entries by URL. SaveCache and AddPoolCache both keep the first entry stored for a
            /// URL.
            /// </summary>
            static Dictionary<string, SvgaCache> pool = new Dictionary<string, SvgaCache>();
            /// <summary>
            /// Seconds an entry without users may stay idle before the scan frees it.
            /// </summary>
            const int maxIdleTime = 120;

            const int scanTime = 30;

            public static int Count => pool?.Count ?? 0;

            /// <summary>
            /// Runs once before the manager is first used and hands ScanIdleCache to TimerManager
            /// with scanTime, so idle entries are checked on that timer.
            /// </summary>
            static SvgaCacheMgr()
            {
                TimerManager.Instance.CreateTimer(TimerType.LOCALTIMER, true, scanTime, ScanIdleCache);
            }
            static List<string> waitDeleteKey = new List<string>();
            /// <summary>
            /// Collects keys first and removes them afterwards, because a Dictionary must not
            /// change while it is being enumerated. An entry goes only when it has no users and has
            /// been idle for at least maxIdleTime.
            /// </summary>
            static void ScanIdleCache()
            {
                waitDeleteKey.Clear();
                foreach (var item in pool)
                {
                    if (item.Value.UserCount == 0 && item.Value.GetIdleTime() >= maxIdleTime)
                    {
                        waitDeleteKey.Add(item.Key);
                    }
                }

                foreach (var item in waitDeleteKey)
                {
                    RemoveKey(item);
                }
                waitDeleteKey.Clear();
            }

            /// <summary>
            /// Removes and destroys the entry, if there is one, then logs the remaining pool.
            /// </summary>
            static void RemoveKey(string key)
            {
                if (pool.Remove(key, out var v))
                {
                    v?.Destroy();
                }
                Debugger.Log(GetCacheInfo());
            }

            /// <summary>
            /// One header line with the count, then one line per entry with its URL, user count and
            /// idle seconds.
            /// </summary>
            static string GetCacheInfo()
            {
                StringBuilder sb = new StringBuilder(string.Format("Svga Cache Count:{0}\n", Count));
                if (Count > 0)
                {
                    foreach (var item in pool)
                    {
                        sb.AppendLine(string.Format("{0} [ UserCount:{1} ] [ IdleTime:{2} ]", item.Key, item.Value.UserCount, item.Value.GetIdleTime()));
                    }
                }
                return sb.ToString();
            }

            /// <summary>
            /// Answers from the pool at once, otherwise from the JSON file on disk, otherwise with
            /// null. A pool hit calls back synchronously. A disk hit calls back after LoadJson
            /// finishes, adding the entry to the pool first. A missing file, an empty file or a
            /// failed load all give null, which OnLoad treats as a miss.
            /// </summary>
            public static void GetCache(string url, Action<SvgaCache> callback)
            {
                SvgaCache cache = null;
                if (pool.TryGetValue(url, out cache))
                {
                    // A key holding null is dropped so the disk is tried next.
                    if (cache == null)
                    {
                        RemoveKey(url);
                    }
                }
                if (cache == null)
                {
                    if (File.Exists(GetSaveFullPath(url)))
                    {
                        var json = File.ReadAllText(GetSaveFullPath(url));
                        if (!string.IsNullOrEmpty(json))
                        {
                            Debugger.Log("Svga Cache 储存中:" + url);
                            SvgaCache.LoadJson(json, (cache) =>
                            {
                                if (cache != null) AddPoolCache(url, cache);
                                callback?.Invoke(cache);
                            });
                        }
                        else
                        {
                            callback?.Invoke(null);
                        }
                    }
                    else
                    {
                        callback?.Invoke(null);
                    }
                }
                else
                {
                    Debugger.Log("Svga Cache 缓存池：" + url);
                    callback?.Invoke(cache);
                }
            }

            /// <summary>
            /// Returns the pool entry if one exists. Otherwise it wraps the given objects, starts
            /// the asynchronous save and adds the entry to the pool before the file is written.
            /// </summary>
            public static SvgaCache SaveCache(string url, byte[] inflatedBytes, MovieEntity movieEntity, Texture2D atlasTexture, Texture2D vatTexture, Dictionary<string, TextInfo> atlasInfo)
            {
                if (pool.ContainsKey(url))
                {
                    return pool[url];
                }
                var cache = new SvgaCache();
                cache.Init(inflatedBytes, movieEntity, atlasTexture, vatTexture, atlasInfo); ;
                var path = GetSaveFullPath(url);
                cache.Save(path);
                AddPoolCache(url, cache);
                return cache;
            }

            public static void AddPoolCache(string url, SvgaCache cache)
            {
                if (pool.ContainsKey(url)) { return; }
                pool[url] = cache;
            }

            /// <summary>
            /// Files live under SVGA_NEW in the save directory, named by the URL's hash with a
            /// .bytes extension.
            /// </summary>
            public static string GetSaveFullPath(string url = "")
            {
                return FilePathName.Instance.GetSaveDirectory(false) + "/SVGA_NEW/" + GetFileName(url) + ".bytes";
            }

            /// <summary>
            /// Two URLs with the same hash code map to the same file name, and so to the same file
            /// on disk.
            /// </summary>
            public static string GetFileName(string url = "")
            {
                return url.GetHashCode().ToString();
            }
        }


        ////////////////////
        SvgaWebReader webReader;
        /// <summary>
        /// svga远程加载器
        /// 加载一张svga图，加载对应附件图
        /// 1：两种都加载完才会操作
        /// 2：使用者（使用对象）电脑行为，只能请求配合响应的执行流程（请求一个svga一个附件产生一个请求，这个流程请求次数+1，传回一次结果，这个流程次数则-1，次数为0才能继续后续流程）
        /// </summary>
        private class SvgaWebReader
        {

            string url;
            List<Selrevio.AttrResponse> attrList;
            Action<byte[]> mainCallBack;
            Action<Selrevio.AttrResponse, byte[]> attrCallBack;
            Action callBack, onStop;

            /// <summary>
            /// attrOverCount counts the attachments reported so far and attrCount how many there
            /// are; together with mainOver they decide when CheckOver completes. isStop makes every
            /// later callback return early.
            /// </summary>
            int attrOverCount = 0;
            int attrCount = 0;
            bool mainOver = false;
            bool isStop = false;
            /// <param name="url">svga地址</param>
            /// <param name="AttrList">附件list</param>
            /// <param name="mainCallBack">svga回调</param>
            /// <param name="attrCallBack">附件回调</param>
            /// <param name="callBack">完成回调</param>
            public void Init(string url, List<Selrevio.AttrResponse> AttrList, Action<byte[]> mainCallBack, Action<Selrevio.AttrResponse, byte[]> attrCallBack, Action callBack, Action onStop)
            {
                // Init resets the counters and must run before Play; a stopped reader becomes
                // usable again after Init.
                this.url = url;
                this.attrList = AttrList;
                this.mainCallBack = mainCallBack;
                this.attrCallBack = attrCallBack;
                this.callBack = callBack;
                this.onStop = onStop;
                attrCount = this.attrList?.Count ?? 0;
                attrOverCount = 0;
                mainOver = false;
                isStop = false;
            }

            /// <summary>
            /// Starts every attachment request first, then the main request. Attachments without a
            /// picture are reported at once inside Play, and since mainOver is still false they
            /// cannot finish the run early. Example: with three attachments, one without a picture,
            /// 1 of 3 is reported during Play, and the run completes once the main file and the
            /// other two have answered, in any order.
            /// </summary>
            public void Play()
            {
                if (isStop) { return; }
                //附件
                if (attrCount != 0)
                {
                    for (int i = 0; i < attrCount; i++)
                    {
                        if (isStop) { return; }
                        var attrData = attrList[i];
                        if (string.IsNullOrEmpty(attrData.data.pic))
                        {
                            OnAttrCompleted(null, attrData);
                        }
                        else
                        {
                            var sUrl = HttpMgr.ReplacePathNoMark(attrData.data.pic);
                            var height = attrData.data.height;
                            var width = attrData.data.width;
                            // The attachment's height and width go into the query string of the
                            // picture request.
                            sUrl = $"{sUrl}?random=20240605&x-oss-process=image/resize,m_fill,h_{height},w_{width}/circle,r_100/format,png";
                            var web = UnityEngine.Networking.UnityWebRequest.Get(sUrl);
                            web.SendWebRequest().completed += (p) =>
                            {
                                OnAttrCompleted(web, attrData);
                            };
                        }
                    }
                }
                //主体
                var mainWeb = UnityEngine.Networking.UnityWebRequest.Get(url);
                mainWeb.SendWebRequest().completed += (p) =>
                {
                    if (isStop)
                    {
                        mainWeb.Dispose();
                        return;
                    }
                    // A failed main request passes null on, which the player treats as a failed
                    // download at completion.
                    byte[] bytes = string.IsNullOrEmpty(mainWeb.error) ? mainWeb.downloadHandler.data : null;
                    mainWeb.Dispose();
                    mainCallBack?.Invoke(bytes);
                    mainOver = true;
                    CheckOver();
                };
            }

            /// <summary>
            /// Stops only once; later calls do nothing. It drops the data callbacks and runs
            /// onStop. Requests already sent still complete, but their handlers dispose them and
            /// return.
            /// </summary>
            public void Stop()
            {
                if (isStop) { return; }
                isStop = true;
                Clear();
                onStop?.Invoke();
            }

            void OnAttrCompleted(UnityEngine.Networking.UnityWebRequest web, Selrevio.AttrResponse attr)
            {
                // web is null for attachments without a picture, hence the null-conditional
                // Dispose.
                if (isStop)
                {
                    web?.Dispose();
                    return;
                }
                // Failed attachments are passed on only for their title, and still count as
                // finished.
                byte[] bytes = (web != null && string.IsNullOrEmpty(web.error)) ? web.downloadHandler.data : null;
                web?.Dispose();
                // An attachment with neither picture bytes nor a title is counted but not passed
                // on.
                if (bytes != null || !string.IsNullOrEmpty(attr.data.title))
                {
                    attrCallBack?.Invoke(attr, bytes);
                }
                attrOverCount++;
                CheckOver();
            }

            /// <summary>
            /// Completes only when the main file is done and every attachment has been counted.
            /// With no attachments, attrCount is 0 and the main file alone decides.
            /// </summary>
            void CheckOver()
            {
                if (mainOver && attrOverCount == attrCount)
                {
                    OnCompleted();
                }
            }

            /// <summary>
            /// The data callbacks are cleared first. callBack and onStop stay, so a later Stop
            /// still frees the URL through onStop.
            /// </summary>
            void OnCompleted()
            {
                Clear();
                if (!isStop)
                    callBack?.Invoke();
            }

            /// <summary>
            /// Leaves callBack and onStop in place and does not reset the counters.
            /// </summary>
            void Clear()
            {
                url = null;
                attrList = null;
                mainCallBack = null;
                attrCallBack = null;
            }
        }
    }
}
