/*
 * Maps the four-column conf_TableLoading table to ConfTableLoading records and exposes the shared
 * lookup set through ConfigHelper<ConfTableLoading>. Create is passed as the row factory and
 * confName names the table. The sn read from column 0 is the key the id lookups use.
 */
using SqliteDriver;
using System.Collections.Generic;

namespace Common.Config
{
    public class ConfTableLoading 
    {
        /// <summary>序号</summary>
		public readonly int sn;

        /// <summary>注释</summary>
        public readonly string comment;

        /// <summary>类型</summary>
        public readonly int type;

        /// <summary>名称</summary>
        public readonly string sourceName;

        public ConfTableLoading()
        {
        }

        /// <summary>
        /// The order here matches Create's column reads.
        /// </summary>
        public ConfTableLoading(int sn, string comment, int type, string sourceName)
        {

            this.sn = sn;
            this.comment = comment;
            this.type = type;
            this.sourceName = sourceName;
        }

		public static bool GetConfig(int id, out ConfTableLoading config)
		{
			return ConfigHelper<ConfTableLoading>.GetConfig(EDataTableType.Const, id, confName, Create, out config );
		}

		public static ConfTableLoading Get(int id)
		{
			return ConfigHelper<ConfTableLoading>.Get(EDataTableType.Const, id, confName, Create );
		}

		public static void ForEach(System.Action<ConfTableLoading> action)
		{
			ConfigHelper<ConfTableLoading>.ForEach(EDataTableType.Const, action, confName, Create );
		}

		/// <summary>
		/// 通过条件来查找配置，会用配置表里的值替换条件里的关键字
		/// 例如，配置表ConfA有一个属性num,那么condition为ConfA.num在具体配置的num为1时
		/// 条件就会替换为1，进而通过该条件来查找ConfA下所有num>1的配置．只能给基础数据类型
		/// 或者能转为基础数据类型的属性获取配置
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfTableLoading> res)
		{
			return ConfigHelper<ConfTableLoading>.GetConfigByCondition(EDataTableType.Const, confName, condition, Create, out res );
		}

		/// <summary>
		/// ConfigHelper picks which row comes back when more than one matches.
		/// </summary>
		public static bool GetConfigByCondition(string condition, out ConfTableLoading res)
		{
			return ConfigHelper<ConfTableLoading>.GetConfigByCondition(EDataTableType.Const, confName, condition,  Create, out res );
		}


        /// <summary>
        /// Calls GetArrayList on every access.
        /// </summary>
        public static List<ConfTableLoading> array => ConfigHelper<ConfTableLoading>.GetArrayList(EDataTableType.Const, confName, Create );

        /// <summary>
        /// Reads sn from column 0, comment from 1, the int type from 2 and sourceName from 3.
        /// Moving a table column without changing these indices would feed values into the wrong
        /// fields.
        /// </summary>
        public static ConfTableLoading  Create(DataTable reader)
		{
			int sn =  reader.GetInt32(0);
			string comment =  reader.GetString(1);
			int type =  reader.GetInt32(2);
			string sourceName =  reader.GetString(3);
			ConfTableLoading confTableLoading = new ConfTableLoading(sn, comment, type, sourceName);
			return confTableLoading;
		}
	

		/// <summary>
		/// All accessors read this name when they run.
		/// </summary>
		public static string confName = "conf_TableLoading";

    }

}
