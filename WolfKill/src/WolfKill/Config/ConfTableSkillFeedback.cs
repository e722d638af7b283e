/*
 * Loads animation feedback rows from the built-in table into ConfTableSkillFeedback objects. Each
 * holds a key, a description, a prefab name, a list of combo animation names, a sound and a sound
 * delay. Static lookups pass EDataTableType.BUILDIN, confName and Create to
 * ConfigHelper<ConfTableSkillFeedback>. Create reads column 3 through SqliteUtil.GetArrayData and
 * every other column with a single-value read.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace WolfKill.Config
{
	/// <summary>
	/// 技能动画配置
	/// </summary>
	public class ConfTableSkillFeedback
	{
		public static string confName = "conf_TableSkillFeedback";

		public readonly int sn; //数值类型，可以改名或增删列，技能动画ID
		public readonly string description; //非数值类型，不能改名或删除列，注释 动画描述
		public readonly string prefabName; //非数值类型，不能改名或删除列，预制体名称 根据这个数值在Iso3D/Common/SkillEffect下找Prefab
		/// <summary>
		/// One table column becomes an array here. readonly protects only the reference, so code
		/// holding this array can still overwrite its elements.
		/// </summary>
		public readonly string[] comboAni; //非数值类型，不能改名或删除列，连击动画
		public readonly string sound; //非数值类型，不能改名或删除列，施放音效
		/// <summary>
		/// Read from column 5 with GetFloat and stored exactly as read. No unit conversion is
		/// applied in this class.
		/// </summary>
		public readonly float soundDelay; //数值类型，可以改名或增删列，音效延迟播放

        /// <summary>
        /// Each access calls GetArrayList again; the class keeps no list.
        /// </summary>
        public static List<ConfTableSkillFeedback> array => ConfigHelper<ConfTableSkillFeedback>.GetArrayList(EDataTableType.BUILDIN, confName, Create);

        /// <summary>
        /// Leaves comboAni and all strings null and both numbers at 0.
        /// </summary>
        public ConfTableSkillFeedback()
        {			
        }
		
        public ConfTableSkillFeedback(int sn,string description,string prefabName,string[] comboAni,string sound,float soundDelay )
        {
            this.sn = sn;
            this.description = description;
            this.prefabName = prefabName;
            this.comboAni = comboAni;
            this.sound = sound;
            this.soundDelay = soundDelay;
            
        }
        public static bool GetConfig(int id, out ConfTableSkillFeedback config)
        {
            return ConfigHelper<ConfTableSkillFeedback>.GetConfig(EDataTableType.BUILDIN, id, confName, Create, out config);
        }

		/// <summary>
		/// 通过主键获取配置文件
		/// </summary>
		/// <param name="id">主键</param>
		/// <returns></returns>
		public static ConfTableSkillFeedback Get(int id)
		{
			return ConfigHelper<ConfTableSkillFeedback>.Get(EDataTableType.BUILDIN, id, confName, Create);
		}

		/// <summary>
		/// 遍历配置文件的每个项
		/// </summary>
		/// <param name="action">回调函数</param>
		public static void ForEach(Action<ConfTableSkillFeedback> action)
		{
			ConfigHelper<ConfTableSkillFeedback>.ForEach(EDataTableType.BUILDIN, action, confName, Create);
		}

		/// <summary>
		/// 通过条件获取配置文件
		/// </summary>
		/// <param name="condition">条件 传入的内容是条件，以id=1 为例，你就输入id=1 支持< >= <= != and or,等操作。其他类似</param> 
		/// <returns></returns>
		public static bool GetConfigByCondition(string condition, out List<ConfTableSkillFeedback> res)
		{
			return ConfigHelper<ConfTableSkillFeedback>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition(string condition, out ConfTableSkillFeedback res)
		{
			return ConfigHelper<ConfTableSkillFeedback>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		/// <summary>
		/// Reads 0 to 5 mirror the constructor order. The array column at index 3 sits between two
		/// string columns, so moving it changes which read must use GetArrayData.
		/// </summary>
		public static ConfTableSkillFeedback Create(DataTable reader)
		{
			int sn=reader.GetInt32(0);//数值类型，可以改名或增删列，
			string description=reader.GetString(1);//非数值类型，不能改名或删除列，
			string prefabName=reader.GetString(2);//非数值类型，不能改名或删除列，
			// GetArrayData returns object, and this cast throws InvalidCastException if that
			// object is not a string[].
			string[] comboAni=(string[])SqliteUtil.GetArrayData(reader, 3,12);//非数值类型，不能改名或删除列，
			string sound=reader.GetString(4);//非数值类型，不能改名或删除列，
			float soundDelay=reader.GetFloat(5);//数值类型，可以改名或增删列，

			return new ConfTableSkillFeedback(sn,description,prefabName,comboAni,sound,soundDelay);
		}
	}

}
