/*
 * Loads rows of conf_TableMissionAward, each an sn plus four int arrays, into read-only
 * ConfTableMissionAward objects. Its static lookups pass ConfigHelper<ConfTableMissionAward> the
 * AssetBundle table type, confName and Create.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableMissionAward
	{
		public readonly int sn;
		/// <summary>
		/// All four data fields are arrays, read from columns 1 to 4; Create builds each one
		/// independently, so nothing here keeps their lengths equal.
		/// </summary>
		public readonly int[] awardType;
		public readonly int[] awardId;
		public readonly int[] awardNum;
		public readonly int[] awardTimeUnit;

		public static List<ConfTableMissionAward> array => ConfigHelper<ConfTableMissionAward>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		public ConfTableMissionAward() { }
		public ConfTableMissionAward(int sn, int[] awardType, int[] awardId, int[] awardNum, int[] awardTimeUnit)
		{
            this.sn = sn;
            this.awardType = awardType;
            this.awardId = awardId;
            this.awardNum = awardNum;
            this.awardTimeUnit = awardTimeUnit;
		}

		public static string confName = "conf_TableMissionAward";

		/// <summary>
		/// GetConfig returns a bool and gives the row through its out parameter, whereas Get on the
		/// next line returns the row directly; both use the same id, table and factory.
		/// </summary>
		public static bool GetConfig(int id, out ConfTableMissionAward config) => ConfigHelper<ConfTableMissionAward>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTableMissionAward Get(int id) => ConfigHelper<ConfTableMissionAward>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTableMissionAward> action) => ConfigHelper<ConfTableMissionAward>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		public static bool GetConfigByCondition(string condition, out List<ConfTableMissionAward> res) => ConfigHelper<ConfTableMissionAward>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTableMissionAward res) => ConfigHelper<ConfTableMissionAward>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Only column 0 is read as a scalar. Each array cast throws InvalidCastException if
		/// GetArrayData returns another type, and a null result stays null.
		/// </summary>
		public static ConfTableMissionAward Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            int[] awardType_ = (int[])SqliteUtil.GetArrayData(reader, 1, EArrayType.INT);
            int[] awardId_ = (int[])SqliteUtil.GetArrayData(reader, 2, EArrayType.INT);
            int[] awardNum_ = (int[])SqliteUtil.GetArrayData(reader, 3, EArrayType.INT);
            int[] awardTimeUnit_ = (int[])SqliteUtil.GetArrayData(reader, 4, EArrayType.INT);
            return new ConfTableMissionAward(sn_, awardType_, awardId_, awardNum_, awardTimeUnit_);
		}
	}
}
