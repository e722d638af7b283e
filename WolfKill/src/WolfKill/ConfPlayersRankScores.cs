/*
 * Holds one row of the conf_PlayersRankScores table as an immutable object and offers static
 * lookups over that table. Every static member passes EDataTableType.Data, confName and the Create
 * factory to ConfigHelper, so Create is the only code that turns a row into fields. The order in
 * which Create reads columns must therefore match the table's column order.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill
{
	namespace Config
	{
		public class ConfPlayersRankScores
		{
			/// <summary>
			/// Only the eight-argument constructor assigns these readonly fields; an instance made
			/// with the parameterless constructor keeps 0 or null in each of them.
			/// </summary>
			public readonly int    id;
			public readonly string rating;
			public readonly int    score;
			public readonly int    difference;
			public readonly int    inherit;
			public readonly int    level;
			public readonly int    rank_level;
			public readonly int    rating_level;

			/// <summary>
			/// This field is not readonly and every accessor reads it at call time, so assigning it
			/// sends all later lookups of this class to a different table name.
			/// </summary>
			public static string confName = "conf_PlayersRankScores";

			public static List<ConfPlayersRankScores> array
			{
				get
				{
					// Each read of array calls GetArrayList again; keep the result in a local when
					// iterating rather than reading the property inside a loop.
					return ConfigHelper<ConfPlayersRankScores>.GetArrayList(EDataTableType.Data, confName, Create);
				}
			}

			public ConfPlayersRankScores()
			{
			}

			public ConfPlayersRankScores(               
				int    id,
				string rating,
				int    score,
				int    difference,
				int    inherit,
				int    level,
				int    rank_level,
				int    rating_level     
			)
			{
				this.id = id;
				this.rating = rating;
				this.score = score;
				this.difference = difference;
				this.inherit = inherit;
				this.level = level;
				this.rank_level = rank_level;
				this.rating_level = rating_level;
			}

			//////////////////////////////////////////////////////////////////////
			// per class functions
			//////////////////////////////////////////////////////////////////////
			#region per class functions

			public static bool GetConfig(int id, out ConfPlayersRankScores config)
			{
				return ConfigHelper<ConfPlayersRankScores>.GetConfig(EDataTableType.Data, id, confName, Create, out config);
			}

			/// <summary>
			/// Takes the same id as GetConfig but returns the row itself instead of a success flag;
			/// what comes back for an unknown id is up to ConfigHelper.Get.
			/// </summary>
			public static ConfPlayersRankScores Get(int id)
			{
				return ConfigHelper<ConfPlayersRankScores>.Get(EDataTableType.Data, id, confName, Create);
			}

			public static void ForEach(System.Action<ConfPlayersRankScores> action)
			{
				ConfigHelper<ConfPlayersRankScores>.ForEach(EDataTableType.Data, action, confName, Create);
			}

			public static bool GetConfigByCondition(string condition, out List<ConfPlayersRankScores> res)
			{
				return ConfigHelper<ConfPlayersRankScores>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}

			/// <summary>
			/// The compiler picks this overload or the list overload from the type of the out
			/// argument; the condition string is passed on unchanged in both.
			/// </summary>
			public static bool GetConfigByCondition(string condition, out ConfPlayersRankScores res)
			{
				return ConfigHelper<ConfPlayersRankScores>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}
			#endregion //! per class functions

			//////////////////////////////////////////////////////////////////////
			// helper functions
			//////////////////////////////////////////////////////////////////////
			#region helper functions

			public static ConfPlayersRankScores Create(DataTable reader)
			{
				// Columns are read by position 0 to 7 in constructor order, so inserting a table
				// column shifts every later index; a new column at 2 would make score receive what
				// is now difference.
				int id = reader.GetInt32(0);;
				string rating = reader.GetString(1);;
				int score = reader.GetInt32(2);;
				int difference = reader.GetInt32(3);;
				int inherit = reader.GetInt32(4);;
				int level = reader.GetInt32(5);;
				int rank_level = reader.GetInt32(6);;
				int rating_level = reader.GetInt32(7);;
				return new ConfPlayersRankScores(id,rating,score,difference,inherit,level,rank_level,rating_level);
			}
			#endregion //! helper functions
		} //! class ConfPlayersRankScores
	} //! namespace Config
} //! namespace WolfKill
