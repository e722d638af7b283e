using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Reads a UIEmojiText's tags: the text set (InputText) becomes the text shown (ActuallyText),
/// with the emoji and links found in it.
/// </summary>
public interface ITagParser
{
    string InputText { get; set; }
    string ActuallyText { get; }
    List<HrefInfo> HrefInfos { get; }
    List<EmojiInfo> EmojiInfos { get; }
}

/// <summary>
/// The tags: an emoji is the engine's quad placeholder with the name of its sprite,
/// <c>&lt;quad name=smile size=30/&gt;</c>, shown as <c>&lt;quad size=30/&gt;</c> with the sprite
/// drawn over it; a link is <c>&lt;a href=7&gt;text&lt;/a&gt;</c>, shown as its text, 7 being the
/// event id of UIEmojiText.AddClickListener. Each found item's Index counts the quads that the
/// text generator makes before it: only visible characters own one (white space and rich-text tags
/// none, a quad tag one). This parser, used while the laid-out lines may not be the literal ones,
/// counts every character without a quad as skipped and leaves LineCount at 0.
/// </summary>
public class OldVersionTagParser : ITagParser
{
    private static readonly Regex s_Tag = new Regex(@"<quad\s+name=([^\s/>]+)\s+size=(\d+(?:\.\d+)?)\s*/>|<a\s+href=(-?\d+)>|</a>");
    private static readonly Regex s_RichTag = new Regex(@"\G</?(b|i|color|size|material|quad)(=[^>]*)?(\s[^>]*)?>");

    private string _inputText = "";

    public string InputText
    {
        get => _inputText;
        set
        {
            _inputText = value ?? "";
            Parse();
        }
    }

    public string ActuallyText { get; private set; } = "";
    public List<HrefInfo> HrefInfos { get; } = new List<HrefInfo>();
    public List<EmojiInfo> EmojiInfos { get; } = new List<EmojiInfo>();

    /// <summary>Whether line breaks are counted apart, as LineCount, rather than as skipped.</summary>
    protected virtual bool CountsLines => false;

    private void Parse()
    {
        HrefInfos.Clear();
        EmojiInfos.Clear();
        var builder = new StringBuilder();
        var hrefEnds = new Dictionary<HrefInfo, int>();
        HrefInfo openHref = null;
        int last = 0;
        foreach (Match m in s_Tag.Matches(_inputText))
        {
            builder.Append(_inputText, last, m.Index - last);
            last = m.Index + m.Length;
            if (m.Groups[1].Success)
            {
                float size = float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
                EmojiInfos.Add(new EmojiInfo { Index = builder.Length, EmojiName = m.Groups[1].Value, Size = new Vector2(size, size) });
                builder.Append("<quad size=").Append(m.Groups[2].Value).Append("/>");
            }
            else if (m.Groups[3].Success)
            {
                openHref = new HrefInfo { Index = builder.Length, EventId = int.Parse(m.Groups[3].Value) };
            }
            else if (openHref != null)
            {
                HrefInfos.Add(openHref);
                hrefEnds[openHref] = builder.Length;
                openHref = null;
            }
        }
        builder.Append(_inputText, last, _inputText.Length - last);
        ActuallyText = builder.ToString();

        // For each character of the shown text: 0 owns a quad, 1 is a line break, 2 owns none.
        var kinds = new byte[ActuallyText.Length];
        for (int i = 0; i < ActuallyText.Length; i++)
        {
            char c = ActuallyText[i];
            Match tag = c == '<' ? s_RichTag.Match(ActuallyText, i) : null;
            if (tag != null && tag.Success)
            {
                bool quad = tag.Groups[1].Value == "quad";
                for (int j = quad ? i + 1 : i; j < i + tag.Length; j++) kinds[j] = 2;
                i += tag.Length - 1;
            }
            else if (c == '\n' || c == '\r')
                kinds[i] = 1;
            else if (char.IsWhiteSpace(c))
                kinds[i] = 2;
        }

        foreach (EmojiInfo emoji in EmojiInfos)
        {
            (emoji.LineCount, emoji.SkipCount) = CountBefore(kinds, emoji.Index);
            emoji.RefreshSkipCount();
        }
        foreach (HrefInfo href in HrefInfos)
        {
            for (int i = href.Index; i < hrefEnds[href]; i++)
                if (kinds[i] == 0) href.StrCount++;
            // The link's first quad is that of its first visible character.
            while (href.Index < hrefEnds[href] && kinds[href.Index] != 0)
                href.Index++;
            (href.LineCount, href.SkipCount) = CountBefore(kinds, href.Index);
            href.RefreshSkipCount();
        }
        // A link with no visible character has nothing to click.
        HrefInfos.RemoveAll(href => href.StrCount == 0);
    }

    private (int lines, int skipped) CountBefore(byte[] kinds, int index)
    {
        int lines = 0, skipped = 0;
        for (int i = 0; i < index; i++)
        {
            if (kinds[i] == 1 && CountsLines) lines++;
            else if (kinds[i] != 0) skipped++;
        }
        return (lines, skipped);
    }
}

/// <summary>
/// The parser used once the text generator has laid out exactly the literal lines (no wrapping):
/// the line breaks before an item are its LineCount, the other characters without a quad its
/// SkipCount.
/// </summary>
public class NewVersionTagParser : OldVersionTagParser
{
    protected override bool CountsLines => true;
}
