using System.Globalization;

/// <summary>Number formatting for the game's texts.</summary>
public static class ExtensionLibs
{
    /// <summary>The number in the given .NET format ("F1" one decimal), with '.' as the point.</summary>
    public static string ToCString(float value, string format)
    {
        return value.ToString(format, CultureInfo.InvariantCulture);
    }
}
