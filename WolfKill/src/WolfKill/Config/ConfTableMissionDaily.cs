/*
 * Builds read-only ConfTableMissionDaily objects from rows of conf_TableMissionDaily and offers
 * static lookups. The lookups pass ConfigHelper<ConfTableMissionDaily> the AssetBundle table type,
 * confName and Create.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableMissionDaily
	{
		public readonly int sn;
		public readonly string task_name;
		/// <summary>
		/// Separate from sn: sn comes from column 0 and task_id from column 2, both as plain ints.
		/// </summary>
		public readonly int task_id;
		public readonly int task_level;
		public readonly int task_status;

		public static List<ConfTableMissionDaily> array => ConfigHelper<ConfTableMissionDaily>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		/// <summary>
		/// Leaves every field at its default, since only the other constructor writes the readonly
		/// fields.
		/// </summary>
		public ConfTableMissionDaily() { }
		public ConfTableMissionDaily(int sn, string task_name, int task_id, int task_level, int task_status)
		{
            this.sn = sn;
            this.task_name = task_name;
            this.task_id = task_id;
            this.task_level = task_level;
            this.task_status = task_status;
		}

		public static string confName = "conf_TableMissionDaily";

		public static bool GetConfig(int id, out ConfTableMissionDaily config) => ConfigHelper<ConfTableMissionDaily>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTableMissionDaily Get(int id) => ConfigHelper<ConfTableMissionDaily>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTableMissionDaily> action) => ConfigHelper<ConfTableMissionDaily>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		/// <summary>
		/// The two GetConfigByCondition overloads forward the same condition text unchanged; one
		/// returns all matching rows as a list, the other a single row.
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfTableMissionDaily> res) => ConfigHelper<ConfTableMissionDaily>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTableMissionDaily res) => ConfigHelper<ConfTableMissionDaily>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Reads columns 0 to 4 in constructor order, with only column 1 read as a string.
		/// </summary>
		public static ConfTableMissionDaily Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            string task_name_ = reader.GetString(1);
            int task_id_ = reader.GetInt32(2);
            int task_level_ = reader.GetInt32(3);
            int task_status_ = reader.GetInt32(4);
            return new ConfTableMissionDaily(sn_, task_name_, task_id_, task_level_, task_status_);
		}
	}
}
