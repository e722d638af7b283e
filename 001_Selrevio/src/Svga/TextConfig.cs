using UnityEngine;

namespace Assets.SvgaPlayer
{
    /// <summary>
    /// A text that SvgaPlayer.SetText draws into a texture (through TextToTexture) to put in place
    /// of one of the animation's images: its font, colours, size, offset and letter spacing.
    /// </summary>
    public class TextConfig
    {
        public Font Font;
        public string Text;
        public int TextWidth;
        public int TextHeight;
        public int DrawOffsetX;
        public int DrawOffsetY;
        public int TextGap;
        public int TextSpaceGap;
        public Color TextColor;
        public Color BackgroundColor;
    }
}
