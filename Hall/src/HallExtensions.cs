using System;

/// <summary>An array's ForEach, as the hall's avatar code calls it on the config's id lists.</summary>
public static class HallExtensions
{
    public static void ForEach<T>(this T[] array, Action<T> action) => Array.ForEach(array, action);
}
