/*
 * Maps conf_TableLoadingEnt rows to records that carry an int array named group, and forwards
 * lookups to ConfigHelper<ConfTableLoadingEnt>. Create is given as the factory and confName as the
 * table name. How the group values are used is outside these records.
 */
using SqliteDriver;
using System.Collections.Generic;

namespace Common.Config
{
    public class ConfTableLoadingEnt 
    {
        /// <summary>序号</summary>
		public readonly int sn;

        /// <summary>注释</summary>
        public readonly string comment;

        /// <summary>加载组</summary>
        public readonly int[] group;

        /// <summary>
        /// Leaves comment and group null and sn zero.
        /// </summary>
        public ConfTableLoadingEnt()
        {
        }

        public ConfTableLoadingEnt(int sn, string comment, int[] group)
        {

            this.sn = sn;
            this.comment = comment;
            this.group = group;
        }

		public static bool GetConfig(int id, out ConfTableLoadingEnt config)
		{
			return ConfigHelper<ConfTableLoadingEnt>.GetConfig(EDataTableType.Const, id, confName, Create, out config );
		}

		public static ConfTableLoadingEnt Get(int id)
		{
			return ConfigHelper<ConfTableLoadingEnt>.Get(EDataTableType.Const, id, confName, Create );
		}

		public static void ForEach(System.Action<ConfTableLoadingEnt> action)
		{
			ConfigHelper<ConfTableLoadingEnt>.ForEach(EDataTableType.Const, action, confName, Create );
		}

		/// <summary>
		/// 通过条件来查找配置，会用配置表里的值替换条件里的关键字
		/// 例如，配置表ConfA有一个属性num,那么condition为ConfA.num在具体配置的num为1时
		/// 条件就会替换为1，进而通过该条件来查找ConfA下所有num>1的配置．只能给基础数据类型
		/// 或者能转为基础数据类型的属性获取配置
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfTableLoadingEnt> res)
		{
			return ConfigHelper<ConfTableLoadingEnt>.GetConfigByCondition(EDataTableType.Const, confName, condition, Create, out res );
		}

		public static bool GetConfigByCondition(string condition, out ConfTableLoadingEnt res)
		{
			return ConfigHelper<ConfTableLoadingEnt>.GetConfigByCondition(EDataTableType.Const, confName, condition,  Create, out res );
		}


        public static List<ConfTableLoadingEnt> array => ConfigHelper<ConfTableLoadingEnt>.GetArrayList(EDataTableType.Const, confName, Create );

        /// <summary>
        /// Column 0 is sn and column 1 is comment. Column 2 is decoded as an int array by
        /// SqliteUtil.GetArrayData, so the whole group list lives in that single column.
        /// </summary>
        public static ConfTableLoadingEnt  Create(DataTable reader)
		{
			int sn =  reader.GetInt32(0);
			string comment =  reader.GetString(1);
			int[] group =  SqliteUtil.GetArrayData<int>(reader, 2, 11);
			ConfTableLoadingEnt confTableLoadingEnt = new ConfTableLoadingEnt(sn, comment, group);
			return confTableLoadingEnt;
		}
	

		/// <summary>
		/// Reassigning this retargets every accessor.
		/// </summary>
		public static string confName = "conf_TableLoadingEnt";

    }

}
