/*
 * Maps the two-column conf_Param table to ConfParam pairs of integer key and string value, with
 * lookups forwarded to ConfigHelper<ConfParam>. Create supplies the row factory and confName
 * supplies the table name.
 */
using SqliteDriver;
using System.Collections.Generic;

namespace Common.Config
{
    public class ConfParam 
    {
        /// <summary>编号</summary>
		public readonly int sn;

        /// <summary>value</summary>
        public readonly string value;

        public ConfParam()
        {
        }

        /// <summary>
        /// The value is kept exactly as the table holds it.
        /// </summary>
        public ConfParam(int sn, string value)
        {

            this.sn = sn;
            this.value = value;
        }

		public static bool GetConfig(int id, out ConfParam config)
		{
			return ConfigHelper<ConfParam>.GetConfig(EDataTableType.Const, id, confName, Create, out config );
		}

		public static ConfParam Get(int id)
		{
			return ConfigHelper<ConfParam>.Get(EDataTableType.Const, id, confName, Create );
		}

		public static void ForEach(System.Action<ConfParam> action)
		{
			ConfigHelper<ConfParam>.ForEach(EDataTableType.Const, action, confName, Create );
		}

		/// <summary>
		/// 通过条件来查找配置，会用配置表里的值替换条件里的关键字
		/// 例如，配置表ConfA有一个属性num,那么condition为ConfA.num在具体配置的num为1时
		/// 条件就会替换为1，进而通过该条件来查找ConfA下所有num>1的配置．只能给基础数据类型
		/// 或者能转为基础数据类型的属性获取配置
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfParam> res)
		{
			return ConfigHelper<ConfParam>.GetConfigByCondition(EDataTableType.Const, confName, condition, Create, out res );
		}

		public static bool GetConfigByCondition(string condition, out ConfParam res)
		{
			return ConfigHelper<ConfParam>.GetConfigByCondition(EDataTableType.Const, confName, condition,  Create, out res );
		}


        public static List<ConfParam> array => ConfigHelper<ConfParam>.GetArrayList(EDataTableType.Const, confName, Create );

        /// <summary>
        /// Column 0 is the key and column 1 is always read as a string. Turning it into a number or
        /// a list is left to each caller, so the same table can hold values of any shape.
        /// </summary>
        public static ConfParam  Create(DataTable reader)
		{
			int sn =  reader.GetInt32(0);
			string value =  reader.GetString(1);
			ConfParam confParam = new ConfParam(sn, value);
			return confParam;
		}
	

		/// <summary>
		/// Reassigning this redirects every accessor in the class.
		/// </summary>
		public static string confName = "conf_Param";

    }

}
