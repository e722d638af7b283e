// Stand-in of Unity's Selectable settings: ColorBlock (state colours), SpriteState (state sprites),
// AnimationTriggers (state trigger names) and Navigation (its mode: None keeps a press from
// selecting).
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock : IEquatable<ColorBlock>
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }

        public static ColorBlock defaultColorBlock = new ColorBlock
        {
            normalColor = new Color32(255, 255, 255, 255),
            highlightedColor = new Color32(245, 245, 245, 255),
            pressedColor = new Color32(200, 200, 200, 255),
            selectedColor = new Color32(245, 245, 245, 255),
            disabledColor = new Color32(200, 200, 200, 128),
            colorMultiplier = 1f,
            fadeDuration = 0.1f
        };

        public bool Equals(ColorBlock other) =>
            normalColor == other.normalColor && highlightedColor == other.highlightedColor && pressedColor == other.pressedColor &&
            selectedColor == other.selectedColor && disabledColor == other.disabledColor &&
            colorMultiplier == other.colorMultiplier && fadeDuration == other.fadeDuration;

        public override bool Equals(object obj) => obj is ColorBlock other && Equals(other);

        public override int GetHashCode() => base.GetHashCode();
    }

    [Serializable]
    public struct SpriteState : IEquatable<SpriteState>
    {
        /// <summary>
        /// Getters only and no constructor, so all four sprites stay null; Unity's SpriteState has
        /// setters for each of them.
        /// </summary>
        public Sprite highlightedSprite { get; }
        public Sprite pressedSprite { get; }
        public Sprite selectedSprite { get; }
        public Sprite disabledSprite { get; }

        public bool Equals(SpriteState other) =>
            highlightedSprite == other.highlightedSprite && pressedSprite == other.pressedSprite &&
            selectedSprite == other.selectedSprite && disabledSprite == other.disabledSprite;
    }

    /// <summary>
    /// Empty here; Unity's AnimationTriggers holds the trigger names for the normal, highlighted,
    /// pressed, selected and disabled states.
    /// </summary>
    [Serializable]
    public class AnimationTriggers
    {
    }

    [Serializable]
    public struct Navigation : IEquatable<Navigation>
    {
        [Flags]
        public enum Mode
        {
            None = 0,
            Horizontal = 1,
            Vertical = 2,
            Automatic = 3,
            Explicit = 4
        }

        public Mode mode { get; set; }

        public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };

        public bool Equals(Navigation other) => mode == other.mode;
    }
}
