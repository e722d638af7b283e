// Stand-in of Unity's UI Text: holds its string and font settings, sizes itself for layout through
// the stand-in TextGenerator (from the length of the text and the font size), and builds its glyph
// quads; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's Text has setters for supportRichText and for best fit, line spacing, font style and
    /// overflow; here those stay at the defaults below.
    /// </summary>
    public class Text : MaskableGraphic, ILayoutElement
    {
        protected string m_Text = string.Empty;
        protected bool m_DisableFontTextureRebuiltCallback;

        private Font m_Font;
        private int m_FontSize = 14;
        private FontStyle m_FontStyle = FontStyle.Normal;
        private bool m_BestFit;
        private int m_MinSize = 10;
        private int m_MaxSize = 40;
        private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        private bool m_AlignByGeometry;
        private bool m_RichText = true;
        private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
        private float m_LineSpacing = 1f;

        private TextGenerator m_TextCache;
        private TextGenerator m_TextCacheForLayout;
        protected static Material s_DefaultText;
        private readonly UIVertex[] m_TempVerts = new UIVertex[4];

        protected Text() { }

        // A copy made by Instantiate gets its own events and engine state, as a deserialized copy
        // does: listeners added at run time stay with the original.
        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_TextCache = m_TextCacheForLayout = null;
        }

        public TextGenerator cachedTextGenerator =>
            m_TextCache ?? (m_TextCache = m_Text.Length != 0 ? new TextGenerator(m_Text.Length) : new TextGenerator());

        public TextGenerator cachedTextGeneratorForLayout => m_TextCacheForLayout ?? (m_TextCacheForLayout = new TextGenerator());

        public override Texture mainTexture
        {
            get
            {
                if (font != null && font.material != null && font.material.mainTexture != null)
                    return font.material.mainTexture;
                if (m_Material != null)
                    return m_Material.mainTexture;
                return base.mainTexture;
            }
        }

        public Font font
        {
            get => m_Font;
            set
            {
                if (m_Font == value)
                    return;
                m_Font = value;
                SetAllDirty();
            }
        }

        public virtual string text
        {
            get => m_Text;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text))
                        return;
                    m_Text = "";
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        public bool supportRichText
        {
            get => m_RichText;
        }

        public TextAnchor alignment
        {
            get => m_Alignment;
            set
            {
                if (m_Alignment == value)
                    return;
                m_Alignment = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public int fontSize
        {
            get => m_FontSize;
            set
            {
                if (m_FontSize == value)
                    return;
                m_FontSize = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        /// <summary>
        /// Unity returns the canvas scale factor only when the font is dynamic or absent, and for a
        /// non-dynamic font returns the font's own size divided by fontSize; this stub always uses
        /// the canvas scale factor, or 1 without a canvas.
        /// </summary>
        public float pixelsPerUnit
        {
            get
            {
                Canvas localCanvas = canvas;
                if (!localCanvas)
                    return 1;
                return localCanvas.scaleFactor;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // Unity fills in the font size and the best-fit minimum and maximum only for a dynamic
            // font and leaves them zero otherwise; this stub passes them for any font.
            var settings = new TextGenerationSettings
            {
                generationExtents = extents,
                font = font,
                fontSize = m_FontSize,
                resizeTextMinSize = m_MinSize,
                resizeTextMaxSize = m_MaxSize,
                textAnchor = m_Alignment,
                alignByGeometry = m_AlignByGeometry,
                scaleFactor = pixelsPerUnit,
                color = color,
                pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f),
                richText = m_RichText,
                lineSpacing = m_LineSpacing,
                fontStyle = m_FontStyle,
                resizeTextForBestFit = m_BestFit,
                updateBounds = false,
                horizontalOverflow = m_HorizontalOverflow,
                verticalOverflow = m_VerticalOverflow
            };
            return settings;
        }

        public static Vector2 GetTextAnchorPivot(TextAnchor anchor)
        {
            int a = (int)anchor;
            return new Vector2((a % 3) * 0.5f, 1f - (a / 3) * 0.5f);
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            if (font == null)
                return;

            m_DisableFontTextureRebuiltCallback = true;
            Vector2 extents = rectTransform.rect.size;
            TextGenerationSettings settings = GetGenerationSettings(extents);
            cachedTextGenerator.PopulateWithErrors(text, settings, gameObject);

            var verts = cachedTextGenerator.verts;
            float unitsPerPixel = 1 / pixelsPerUnit;
            int vertCount = verts.Count;
            toFill.Clear();
            // Unity also shifts these vertices by a rounding offset on a pixel-perfect canvas;
            // this stub leaves them unshifted.
            for (int i = 0; i < vertCount; ++i)
            {
                int tempVertsIndex = i & 3;
                m_TempVerts[tempVertsIndex] = verts[i];
                m_TempVerts[tempVertsIndex].position *= unitsPerPixel;
                if (tempVertsIndex == 3)
                    toFill.AddUIVertexQuad(m_TempVerts);
            }
            m_DisableFontTextureRebuiltCallback = false;
        }

        public virtual void CalculateLayoutInputHorizontal() { }

        public virtual void CalculateLayoutInputVertical() { }

        public virtual float minWidth => 0;

        public virtual float preferredWidth
        {
            get
            {
                TextGenerationSettings settings = GetGenerationSettings(Vector2.zero);
                return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, settings) / pixelsPerUnit;
            }
        }

        public virtual float flexibleWidth => -1;

        public virtual float minHeight => 0;

        public virtual float preferredHeight
        {
            get
            {
                TextGenerationSettings settings = GetGenerationSettings(new Vector2(GetPixelAdjustedRect().size.x, 0.0f));
                return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, settings) / pixelsPerUnit;
            }
        }

        public virtual float flexibleHeight => -1;

        public virtual int layoutPriority => 0;
    }
}
