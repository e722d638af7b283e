/*
 * Maps rows of the conf_TableAchievementSpine table to immutable objects and offers static lookups
 * that forward to ConfigHelper with EDataTableType.Data, confName and the Create factory. Create
 * reads seven columns by position, five as strings and two as integers.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill
{
	namespace Config
	{
		public class ConfTableAchievementSpine
		{
			/// <summary>
			/// sn is read from column 0; whether it lines up with ConfTableAchievement.sn is not
			/// enforced anywhere in this class.
			/// </summary>
			public readonly int    sn;	///成就编号
			public readonly string achievementName;	///成就系统名称
			public readonly string spineName;	///资源名
			public readonly string startName;	///开始动画
			public readonly string idleName;	///循环动画
			public readonly string enterAudio;	///进场音效
			public readonly int    textId;	///描述ID

			/// <summary>
			/// Every lookup of this class reads this mutable name when it runs.
			/// </summary>
			public static string confName = "conf_TableAchievementSpine";

			public static List<ConfTableAchievementSpine> array
			{
				get
				{
					return ConfigHelper<ConfTableAchievementSpine>.GetArrayList(EDataTableType.Data, confName, Create);
				}
			}

			public ConfTableAchievementSpine()
			{
			}

			public ConfTableAchievementSpine(               
				int    sn,
				string achievementName,
				string spineName,
				string startName,
				string idleName,
				string enterAudio,
				int    textId     
			)
			{
				this.sn = sn;
				this.achievementName = achievementName;
				this.spineName = spineName;
				this.startName = startName;
				this.idleName = idleName;
				this.enterAudio = enterAudio;
				this.textId = textId;
			}

			//////////////////////////////////////////////////////////////////////
			// per class functions
			//////////////////////////////////////////////////////////////////////
			#region per class functions

			public static bool GetConfig(int id, out ConfTableAchievementSpine config)
			{
				return ConfigHelper<ConfTableAchievementSpine>.GetConfig(EDataTableType.Data, id, confName, Create, out config);
			}

			/// <summary>
			/// Returns the row directly; GetConfig performs the same id lookup but returns a bool
			/// and puts the row in an out parameter.
			/// </summary>
			public static ConfTableAchievementSpine Get(int id)
			{
				return ConfigHelper<ConfTableAchievementSpine>.Get(EDataTableType.Data, id, confName, Create);
			}

			public static void ForEach(System.Action<ConfTableAchievementSpine> action)
			{
				ConfigHelper<ConfTableAchievementSpine>.ForEach(EDataTableType.Data, action, confName, Create);
			}

			public static bool GetConfigByCondition(string condition, out List<ConfTableAchievementSpine> res)
			{
				return ConfigHelper<ConfTableAchievementSpine>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}

			public static bool GetConfigByCondition(string condition, out ConfTableAchievementSpine res)
			{
				return ConfigHelper<ConfTableAchievementSpine>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}
			#endregion //! per class functions

			//////////////////////////////////////////////////////////////////////
			// helper functions
			//////////////////////////////////////////////////////////////////////
			#region helper functions

			public static ConfTableAchievementSpine Create(DataTable reader)
			{
				// Positions 1 to 5 are all strings, so reordering those table columns causes no
				// read error, yet the fields silently exchange values; for example, with startName
				// and idleName swapped, each field would hold the other's value.
				int sn = reader.GetInt32(0);;
				string achievementName = reader.GetString(1);;
				string spineName = reader.GetString(2);;
				string startName = reader.GetString(3);;
				string idleName = reader.GetString(4);;
				string enterAudio = reader.GetString(5);;
				int textId = reader.GetInt32(6);;
				// The constructor arguments follow the read order exactly, from sn at position 0
				// to textId at position 6.
				return new ConfTableAchievementSpine(sn,achievementName,spineName,startName,idleName,enterAudio,textId);
			}
			#endregion //! helper functions
		} //! class ConfTableAchievementSpine
	} //! namespace Config
} //! namespace WolfKill
