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
        // Common's config tables (Common.Config) name their file by these; they are in CommonData.
        Conf = TB_COMMON,
        Const = TB_COMMON,
        Static = TB_COMMON,
    }
}
