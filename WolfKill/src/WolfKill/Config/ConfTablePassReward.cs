/*
 * Builds objects from rows of the conf_TablePassReward table, each holding five integers taken
 * from columns 0 to 4. The static lookups, enumeration and condition queries all forward to
 * ConfigHelper with the table kind, confName and Create. The helper does the query work, and
 * Create builds one instance per row.
 */
using System;
using System.Collections.Generic;
namespace WolfKill.Config
{
    public class ConfTablePassReward
    {
        public readonly int sn;
public readonly int passFreePackage;
public readonly int passLevel;
public readonly int passFreeReward;
public readonly int passPayReward;
        public static List<ConfTablePassReward> array => ConfigHelper<ConfTablePassReward>.GetArrayList(SqliteDriver.EDataTableType.table, confName, Create);
        /// <summary>
        /// Leaves every field at 0, and the readonly fields cannot be filled in afterwards.
        /// </summary>
        public ConfTablePassReward()
        {
        }
        /// <summary>
        /// All five parameters are int, so the compiler cannot catch a swapped argument. Create
        /// must pass them in exactly this order.
        /// </summary>
        public ConfTablePassReward(int sn, int passFreePackage, int passLevel, int passFreeReward, int passPayReward)
        {
            this.sn = sn;
this.passFreePackage = passFreePackage;
this.passLevel = passLevel;
this.passFreeReward = passFreeReward;
this.passPayReward = passPayReward;
        }
        public static bool GetConfig(int id, out ConfTablePassReward config)
        {
            return ConfigHelper<ConfTablePassReward>.GetConfig(SqliteDriver.EDataTableType.table, id, confName, Create, out config);
        }
        public static ConfTablePassReward Get(int id)
        {
            return ConfigHelper<ConfTablePassReward>.Get(SqliteDriver.EDataTableType.table, id, confName, Create);
        }
        public static void ForEach(Action<ConfTablePassReward> action)
        {
            ConfigHelper<ConfTablePassReward>.ForEach(SqliteDriver.EDataTableType.table, action, confName, Create);
        }
        public static bool GetConfigByCondition(string condition, out List<ConfTablePassReward> res)
        {
            return ConfigHelper<ConfTablePassReward>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfTablePassReward res)
        {
            return ConfigHelper<ConfTablePassReward>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        /// <summary>
        /// Column position decides the field. A row holding 7, 1, 3, 100, 200 becomes sn 7,
        /// passFreePackage 1, passLevel 3, passFreeReward 100 and passPayReward 200.
        /// </summary>
        public static ConfTablePassReward Create(SqliteDriver.DataTable reader)
        {
            int __sn = reader.GetInt32(0); 
int __passFreePackage = reader.GetInt32(1); 
int __passLevel = reader.GetInt32(2); 
int __passFreeReward = reader.GetInt32(3); 
int __passPayReward = reader.GetInt32(4); 
            return new ConfTablePassReward(__sn, __passFreePackage, __passLevel, __passFreeReward, __passPayReward);
        }
    	/// <summary>
    	/// Every helper call here uses it. It is a mutable static, so changing it affects all later
    	/// lookups.
    	/// </summary>
    	public static string confName = "conf_TablePassReward";
    }
}
