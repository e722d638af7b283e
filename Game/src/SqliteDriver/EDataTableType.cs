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

        // The names WolfKill's config classes read its tables under: all of them are in
        // WolfKillData.bytes, the one file WolfKillGame opens (as WolfKill).
        table = WolfKill,
        Data = WolfKill,
        AssetBundle = WolfKill,
        BUILDIN = WolfKill,
        EDataTableType_Lite = WolfKill,
        eTable_TableRoleSkillConf = WolfKill,
        // Common's config tables (Common.Config) name their file by these; they are in CommonData.
        Conf = TB_COMMON,
        Const = TB_COMMON,
        Static = TB_COMMON,
    }
}
