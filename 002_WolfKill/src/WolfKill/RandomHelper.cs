namespace WolfKill
{
    /// <summary>Random whole numbers for the game's pages: Get(max) in [0, max), Get(min, max) in [min, max).</summary>
    public static class RandomHelper
    {
        private static readonly System.Random Random = new System.Random();

        public static int Get(int max) => Get(0, max);

        public static int Get(int min, int max) => max <= min ? min : Random.Next(min, max);
    }
}
