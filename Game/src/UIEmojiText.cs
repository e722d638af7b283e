/*
 * Renders a Unity UI Text whose markup is parsed into display text plus emoji and link records,
 * then draws emoji quads and link hit boxes over the generated glyph mesh. Setting text hands the
 * raw string to the old-style tag parser. During mesh population the component switches to the
 * new-style parser when the generator's line count equals the string's explicit line count, and
 * sprite drawing, link boxes and click lookup all read whichever parser is current at that moment.
 * Emoji vertices go to a child EmojiTextSprite and link boxes to an optional child EmojiTextHref,
 * and both children are marked dirty together with this text. Fonts and the gray material load
 * either through an async loader callback or synchronously from a parent ResModuleUtility.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Sprites;
using UnityEngine.UI;

/// <summary>
/// Records one emoji found by the tag parser: its character position, sprite name, the line count
/// used to shift that position, and the size of the quad drawn for it.
/// </summary>
public class EmojiInfo
{
    public int Index;
    public string EmojiName;
    public int LineCount;
    public int SkipCount;
    public Vector2 Size;

    /// <summary>
    /// Subtracts SkipCount from Index in place, so a second call shifts it again; Index 12 with
    /// SkipCount 3 becomes 9.
    /// </summary>
    public void RefreshSkipCount()
    {
        Index = Index - SkipCount;
    }
}

/// <summary>
/// Records one link: its start character, the event id looked up among the click listeners, the
/// number of characters it covers, and the local-space rectangles that DrawHref rebuilds on each
/// mesh pass.
/// </summary>
public class HrefInfo
{
    public int Index;
    public int EventId;
    public int LineCount;
    public int SkipCount;
    public int StrCount;

    public List<Rect> ClickRects = new List<Rect>();

    /// <summary>
    /// Works like EmojiInfo.RefreshSkipCount.
    /// </summary>
    public void RefreshSkipCount()
    {
        Index = Index - SkipCount;
    }
}

/// <summary>
/// Text subclass that builds its mesh from the parsed text and handles clicks on link boxes; the
/// parser must be assigned, by Awake or the text setter, before any layout or mesh member reads it.
/// </summary>
public class UIEmojiText : Text, IPointerClickHandler
{
    public string textID = "";
    /// <summary>
    /// Asset name of the font loaded in Start; an empty value keeps the font already set.
    /// </summary>
    public string fontIndex = "1";
    // 是否控制大小
    public bool isControl = false;
    // 控制宽度
    public float controlWidth = 400;
    /// <summary>
    /// Material in use when gray is switched on, put back when it is switched off.
    /// </summary>
    private Material _defaultMat;
    private ResModuleUtility _resModuleUtility;
    private bool _isGray;
    private ResLoader m_Loader;
    private ResLoader m_Loader2;
    /// <summary>
    /// Each color channel except alpha is multiplied by this when gray turns on and divided by it
    /// when gray turns off, so a factor of 0.5 takes red 0.8 to 0.4 and back to 0.8.
    /// </summary>
    [SerializeField] private float _colorByGrayFactor = 1;

    /// <summary>
    /// One action per link event id, filled by AddClickListener and run by OnPointerClick.
    /// </summary>
    private Dictionary<int, Action> _hrefActionDic = new Dictionary<int, Action>();
    private OldVersionTagParser _oldVersionTagParser = new OldVersionTagParser();
    private NewVersionTagParser _newVersionTagParser = new NewVersionTagParser();
    /// <summary>
    /// Parser whose ActuallyText, EmojiInfos and HrefInfos every layout, mesh and click path reads;
    /// the text setter resets it to the old-style parser.
    /// </summary>
    private ITagParser _curentTagParser;

    protected void SetBase(string str) => this.text = str;

    protected override void Awake()
    {
        base.Awake();
        // Serialized text bypasses the text setter, so the parser is fed m_Text here before the
        // first layout or mesh pass reads it.
        if (_curentTagParser == null)
        {
            _curentTagParser = _oldVersionTagParser;
            _curentTagParser.InputText = m_Text;
        }
        // 多语言
        if (this.textID != "")
        {
            // A non-empty textID replaces any serialized text with its localized string; an empty
            // result is logged but still assigned, which clears the text.
            string str = Localization.Get(this.textID);
            if (string.IsNullOrEmpty(str))
            {
                Debugger.Log("<UIText> 文本错误！", this);
            }
            this.text = str;
        }
    }

    protected override void Start()
    {
        base.Start();
        // Font loading runs only in play mode.
        if (Application.isPlaying && !string.IsNullOrEmpty(fontIndex))
        {
            // Async mode drops any earlier loader before creating a new one, and the font arrives
            // later through OnLoad.
            if (UIMod.ms_isASync)
            {
                if (m_Loader != null) m_Loader.Clear();
                m_Loader = ResourceManager.instance.CreateLoader(AssetType.Other, fontIndex, "UIMod", OnLoad);
            }
            else
            {
                ResModuleUtility resMod;
                // The sync path needs a ResModuleUtility on this object or a parent; without one
                // the font stays unchanged.
                if (this.GetComponentInParent<ResModuleUtility>())
                    resMod = this.GetComponentInParent<ResModuleUtility>();
                else
                {
                    Debugger.LogError("<UIText> 缺少资源管理器ResModuleUtility, 名称：{0}", this.name);
                    return;
                }
                Font f = this.GetComponentInParent<ResModuleUtility>().LoadFont(fontIndex, false);
                this.font = f;
            }
        }
    }

    /// <summary>异步 加载回调</summary>
    private void OnLoad(System.Object o)
    {
        // A result that is not a Font sets the font to null, and BaseOnPopulateMesh then draws
        // nothing.
        font = o as Font;
    }

    /// <summary>带参数的多语言文本</summary>
    public void SetText(string textID, params object[] args)
    {
        if (string.IsNullOrEmpty(textID))
        {
            Debugger.LogError("<UIText> textID为空，请检查数据表！");
            return;
        }
        string str = Localization.Get(textID, args);
        if (string.IsNullOrEmpty(str))
        {
            Debugger.Log("<UIText> 文本错误！", this);
        }
        this.text = str;
        // With isControl on and both a ContentSizeFitter and a LayoutElement present, text wider
        // than controlWidth gets that fixed width and fits its height; otherwise the preferred
        // width is unset with -1 and only the width follows the content. For controlWidth 400 and
        // a string preferring 520, the width becomes 400 and the height fits the wrapped lines.
        if (isControl)
        {
            if (this.GetComponent<ContentSizeFitter>() != null && this.GetComponent<LayoutElement>() != null)
            {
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

    /// <summary>文字变灰</summary>
    public bool isGray
    {
        set
        {
            // Assigning the same value again returns here, so the color is scaled only once per
            // change.
            if (_isGray == value) return;
            _isGray = value;
            if (value)
            {
                if (UIMod.ms_isASync)
                {
                    // The gray material is requested asynchronously; OnLoadMat applies it only if
                    // gray is still on when it arrives.
                    _defaultMat = this.material;
                    this.color = new Color(this.color.r * _colorByGrayFactor, this.color.g * _colorByGrayFactor, this.color.b * _colorByGrayFactor, this.color.a);
                    if (m_Loader2 != null) m_Loader2.Clear();
                    m_Loader2 = ResourceManager.instance.CreateLoader(AssetType.Other, "UI_Mat_SpriteGray", "UIMod", OnLoadMat);
                }
                else
                {
                    _defaultMat = this.material;
                    // The parent ResModuleUtility is looked up once and cached for later toggles.
                    if (!_resModuleUtility)
                    {
                        _resModuleUtility = this.GetComponentInParent<ResModuleUtility>();
                        if (!_resModuleUtility)
                        {
                            Debugger.LogError("<UIImage> 缺少资源管理器ResModuleUtility, 名称：{0}", this.name);
                            return;
                        }
                    }
                    this.material = _resModuleUtility.LoadMaterial("UI_Mat_SpriteGray", false);
                    this.color = new Color(this.color.r * _colorByGrayFactor, this.color.g * _colorByGrayFactor, this.color.b * _colorByGrayFactor, this.color.a);
                }
            }
            else
            {
                // The saved material is restored only when defaultMaterial is non-null.
                if (this.defaultMaterial) this.material = _defaultMat;
                this.color = new Color(this.color.r / _colorByGrayFactor, this.color.g / _colorByGrayFactor, this.color.b / _colorByGrayFactor, this.color.a);
            }
        }
    }

    private void OnLoadMat(System.Object o)
    {
        // A load finishing after gray was switched off is ignored, so it cannot replace the
        // restored material.
        if (!_isGray) return;
        this.material = o as Material;
    }

    private void OnDestroy()
    {
        // Releases whichever loaders were created.
        if (m_Loader != null) m_Loader.Clear();
        if (m_Loader2 != null) m_Loader2.Clear();
    }

    private TextGenerator m_TextCache;
    /// <summary>缓断计宽度的实例</summary>
    public TextGenerator cachedTextGenerator
    {
        // Declared without override, so it hides Text.cachedTextGenerator and only code typed as
        // UIEmojiText reaches this generator.
        get
        {
            // The generator is sized from the parsed text length on first access only, and it
            // reads the parsed text of the current parser.
            return m_TextCache ?? (m_TextCache = (_curentTagParser.ActuallyText.Length != 0) ? new TextGenerator(_curentTagParser.ActuallyText.Length) : new TextGenerator());
        }
    }

    private TextGenerator m_TextCacheForLayout;
    // 总计算宽度
    public override float preferredWidth
    {
        get
        {
            // Both preferred sizes measure the parsed display text rather than m_Text, so markup
            // characters do not widen the layout; width uses unlimited extents, height uses the
            // current pixel-adjusted width, and both are converted from pixels by pixelsPerUnit.
            var settings = this.GetGenerationSettings(Vector2.zero);
            return cachedTextGeneratorForLayout.GetPreferredWidth(_curentTagParser.ActuallyText, settings) / pixelsPerUnit;
        }
    }

    // 计算高度
    public override float preferredHeight
    {
        get
        {
            var settings = this.GetGenerationSettings(new Vector2(this.GetPixelAdjustedRect().size.x, 0.0f));
            return cachedTextGeneratorForLayout.GetPreferredHeight(_curentTagParser.ActuallyText, settings) / pixelsPerUnit;
        }
    }

    public override string text
    {
        get { return base.text; }
        set
        {
            // An empty value clears the text and the parsed text without marking layout dirty.
            if (String.IsNullOrEmpty(value))
            {
                if (String.IsNullOrEmpty(m_Text))
                    return;
                
                m_Text = "";
                // Any text change returns to the old-style parser; OnPopulateMesh may switch to
                // the new one again.
                _curentTagParser = _oldVersionTagParser;
                _curentTagParser.InputText = m_Text;
                SetVerticesDirty();
            }
            else if (m_Text != value)
            {
                m_Text = value;
                _curentTagParser = _oldVersionTagParser;
                _curentTagParser.InputText = m_Text;
                SetVerticesDirty();
                // Only a non-empty change marks layout dirty as well as vertices.
                SetLayoutDirty();
            }
        }
    }

    /// <summary>
    /// Marks the emoji sprite child and, if present, the link child dirty along with this text; the
    /// sprite child is called without a null check, while the link child is optional.
    /// </summary>
    public override void SetLayoutDirty()
    {
        base.SetLayoutDirty();
        EmojiSpriteComp.SetLayoutDirty();
        EmojiTextHrefComp?.SetLayoutDirty();
    }

    private EmojiTextSprite _emojiSpriteComp;
    private EmojiTextHref _emojiTextHrefComp;

    private EmojiTextSprite EmojiSpriteComp
    {
        // The child is looked up among children on first use and cached.
        get => _emojiSpriteComp ?? (_emojiSpriteComp = this.GetComponentInChildren<EmojiTextSprite>());
    }

    public EmojiTextHref EmojiTextHrefComp
    {
        get => _emojiTextHrefComp ?? (_emojiTextHrefComp = this.GetComponentInChildren<EmojiTextHref>());
    }

    public override void SetVerticesDirty()
    {
        base.SetVerticesDirty();
        EmojiSpriteComp.SetVerticesDirty();
        EmojiTextHrefComp?.SetVerticesDirty();
    }
    
    
    /// <summary>
    /// Mirrors the base Text mesh build but generates from the parser's display text: pixel-space
    /// vertices are scaled by 1/pixelsPerUnit and grouped four at a time into quads.
    /// </summary>
    private void BaseOnPopulateMesh(VertexHelper toFill)
    {
        if (font == null)
            return;

        // We don't care if we the font Texture changes while we are doing our Update.
        // The end result of cachedTextGenerator will be valid for this instance.
        // Otherwise we can get issues like Case 619238.
        m_DisableFontTextureRebuiltCallback = true;

        Vector2 extents = rectTransform.rect.size;

        var settings = GetGenerationSettings(extents);
        
        string currentStr = _curentTagParser.ActuallyText;
        cachedTextGenerator.PopulateWithErrors(currentStr, settings, gameObject);

        // Apply the offset to the vertices
        IList<UIVertex> verts = cachedTextGenerator.verts;
        float unitsPerPixel = 1 / pixelsPerUnit;
        int vertCount = verts.Count;

        // We have no verts to process just return (case 1037923)
        if (vertCount <= 0)
        {
            toFill.Clear();
            return;
        }

        // Snapping the first vertex to the pixel grid gives one offset for every vertex; if
        // snapping moves x from 10.3 to 10, all vertices shift by -0.3.
        Vector2 roundingOffset = new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel;
        roundingOffset = PixelAdjustPoint(roundingOffset) - roundingOffset;
        toFill.Clear();
        if (roundingOffset != Vector2.zero)
        {
            for (int i = 0; i < vertCount; ++i)
            {
                // i & 3 gives the slot 0 to 3 within the current glyph, and each fourth vertex
                // completes a quad.
                int tempVertsIndex = i & 3;
                m_TempVerts[tempVertsIndex] = verts[i];
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                m_TempVerts[tempVertsIndex].position.x += roundingOffset.x;
                m_TempVerts[tempVertsIndex].position.y += roundingOffset.y;
                if (tempVertsIndex == 3)
                    toFill.AddUIVertexQuad(m_TempVerts);
            }
        }
        else
        {
            for (int i = 0; i < vertCount; ++i)
            {
                int tempVertsIndex = i & 3;
                m_TempVerts[tempVertsIndex] = verts[i];
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                if (tempVertsIndex == 3)
                    toFill.AddUIVertexQuad(m_TempVerts);
            }
        }

        // Re-enables the font rebuild callback disabled above.
        m_DisableFontTextureRebuiltCallback = false;
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        // The base mesh is built with the parser current before the check below, while the emoji
        // and link steps use the parser the check chooses.
        BaseOnPopulateMesh(toFill);

        // When no automatic wrapping happened, the new-style parser is fed the raw text and stays
        // current until the text changes.
        bool isNewCalculateWay = CheckIsNewCalculateWay();
        if (isNewCalculateWay)
        {
            _curentTagParser = _newVersionTagParser;
            _curentTagParser.InputText = m_Text;
        }
        // A copy of the mesh vertices lets DrawSprite and DrawHref read positions while the helper
        // is being edited.
        List<UIVertex> vertices = GetCurrentVertices(toFill);
        try
        {
            DrawSprite(toFill, vertices);
            DrawHref(toFill, vertices);
            ClearQuadShowError(toFill);
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }

    
    /// <summary>
    /// Regenerates the text and compares line counts, counting each \r or \n as one break: "ab\ncd"
    /// gives 2 and returns true only if the generator also made 2 lines, and false if width
    /// wrapping added a third. A \r\n pair counts as two breaks.
    /// </summary>
    private bool CheckIsNewCalculateWay()
    {
        Vector2 extents = rectTransform.rect.size;
        var settings = GetGenerationSettings(extents);
        string currentStr = _curentTagParser.ActuallyText;
        cachedTextGenerator.PopulateWithErrors(currentStr, settings, gameObject);
        var lineCount = Regex.Matches(_curentTagParser.ActuallyText, "[\\r\\n]").Count + 1;
        return (lineCount == cachedTextGenerator.lineCount);
    }
    /// <summary>
    /// Rebuilds each link's click rectangles from glyph quads, starting at vertex (Index -
    /// LineCount) * 4, so Index 10 with LineCount 2 starts at vertex 32. A character whose
    /// bottom-left corner lies left of the current box's center counts as a wrap, so the box is
    /// saved and a new one starts; otherwise the box grows to that character's vertex 2 corner.
    /// </summary>
    private void DrawHref(VertexHelper vh, List<UIVertex> vertices)
    {
        Bounds bounds = new Bounds();

        foreach (var hrefInfo in _curentTagParser.HrefInfos)
        {
            hrefInfo.ClickRects.Clear();
            var currLineIndex = hrefInfo.LineCount;
            var curIndex = (hrefInfo.Index - currLineIndex) * 4;
            // Characters cut off by the rect have no vertices, so only the drawn part gets boxes.
            var strCount = Math.Min(hrefInfo.StrCount, (vertices.Count - curIndex) / 4);
            if (strCount <= 0)
                continue;
            bounds = new Bounds(vertices[curIndex].position, Vector3.zero);
            for (int j = 1; j < strCount; j++)
            {
                UIVertex uiVertices = vertices[curIndex + j * 4];
                UIVertex uiVertices2 = vertices[curIndex + j * 4 + 2];
                if (uiVertices.position.x < bounds.center.x)
                {
                    hrefInfo.ClickRects.Add(new Rect(bounds.min, bounds.size));
                    bounds = new Bounds(uiVertices.position, Vector3.zero);
                }
                else
                {
                    bounds.Encapsulate(uiVertices2.position);
                }
            }
            // The last drawn character's vertex 2 closes the final box.
            bounds.Encapsulate(vertices[curIndex + (strCount - 1) * 4 + 2].position);
            hrefInfo.ClickRects.Add(new Rect(bounds.min, bounds.size));
        }
        
        // The link child gets the boxes and a tenth of fontSize as line height.
        EmojiTextHrefComp?.SetHrefInfoAndLineHeight(_curentTagParser.HrefInfos, fontSize*0.1f);
    }

    /// <summary>
    /// Sets uv0 of the four vertices of each emoji's placeholder glyph quad to (0,0), so the
    /// placeholder samples a single texture point rather than its glyph image.
    /// </summary>
    private void ClearQuadShowError(VertexHelper vh)
    {
        foreach (var emojiInfo in _curentTagParser.EmojiInfos)
        {
            for (int i = (emojiInfo.Index - emojiInfo.LineCount) * 4; i < (emojiInfo.Index - emojiInfo.LineCount) * 4 + 4; i++)
            {
                UIVertex temp = new UIVertex();
                vh.PopulateUIVertex(ref temp, i);
                temp.uv0 = new Vector4(0, 0);
                vh.SetUIVertex(temp, i);
            }
        }
    }
    
    /// <summary>
    /// Copies every vertex out of the helper into a new list.
    /// </summary>
    private List<UIVertex> GetCurrentVertices(VertexHelper vh)
    {
        List<UIVertex> vertices = new List<UIVertex>();
        UIVertex uiVertices = new UIVertex();
        for (int i = 0; i < vh.currentVertCount; i++)
        {
            vh.PopulateUIVertex(ref uiVertices, i);
            vertices.Add(uiVertices);
        }
        return vertices;
    }

    /// <summary>
    /// Builds one quad per emoji for the sprite child, sending nothing when the child or its atlas
    /// is missing; a name absent from the atlas throws, and OnPopulateMesh logs it.
    /// </summary>
    private void DrawSprite(VertexHelper vh, List<UIVertex> vertices)
    {
        if (EmojiSpriteComp == null || !EmojiSpriteComp.HasSpriteAtlas)
        {
            return;
        }

        List<UIVertex> spriteVertices = new List<UIVertex>();

        Vector3[] vertexS = new Vector3[4];
        Vector2[] uv = new Vector2[4];

        foreach (var emojiInfo in _curentTagParser.EmojiInfos)
        {
            Debugger.Log("================1=================");
            var spriteName = emojiInfo.EmojiName;
            var sprite = EmojiSpriteComp.GetSpriteByName(spriteName);
            if (sprite == null)
            {
                throw new Exception("图集里无法找到指定name:" + spriteName + "的sprite");
            }

            Debugger.Log("================2=================");
            var uvInfo = DataUtility.GetOuterUV(sprite);
            Debugger.Log("================2-1=================");
            var currLineIndex = emojiInfo.LineCount;
            // Vertex 3 of the placeholder character's quad anchors the emoji: (Index + 1 -
            // LineCount) * 4 - 1, so Index 5 with LineCount 1 gives vertex 19.
            var index = (emojiInfo.Index + 1 - currLineIndex) * 4 - 1;
            // A placeholder cut off by the rect has no vertices, so its emoji is skipped.
            if (index >= vertices.Count)
            {
                // no need draw
                continue;
            }

            Debugger.Log($"================2-1=================  {vertices.Count}    {index}");
            Vector3 vertice = vertices[index].position;
            Debugger.Log("================2-2=================");
            // The quad extends Size.x right and Size.y up from the anchor, in the corner order
            // matched by the UV array.
            vertexS[0] = vertice;
            vertexS[1] = vertice + new Vector3(0, emojiInfo.Size.y);
            vertexS[2] = vertice + new Vector3(emojiInfo.Size.x, emojiInfo.Size.y);
            vertexS[3] = vertice + new Vector3(emojiInfo.Size.x, 0);
            Debugger.Log("================2-3=================");

            // GetOuterUV packs the sprite's atlas rectangle as xMin, yMin, xMax, yMax in x, y, z,
            // w.
            uv[0] = new Vector2(uvInfo.x, uvInfo.y);
            uv[1] = new Vector2(uvInfo.x, uvInfo.w);
            uv[2] = new Vector2(uvInfo.z, uvInfo.w);
            uv[3] = new Vector2(uvInfo.z, uvInfo.y);

            Debugger.Log("================3=================");

            for (int j = 0; j < 4; j++)
            {
                UIVertex uiVertices = new UIVertex();
                uiVertices.position = vertexS[j];
                uiVertices.uv0 = uv[j];
                // Emojis take the text's color, so gray color scaling applies to them too.
                uiVertices.color = color;
                spriteVertices.Add(uiVertices);
            }
        }

        Debugger.Log("================4=================");
        EmojiSpriteComp.SetVertices(spriteVertices);
    }

    /// <summary>
    /// Converts the click to local space and runs the listener of every link whose box contains it;
    /// a point inside boxes of two links runs both, and an id without a listener does nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        Vector2 lp;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out lp);
        foreach (var hrefInfo in _curentTagParser.HrefInfos)
        {
            foreach (Rect rect in hrefInfo.ClickRects)
            {
                if (rect.Contains(lp))
                {
                    {
                        if (_hrefActionDic.TryGetValue(hrefInfo.EventId, out var action))
                        {
                            action();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers or replaces the single action for an event id.
    /// </summary>
    public void AddClickListener(int eventId, Action action)
    {
        if (_hrefActionDic.ContainsKey(eventId))
        {
            _hrefActionDic[eventId] = action;
        }
        else
        {
            _hrefActionDic.Add(eventId, action);
        }
    }
    
    /// <summary>
    /// Four-vertex scratch buffer reused by BaseOnPopulateMesh for each glyph quad.
    /// </summary>
    readonly UIVertex[] m_TempVerts = new UIVertex[4];
}
