/*
 * Holds one phase definition from the conf_TableBoardPhase table as an immutable object, with
 * integer codes, text ids and several parallel-looking arrays. The static lookups forward to
 * ConfigHelper with EDataTableType.Data, confName and Create, so all share one table name and one
 * row mapping. Create reads twenty-two columns by position, using GetArrayData with NumberArray
 * for the integer arrays and StringArray for the audio paths, and casts each array to its field
 * type.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill
{
	namespace Config
	{
		public class ConfTableBoardPhase
		{
			public readonly int      sn;	///配置编号
			public readonly string   des;	///描述
			public readonly int      logicType;	///阶段逻辑类型 0 天黑 1 天亮 2 隔离 3 投票 4 警徽流 5 遗言 6 处决角色长号 7 处决角色短号 8 天黑请闭眼 9 天亮请睁眼 10角色技能展示
			/// <summary>
			/// Role codes are stored exactly as read; negative codes are valid entries according to
			/// the field comment, so code searching this array must not treat negatives as missing
			/// values.
			/// </summary>
			public readonly int[]    actRole;	///动作的角色（1预言家，2狼人，3女巫，4猎人，-1自己，-2全体，-3发言指定人（需后端服务器提供限制））
			public readonly int      duration;	///持续时间
			public readonly string[] audioPath;	///音效Url（Resources/Sounds/WolfKill下的路径）
			/// <summary>
			/// Created independently of audioPath in Create, so nothing here guarantees the two
			/// arrays have the same length; check both bounds before indexing one with the other's
			/// index.
			/// </summary>
			public readonly int[]    audioDelay;	///音效延迟时间
			public readonly int[]    paramArray1;	///1~10类型的第一个参数，依赖逻辑类型
			public readonly int[]    paramArray2;	///1~10类型的第二个参数，依赖逻辑类型
			public readonly int      topTitleDesc;	///屏幕顶部标题显示文本，原先是引擎带高亮和动画效果，CP希望都统一，后端不控
			public readonly int      actorTitleDesc;	///下面标题显示文本，可能是左侧，可能是中间
			public readonly int      isShowTimeToActor;	///右侧是否显示倒计时
			public readonly int      otherTitleDesc;	///可能是右侧，可能是底部
			public readonly int      isShowTimeOther;	///是否显示倒计时
			public readonly int      avatarRule;	///角色显示规则（1.必死显示骨灰，必活显示头像，2.死亡显示骨灰，活着显示头像，非必须死亡也显示死亡（标记开枪等结束），passId着色，其他玩家置灰， 3.显示给指定角色位开放活着的角色）
			public readonly int      avatarRule2;	///退水时候角色显示特殊显示（currAvatarRule 如果avatarRule2不为0，则显示avatarRule2规则的角色头像）（1显示给指定角色位开放死亡的角色）
			public readonly string   avatarRule3;	///额外规则参数
			/// <summary>
			/// Still read from column 17, and removing it would shift every later column position
			/// in Create.
			/// </summary>
			public readonly int      specialParam;	///废弃不用
			public readonly int      actorTitleDescCocos;	///threescreen 专用 行为者标题
			public readonly int      actorContentDescCocos;	///threescreen 专用 行为者副标题
			public readonly int      otherTitleDescCocos;	///threescreen 专用 其他人标题
			public readonly int      showType;	///客户端用于目标选择的类型

			public static string confName = "conf_TableBoardPhase";

			public static List<ConfTableBoardPhase> array
			{
				get
				{
					// Every read goes through GetArrayList again.
					return ConfigHelper<ConfTableBoardPhase>.GetArrayList(EDataTableType.Data, confName, Create);
				}
			}

			public ConfTableBoardPhase()
			{
			}

			public ConfTableBoardPhase(               
				int      sn,
				string   des,
				int      logicType,
				int[]    actRole,
				int      duration,
				string[] audioPath,
				int[]    audioDelay,
				int[]    paramArray1,
				int[]    paramArray2,
				int      topTitleDesc,
				int      actorTitleDesc,
				int      isShowTimeToActor,
				int      otherTitleDesc,
				int      isShowTimeOther,
				int      avatarRule,
				int      avatarRule2,
				string   avatarRule3,
				int      specialParam,
				int      actorTitleDescCocos,
				int      actorContentDescCocos,
				int      otherTitleDescCocos,
				int      showType     
			)
			{
				this.sn = sn;
				this.des = des;
				this.logicType = logicType;
				this.actRole = actRole;
				this.duration = duration;
				this.audioPath = audioPath;
				this.audioDelay = audioDelay;
				this.paramArray1 = paramArray1;
				this.paramArray2 = paramArray2;
				this.topTitleDesc = topTitleDesc;
				this.actorTitleDesc = actorTitleDesc;
				this.isShowTimeToActor = isShowTimeToActor;
				this.otherTitleDesc = otherTitleDesc;
				this.isShowTimeOther = isShowTimeOther;
				this.avatarRule = avatarRule;
				this.avatarRule2 = avatarRule2;
				this.avatarRule3 = avatarRule3;
				this.specialParam = specialParam;
				this.actorTitleDescCocos = actorTitleDescCocos;
				this.actorContentDescCocos = actorContentDescCocos;
				this.otherTitleDescCocos = otherTitleDescCocos;
				this.showType = showType;
			}

			//////////////////////////////////////////////////////////////////////
			// per class functions
			//////////////////////////////////////////////////////////////////////
			#region per class functions

			public static bool GetConfig(int id, out ConfTableBoardPhase config)
			{
				return ConfigHelper<ConfTableBoardPhase>.GetConfig(EDataTableType.Data, id, confName, Create, out config);
			}

			/// <summary>
			/// Returns the phase row directly; GetConfig returns the same lookup as a bool with the
			/// row in an out parameter.
			/// </summary>
			public static ConfTableBoardPhase Get(int id)
			{
				return ConfigHelper<ConfTableBoardPhase>.Get(EDataTableType.Data, id, confName, Create);
			}

			public static void ForEach(System.Action<ConfTableBoardPhase> action)
			{
				ConfigHelper<ConfTableBoardPhase>.ForEach(EDataTableType.Data, action, confName, Create);
			}

			public static bool GetConfigByCondition(string condition, out List<ConfTableBoardPhase> res)
			{
				return ConfigHelper<ConfTableBoardPhase>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}

			public static bool GetConfigByCondition(string condition, out ConfTableBoardPhase res)
			{
				return ConfigHelper<ConfTableBoardPhase>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}
			#endregion //! per class functions

			//////////////////////////////////////////////////////////////////////
			// helper functions
			//////////////////////////////////////////////////////////////////////
			#region helper functions

			public static ConfTableBoardPhase Create(DataTable reader)
			{
				// Positions 0 to 21 must match the table's column order exactly, because each
				// value is taken by index and passed to the constructor in that same order.
				int sn = reader.GetInt32(0);;
				string des = reader.GetString(1);;
				int logicType = reader.GetInt32(2);;
				int[] actRole = (int[])SqliteUtil.GetArrayData(reader, 3, (int) ArrayValueType.NumberArray);;
				int duration = reader.GetInt32(4);;
				// The only StringArray read in these mappings: the result is cast to string[], so
				// a null result passes through while an int[] or other object throws
				// InvalidCastException.
				string[] audioPath = (string[])SqliteUtil.GetArrayData(reader, 5, (int) ArrayValueType.StringArray);;
				int[] audioDelay = (int[])SqliteUtil.GetArrayData(reader, 6, (int) ArrayValueType.NumberArray);;
				int[] paramArray1 = (int[])SqliteUtil.GetArrayData(reader, 7, (int) ArrayValueType.NumberArray);;
				int[] paramArray2 = (int[])SqliteUtil.GetArrayData(reader, 8, (int) ArrayValueType.NumberArray);;
				int topTitleDesc = reader.GetInt32(9);;
				int actorTitleDesc = reader.GetInt32(10);;
				int isShowTimeToActor = reader.GetInt32(11);;
				int otherTitleDesc = reader.GetInt32(12);;
				int isShowTimeOther = reader.GetInt32(13);;
				int avatarRule = reader.GetInt32(14);;
				int avatarRule2 = reader.GetInt32(15);;
				// avatarRule3 is read with GetString even though the two avatarRule fields before
				// it are ints, so column 16 must hold text.
				string avatarRule3 = reader.GetString(16);;
				int specialParam = reader.GetInt32(17);;
				int actorTitleDescCocos = reader.GetInt32(18);;
				int actorContentDescCocos = reader.GetInt32(19);;
				int otherTitleDescCocos = reader.GetInt32(20);;
				int showType = reader.GetInt32(21);;
				// Twenty-two positional arguments with long runs of ints; a swap between
				// same-typed neighbours compiles and puts values into the wrong fields.
				return new ConfTableBoardPhase(sn,des,logicType,actRole,duration,audioPath,audioDelay,paramArray1,paramArray2,topTitleDesc,actorTitleDesc,isShowTimeToActor,otherTitleDesc,isShowTimeOther,avatarRule,avatarRule2,avatarRule3,specialParam,actorTitleDescCocos,actorContentDescCocos,otherTitleDescCocos,showType);
			}
			#endregion //! helper functions
		} //! class ConfTableBoardPhase
	} //! namespace Config
} //! namespace WolfKill
