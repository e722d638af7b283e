/*
 * A UGUI Text that draws bracketed emoji tags as images from the atlas described by EmojiHelper's
 * manifest. Awake localizes textID; Start loads the font either asynchronously or through a parent
 * ResModuleUtility; and isGray swaps in a gray material and dims the colour. OnPopulateMesh
 * records which character slot each known tag will fill and replaces tags with quad placeholders
 * sized to fontSize. After the text generator lays these out, it stamps each emoji's atlas
 * rectangle into uv1 of the matching quads. preferredWidth and preferredHeight measure the same
 * placeholder text, so layout size matches what is drawn.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class UIEmojiText2 : Text
{
    /// <summary>
    /// Localization key read in Awake; left empty, the serialized text is kept.
    /// </summary>
    public string textID = "";

    /// <summary>
    /// Asset name of the font; empty skips font loading in Start.
    /// </summary>
    public string fontIndex = "1";
    /// <summary>
    /// When true, SetText caps the width at controlWidth so longer text wraps.
    /// </summary>
    public bool isControl = false;
    public float controlWidth = 400;

    protected void SetBase(string str)
    {
        base.text = str;
    }

    protected override void Awake()
    {
        base.Awake();
        if (textID != "")
        {
            string text = Localization.Get(textID);
            if (string.IsNullOrEmpty(text))
            {
                Debugger.Log("<UIText> 文本错误！", this);
            }
            this.text = text;
        }
    }

    protected override void Start()
    {
        base.Start();

        // Skipped outside play mode, so the editor keeps the serialized font.
        if (UnityEngine.Application.isPlaying && !string.IsNullOrEmpty(fontIndex))
        {
			if (UIMod.ms_isASync)
            {
                // Clears any earlier loader first so only one font load is pending; OnLoad assigns
                // the result.
                if (m_Loader != null)
                    m_Loader.Clear();
                m_Loader = ResourceManager.instance.CreateLoader(AssetType.Other, fontIndex, "UIMod", OnLoad);
            }
            else
            {
                // Needs a ResModuleUtility on this object or a parent; without one the font is
                // left unchanged.
                ResModuleUtility utility = GetComponentInParent<ResModuleUtility>();
                string moduleName;
                if (utility)
                    moduleName = utility.moduleName;
                else
                {
                    Debugger.LogError("<UIText> 缺少资源管理器ResModuleUtility, 名称：{0}", name);
                    return;
                }

                Font font = GetComponentInParent<ResModuleUtility>().LoadFont(fontIndex);
                base.font = font;
            }
        }
    }

    private void OnLoad(System.Object o)
    {
        // A result that is not a Font sets the font to null, which makes OnPopulateMesh return
        // without drawing.
        base.font = o as Font;
    }

    /// <summary>
    /// 初始化文本
    /// </summary>
    /// <param name="textID"></param>
    /// <param name="args"></param>
    public void SetText(string textID, params System.Object[] args)
    {
        // An empty key logs an error and keeps the current text.
        if (string.IsNullOrEmpty(textID))
        {
            Debugger.LogError("<UIText> textID为空，请检查数据表！");
            return;
        }

        string text = Localization.Get(textID, args);

        if (string.IsNullOrEmpty(text))
        {
            Debugger.Log("<UIText> 文本错误！", this);
        }
        this.text = text;
        // Example with controlWidth 400: a preferred width of 520 pins LayoutElement to 400 and
        // fits height to content, so the text wraps; 300 sets -1, which LayoutElement treats as
        // unset, and leaves height unconstrained. Needs both ContentSizeFitter and LayoutElement
        // on this object.
        if (isControl)
        {
            if (this.GetComponent<ContentSizeFitter>() != null && this.GetComponent<LayoutElement>() != null)
            {
                // preferredWidth is measured on the text just assigned, through the override
                // below.
                if (preferredWidth > controlWidth)
                {
                    this.GetComponent<LayoutElement>().preferredWidth = controlWidth;
                    this.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                    this.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                }
                else
                {
                    this.GetComponent<LayoutElement>().preferredWidth = -1;
                    this.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                    this.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.Unconstrained;
                }
            }
        }
    }

    /// <summary>
    /// Material in use before turning gray, restored when gray is turned off.
    /// </summary>
    private Material _defaultMat;

    private ResModuleUtility _resModuleUtility;

    /// <summary>
    /// 变灰
    /// </summary>
    private bool _isGray;
    /// <summary>
    /// Multiplies RGB when gray turns on and divides it when gray turns off; 0.5 turns red 0.8 into
    /// 0.4 and back to 0.8. Must be nonzero for the restore to work.
    /// </summary>
    [SerializeField]
    private float _colorByGrayFactor = 1f;

    /// <summary>
    /// m_Loader loads the font and m_Loader2 the gray material; OnDestroy clears both.
    /// </summary>
    private ResLoader m_Loader;
    private ResLoader m_Loader2;

    public bool isGray
    {
        set
        {
            // Ignoring repeated values keeps the colour from being scaled twice.
            if (_isGray == value)
                return;
            _isGray = value;

            if (value)
            {
                // Colour is applied now; the material is applied in OnLoadMat once loading finishes.
                if (UIMod.ms_isASync)
                {
                    _defaultMat = this.material;
                    this.color = new Color(this.color.r * _colorByGrayFactor, this.color.g * _colorByGrayFactor, this.color.b * _colorByGrayFactor, this.color.a);
                    if (m_Loader2 != null)
                        m_Loader2.Clear();
                    // The load can finish after isGray is set back to false, so OnLoadMat checks
                    // the flag before applying.
                    m_Loader2 = ResourceManager.instance.CreateLoader(AssetType.Other, "UI_Mat_SpriteGray", "UIMod", OnLoadMat);
                }
                else
                {
                    // Keeps the previously saved material when none is set.
                    if (this.material)
                        _defaultMat = this.material;
                    if (!_resModuleUtility)
                    {
                        _resModuleUtility = GetComponentInParent<ResModuleUtility>();
                        if (!_resModuleUtility)
                        {
                            Debugger.LogError("<UIImage> 缺少资源管理器ResModuleUtility, 名称：{0}", name);
                            return;
                        }
                    }
                    this.material = _resModuleUtility.LoadMaterial("UI_Mat_SpriteGray");
                    this.color = new Color(this.color.r * _colorByGrayFactor, this.color.g * _colorByGrayFactor, this.color.b * _colorByGrayFactor, this.color.a);
                }
            }
            else
            {
                if (this.defaultMaterial)
                    this.material = _defaultMat;
                // Undoes the multiplication applied when gray was turned on; alpha is untouched in
                // both directions.
                this.color = new Color(this.color.r / _colorByGrayFactor, this.color.g / _colorByGrayFactor, this.color.b / _colorByGrayFactor, this.color.a);
            }
        }
    }

    private void OnLoadMat(System.Object o)
    {
        // Drops a material that finishes loading after gray was turned off.
        if (!_isGray)
            return;
        this.material = o as Material;
    }

    private void OnDestroy()
    {
        if (m_Loader != null)
            m_Loader.Clear();
        if (m_Loader2 != null)
            m_Loader2.Clear();
    }
    private readonly UIVertex[] m_TempVerts = new UIVertex[4];//这是顶点信息的寄存数组

    /// <summary>
    /// 解析过后的文本
    /// </summary>
    private string emojiText
    {
        get
        {
            StringBuilder builder = new StringBuilder(text);//存储解析后的文本

            // Each known tag of one to four characters becomes a quad of fontSize, e.g. "[酷]" at
            // size 24 becomes "<quad size=24/>"; unknown tags stay as text.
            MatchCollection results = Regex.Matches(text, @"\[[^\[\]]{1,4}\]");

            var name2text = EmojiHelper.TextToNameMapping;
            foreach (Match m in results)
            {
                if (name2text.TryGetValue(m.Groups[0].Value, out string text))
                {
                    // StringBuilder.Replace swaps every occurrence, so a repeated tag is fully
                    // handled on its first match.
                    builder = builder.Replace(m.Groups[0].Value, string.Format("<quad size={0}/>", fontSize));
                }
            }

            return builder.ToString();

        }
    }
    public override float preferredWidth
    {
        get
        {
            // Measures the placeholder text so layout reserves the room the emojis take when
            // drawn; the generator works in pixels, hence the division by pixelsPerUnit.
            var settings = GetGenerationSettings(rectTransform.rect.size);
            return cachedTextGeneratorForLayout.GetPreferredWidth(emojiText, settings) / pixelsPerUnit;
        }
    }
    public override float preferredHeight
    {
        get
        {
            var settings = GetGenerationSettings(rectTransform.rect.size);
            return cachedTextGeneratorForLayout.GetPreferredHeight(emojiText, settings) / pixelsPerUnit;
        }
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        if (font == null)
            return;
        // Cheap after the first call because of the manifest's loaded flag.
        EmojiHelper.LoadEmojiManifestFile();
        Dictionary<int, EmojiHelper.EmojiInfo> emojiTextInfo = new Dictionary<int, EmojiHelper.EmojiInfo>();
        // Emoji slots are collected only when rich text is on; otherwise no quad gets atlas
        // coordinates.
        if (supportRichText)
        {
            int removeTextLength = 0;
            int addCount = 0;
            // Slot positions are counted on text with whitespace and the tags ClearRichText knows
            // removed.
            string richText = Regex.Replace(text, @"\s+", "");
            richText = EmojiHelper.ClearRichText(richText);
            MatchCollection results = Regex.Matches(richText, @"\[[^\[\]]{1,4}\]");
            for (int i = 0; i < results.Count; i++)
            {
                if (EmojiHelper.EmojiIndexDict.TryGetValue(results[i].Value, out EmojiHelper.EmojiInfo emojiInfo))
                {
                    Debugger.Log(string.Format("collect emoji info key={0},math index={1},math={2}", results[i].Index - removeTextLength + addCount, i, results[i].Groups[0].ToString()));
                    // The key is the slot the emoji takes once each earlier tag shrinks to one
                    // slot. For "ab[笑]c[酷]", "[笑]" at 2 gives 2-0+0=2, then "[酷]" at 6 gives
                    // 6-3+1=4.
                    emojiTextInfo.Add(results[i].Index - removeTextLength + addCount, emojiInfo);
                    removeTextLength += results[i].Length;
                    addCount++;
                }
            }
        }
        // Suppresses Text's font-texture rebuild callback while the mesh is generated; reset at
        // the end.
        m_DisableFontTextureRebuiltCallback = true;

        Vector2 extents = rectTransform.rect.size;
        var settings = GetGenerationSettings(extents);
        //要显示的内容中的[xx]替换为quad占位，用于图片位置
        string newText = EmojiHelper.ReplaceEmojiText(text, string.Format("<quad size={0}/>", fontSize));
        cachedTextGenerator.Populate(newText, settings);

        Rect rect = rectTransform.rect;
        Vector2 textAnchorPivot = GetTextAnchorPivot(alignment);
        Vector2 zero = Vector2.zero;
        zero.x = Mathf.Lerp(rect.xMin, rect.xMax, textAnchorPivot.x);
        zero.y = Mathf.Lerp(rect.yMin, rect.yMax, textAnchorPivot.y);


        IList<UIVertex> verts = cachedTextGenerator.verts;
        float unitsPerPixel = 1 / pixelsPerUnit;
        int vertCount = verts.Count;

        // No vertices means nothing to draw, so the mesh is emptied.
        if (vertCount <= 0)
        {
            toFill.Clear();
            return;
        }

        // Snaps the first vertex to the pixel grid; every vertex is then shifted by the same
        // offset to keep glyphs sharp.
        Vector2 roundingOffset = new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel;
        roundingOffset = PixelAdjustPoint(roundingOffset) - roundingOffset;
        toFill.Clear();
        if (roundingOffset != Vector2.zero)
        {
            for (int i = 0; i < vertCount; ++i)
            {
                // i & 3 is the vertex's place in its four-vertex quad; the quad is emitted when
                // the fourth arrives.
                int tempVertsIndex = i & 3;
                m_TempVerts[tempVertsIndex] = verts[i];
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                m_TempVerts[tempVertsIndex].position.x += roundingOffset.x;
                m_TempVerts[tempVertsIndex].position.y += roundingOffset.y;
                if (tempVertsIndex == 3)
                {
                    // i / 4 is the quad's slot, e.g. vertex 11 belongs to slot 2, matched against
                    // the keys recorded above.
                    if (emojiTextInfo.TryGetValue(i / 4, out EmojiHelper.EmojiInfo emojiInfo))
                    {
                        // Insets the atlas rectangle by size/64 on each side; with size 0.0625 the
                        // inset is about 0.00098, so u runs from x+0.00098 to x+0.0615.
                        float spaceForFix = emojiInfo.size / 32f / 2f;
                        // Only uv1 is overwritten; position, colour and uv0 keep the generator's
                        // values.
                        m_TempVerts[3].uv1 = new Vector2(emojiInfo.x + spaceForFix, emojiInfo.y + spaceForFix);
                        m_TempVerts[2].uv1 = new Vector2(emojiInfo.x - spaceForFix + emojiInfo.size, emojiInfo.y + spaceForFix);
                        m_TempVerts[1].uv1 = new Vector2(emojiInfo.x - spaceForFix + emojiInfo.size, emojiInfo.y - spaceForFix + emojiInfo.size);
                        m_TempVerts[0].uv1 = new Vector2(emojiInfo.x + spaceForFix, emojiInfo.y - spaceForFix + emojiInfo.size);
                    }
                    toFill.AddUIVertexQuad(m_TempVerts);
                }
            }
        }
        else
        {
            // The rounding offset is zero here, so positions are only scaled.
            for (int i = 0; i < vertCount; ++i)
            {
                int index = i / 4;
                if (emojiTextInfo.TryGetValue(index, out EmojiHelper.EmojiInfo emojiInfo))//如果是emoji
                {
                    Debugger.Log(string.Format("emoji index={0}", index));
                    // A slot's first vertex is the first one checked for it, so i is the slot
                    // start; the whole quad is taken at once and the loop skips the other three.
                    m_TempVerts[0] = verts[i];
                    m_TempVerts[1] = verts[i + 1];
                    m_TempVerts[2] = verts[i + 2];
                    m_TempVerts[3] = verts[i + 3];
                    float spaceForFix = emojiInfo.size / 32f / 2f;

                    m_TempVerts[3].uv1 = new Vector2(emojiTextInfo[index].x + spaceForFix, emojiTextInfo[index].y + spaceForFix);
                    m_TempVerts[2].uv1 = new Vector2(emojiTextInfo[index].x - spaceForFix + emojiTextInfo[index].size, emojiTextInfo[index].y + spaceForFix);
                    m_TempVerts[1].uv1 = new Vector2(emojiTextInfo[index].x - spaceForFix + emojiTextInfo[index].size, emojiTextInfo[index].y - spaceForFix + emojiTextInfo[index].size);
                    m_TempVerts[0].uv1 = new Vector2(emojiTextInfo[index].x + spaceForFix, emojiTextInfo[index].y - spaceForFix + emojiTextInfo[index].size);
                    m_TempVerts[0].position *= unitsPerPixel;
                    m_TempVerts[1].position *= unitsPerPixel;
                    m_TempVerts[2].position *= unitsPerPixel;
                    m_TempVerts[3].position *= unitsPerPixel;
                    toFill.AddUIVertexQuad(m_TempVerts);
                    i += 3;
                }
                else
                {
                    int tempVertsIndex = i & 3;
                    m_TempVerts[tempVertsIndex] = verts[i];
                    m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                    if (tempVertsIndex == 3)
                    {
                        toFill.AddUIVertexQuad(m_TempVerts);
                    }
                }
            }

        }


        // Re-enables the font-texture callback now that the mesh is filled.
        m_DisableFontTextureRebuiltCallback = false;
    }
}
