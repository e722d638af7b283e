/*
 * Turns rows of the conf_TablePassMissionType table, read through SqliteDriver, into objects
 * holding three ints and one string. Each static accessor hands ConfigHelper the same table kind,
 * confName and the Create factory. The helper runs the read, and Create builds one instance per
 * row.
 */
using System;
using System.Collections.Generic;
namespace WolfKill.Config
{
    public class ConfTablePassMissionType
    {
        public readonly int sn;
public readonly int missionBasicID;
public readonly int missionType;
public readonly string missionContent;
        /// <summary>
        /// This is an expression-bodied property, so every read calls GetArrayList again.
        /// </summary>
        public static List<ConfTablePassMissionType> array => ConfigHelper<ConfTablePassMissionType>.GetArrayList(SqliteDriver.EDataTableType.table, confName, Create);
        public ConfTablePassMissionType()
        {
        }
        public ConfTablePassMissionType(int sn, int missionBasicID, int missionType, string missionContent)
        {
            this.sn = sn;
this.missionBasicID = missionBasicID;
this.missionType = missionType;
this.missionContent = missionContent;
        }
        public static bool GetConfig(int id, out ConfTablePassMissionType config)
        {
            return ConfigHelper<ConfTablePassMissionType>.GetConfig(SqliteDriver.EDataTableType.table, id, confName, Create, out config);
        }
        public static ConfTablePassMissionType Get(int id)
        {
            return ConfigHelper<ConfTablePassMissionType>.Get(SqliteDriver.EDataTableType.table, id, confName, Create);
        }
        public static void ForEach(Action<ConfTablePassMissionType> action)
        {
            ConfigHelper<ConfTablePassMissionType>.ForEach(SqliteDriver.EDataTableType.table, action, confName, Create);
        }
        public static bool GetConfigByCondition(string condition, out List<ConfTablePassMissionType> res)
        {
            return ConfigHelper<ConfTablePassMissionType>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfTablePassMissionType res)
        {
            return ConfigHelper<ConfTablePassMissionType>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        /// <summary>
        /// Reads by column position: 0 is sn, 1 missionBasicID, 2 missionType and 3 missionContent
        /// as text. Reordering the three integer columns would fill the wrong fields with no type
        /// error.
        /// </summary>
        public static ConfTablePassMissionType Create(SqliteDriver.DataTable reader)
        {
            int __sn = reader.GetInt32(0); 
int __missionBasicID = reader.GetInt32(1); 
int __missionType = reader.GetInt32(2); 
string __missionContent = reader.GetString(3); 
            return new ConfTablePassMissionType(__sn, __missionBasicID, __missionType, __missionContent);
        }
    	/// <summary>
    	/// It is static and not readonly, so assigning it sends every later lookup in this class to
    	/// another table.
    	/// </summary>
    	public static string confName = "conf_TablePassMissionType";
    }
}
