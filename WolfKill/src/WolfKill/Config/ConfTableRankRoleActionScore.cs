/*
 * Maps rows of the conf_TableRankRoleActionScore table, 18 columns wide, to objects of seventeen
 * integers and one integer array. Create reads the row by position and decodes only column 2,
 * roleId, from JSON. Every static accessor passes Create, confName and the table kind to
 * ConfigHelper, which does the reading.
 */
using System;
using System.Collections.Generic;
namespace WolfKill.Config
{
    public class ConfTableRankRoleActionScore
    {
        public readonly int sn;
public readonly int logicType;
/// <summary>
/// The only array field. Its reference is stored as given, so its elements stay writable even
/// though the field is readonly.
/// </summary>
public readonly int[] roleId;
public readonly int roleSkillId;
public readonly int aimParam;
public readonly int targetRoleId;
/// <summary>
/// The scoreInGame fields come from columns 6 to 10, for 4, 6, 9, 10 and 12 in that order.
/// </summary>
public readonly int scoreInGame4;
public readonly int scoreInGame6;
public readonly int scoreInGame9;
public readonly int scoreInGame10;
public readonly int scoreInGame12;
/// <summary>
/// Kept as a plain integer read from column 11, and nothing in this class uses it to filter rows.
/// </summary>
public readonly int isuse;
public readonly int scoreType;
/// <summary>
/// The limitInGame fields take the last five columns, 13 to 17, in the same 4, 6, 9, 10, 12 order
/// as the scores.
/// </summary>
public readonly int limitInGame4;
public readonly int limitInGame6;
public readonly int limitInGame9;
public readonly int limitInGame10;
public readonly int limitInGame12;
        public static List<ConfTableRankRoleActionScore> array => ConfigHelper<ConfTableRankRoleActionScore>.GetArrayList(SqliteDriver.EDataTableType.table, confName, Create);
        /// <summary>
        /// Integer fields stay at 0 and roleId stays null.
        /// </summary>
        public ConfTableRankRoleActionScore()
        {
        }
        /// <summary>
        /// Every parameter except roleId is int, so swapping two integer arguments compiles without
        /// error. Keep this order identical to the call in Create.
        /// </summary>
        public ConfTableRankRoleActionScore(int sn, int logicType, int[] roleId, int roleSkillId, int aimParam, int targetRoleId, int scoreInGame4, int scoreInGame6, int scoreInGame9, int scoreInGame10, int scoreInGame12, int isuse, int scoreType, int limitInGame4, int limitInGame6, int limitInGame9, int limitInGame10, int limitInGame12)
        {
            this.sn = sn;
this.logicType = logicType;
this.roleId = roleId;
this.roleSkillId = roleSkillId;
this.aimParam = aimParam;
this.targetRoleId = targetRoleId;
this.scoreInGame4 = scoreInGame4;
this.scoreInGame6 = scoreInGame6;
this.scoreInGame9 = scoreInGame9;
this.scoreInGame10 = scoreInGame10;
this.scoreInGame12 = scoreInGame12;
this.isuse = isuse;
this.scoreType = scoreType;
this.limitInGame4 = limitInGame4;
this.limitInGame6 = limitInGame6;
this.limitInGame9 = limitInGame9;
this.limitInGame10 = limitInGame10;
this.limitInGame12 = limitInGame12;
        }
        public static bool GetConfig(int id, out ConfTableRankRoleActionScore config)
        {
            return ConfigHelper<ConfTableRankRoleActionScore>.GetConfig(SqliteDriver.EDataTableType.table, id, confName, Create, out config);
        }
        public static ConfTableRankRoleActionScore Get(int id)
        {
            return ConfigHelper<ConfTableRankRoleActionScore>.Get(SqliteDriver.EDataTableType.table, id, confName, Create);
        }
        public static void ForEach(Action<ConfTableRankRoleActionScore> action)
        {
            ConfigHelper<ConfTableRankRoleActionScore>.ForEach(SqliteDriver.EDataTableType.table, action, confName, Create);
        }
        public static bool GetConfigByCondition(string condition, out List<ConfTableRankRoleActionScore> res)
        {
            return ConfigHelper<ConfTableRankRoleActionScore>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfTableRankRoleActionScore res)
        {
            return ConfigHelper<ConfTableRankRoleActionScore>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static ConfTableRankRoleActionScore Create(SqliteDriver.DataTable reader)
        {
            int __sn = reader.GetInt32(0); 
int __logicType = reader.GetInt32(1); 
// The object from GetArrayData is cast to int[]. Any other type throws InvalidCastException and
// stops this row from being built.
int[] __roleId = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 2, (int)SqliteDriver.DBType.JSON); 
int __roleSkillId = reader.GetInt32(3); 
int __aimParam = reader.GetInt32(4); 
int __targetRoleId = reader.GetInt32(5); 
int __scoreInGame4 = reader.GetInt32(6); 
int __scoreInGame6 = reader.GetInt32(7); 
int __scoreInGame9 = reader.GetInt32(8); 
int __scoreInGame10 = reader.GetInt32(9); 
int __scoreInGame12 = reader.GetInt32(10); 
int __isuse = reader.GetInt32(11); 
int __scoreType = reader.GetInt32(12); 
int __limitInGame4 = reader.GetInt32(13); 
int __limitInGame6 = reader.GetInt32(14); 
int __limitInGame9 = reader.GetInt32(15); 
int __limitInGame10 = reader.GetInt32(16); 
int __limitInGame12 = reader.GetInt32(17); 
            return new ConfTableRankRoleActionScore(__sn, __logicType, __roleId, __roleSkillId, __aimParam, __targetRoleId, __scoreInGame4, __scoreInGame6, __scoreInGame9, __scoreInGame10, __scoreInGame12, __isuse, __scoreType, __limitInGame4, __limitInGame6, __limitInGame9, __limitInGame10, __limitInGame12);
        }
    	/// <summary>
    	/// Mutable static used as the table name by every helper call above.
    	/// </summary>
    	public static string confName = "conf_TableRankRoleActionScore";
    }
}
