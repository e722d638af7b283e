namespace SqliteDriver
{
    /// <summary>
    /// The data files that SqliteManager keeps one helper for: the common and hall tables that
    /// ILCodeMain opens, and WolfKill's own.
    /// </summary>
    public enum EDataTableType
    {
        TB_COMMON,
        TB_HALL,
        WolfKill,
    }
}
