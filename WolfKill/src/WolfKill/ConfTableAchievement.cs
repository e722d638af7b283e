/*
 * Turns each row of the conf_TableAchievement table into an immutable object with fifteen fields,
 * four of them integer arrays. The static members all forward to ConfigHelper with
 * EDataTableType.Data, confName and Create, so the lookups share one table name and one row
 * mapping. Create reads scalar columns with the reader's typed getters and array columns through
 * SqliteUtil.GetArrayData with the NumberArray kind, casting the result to int[].
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill
{
	namespace Config
	{
		public class ConfTableAchievement
		{
			public readonly int    sn;	///编号
			public readonly string achievementName;	///成就系统名称
			public readonly int    achievementGroup; ///成就系统组ID,该分组下所有成就为一个层级（下方type类型中的固定ID，服务器会考虑其中的key值）
			public readonly int    achievementSort;	///成就系统顺序ID,同一组中成就系统的排序
			public readonly int    achievementType;	///成就系统类型ID（此处ID为全局ID，不同类型的成就作为不同废墟分类时会影响成就总览数据）
			public readonly int    achievementGroupLevel;	///成就层级,组内该成就的分级排序
			public readonly int    achievementActionType;	///成就达成的事件类型(开始游戏、游戏①阶段，游戏②阶段，游戏③阶段，游戏结束、礼物完成，群播消息等线上截取某一段时间的统计)
			public readonly string description;	///成就描述
			/// <summary>
			/// The array fields are readonly only as references: the constructor stores the arrays
			/// it receives, and elements can still be changed through any reference to them.
			/// </summary>
			public readonly int[]  achievementParams;	///必须达成的参数(前端自由扩展此参数，但后端会考虑进去做限制)
			public readonly int    achievementTimes;	///在活动期间最多可以完成的次数
			public readonly int[]  achievementReward;	///成就奖励【奖励图标的ID获取就不在这里做扩展了】
			public readonly int[]  gameType;	///游戏类型列表（如果可以多选在这里也会有影响）
			public readonly int[]  availableType;	///成就有效期类型
			public readonly int    availableMaxTime;	///成就有效期或者有效等级的value,类型依据上面的availableType
			public readonly string achievementIcon;	///成就图标

			/// <summary>
			/// Mutable and read at call time by every accessor below.
			/// </summary>
			public static string confName = "conf_TableAchievement";

			public static List<ConfTableAchievement> array
			{
				get
				{
					// Every read of array goes through GetArrayList again instead of reading a
					// field of this class.
					return ConfigHelper<ConfTableAchievement>.GetArrayList(EDataTableType.Data, confName, Create);
				}
			}

			public ConfTableAchievement()
			{
			}

			public ConfTableAchievement(               
				int    sn,
				string achievementName,
				int    achievementGroup,
				int    achievementSort,
				int    achievementType,
				int    achievementGroupLevel,
				int    achievementActionType,
				string description,
				int[]  achievementParams,
				int    achievementTimes,
				int[]  achievementReward,
				int[]  gameType,
				int[]  availableType,
				int    availableMaxTime,
				string achievementIcon     
			)
			{
				this.sn = sn;
				this.achievementName = achievementName;
				this.achievementGroup = achievementGroup;
				this.achievementSort = achievementSort;
				this.achievementType = achievementType;
				this.achievementGroupLevel = achievementGroupLevel;
				this.achievementActionType = achievementActionType;
				this.description = description;
				this.achievementParams = achievementParams;
				this.achievementTimes = achievementTimes;
				this.achievementReward = achievementReward;
				this.gameType = gameType;
				this.availableType = availableType;
				this.availableMaxTime = availableMaxTime;
				this.achievementIcon = achievementIcon;
			}

			//////////////////////////////////////////////////////////////////////
			// per class functions
			//////////////////////////////////////////////////////////////////////
			#region per class functions

			public static bool GetConfig(int id, out ConfTableAchievement config)
			{
				return ConfigHelper<ConfTableAchievement>.GetConfig(EDataTableType.Data, id, confName, Create, out config);
			}

			/// <summary>
			/// Returns the row directly, while GetConfig reports success as a bool and hands the
			/// row back through its out parameter.
			/// </summary>
			public static ConfTableAchievement Get(int id)
			{
				return ConfigHelper<ConfTableAchievement>.Get(EDataTableType.Data, id, confName, Create);
			}

			public static void ForEach(System.Action<ConfTableAchievement> action)
			{
				ConfigHelper<ConfTableAchievement>.ForEach(EDataTableType.Data, action, confName, Create);
			}

			/// <summary>
			/// The list overload fills res with the matching rows and the other overload with a
			/// single row; both pass the condition string through to ConfigHelper unchanged.
			/// </summary>
			public static bool GetConfigByCondition(string condition, out List<ConfTableAchievement> res)
			{
				return ConfigHelper<ConfTableAchievement>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}

			public static bool GetConfigByCondition(string condition, out ConfTableAchievement res)
			{
				return ConfigHelper<ConfTableAchievement>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}
			#endregion //! per class functions

			//////////////////////////////////////////////////////////////////////
			// helper functions
			//////////////////////////////////////////////////////////////////////
			#region helper functions

			public static ConfTableAchievement Create(DataTable reader)
			{
				// Column positions run 0 to 14 in exactly the constructor's parameter order, so
				// adding or reordering a table column requires renumbering every later read.
				int sn = reader.GetInt32(0);;
				string achievementName = reader.GetString(1);;
				int achievementGroup = reader.GetInt32(2);;
				int achievementSort = reader.GetInt32(3);;
				int achievementType = reader.GetInt32(4);;
				int achievementGroupLevel = reader.GetInt32(5);;
				int achievementActionType = reader.GetInt32(6);;
				string description = reader.GetString(7);;
				// The explicit cast to int[] passes a null result through as null but throws
				// InvalidCastException for any other object that is not an int[], so columns 8,
				// 10, 11 and 12 must be returned as int arrays.
				int[] achievementParams = (int[])SqliteUtil.GetArrayData(reader, 8, (int) ArrayValueType.NumberArray);;
				int achievementTimes = reader.GetInt32(9);;
				int[] achievementReward = (int[])SqliteUtil.GetArrayData(reader, 10, (int) ArrayValueType.NumberArray);;
				int[] gameType = (int[])SqliteUtil.GetArrayData(reader, 11, (int) ArrayValueType.NumberArray);;
				int[] availableType = (int[])SqliteUtil.GetArrayData(reader, 12, (int) ArrayValueType.NumberArray);;
				int availableMaxTime = reader.GetInt32(13);;
				string achievementIcon = reader.GetString(14);;
				// Fifteen arguments are positional and several neighbours share a type, such as
				// the int[] values achievementReward, gameType and availableType; swapping two of
				// them compiles without error and silently fills the wrong fields.
				return new ConfTableAchievement(sn,achievementName,achievementGroup,achievementSort,achievementType,achievementGroupLevel,achievementActionType,description,achievementParams,achievementTimes,achievementReward,gameType,availableType,availableMaxTime,achievementIcon);
			}
			#endregion //! helper functions
		} //! class ConfTableAchievement
	} //! namespace Config
} //! namespace WolfKill
