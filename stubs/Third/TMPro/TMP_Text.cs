// Stand-in of TextMesh Pro's text components (TMP_Text, TextMeshProUGUI, TextMeshPro): they hold
// their text and settings and size themselves for layout from the text's length and the font
// size, as the engine stand-in's Text does; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic, ILayoutElement
    {
        protected string m_text = string.Empty;
        private float m_fontSize = 36f;

        public virtual string text
        {
            get => m_text;
            set
            {
                if (m_text == (value ?? "")) return;
                m_text = value ?? "";
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public float fontSize
        {
            get => m_fontSize;
            set { m_fontSize = value; SetLayoutDirty(); }
        }

        /// <summary>The text's length times half the font size, on one line.</summary>
        public virtual float preferredWidth => m_text.Length * m_fontSize * 0.5f;

        public virtual float preferredHeight => m_text.Length == 0 ? 0f : m_fontSize * (1 + m_text.Split('\n').Length - 1);

        public virtual float minWidth => 0f;
        public virtual float flexibleWidth => -1f;
        public virtual float minHeight => 0f;
        public virtual float flexibleHeight => -1f;
        public virtual int layoutPriority => 0;

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
