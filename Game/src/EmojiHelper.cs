/*
 * Maps bracketed chat tags such as "[笑]" to emoji names, TextMeshPro sprite tags and atlas
 * coordinates. EMOJI_STRS is the one source for the two lazily built name/text dictionaries. The
 * name-to-text dictionary also turns manifest rows into keys for EmojiIndexDict, which
 * LoadEmojiManifestFile fills once from the "emoji" text resource until Clear resets it. The
 * Replace methods rewrite known tags in a string, leave unknown ones as written and turn "<br>"
 * into newlines. All state is static and shared by every caller.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class EmojiHelper
{
    /// <summary>
    /// Guards LoadEmojiManifestFile so the manifest is parsed once; Clear sets it back to false so
    /// the next load rebuilds EmojiIndexDict.
    /// </summary>
    private static bool _emojiManifestLoaded = false;

    /// <summary>
    /// Atlas data keyed by bracketed tag text such as "[笑]", not by the manifest's own name column;
    /// filled only by LoadEmojiManifestFile.
    /// </summary>
    public static Dictionary<string, EmojiInfo> EmojiIndexDict = new Dictionary<string, EmojiInfo>();

    /// <summary>
    /// Position and size read from columns 3, 4 and 5 of a manifest row; UIEmojiText2 writes them
    /// into vertex uv1 as a rectangle spanning x to x+size and y to y+size.
    /// </summary>
    public struct EmojiInfo
    {
        public float x;
        public float y;
        public float size;
    }

    public static Dictionary<string, string> emojiKeyToImageNameMapping = new Dictionary<string, string>();

    /// <summary>
    /// Returns at once on later calls until Clear runs, so per-frame callers such as OnPopulateMesh
    /// pay for the parse only once.
    /// </summary>
    public static void LoadEmojiManifestFile()
    {
        if (_emojiManifestLoaded) return;

        if (EmojiIndexDict == null) EmojiIndexDict = new Dictionary<string, EmojiInfo>();

        var textAsset = Resources.Load<TextAsset>("emoji");
        string[] lines = textAsset.text.Split('\n');
        // Starts at 1 to skip the header row; empty lines, such as the one after a trailing
        // newline, are skipped.
        for (int i = 1; i < lines.Length; i++)
        {
            if (!string.IsNullOrEmpty(lines[i]))
            {
                string[] values = lines[i].Split('\t');

                var emoji = new EmojiInfo();

                // Each row needs at least six tab-separated columns; a shorter row throws
                // IndexOutOfRangeException and a non-numeric value throws FormatException.
                emoji.x = float.Parse(values[3]);
                emoji.y = float.Parse(values[4]);
                emoji.size = float.Parse(values[5]);

                // Column 0 holds a name, optionally in braces, that is turned into its tag:
                // "{emoji_4}" becomes "emoji_4" and then "[笑]". A name not in EMOJI_STRS gives
                // null and the row is dropped.
                var key = GetEmojiText(values[0].TrimStart('{').TrimEnd('}'));
                // Add throws if a second row resolves to the same tag.
                if (key != null) EmojiIndexDict.Add(key, emoji);
            }
        }
        _emojiManifestLoaded = true;
    }

    /// <summary>
    /// The EMOJI_STRS lookups are left built because their source array is readonly.
    /// </summary>
    public static void Clear()
    {
        emojiKeyToImageNameMapping.Clear();
        EmojiIndexDict.Clear();
        _emojiManifestLoaded = false;
    }

    /// <summary>
    /// 替换[xx]为指定的字符串
    /// </summary>
    /// <param name="text"></param>
    /// <param name="replacement"></param>
    /// <returns></returns>
    public static string ReplaceEmojiText(string text, string replacement)
    {
        // Only logs; the replacement below uses TextToNameMapping, built from EMOJI_STRS, so it
        // does not depend on the manifest.
        if (!_emojiManifestLoaded)
        {
            Debugger.LogError("emoji manifest文件还没有加载");
        }

        // Matches a bracket pair holding one to five non-bracket characters. With replacement
        // "<quad size=30/>", "hi[笑][abc]" becomes "hi<quad size=30/>[abc]" because "[abc]" is not
        // a known tag.
        var result = Regex.Replace(text, @"\[([^\[\]]{1,5})\]", (m) =>
        {
            var mark = $"[{m.Groups[1].Value}]";
            if (TextToNameMapping.ContainsKey(mark))
            {
                return replacement;
            }
            else
            {
                return m.Value;
            }
        });

        return result.Replace("<br>", "\n");
    }

    /// <summary>
    /// 用于替换[xx]为富文本
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string ReplaceEmojiToTMPText(string text)
    {
        // Same matching as ReplaceEmojiText but looks tags up in EMOJI_TO_TMP, so "[酷]" becomes
        // "<sprite=11>"; unknown tags stay as written.
        var result = Regex.Replace(text, @"\[([^\[\]]{1,5})\]", (m) =>
        {
            var mark = $"[{m.Groups[1].Value}]";
            if (EMOJI_TO_TMP.TryGetValue(mark, out string value))
            {
                return value;
            }
            else
            {
                return m.Value;
            }
        });

        return result.Replace("<br>", "\n");
    }

    private static StringBuilder _strBuilder;

    /// <summary>
    /// Strips opening color tags with any value, closing color tags, "&lt;b&gt;", "&lt;/b&gt;" and
    /// "&lt;/i&gt;", plus newlines, tabs and carriage returns. Example:
    /// "&lt;color=#f00&gt;A&lt;/color&gt;\nB" gives "AB". The builder is shared static state and is
    /// cleared first on each call.
    /// </summary>
    public static string ClearRichText(string text)
    {
        if (_strBuilder == null) _strBuilder = new StringBuilder();
        _strBuilder.Clear();
        var str = Regex.Replace(text, @"<color=(.+?)>", "");
        _strBuilder.Append(str);
        _strBuilder.Replace("</color>", "").Replace("<b>", "").Replace("</b>", "").Replace("</i>", "").Replace("\n", "").Replace("\t", "").Replace("\r", "");
        return _strBuilder.ToString();
    }

    private static Dictionary<string, string> _nameToTextMapping;
    /// <summary>
    /// Built on first access, mapping each odd entry of EMOJI_STRS to the even entry before it,
    /// e.g. "emoji_4" to "[笑]"; a later duplicate name would overwrite an earlier one.
    /// </summary>
    public static Dictionary<string, string> NameToTextMapping
    {
        get
        {
            if (_nameToTextMapping == null)
            {
                _nameToTextMapping = new Dictionary<string, string>();
                var len = EMOJI_STRS.Length / 2;
                for (int i = 0; i < len; i++)
                {
                    _nameToTextMapping[EMOJI_STRS[i * 2 + 1]] = EMOJI_STRS[i * 2];
                }
            }
            return _nameToTextMapping;
        }
    }

    private static Dictionary<string, string> _textToNameMapping;

    /// <summary>
    /// Reverse of NameToTextMapping, "[笑]" to "emoji_4"; its keys decide which bracketed text
    /// counts as an emoji.
    /// </summary>
    public static Dictionary<string, string> TextToNameMapping
    {
        get
        {
            if (_textToNameMapping == null)
            {
                _textToNameMapping = new Dictionary<string, string>();
                var len = EMOJI_STRS.Length / 2;
                for (int i = 0; i < len; i++)
                {
                    _textToNameMapping[EMOJI_STRS[i * 2]] = EMOJI_STRS[i * 2 + 1];
                }
            }
            return _textToNameMapping;
        }
    }

    /// <summary>
    /// Gives the bracketed tag for a name, or null for a null, empty or unknown name.
    /// </summary>
    public static string GetEmojiText(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;

        if (NameToTextMapping.TryGetValue(name, out string text))
        {
            return text;
        }
        return null;
    }

    /// <summary>
    /// Flat list of pairs: tag text at even indices, image name at the next odd index. Both
    /// mappings read two entries at a time, so an odd length would leave the last entry unused.
    /// </summary>
    public static readonly string[] EMOJI_STRS = {
        "[爱心]", "emoji_0",
        "[笑脸]", "emoji_1",
        "[露齿笑]", "emoji_2",
        "[破涕为笑]", "emoji_3",
        "[笑]", "emoji_4",
        "[开心]", "emoji_5",
        "[冷汗]", "emoji_6",
        "[狂笑]", "emoji_7",
        "[眨眼]", "emoji_8",
        "[愉快]", "emoji_9",
        "[吐舌头]", "emoji_10",
        "[酷]", "emoji_11",
        "[色]", "emoji_12",
        "[接吻]", "emoji_13",
        "[噘嘴]", "emoji_14",
        "[亲亲]", "emoji_15",
        "[害羞]", "emoji_16",
        "[大笑]", "emoji_17",
        "[微笑]", "emoji_18",
        "[抱抱]", "emoji_19",
        "[天使]", "emoji_20",
        "[疑惑]", "emoji_21",
        "[呵呵]", "emoji_22",
        "[无奈]", "emoji_23",
        "[面无表情]", "emoji_24",
        "[白眼]", "emoji_25",
        "[得意]", "emoji_26",
        "[委屈]", "emoji_27",
        "[焦虑]", "emoji_28",
        "[哦]", "emoji_29",
        "[闭嘴]", "emoji_30",
        "[哦哦]", "emoji_31",
        "[打哈欠]", "emoji_32",
        "[愁]", "emoji_33",
        "[睡觉]", "emoji_34",
        "[悠闲]", "emoji_35",
        "[文学]", "emoji_36",
        "[俏皮]", "emoji_37",
        "[捣蛋]", "emoji_38",
        "[调皮]", "emoji_39",
        "[悔恨]", "emoji_40",
        "[紧张]", "emoji_41",
        "[无语]", "emoji_42",
        "[汗]", "emoji_43",
        "[不开心]", "emoji_44",
        "[呸]", "emoji_45",
        "[苦恼]", "emoji_46",
        "[倒脸]", "emoji_47",
        "[生病]", "emoji_48",
        "[发烧]", "emoji_49",
        "[抗揍]", "emoji_50",
        "[爱钱]", "emoji_51",
        "[吃惊]", "emoji_52",
        "[失望]", "emoji_53",
        "[撇嘴]", "emoji_54",
        "[生气]", "emoji_55",
        "[眼泪]", "emoji_56",
        "[流泪]", "emoji_57",
        "[困惑]", "emoji_58",
        "[震惊]", "emoji_59",
        "[发呆]", "emoji_60",
        "[忧愁]", "emoji_61",
        "[呲牙]", "emoji_62",
        "[尴尬]", "emoji_63",
        "[惊恐]", "emoji_64",
        "[红脸]", "emoji_65",
        "[晕]", "emoji_66",
        "[发怒]", "emoji_67",
        "[心烦]", "emoji_68",
        "[恶魔]", "emoji_69",
        "[鬼魂]", "emoji_70",
        "[红唇]", "emoji_71",
        "[信封]", "emoji_72",
        "[睡觉声]", "emoji_73"
    };

    /// <summary>
    /// Each tag's sprite index equals the number in its EMOJI_STRS name, e.g. "[爱心]" pairs with
    /// "emoji_0" and "&lt;sprite=0&gt;".
    /// </summary>
    public static readonly Dictionary<string, string> EMOJI_TO_TMP = new Dictionary<string, string> {
        {"[爱心]", "<sprite=0>" },
        {"[笑脸]", "<sprite=1>" },
        {"[露齿笑]", "<sprite=2>" },
        {"[破涕为笑]", "<sprite=3>" },
        {"[笑]", "<sprite=4>" },
        {"[开心]", "<sprite=5>" },
        {"[冷汗]", "<sprite=6>" },
        {"[狂笑]", "<sprite=7>" },
        {"[眨眼]", "<sprite=8>" },
        {"[愉快]", "<sprite=9>" },
        {"[吐舌头]", "<sprite=10>" },
        {"[酷]", "<sprite=11>" },
        {"[色]", "<sprite=12>" },
        {"[接吻]", "<sprite=13>" },
        {"[噘嘴]", "<sprite=14>" },
        {"[亲亲]", "<sprite=15>" },
        {"[害羞]", "<sprite=16>" },
        {"[大笑]", "<sprite=17>" },
        {"[微笑]", "<sprite=18>" },
        {"[抱抱]", "<sprite=19>" },
        {"[天使]", "<sprite=20>" },
        {"[疑惑]", "<sprite=21>" },
        {"[呵呵]", "<sprite=22>" },
        {"[无奈]", "<sprite=23>" },
        {"[面无表情]", "<sprite=24>" },
        {"[白眼]", "<sprite=25>" },
        {"[得意]", "<sprite=26>" },
        {"[委屈]", "<sprite=27>" },
        {"[焦虑]", "<sprite=28>" },
        {"[哦]", "<sprite=29>" },
        {"[闭嘴]", "<sprite=30>" },
        {"[哦哦]", "<sprite=31>" },
        {"[打哈欠]", "<sprite=32>" },
        {"[愁]", "<sprite=33>" },
        {"[睡觉]", "<sprite=34>" },
        {"[悠闲]", "<sprite=35>" },
        {"[文学]", "<sprite=36>" },
        {"[俏皮]", "<sprite=37>" },
        {"[捣蛋]", "<sprite=38>" },
        {"[调皮]", "<sprite=39>" },
        {"[悔恨]", "<sprite=40>" },
        {"[紧张]", "<sprite=41>" },
        {"[无语]", "<sprite=42>" },
        {"[汗]", "<sprite=43>" },
        {"[不开心]", "<sprite=44>" },
        {"[呸]", "<sprite=45>" },
        {"[苦恼]", "<sprite=46>" },
        {"[倒脸]", "<sprite=47>" },
        {"[生病]", "<sprite=48>" },
        {"[发烧]", "<sprite=49>" },
        {"[抗揍]", "<sprite=50>" },
        {"[爱钱]", "<sprite=51>" },
        {"[吃惊]", "<sprite=52>" },
        {"[失望]", "<sprite=53>" },
        {"[撇嘴]", "<sprite=54>" },
        {"[生气]", "<sprite=55>" },
        {"[眼泪]", "<sprite=56>" },
        {"[流泪]", "<sprite=57>" },
        {"[困惑]", "<sprite=58>" },
        {"[震惊]", "<sprite=59>" },
        {"[发呆]", "<sprite=60>" },
        {"[忧愁]", "<sprite=61>" },
        {"[呲牙]", "<sprite=62>" },
        {"[尴尬]", "<sprite=63>" },
        {"[惊恐]", "<sprite=64>" },
        {"[红脸]", "<sprite=65>" },
        {"[晕]", "<sprite=66>" },
        {"[发怒]", "<sprite=67>" },
        {"[心烦]", "<sprite=68>" },
        {"[恶魔]", "<sprite=69>" },
        {"[鬼魂]", "<sprite=70>" },
        {"[红唇]", "<sprite=71>" },
        {"[信封]", "<sprite=72>" },
        {"[睡觉声]", "<sprite=73>" },
    };
}
