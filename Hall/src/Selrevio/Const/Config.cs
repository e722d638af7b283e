namespace Selrevio.Const
{
    /// <summary>
    /// HostPos is const, so 2 is copied into callers at compile time, and any assembly using it
    /// must be rebuilt after a change.
    /// </summary>
    public static class Config
    {
        /// <summary> 选择主播的位置 </summary>
        public const int HostPos = 2;
    }
}
