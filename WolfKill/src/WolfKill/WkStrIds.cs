// Rows of the client's string table (conf_StrDictionary, read by WkStrHelper.GetSafeStr) that the
// pages name instead of a number. The data file holds no rows for them, so these are this client's
// own numbers, outside the rows the code names by number (1018xxxx, 1019xxxx); GetSafeStr answers
// a missing row with its "unknown text [id]".

namespace WolfKill
{
    public enum eTxtStrID
    {
        CommLeaderboard = 20000001,
        DeluxeRoom_GradeDescTitle,
        DeluxeRoom_GradeDescTitle1,
        DeluxeRoom_GradeDescTitle2,
        DeluxeRoom_GradeDesc1,
        DeluxeRoom_GradeDesc1_Tip,
        DeluxeRoom_GradeDesc2,
        DeluxeRoom_GradeBot,
        Delexe_StarGrade_0,
        Delexe_StarGrade_1,
        Delexe_StarGrade_2,
        Delexe_StarGrade_3,
        Delexe_StarGrade_4,
        Delexe_StarGrade_5,
        Delexe_StarGrade_6,
        Delexe_StarGrade_7,
        Delexe_StarGrade_8,
        Delexe_StarGrade_9,
        Delexe_Intergration_0,
        Delexe_Intergration_1,
        Delexe_Intergration_2,
        Delexe_Intergration_3,
        Delexe_Intergration_4,
        Delexe_Intergration_5,
        Delexe_Intergration_6,
        Delexe_Intergration_7,
        Delexe_Intergration_8,
        Delexe_Intergration_9,
    }

    /// <summary>The tournament's sign-up and revive texts.</summary>
    public enum ClientStringID
    {
        STRID_JBS_SIGN_TITLE_TIPS = 20000101,
        STRID_JBS_REVIVE_TIPS1,
        STRID_JBS_REVIVE_TIPS2,
    }

    /// <summary>The waiting texts of the loading dialog.</summary>
    public enum ELangMsg
    {
        LangMsg_请求 = 20000201,
    }
}
