// Stand-in of Unity's TextGenerator and its settings: lays text out without a font rasteriser.
// Each character advances by a fixed share of the font size (half for narrow scripts, whole for
// CJK and other wide characters), lines break at '\n' and, when wrapping, at the extents' width;
// rich-text tags take no room and <quad size=N/> takes N. Sizes, lines, characters and one quad
// of vertices per visible character come out of that.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool alignByGeometry;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
        public bool generateOutOfBounds;
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
        public float leading;
    }

    public sealed class TextGenerator
    {
        private static readonly Regex s_Tag = new Regex(@"\G<(/?)(b|i|color|size|material|quad)(=[^>]*)?(\s[^>]*)?>", RegexOptions.IgnoreCase);
        private static readonly Regex s_QuadSize = new Regex(@"size\s*=\s*([0-9.]+)", RegexOptions.IgnoreCase);

        private readonly List<UIVertex> m_Verts = new List<UIVertex>();
        private readonly List<UICharInfo> m_Characters = new List<UICharInfo>();
        private readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
        private string m_LastString;
        private TextGenerationSettings m_LastSettings;
        private bool m_HasGenerated;
        private float m_PreferredWidth;
        private float m_PreferredHeight;

        public TextGenerator() : this(50) { }

        public TextGenerator(int initialCapacity)
        {
            m_Verts.Capacity = (initialCapacity + 1) * 4;
            m_Characters.Capacity = initialCapacity + 1;
            m_Lines.Capacity = 20;
        }

        public int lineCount => m_Lines.Count;
        public IList<UIVertex> verts => m_Verts;

        public void Invalidate() => m_HasGenerated = false;

        public void GetCharacters(List<UICharInfo> characters)
        {
            characters.Clear();
            characters.AddRange(m_Characters);
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            settings.updateBounds = true;
            Populate(str, settings);
            return m_PreferredWidth;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            settings.verticalOverflow = VerticalWrapMode.Overflow;
            settings.updateBounds = true;
            Populate(str, settings);
            return m_PreferredHeight;
        }

        /// <summary>
        /// Unity's PopulateWithErrors logs an error, with the context object, when generation
        /// fails; here the context is ignored and nothing is logged.
        /// </summary>
        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context) => Populate(str, settings);

        public bool Populate(string str, TextGenerationSettings settings)
        {
            if (m_HasGenerated && str == m_LastString && settings.Equals(m_LastSettings))
                return true;
            m_LastString = str;
            m_LastSettings = settings;
            m_HasGenerated = true;

            int size = settings.fontSize;
            if (settings.resizeTextForBestFit)
            {
                size = settings.resizeTextMaxSize;
                while (size > settings.resizeTextMinSize && !Fits(str ?? "", settings, size))
                    size--;
            }
            Generate(str ?? "", settings, size);
            // This stub always reports success, while Unity's Populate returns false when the
            // settings do not suit the font, such as size or style overrides on a non-dynamic
            // font.
            return true;
        }

        private static float Advance(char c, float size)
        {
            if (c == ' ' || c == '\t')
                return size * 0.3f;
            if (c < 0x1100)
                return size * 0.55f;
            return size;
        }

        private bool Fits(string str, TextGenerationSettings settings, int size)
        {
            Generate(str, settings, size);
            Vector2 extents = settings.generationExtents * settings.scaleFactor;
            return (extents.x <= 0 || m_PreferredWidth <= extents.x) && (extents.y <= 0 || m_PreferredHeight <= extents.y);
        }

        /// <summary>
        /// The font, fontStyle, alignByGeometry and generateOutOfBounds settings are ignored here,
        /// while Unity lays glyphs out from the font's own metrics in the given style.
        /// </summary>
        private void Generate(string str, TextGenerationSettings settings, int fontSize)
        {
            m_Verts.Clear();
            m_Characters.Clear();
            m_Lines.Clear();

            float scale = settings.scaleFactor > 0 ? settings.scaleFactor : 1f;
            float size = fontSize * scale;
            float lineHeight = size * (settings.lineSpacing > 0 ? settings.lineSpacing : 1f);
            Vector2 extents = settings.generationExtents * scale;
            bool wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && extents.x > 0;

            // First pass: each character's advance, and where the lines start.
            var advances = new float[str.Length];
            var visible = new bool[str.Length];
            var lineStarts = new List<int> { 0 };
            var lineWidths = new List<float>();
            float x = 0;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '\n')
                {
                    lineWidths.Add(x);
                    lineStarts.Add(i + 1);
                    x = 0;
                    continue;
                }
                // A size or bold tag takes no room and leaves the advance of the text after it
                // unchanged, unlike Unity, where such tags change the glyphs that follow.
                if (settings.richText && c == '<')
                {
                    Match tag = s_Tag.Match(str, i);
                    if (tag.Success)
                    {
                        if (tag.Groups[2].Value.ToLowerInvariant() == "quad")
                        {
                            Match q = s_QuadSize.Match(tag.Value);
                            advances[i] = q.Success && float.TryParse(q.Groups[1].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float qs) ? qs * scale : size;
                            visible[i] = true;
                        }
                        if (wrap && x + advances[i] > extents.x && x > 0)
                        {
                            lineWidths.Add(x);
                            lineStarts.Add(i);
                            x = 0;
                        }
                        x += advances[i];
                        i += tag.Length - 1;
                        continue;
                    }
                }
                if (c == '\r')
                    continue;
                advances[i] = Advance(c, size);
                visible[i] = !char.IsWhiteSpace(c);
                if (wrap && x + advances[i] > extents.x && x > 0)
                {
                    lineWidths.Add(x);
                    lineStarts.Add(i);
                    x = 0;
                }
                x += advances[i];
            }
            lineWidths.Add(x);

            int shownLines = lineStarts.Count;
            if (settings.verticalOverflow == VerticalWrapMode.Truncate && extents.y > 0)
                shownLines = Mathf.Min(shownLines, Mathf.FloorToInt(extents.y / lineHeight + 0.001f));

            m_PreferredWidth = 0;
            foreach (float w in lineWidths)
                m_PreferredWidth = Mathf.Max(m_PreferredWidth, w);
            m_PreferredHeight = lineStarts.Count * lineHeight;

            // Second pass: place the lines in the extents by the anchor.
            int anchor = (int)settings.textAnchor;
            float hAlign = (anchor % 3) * 0.5f;
            float vAlign = (anchor / 3) * 0.5f;
            var rect = new Rect(-settings.pivot.x * extents.x, -settings.pivot.y * extents.y, extents.x, extents.y);
            float textHeight = shownLines * lineHeight;
            float top = rect.yMax - (rect.height - textHeight) * vAlign;

            Color32 color = settings.color;
            for (int line = 0; line < shownLines; line++)
            {
                int start = lineStarts[line];
                int end = line + 1 < lineStarts.Count ? lineStarts[line + 1] : str.Length;
                float lineTop = top - line * lineHeight;
                m_Lines.Add(new UILineInfo { startCharIdx = start, height = Mathf.RoundToInt(lineHeight), topY = lineTop, leading = lineHeight - size });
                float cx = rect.xMin + (rect.width - lineWidths[line]) * hAlign;
                for (int i = start; i < end; i++)
                {
                    m_Characters.Add(new UICharInfo { cursorPos = new Vector2(cx, lineTop - size), charWidth = advances[i] });
                    if (visible[i])
                        AddQuad(cx, lineTop - lineHeight, cx + advances[i], lineTop, color);
                    cx += advances[i];
                }
            }
        }

        private void AddQuad(float xMin, float yMin, float xMax, float yMax, Color32 color)
        {
            UIVertex v = UIVertex.simpleVert;
            v.color = color;
            v.position = new Vector3(xMin, yMax);
            m_Verts.Add(v);
            v.position = new Vector3(xMax, yMax);
            m_Verts.Add(v);
            v.position = new Vector3(xMax, yMin);
            m_Verts.Add(v);
            v.position = new Vector3(xMin, yMin);
            m_Verts.Add(v);
        }
    }
}
