/*
 * Builds objects from rows of the conf_TableRankStar table, with seven integers, three strings and
 * one integer array read from eleven columns. Create reads the columns by position and decodes the
 * last one, star, from JSON. Every static accessor hands Create, confName and the table kind to
 * ConfigHelper.
 */
using System;
using System.Collections.Generic;
namespace WolfKill.Config
{
    public class ConfTableRankStar
    {
        public readonly int sn;
public readonly string rating;
public readonly string animName;
public readonly int rank_level;
public readonly int score;
public readonly int difference;
public readonly int limit;
public readonly int rating_level;
public readonly string levelicon;
public readonly int rank_star;
/// <summary>
/// Stored by reference from column 10. Readonly prevents reassignment but not edits to its
/// elements.
/// </summary>
public readonly int[] star;
        public static List<ConfTableRankStar> array => ConfigHelper<ConfTableRankStar>.GetArrayList(SqliteDriver.EDataTableType.table, confName, Create);
        public ConfTableRankStar()
        {
        }
        /// <summary>
        /// The three strings are the second, third and ninth arguments, mixed in among integers. A
        /// swap among same-typed arguments still compiles, so this order must match Create.
        /// </summary>
        public ConfTableRankStar(int sn, string rating, string animName, int rank_level, int score, int difference, int limit, int rating_level, string levelicon, int rank_star, int[] star)
        {
            this.sn = sn;
this.rating = rating;
this.animName = animName;
this.rank_level = rank_level;
this.score = score;
this.difference = difference;
this.limit = limit;
this.rating_level = rating_level;
this.levelicon = levelicon;
this.rank_star = rank_star;
this.star = star;
        }
        public static bool GetConfig(int id, out ConfTableRankStar config)
        {
            return ConfigHelper<ConfTableRankStar>.GetConfig(SqliteDriver.EDataTableType.table, id, confName, Create, out config);
        }
        public static ConfTableRankStar Get(int id)
        {
            return ConfigHelper<ConfTableRankStar>.Get(SqliteDriver.EDataTableType.table, id, confName, Create);
        }
        public static void ForEach(Action<ConfTableRankStar> action)
        {
            ConfigHelper<ConfTableRankStar>.ForEach(SqliteDriver.EDataTableType.table, action, confName, Create);
        }
        public static bool GetConfigByCondition(string condition, out List<ConfTableRankStar> res)
        {
            return ConfigHelper<ConfTableRankStar>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        public static bool GetConfigByCondition(string condition, out ConfTableRankStar res)
        {
            return ConfigHelper<ConfTableRankStar>.GetConfigByCondition(SqliteDriver.EDataTableType.table, confName, condition, Create, out res);
        }
        /// <summary>
        /// Ordinals must follow the table: 1 rating, 2 animName and 8 levelicon are text. Column 10
        /// is a JSON array cast to int[], which throws InvalidCastException if another type comes
        /// back.
        /// </summary>
        public static ConfTableRankStar Create(SqliteDriver.DataTable reader)
        {
            int __sn = reader.GetInt32(0); 
string __rating = reader.GetString(1); 
string __animName = reader.GetString(2); 
int __rank_level = reader.GetInt32(3); 
int __score = reader.GetInt32(4); 
int __difference = reader.GetInt32(5); 
int __limit = reader.GetInt32(6); 
int __rating_level = reader.GetInt32(7); 
string __levelicon = reader.GetString(8); 
int __rank_star = reader.GetInt32(9); 
int[] __star = (int[])SqliteDriver.SqliteUtil.GetArrayData(reader, 10, (int)SqliteDriver.DBType.JSON); 
            return new ConfTableRankStar(__sn, __rating, __animName, __rank_level, __score, __difference, __limit, __rating_level, __levelicon, __rank_star, __star);
        }
    	/// <summary>
    	/// Static and assignable, and all lookups here use its current value.
    	/// </summary>
    	public static string confName = "conf_TableRankStar";
    }
}
