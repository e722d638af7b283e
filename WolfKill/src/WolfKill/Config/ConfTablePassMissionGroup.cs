/*
 * Turns rows of conf_TablePassMissionGroup into read-only ConfTablePassMissionGroup objects. Its
 * static lookups pass ConfigHelper<ConfTablePassMissionGroup> the AssetBundle table type, confName
 * and Create as the factory.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTablePassMissionGroup
	{
		public readonly int sn;
		/// <summary>
		/// Comes from column 1 as an int array, while missionGacha in column 2 is kept as raw
		/// string text and not parsed here.
		/// </summary>
		public readonly int[] missionID;
		public readonly string missionGacha;

		/// <summary>
		/// Expression-bodied, so every access runs GetArrayList again.
		/// </summary>
		public static List<ConfTablePassMissionGroup> array => ConfigHelper<ConfTablePassMissionGroup>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		public ConfTablePassMissionGroup() { }
		public ConfTablePassMissionGroup(int sn, int[] missionID, string missionGacha)
		{
            this.sn = sn;
            this.missionID = missionID;
            this.missionGacha = missionGacha;
		}

		public static string confName = "conf_TablePassMissionGroup";

		public static bool GetConfig(int id, out ConfTablePassMissionGroup config) => ConfigHelper<ConfTablePassMissionGroup>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTablePassMissionGroup Get(int id) => ConfigHelper<ConfTablePassMissionGroup>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTablePassMissionGroup> action) => ConfigHelper<ConfTablePassMissionGroup>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		public static bool GetConfigByCondition(string condition, out List<ConfTablePassMissionGroup> res) => ConfigHelper<ConfTablePassMissionGroup>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTablePassMissionGroup res) => ConfigHelper<ConfTablePassMissionGroup>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Reads three columns in constructor order; the cast throws InvalidCastException if
		/// GetArrayData returns anything other than an int[], and a null result stays null.
		/// </summary>
		public static ConfTablePassMissionGroup Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            int[] missionID_ = (int[])SqliteUtil.GetArrayData(reader, 1, EArrayType.INT);
            string missionGacha_ = reader.GetString(2);
            return new ConfTablePassMissionGroup(sn_, missionID_, missionGacha_);
		}
	}
}
