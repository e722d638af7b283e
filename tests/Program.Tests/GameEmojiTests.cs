using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Game: UIEmojiText shows its text with the emoji and link tags replaced, draws each
/// emoji's sprite over its placeholder, underlines its links and calls a link's listener when
/// clicked.
/// </summary>
public class GameEmojiTests
{
    sealed class EmojiLabel
    {
        public UIEmojiText Text;
        public EmojiTextSprite Sprites;
        public EmojiTextHref Links;
    }

    // A label as its prefab holds it: the text with its emoji and link children.
    static EmojiLabel MakeLabel(float width)
    {
        var root = new GameObject("label", typeof(RectTransform));
        ((RectTransform)root.transform).sizeDelta = new Vector2(width, 200);
        var spriteGo = new GameObject("emoji", typeof(RectTransform));
        spriteGo.transform.SetParent(root.transform, false);
        var sprites = spriteGo.AddComponent<EmojiTextSprite>();
        Sprite smile = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 32, 32), Vector2.zero);
        smile.name = "smile";
        typeof(EmojiTextSprite).GetField("_sprites", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sprites, new[] { smile });
        var hrefGo = new GameObject("href", typeof(RectTransform));
        hrefGo.transform.SetParent(root.transform, false);
        var links = hrefGo.AddComponent<EmojiTextHref>();
        var text = root.AddComponent<UIEmojiText>();
        text.fontIndex = "";
        text.font = new Font("label");
        text.fontSize = 20;
        // Shown once before its text is set, as a dialog's label is.
        Canvas.ForceUpdateCanvases();
        return new EmojiLabel { Text = text, Sprites = sprites, Links = links };
    }

    static Vector3[] Mesh(Graphic graphic) => graphic.canvasRenderer.GetMesh().vertices;

    static bool Click(UIEmojiText text, Vector3 point)
    {
        bool clicked = false;
        text.AddClickListener(7, () => clicked = true);
        text.OnPointerClick(new PointerEventData(null) { position = point });
        return clicked;
    }

    [Fact]
    public void TagsAreReplacedTheEmojiDrawnOnItsPlaceholderAndTheLinkClicked()
    {
        using var engine = new TestEngine();
        EmojiLabel label = MakeLabel(600);
        label.Text.text = "hi <quad name=smile size=20/> see <a href=7>link</a>";
        Canvas.ForceUpdateCanvases();

        // h, i, the emoji's quad, s, e, e, l, i, n, k: the tags take no quad of their own.
        Vector3[] text = Mesh(label.Text);
        Assert.Equal(40, text.Length);
        Vector3[] emoji = Mesh(label.Sprites);
        Assert.Equal(4, emoji.Length);
        Assert.Equal(text[2 * 4 + 3], emoji[0]);
        Assert.Equal(text[2 * 4 + 3] + new Vector3(20, 20), emoji[2]);
        // The underline runs under "link", the quads 6 to 9, two pixels high (a tenth of the size).
        Vector3[] underline = Mesh(label.Links);
        Assert.Equal(4, underline.Length);
        Assert.Equal(text[6 * 4].x, underline[3].x, 3);
        Assert.Equal(text[9 * 4 + 2].x, underline[2].x, 3);
        Assert.Equal(2f, underline[0].y - underline[3].y, 3);

        Assert.False(Click(label.Text, (text[0] + text[2]) / 2));
        Assert.True(Click(label.Text, (text[7 * 4] + text[7 * 4 + 2]) / 2));
    }

    [Fact]
    public void AWrappedLinkGetsABoxOnEachLineAndLineBreaksTakeNoQuad()
    {
        using var engine = new TestEngine();
        EmojiLabel label = MakeLabel(130);
        // The literal break and the wrap make the laid-out lines differ from the literal ones, so
        // the old parser's counts are the ones drawn.
        label.Text.text = "ab\n<quad name=smile size=20/> <a href=7>one two three</a>";
        Canvas.ForceUpdateCanvases();

        Vector3[] text = Mesh(label.Text);
        Vector3[] emoji = Mesh(label.Sprites);
        Assert.Equal(text[2 * 4 + 3], emoji[0]);
        // "one two" fits beside the emoji, "three" wraps: two boxes, two underlines.
        Vector3[] underline = Mesh(label.Links);
        Assert.Equal(8, underline.Length);
        Assert.True(underline[4].y < underline[0].y);
        Vector3 lastLetter = (text[13 * 4] + text[13 * 4 + 2]) / 2;
        Assert.True(Click(label.Text, lastLetter));
    }

    [Fact]
    public void ClearingTheTextClearsWhatIsShownAndItsLink()
    {
        using var engine = new TestEngine();
        EmojiLabel label = MakeLabel(600);
        label.Text.text = "see <a href=7>link</a>";
        Canvas.ForceUpdateCanvases();
        Vector3[] text = Mesh(label.Text);
        Vector3 linkLetter = (text[5 * 4] + text[5 * 4 + 2]) / 2;
        Assert.True(Click(label.Text, linkLetter));

        label.Text.text = "";
        Canvas.ForceUpdateCanvases();
        Assert.Empty(Mesh(label.Text));
        Assert.False(Click(label.Text, linkLetter));
    }
}
