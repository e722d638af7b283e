/*
 * Loads rows of the conf_TableRankAward table into objects with two integers and four integer
 * arrays. Create reads sn and level directly and decodes columns 2 to 5 from JSON into int[]
 * through SqliteUtil.GetArrayData. The static accessors pass Create, confName and the table kind
 * to ConfigHelper, which performs the reads.
 */
using System;
using System.Collections.Generic;
namespace WolfKill.Config
{
    public class ConfTableRankAward
    {
        public readonly int sn;
public readonly int level;
/// <summary>
/// The four arrays are separate objects, and nothing in this class requires them to have equal
/// lengths.
/// </summary>
public readonly int[] awardType;
public readonly int[] awardId;
public readonly int[] awardNum;
public readonly int[] awardTimeUnit;
        public static List<ConfTableRankAward> array => ConfigHelper<ConfTableRankAward>.GetArrayList(SqliteDriver.EDataTableType.table, confName, Create);
        public ConfTableRankAward()
        {
        }
        /// <summary>
        /// Stores the array references as given. Readonly blocks reassigning a field but not
        /// changing its elements, and such a change is seen by every holder of this instance.
        /// </summary>
        public ConfTableRankAward(int sn, int level, int[] awardType, int[] awardId, int[] awardNum, int[] awardTimeUnit)
        {
            this.sn = sn;
this.level = level;
this.awardType = awardType;
this.awardId = awardId;
this.awardNum = awardNum;
this.awardTimeUnit = awardTimeUnit;
        }
        public static bool GetConfig(int id, out ConfTableRankAward config)
        {
            return ConfigHelper<ConfTableRankAward>.GetConfig(SqliteDriver.EDataTableType.table, id, confName, Create, out config);
        }
        public static ConfTableRankAward Get(int id)
        {
            return ConfigHelper<ConfTableRankAward>.Get(SqliteDriver.EDataTableType.table, id, confName, Create);
        }
        public static void ForEach(Action<ConfTableRankAward> action)
        {
            ConfigHelper<ConfTableRankAward>.ForEach(SqliteDriver.EDataTableType.table, action, confName, Create);
        }
        public static bool GetConfigByCondition(string condition, out List<ConfTableRankAward> res)
        {
            return ConfigHelper<ConfTableRankAward>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfTableRankAward res)
        {
            return ConfigHelper<ConfTableRankAward>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static ConfTableRankAward Create(SqliteDriver.DataTable reader)
        {
            int __sn = reader.GetInt32(0); 
int __level = reader.GetInt32(1); 
// The object GetArrayData returns is cast to int[]. If it is any other type, the cast throws
// InvalidCastException and no instance is built.
int[] __awardType = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 2, (int)SqliteDriver.DBType.JSON); 
int[] __awardId = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 3, (int)SqliteDriver.DBType.JSON); 
int[] __awardNum = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 4, (int)SqliteDriver.DBType.JSON); 
int[] __awardTimeUnit = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 5, (int)SqliteDriver.DBType.JSON); 
            return new ConfTableRankAward(__sn, __level, __awardType, __awardId, __awardNum, __awardTimeUnit);
        }
    	/// <summary>
    	/// Mutable static, and every helper call in this class reads its current value.
    	/// </summary>
    	public static string confName = "conf_TableRankAward";
    }
}
