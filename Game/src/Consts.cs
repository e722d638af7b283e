using System.Text.RegularExpressions;
/// <summary>
/// 常量.
/// </summary>
public class Consts
{
	public static readonly char TagSplitChar = ' ';
	/// <summary>
	/// Matches 1–4 non-whitespace characters in square brackets, e.g. "[ab]".
	/// </summary>
	private static readonly string _tagRegexStr = @"(\[\S{1,4}\])";
    /// <summary> XML本地文本标签正则式 </summary>
    public static readonly Regex TagRegex = new Regex(_tagRegexStr);
}
