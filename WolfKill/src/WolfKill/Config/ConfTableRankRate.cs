/*
 * Turns rows of the conf_TableRankRate table into objects carrying one string and sixteen
 * integers. Each static accessor forwards to ConfigHelper with the table kind, confName and
 * Create. Create reads the 17 columns by position and treats only column 1 as text.
 */
using System;
using System.Collections.Generic;
namespace WolfKill.Config
{
    public class ConfTableRankRate
    {
        public readonly int sn;
public readonly string rating;
/// <summary>
/// The rateIn fields take columns 2 to 9, in the order declared here.
/// </summary>
public readonly int rateInGame6;
public readonly int rateInGame9;
public readonly int rateInGame10;
public readonly int rateInGame12;
public readonly int rateInGameChampion;
public readonly int rateInGameChampion12;
public readonly int rateInChampion;
public readonly int rateInChampion12;
/// <summary>
/// The time fields take columns 10 to 16, with timeCompress coming from column 14.
/// </summary>
public readonly int timeGame6;
public readonly int timeGame9;
public readonly int timeGame10;
public readonly int timeGame12;
public readonly int timeCompress;
/// <summary>
/// Nothing in this class checks that timeGameMin is not greater than timeGameMax; both are stored
/// as read.
/// </summary>
public readonly int timeGameMin;
public readonly int timeGameMax;
        /// <summary>
        /// This is an expression-bodied property, so every read calls GetArrayList again instead of
        /// holding a list in this class.
        /// </summary>
        public static List<ConfTableRankRate> array => ConfigHelper<ConfTableRankRate>.GetArrayList(SqliteDriver.EDataTableType.table, confName, Create);
        public ConfTableRankRate()
        {
        }
        /// <summary>
        /// Fifteen int parameters follow rating in a row, so a slip between them still compiles.
        /// The order here must stay identical to the call in Create.
        /// </summary>
        public ConfTableRankRate(int sn, string rating, int rateInGame6, int rateInGame9, int rateInGame10, int rateInGame12, int rateInGameChampion, int rateInGameChampion12, int rateInChampion, int rateInChampion12, int timeGame6, int timeGame9, int timeGame10, int timeGame12, int timeCompress, int timeGameMin, int timeGameMax)
        {
            this.sn = sn;
this.rating = rating;
this.rateInGame6 = rateInGame6;
this.rateInGame9 = rateInGame9;
this.rateInGame10 = rateInGame10;
this.rateInGame12 = rateInGame12;
this.rateInGameChampion = rateInGameChampion;
this.rateInGameChampion12 = rateInGameChampion12;
this.rateInChampion = rateInChampion;
this.rateInChampion12 = rateInChampion12;
this.timeGame6 = timeGame6;
this.timeGame9 = timeGame9;
this.timeGame10 = timeGame10;
this.timeGame12 = timeGame12;
this.timeCompress = timeCompress;
this.timeGameMin = timeGameMin;
this.timeGameMax = timeGameMax;
        }
        public static bool GetConfig(int id, out ConfTableRankRate config)
        {
            return ConfigHelper<ConfTableRankRate>.GetConfig(SqliteDriver.EDataTableType.table, id, confName, Create, out config);
        }
        public static ConfTableRankRate Get(int id)
        {
            return ConfigHelper<ConfTableRankRate>.Get(SqliteDriver.EDataTableType.table, id, confName, Create);
        }
        public static void ForEach(Action<ConfTableRankRate> action)
        {
            ConfigHelper<ConfTableRankRate>.ForEach(SqliteDriver.EDataTableType.table, action, confName, Create);
        }
        public static bool GetConfigByCondition(string condition, out List<ConfTableRankRate> res)
        {
            return ConfigHelper<ConfTableRankRate>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfTableRankRate res)
        {
            return ConfigHelper<ConfTableRankRate>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        /// <summary>
        /// Reads by ordinal: column 0 goes to sn, 1 to rating, 5 to rateInGame12 and 13 to
        /// timeGame12. The row's column order must match these positions.
        /// </summary>
        public static ConfTableRankRate Create(SqliteDriver.DataTable reader)
        {
            int __sn = reader.GetInt32(0); 
string __rating = reader.GetString(1); 
int __rateInGame6 = reader.GetInt32(2); 
int __rateInGame9 = reader.GetInt32(3); 
int __rateInGame10 = reader.GetInt32(4); 
int __rateInGame12 = reader.GetInt32(5); 
int __rateInGameChampion = reader.GetInt32(6); 
int __rateInGameChampion12 = reader.GetInt32(7); 
int __rateInChampion = reader.GetInt32(8); 
int __rateInChampion12 = reader.GetInt32(9); 
int __timeGame6 = reader.GetInt32(10); 
int __timeGame9 = reader.GetInt32(11); 
int __timeGame10 = reader.GetInt32(12); 
int __timeGame12 = reader.GetInt32(13); 
int __timeCompress = reader.GetInt32(14); 
int __timeGameMin = reader.GetInt32(15); 
int __timeGameMax = reader.GetInt32(16); 
            return new ConfTableRankRate(__sn, __rating, __rateInGame6, __rateInGame9, __rateInGame10, __rateInGame12, __rateInGameChampion, __rateInGameChampion12, __rateInChampion, __rateInChampion12, __timeGame6, __timeGame9, __timeGame10, __timeGame12, __timeCompress, __timeGameMin, __timeGameMax);
        }
    	/// <summary>
    	/// Mutable static that every helper call in this class reads as the table name.
    	/// </summary>
    	public static string confName = "conf_TableRankRate";
    }
}
