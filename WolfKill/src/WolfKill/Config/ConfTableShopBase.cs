/*
 * Maps rows of the built-in shop base table into ConfTableShopBase objects that each hold two
 * integers. The static members send every lookup through ConfigHelper<ConfTableShopBase> with
 * EDataTableType.BUILDIN, confName and Create as the row factory.
 */
using System.Collections.Generic;
using System;
using SqliteDriver;

namespace WolfKill.Config
{
	/// <summary>
	/// 礼包子类型
	/// </summary>
	public class ConfTableShopBase
	{
		public static string confName = "conf_TableShopBase";

		public readonly int sn; //数值类型，可以改名或增删列，礼包子类型
		/// <summary>
		/// Stored as a plain int from column 1. Any text it refers to must be resolved by the
		/// caller.
		/// </summary>
		public readonly int packageSubTitle; //数值类型，可以改名或增删列，带价格标题

        /// <summary>
        /// Each access calls GetArrayList again rather than reading a stored field.
        /// </summary>
        public static List<ConfTableShopBase> array => ConfigHelper<ConfTableShopBase>.GetArrayList(EDataTableType.BUILDIN, confName, Create);

        /// <summary>
        /// Leaves both fields at 0.
        /// </summary>
        public ConfTableShopBase()
        {			
        }
		
        public ConfTableShopBase(int sn,int packageSubTitle )
        {
            this.sn = sn;
            this.packageSubTitle = packageSubTitle;
            
        }
        public static bool GetConfig(int id, out ConfTableShopBase config)
        {
            return ConfigHelper<ConfTableShopBase>.GetConfig(EDataTableType.BUILDIN, id, confName, Create, out config);
        }

		/// <summary>
		/// 通过主键获取配置文件
		/// </summary>
		/// <param name="id">主键</param>
		/// <returns></returns>
		public static ConfTableShopBase Get(int id)
		{
			return ConfigHelper<ConfTableShopBase>.Get(EDataTableType.BUILDIN, id, confName, Create);
		}

		/// <summary>
		/// 遍历配置文件的每个项
		/// </summary>
		/// <param name="action">回调函数</param>
		public static void ForEach(Action<ConfTableShopBase> action)
		{
			ConfigHelper<ConfTableShopBase>.ForEach(EDataTableType.BUILDIN, action, confName, Create);
		}

		/// <summary>
		/// 通过条件获取配置文件
		/// </summary>
		/// <param name="condition">条件 传入的内容是条件，以id=1 为例，你就输入id=1 支持< >= <= != and or,等操作。其他类似</param> 
		/// <returns></returns>
		public static bool GetConfigByCondition(string condition, out List<ConfTableShopBase> res)
		{
			return ConfigHelper<ConfTableShopBase>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition(string condition, out ConfTableShopBase res)
		{
			return ConfigHelper<ConfTableShopBase>.GetConfigByCondition(EDataTableType.BUILDIN, confName, condition, Create, out res);
		}

		/// <summary>
		/// Both columns are read with GetInt32, so column 0 becomes sn and column 1 becomes
		/// packageSubTitle. A column added to the table is not read unless a read and a constructor
		/// parameter are added here.
		/// </summary>
		public static ConfTableShopBase Create(DataTable reader)
		{
			int sn=reader.GetInt32(0);//数值类型，可以改名或增删列，
			int packageSubTitle=reader.GetInt32(1);//数值类型，可以改名或增删列，

			return new ConfTableShopBase(sn,packageSubTitle);
		}
	}

}
