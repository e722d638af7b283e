/*
 * Represents one board configuration from the conf_TableBoardBase table as an immutable object
 * with twenty-six fields. The static members forward to ConfigHelper with EDataTableType.Data,
 * confName and the Create factory, so all lookups share one table name and one row mapping. Create
 * reads each column by position, using GetInt32 and GetString for scalars and
 * SqliteUtil.GetArrayData with NumberArray for the four role lists, which are cast to int[]. Most
 * settings are stored as integer flags or codes and are not validated here, so any range checks
 * fall to the readers of these fields.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill
{
	namespace Config
	{
		public class ConfTableBoardBase
		{
			public readonly int    sn;	///配置编号
			public readonly int    boardID;	///版本编号
			public readonly string comment;	///标题描述
			public readonly string roleComment;	///版本详情描述
			public readonly int    roomLevel;	///是否有房间等级
			public readonly int    number;	///题板上的总人数
			/// <summary>
			/// The four int[] fields keep the array objects Create obtained, so readonly protects
			/// only the reference and not the elements.
			/// </summary>
			public readonly int[]  roleIDs;	///本版本包含的角色
			public readonly int    victoryCondition;	///胜利条件
			public readonly int    allowSaveSelf;	///是否允许自救
			public readonly int    allowRestart;	///是否允许重开
			public readonly int    allowSurrender;	///是否允许投降
			public readonly int[]  buyRoleIDs;	///商店购买的角色包含的角色ID
			public readonly int[]  roleMarkIDs;	///可以对角色进行查阅的角色ID,需要保持和小程序端一致
			public readonly int[]  roleStatusIDs;	///可以查询角色状态(阵营/派系/人数)的角色ID,需要保持和小程序端一致
			public readonly int    reqireCreditScore;	///解锁语音包需要消耗的积分
			public readonly string boardBG;	///题板背景id
			public readonly int    tinyJudgeTxt;	///小题板结算文案
			public readonly int    settingTxt;	///自定义题板说明
			public readonly int    quitRematchAllow;	///是否允许退出再来
			/// <summary>
			/// Stored exactly as read from column 19; this class does not check that the value is
			/// one of the listed modes.
			/// </summary>
			public readonly int    mode;	///模式： 1-常规 2-骗人 3-氛围
			/// <summary>
			/// Like the other allow and can fields, this is an int taken unchanged from its column
			/// with no conversion to bool, so any nonzero value reaches callers as is.
			/// </summary>
			public readonly int    specifiedBackgroundChange;	///是否允许房主改变指定背景[0:不允许：1：允许]
			public readonly int    specifiedBackgroundParam;	///指定背景参数[为夜晚]
			public readonly int    canSetBgm;	///是否允许设置bgm[0:不允许：1：允许]
			public readonly string nightBgm;	///bgm名字
			public readonly int    canBanRoles;	///是否允许禁用角色
			public readonly int    canSetGameStyle;	///是否允许设置高速模式

			public static string confName = "conf_TableBoardBase";

			/// <summary>
			/// Every read calls GetArrayList again instead of returning a stored list.
			/// </summary>
			public static List<ConfTableBoardBase> array
			{
				get
				{
					return ConfigHelper<ConfTableBoardBase>.GetArrayList(EDataTableType.Data, confName, Create);
				}
			}

			public ConfTableBoardBase()
			{
			}

			public ConfTableBoardBase(               
				int    sn,
				int    boardID,
				string comment,
				string roleComment,
				int    roomLevel,
				int    number,
				int[]  roleIDs,
				int    victoryCondition,
				int    allowSaveSelf,
				int    allowRestart,
				int    allowSurrender,
				int[]  buyRoleIDs,
				int[]  roleMarkIDs,
				int[]  roleStatusIDs,
				int    reqireCreditScore,
				string boardBG,
				int    tinyJudgeTxt,
				int    settingTxt,
				int    quitRematchAllow,
				int    mode,
				int    specifiedBackgroundChange,
				int    specifiedBackgroundParam,
				int    canSetBgm,
				string nightBgm,
				int    canBanRoles,
				int    canSetGameStyle     
			)
			{
				this.sn = sn;
				this.boardID = boardID;
				this.comment = comment;
				this.roleComment = roleComment;
				this.roomLevel = roomLevel;
				this.number = number;
				this.roleIDs = roleIDs;
				this.victoryCondition = victoryCondition;
				this.allowSaveSelf = allowSaveSelf;
				this.allowRestart = allowRestart;
				this.allowSurrender = allowSurrender;
				this.buyRoleIDs = buyRoleIDs;
				this.roleMarkIDs = roleMarkIDs;
				this.roleStatusIDs = roleStatusIDs;
				this.reqireCreditScore = reqireCreditScore;
				this.boardBG = boardBG;
				this.tinyJudgeTxt = tinyJudgeTxt;
				this.settingTxt = settingTxt;
				this.quitRematchAllow = quitRematchAllow;
				this.mode = mode;
				this.specifiedBackgroundChange = specifiedBackgroundChange;
				this.specifiedBackgroundParam = specifiedBackgroundParam;
				this.canSetBgm = canSetBgm;
				this.nightBgm = nightBgm;
				this.canBanRoles = canBanRoles;
				this.canSetGameStyle = canSetGameStyle;
			}

			//////////////////////////////////////////////////////////////////////
			// per class functions
			//////////////////////////////////////////////////////////////////////
			#region per class functions

			public static bool GetConfig(int id, out ConfTableBoardBase config)
			{
				return ConfigHelper<ConfTableBoardBase>.GetConfig(EDataTableType.Data, id, confName, Create, out config);
			}

			/// <summary>
			/// Returns the row directly; GetConfig does the same id lookup but returns a bool with
			/// the row in an out parameter.
			/// </summary>
			public static ConfTableBoardBase Get(int id)
			{
				return ConfigHelper<ConfTableBoardBase>.Get(EDataTableType.Data, id, confName, Create);
			}

			public static void ForEach(System.Action<ConfTableBoardBase> action)
			{
				ConfigHelper<ConfTableBoardBase>.ForEach(EDataTableType.Data, action, confName, Create);
			}

			public static bool GetConfigByCondition(string condition, out List<ConfTableBoardBase> res)
			{
				return ConfigHelper<ConfTableBoardBase>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}

			/// <summary>
			/// Single-row counterpart of the list overload above, picked by the out argument's
			/// type.
			/// </summary>
			public static bool GetConfigByCondition(string condition, out ConfTableBoardBase res)
			{
				return ConfigHelper<ConfTableBoardBase>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}
			#endregion //! per class functions

			//////////////////////////////////////////////////////////////////////
			// helper functions
			//////////////////////////////////////////////////////////////////////
			#region helper functions

			public static ConfTableBoardBase Create(DataTable reader)
			{
				// Positions 0 to 25 follow the constructor's parameter order one to one; any
				// column inserted into the table shifts every later index, so each read after it
				// must be renumbered.
				int sn = reader.GetInt32(0);;
				int boardID = reader.GetInt32(1);;
				string comment = reader.GetString(2);;
				string roleComment = reader.GetString(3);;
				int roomLevel = reader.GetInt32(4);;
				int number = reader.GetInt32(5);;
				// The cast to int[] lets a null result through but throws InvalidCastException for
				// any other non-int[] object; positions 6, 11, 12 and 13 must therefore come back
				// as int arrays.
				int[] roleIDs = (int[])SqliteUtil.GetArrayData(reader, 6, (int) ArrayValueType.NumberArray);;
				int victoryCondition = reader.GetInt32(7);;
				int allowSaveSelf = reader.GetInt32(8);;
				int allowRestart = reader.GetInt32(9);;
				int allowSurrender = reader.GetInt32(10);;
				int[] buyRoleIDs = (int[])SqliteUtil.GetArrayData(reader, 11, (int) ArrayValueType.NumberArray);;
				int[] roleMarkIDs = (int[])SqliteUtil.GetArrayData(reader, 12, (int) ArrayValueType.NumberArray);;
				int[] roleStatusIDs = (int[])SqliteUtil.GetArrayData(reader, 13, (int) ArrayValueType.NumberArray);;
				// Column 14 is read as a plain int with no range check, so a negative value in the
				// table reaches the field unchanged.
				int reqireCreditScore = reader.GetInt32(14);;
				string boardBG = reader.GetString(15);;
				int tinyJudgeTxt = reader.GetInt32(16);;
				int settingTxt = reader.GetInt32(17);;
				int quitRematchAllow = reader.GetInt32(18);;
				int mode = reader.GetInt32(19);;
				int specifiedBackgroundChange = reader.GetInt32(20);;
				int specifiedBackgroundParam = reader.GetInt32(21);;
				int canSetBgm = reader.GetInt32(22);;
				string nightBgm = reader.GetString(23);;
				int canBanRoles = reader.GetInt32(24);;
				int canSetGameStyle = reader.GetInt32(25);;
				// Twenty-six positional arguments, many of them neighbouring ints; a swap between
				// two same-typed arguments compiles and fills the wrong fields.
				return new ConfTableBoardBase(sn,boardID,comment,roleComment,roomLevel,number,roleIDs,victoryCondition,allowSaveSelf,allowRestart,allowSurrender,buyRoleIDs,roleMarkIDs,roleStatusIDs,reqireCreditScore,boardBG,tinyJudgeTxt,settingTxt,quitRematchAllow,mode,specifiedBackgroundChange,specifiedBackgroundParam,canSetBgm,nightBgm,canBanRoles,canSetGameStyle);
			}
			#endregion //! helper functions
		} //! class ConfTableBoardBase
	} //! namespace Config
} //! namespace WolfKill
