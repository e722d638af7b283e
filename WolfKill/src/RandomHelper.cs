/// <summary>Random whole numbers for the game's debug and effect timing.</summary>
public static class RandomHelper
{
    private static readonly System.Random random = new System.Random();

    /// <summary>A number from min up to, not including, max.</summary>
    public static int Get(int min, int max)
    {
        return random.Next(min, max);
    }

    /// <summary>An index below count.</summary>
    public static int Get(int count)
    {
        return random.Next(count);
    }
}
