/*
 * Turns rows of the built-in timing table into ConfTableTimeConfig objects. Each pairs a stage
 * type with durations, countdown display times, text and sound IDs, a parameter, a rule ID and a
 * priority. Lookups are forwarded to ConfigHelper<ConfTableTimeConfig> with
 * EDataTableType.BUILDIN, confName and Create. Create reads twelve columns by position: columns 3
 * and 4 are arrays read through SqliteUtil.GetArrayData, and the rest are single values. How time
 * is read depends on type, and this class leaves that to callers.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace WolfKill.Config
{
	/// <summary>
	/// 时间状态配置表
	/// </summary>
	public class ConfTableTimeConfig
	{
		public static string confName = "conf_TableTimeConfig";

		public readonly int sn; //数值类型，可以改名或增删列，ID
		public readonly int type; //数值类型，可以改名或增删列，游戏阶段类型， 1-游戏阶段 2-环节 3-时间 4-倒计时  5-玩家行为
		public readonly string description; //非数值类型，不能改名或删除列，注释 状态描述
		/// <summary>
		/// The meaning depends on type, so check type before using it. For example, a type 1 row
		/// holding {-1} means no limit, while a type 3 row holding {500} means half a second.
		/// </summary>
		public readonly int[] time; //数值类型，可以改名或增删列，状态时长(秒) 1-游戏阶段 -1代表无限时，2-环节类型 是游戏阶段ID，3-时间 单位毫秒
		/// <summary>
		/// Comes from its own column 4, and nothing here makes its length match time. Code that
		/// indexes both arrays in step should check each length.
		/// </summary>
		public readonly int[] showTime; //数值类型，可以改名或增删列，倒计时显示时长
		public readonly int text; //数值类型，可以改名或增删列，文案ID
		public readonly string sound; //非数值类型，不能改名或删除列，音效
		public readonly int parameter; //数值类型，可以改名或增删列，参数 启动关联对象参数
		public readonly int avatarRule; //数值类型，可以改名或增删列，规则ID
		public readonly int textCocos; //数值类型，可以改名或增删列，cocos文案id
		/// <summary>
		/// The cocos text and sound come from columns 9 and 10. Create reads them separately from
		/// the plain text and sound in columns 5 and 6.
		/// </summary>
		public readonly string soundCocos; //非数值类型，不能改名或删除列，cocos音效
		public readonly int showPriority; //数值类型，可以改名或增删列，优先级

        /// <summary>
        /// Each access calls GetArrayList again rather than returning a stored list.
        /// </summary>
        public static List<ConfTableTimeConfig> array => ConfigHelper<ConfTableTimeConfig>.GetArrayList(EDataTableType.BUILDIN, confName, Create);

        /// <summary>
        /// Leaves both arrays and all strings null and every int at 0.
        /// </summary>
        public ConfTableTimeConfig()
        {			
        }
		
        public ConfTableTimeConfig(int sn,int type,string description,int[] time,int[] showTime,int text,string sound,int parameter,int avatarRule,int textCocos,string soundCocos,int showPriority )
        {
            this.sn = sn;
            this.type = type;
            this.description = description;
            this.time = time;
            this.showTime = showTime;
            this.text = text;
            this.sound = sound;
            this.parameter = parameter;
            this.avatarRule = avatarRule;
            this.textCocos = textCocos;
            this.soundCocos = soundCocos;
            this.showPriority = showPriority;
            
        }
        public static bool GetConfig(int id, out ConfTableTimeConfig config)
        {
            return ConfigHelper<ConfTableTimeConfig>.GetConfig(EDataTableType.BUILDIN, id, confName, Create, out config);
        }

		/// <summary>
		/// 通过主键获取配置文件
		/// </summary>
		/// <param name="id">主键</param>
		/// <returns></returns>
		public static ConfTableTimeConfig Get(int id)
		{
			return ConfigHelper<ConfTableTimeConfig>.Get(EDataTableType.BUILDIN, id, confName, Create);
		}

		/// <summary>
		/// 遍历配置文件的每个项
		/// </summary>
		/// <param name="action">回调函数</param>
		public static void ForEach(Action<ConfTableTimeConfig> action)
		{
			ConfigHelper<ConfTableTimeConfig>.ForEach(EDataTableType.BUILDIN, action, confName, Create);
		}

		/// <summary>
		/// 通过条件获取配置文件
		/// </summary>
		/// <param name="condition">条件 传入的内容是条件，以id=1 为例，你就输入id=1 支持< >= <= != and or,等操作。其他类似</param> 
		/// <returns></returns>
		public static bool GetConfigByCondition(string condition, out List<ConfTableTimeConfig> res)
		{
			return ConfigHelper<ConfTableTimeConfig>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition(string condition, out ConfTableTimeConfig res)
		{
			return ConfigHelper<ConfTableTimeConfig>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		/// <summary>
		/// Indices 0 to 11 match the constructor's parameter order. If a table column were inserted
		/// at index 5 without updating this method, the new column would feed text and every later
		/// field would shift by one.
		/// </summary>
		public static ConfTableTimeConfig Create(DataTable reader)
		{
			int sn=reader.GetInt32(0);//数值类型，可以改名或增删列，
			int type=reader.GetInt32(1);//数值类型，可以改名或增删列，
			string description=reader.GetString(2);//非数值类型，不能改名或删除列，
			// The cast throws InvalidCastException if GetArrayData returns anything other than an
			// int[] for this column; the same applies to the next line.
			int[] time=(int[])SqliteUtil.GetArrayData(reader, 3,11);//数值类型，可以改名或增删列，
			int[] showTime=(int[])SqliteUtil.GetArrayData(reader, 4,11);//数值类型，可以改名或增删列，
			int text=reader.GetInt32(5);//数值类型，可以改名或增删列，
			string sound=reader.GetString(6);//非数值类型，不能改名或删除列，
			int parameter=reader.GetInt32(7);//数值类型，可以改名或增删列，
			int avatarRule=reader.GetInt32(8);//数值类型，可以改名或增删列，
			int textCocos=reader.GetInt32(9);//数值类型，可以改名或增删列，
			string soundCocos=reader.GetString(10);//非数值类型，不能改名或删除列，
			int showPriority=reader.GetInt32(11);//数值类型，可以改名或增删列，

			return new ConfTableTimeConfig(sn,type,description,time,showTime,text,sound,parameter,avatarRule,textCocos,soundCocos,showPriority);
		}
	}

}
