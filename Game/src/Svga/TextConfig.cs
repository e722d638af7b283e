// The SVGA players' text for an image slot (Assets.SvgaPlayer.TextConfig), written from its callers:
// SvgaPlayer, SvgaComponent (Game) and SvgaPlayerNew (Engine).
using UnityEngine;

namespace Assets.SvgaPlayer
{
    /// <summary>
    /// A text drawn into an SVGA image slot: the font and text, the texture's size and drawing
    /// offset, the gaps between letters and at spaces, and the colours, all handed to
    /// TextToTexture.GetTextTexture. Sizes and gaps left unset are 0.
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
