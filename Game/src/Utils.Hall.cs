using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The text, colour and file helpers that the hall's modules and items call on Utils.
/// </summary>
public static partial class Utils
{
    /// <summary>The first length characters of the text, with "..." when it was longer.</summary>
    public static string SubString(this string text, int length)
    {
        if (string.IsNullOrEmpty(text) || text.Length <= length) return text ?? "";
        return text.Substring(0, length) + "...";
    }

    public static string StringTruncat(string text, int length) => SubString(text, length);

    /// <summary>A text shown in a box of fixed width: cut to length characters with "...".</summary>
    public static string FormateConstLengthContent(this string text, int length) => SubString(text, length);

    /// <summary>A colour from "#RRGGBB" or "#RRGGBBAA"; white when it doesn't parse.</summary>
    public static Color HexToColor(string hex)
    {
        return ColorUtility.TryParseHtmlString(hex.StartsWith("#") ? hex : "#" + hex, out Color c) ? c : Color.white;
    }

    /// <summary>A server's HTML text as the engine's rich text: a span's or a font's colour becomes
    /// a color tag, b/i stay, a line break becomes a new line, other tags go.</summary>
    public static string HtmlRichTextToUnity(string html)
    {
        if (string.IsNullOrEmpty(html)) return html ?? "";
        string s = Regex.Replace(html, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
        s = Regex.Replace(s, @"<span\s+style\s*=\s*['""]\s*color\s*:\s*(#?\w+)\s*;?\s*['""]\s*>", "<color=$1>", RegexOptions.IgnoreCase);
        s = Regex.Replace(s, @"<font\s+color\s*=\s*['""]?(#?\w+)['""]?\s*>", "<color=$1>", RegexOptions.IgnoreCase);
        s = Regex.Replace(s, @"</(span|font)\s*>", "</color>", RegexOptions.IgnoreCase);
        return Regex.Replace(s, @"</?(?!color\b|/color\b|b>|/b>|i>|/i>)[a-zA-Z][^>]*>", "");
    }

    public static string ConvertHtmlToRichText(string html) => HtmlRichTextToUnity(html);

    public static string ConvertHtmlToRichText2(string html) => HtmlRichTextToUnity(html);

    /// <summary>A length of time in seconds as days, hours or minutes left.</summary>
    public static string ConvertTime(long seconds)
    {
        var t = TimeSpan.FromSeconds(Math.Max(0, seconds));
        if (t.TotalDays >= 1) return $"{(int)t.TotalDays}天{t.Hours}小时";
        if (t.TotalHours >= 1) return $"{t.Hours}小时{t.Minutes}分钟";
        return $"{Math.Max(1, t.Minutes)}分钟";
    }

    /// <summary>A picture's size fitted within maxWidth x maxHeight, its shape kept.</summary>
    public static void SetImageMaxSize(float width, float height, float maxWidth, float maxHeight, out float setWidth, out float setHeight)
    {
        float scale = width <= 0 || height <= 0 ? 1 : Math.Min(maxWidth / width, maxHeight / height);
        setWidth = width * scale;
        setHeight = height * scale;
    }

    /// <summary>The size of a file in bytes, 0 when it is missing.</summary>
    public static long FileSize(string path) => File.Exists(path) ? new FileInfo(path).Length : 0;

    /// <summary>A message id of the user's: the uid and a fresh session id.</summary>
    public static string GetSessionId(string uid) => uid + "_" + GenerateSessionId();
}
