/*
 * Maps each row of the conf_TableRankBase table, 17 columns wide, to an object of fifteen integers
 * and two strings. ConfigHelper performs the reads for every static accessor and receives the
 * table kind, confName and Create. Create converts one row at a time by fixed column positions.
 */
using System;
using System.Collections.Generic;
namespace WolfKill.Config
{
    public class ConfTableRankBase
    {
        public readonly int sn;
/// <summary>
/// Comes from column 1, one of only two text columns; the other is levelicon at column 8.
/// </summary>
public readonly string rating;
public readonly int score;
public readonly int difference;
public readonly int inherit;
public readonly int level;
public readonly int rank_level;
public readonly int rating_level;
public readonly string levelicon;
public readonly int max_star;
public readonly int season;
public readonly int max;
/// <summary>
/// The five protect fields come from columns 12 to 16 in the order protect4, protect6, protect9,
/// protect10, protect12.
/// </summary>
public readonly int protect4;
public readonly int protect6;
public readonly int protect9;
public readonly int protect10;
public readonly int protect12;
        public static List<ConfTableRankBase> array => ConfigHelper<ConfTableRankBase>.GetArrayList(SqliteDriver.EDataTableType.table, confName, Create);
        /// <summary>
        /// Leaves all integers at 0 and both strings null. They cannot be set later because they
        /// are readonly.
        /// </summary>
        public ConfTableRankBase()
        {
        }
        /// <summary>
        /// Parameters are positional and mostly int, so swapping two integer arguments compiles but
        /// stores values in the wrong fields. Keep this order in step with Create.
        /// </summary>
        public ConfTableRankBase(int sn, string rating, int score, int difference, int inherit, int level, int rank_level, int rating_level, string levelicon, int max_star, int season, int max, int protect4, int protect6, int protect9, int protect10, int protect12)
        {
            this.sn = sn;
this.rating = rating;
this.score = score;
this.difference = difference;
this.inherit = inherit;
this.level = level;
this.rank_level = rank_level;
this.rating_level = rating_level;
this.levelicon = levelicon;
this.max_star = max_star;
this.season = season;
this.max = max;
this.protect4 = protect4;
this.protect6 = protect6;
this.protect9 = protect9;
this.protect10 = protect10;
this.protect12 = protect12;
        }
        public static bool GetConfig(int id, out ConfTableRankBase config)
        {
            return ConfigHelper<ConfTableRankBase>.GetConfig(SqliteDriver.EDataTableType.table, id, confName, Create, out config);
        }
        public static ConfTableRankBase Get(int id)
        {
            return ConfigHelper<ConfTableRankBase>.Get(SqliteDriver.EDataTableType.table, id, confName, Create);
        }
        public static void ForEach(Action<ConfTableRankBase> action)
        {
            ConfigHelper<ConfTableRankBase>.ForEach(SqliteDriver.EDataTableType.table, action, confName, Create);
        }
        public static bool GetConfigByCondition(string condition, out List<ConfTableRankBase> res)
        {
            return ConfigHelper<ConfTableRankBase>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfTableRankBase res)
        {
            return ConfigHelper<ConfTableRankBase>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        /// <summary>
        /// Create reads by ordinal (0 sn, 1 rating, 2 score, up to 16 protect12), so it depends on
        /// the row's column order matching these indices.
        /// </summary>
        public static ConfTableRankBase Create(SqliteDriver.DataTable reader)
        {
            int __sn = reader.GetInt32(0); 
string __rating = reader.GetString(1); 
int __score = reader.GetInt32(2); 
int __difference = reader.GetInt32(3); 
int __inherit = reader.GetInt32(4); 
int __level = reader.GetInt32(5); 
int __rank_level = reader.GetInt32(6); 
int __rating_level = reader.GetInt32(7); 
string __levelicon = reader.GetString(8); 
int __max_star = reader.GetInt32(9); 
int __season = reader.GetInt32(10); 
int __max = reader.GetInt32(11); 
int __protect4 = reader.GetInt32(12); 
int __protect6 = reader.GetInt32(13); 
int __protect9 = reader.GetInt32(14); 
int __protect10 = reader.GetInt32(15); 
int __protect12 = reader.GetInt32(16); 
            return new ConfTableRankBase(__sn, __rating, __score, __difference, __inherit, __level, __rank_level, __rating_level, __levelicon, __max_star, __season, __max, __protect4, __protect6, __protect9, __protect10, __protect12);
        }
    	/// <summary>
    	/// Static and assignable; changing it points every lookup here at another table.
    	/// </summary>
    	public static string confName = "conf_TableRankBase";
    }
}
