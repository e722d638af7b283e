/*
 * Wraps the three integer columns of the conf_TableActivityDailyMain table in an immutable object;
 * all static lookups forward to ConfigHelper with EDataTableType.Data, confName and Create.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill
{
	namespace Config
	{
		public class ConfTableActivityDailyMain
		{
			public readonly int    sn;	///活动ID
			/// <summary>
			/// Declared int, not string, and filled with GetInt32 from column 1.
			/// </summary>
			public readonly int    desc;	///活动描述
			/// <summary>
			/// Kept as a plain int with no conversion; any interpretation of the value is left to
			/// the code that reads it.
			/// </summary>
			public readonly int    themeColor;	///主题色色值，十六进制

			public static string confName = "conf_TableActivityDailyMain";

			public static List<ConfTableActivityDailyMain> array
			{
				get
				{
					// Goes through GetArrayList on every access.
					return ConfigHelper<ConfTableActivityDailyMain>.GetArrayList(EDataTableType.Data, confName, Create);
				}
			}

			public ConfTableActivityDailyMain()
			{
			}

			public ConfTableActivityDailyMain(               
				int    sn,
				int    desc,
				int    themeColor     
			)
			{
				this.sn = sn;
				this.desc = desc;
				this.themeColor = themeColor;
			}

			//////////////////////////////////////////////////////////////////////
			// per class functions
			//////////////////////////////////////////////////////////////////////
			#region per class functions

			public static bool GetConfig(int id, out ConfTableActivityDailyMain config)
			{
				return ConfigHelper<ConfTableActivityDailyMain>.GetConfig(EDataTableType.Data, id, confName, Create, out config);
			}

			/// <summary>
			/// Returns the row itself, whereas GetConfig returns a bool and the row through out.
			/// </summary>
			public static ConfTableActivityDailyMain Get(int id)
			{
				return ConfigHelper<ConfTableActivityDailyMain>.Get(EDataTableType.Data, id, confName, Create);
			}

			public static void ForEach(System.Action<ConfTableActivityDailyMain> action)
			{
				ConfigHelper<ConfTableActivityDailyMain>.ForEach(EDataTableType.Data, action, confName, Create);
			}

			public static bool GetConfigByCondition(string condition, out List<ConfTableActivityDailyMain> res)
			{
				return ConfigHelper<ConfTableActivityDailyMain>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}

			public static bool GetConfigByCondition(string condition, out ConfTableActivityDailyMain res)
			{
				return ConfigHelper<ConfTableActivityDailyMain>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}
			#endregion //! per class functions

			//////////////////////////////////////////////////////////////////////
			// helper functions
			//////////////////////////////////////////////////////////////////////
			#region helper functions

			public static ConfTableActivityDailyMain Create(DataTable reader)
			{
				// Columns 0, 1 and 2 are all read with GetInt32, so the table must keep these
				// three integer columns in this order.
				int sn = reader.GetInt32(0);;
				int desc = reader.GetInt32(1);;
				int themeColor = reader.GetInt32(2);;
				return new ConfTableActivityDailyMain(sn,desc,themeColor);
			}
			#endregion //! helper functions
		} //! class ConfTableActivityDailyMain
	} //! namespace Config
} //! namespace WolfKill
