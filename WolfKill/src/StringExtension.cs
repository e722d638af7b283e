/// <summary>A reply's number sent as text, read as a whole number (0 when it is none).</summary>
public static class StringExtension
{
    public static int ToInt32(this string text)
    {
        return int.TryParse(text, out int value) ? value : 0;
    }
}
