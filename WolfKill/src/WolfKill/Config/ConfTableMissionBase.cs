/*
 * Turns rows of conf_TableMissionBase into read-only ConfTableMissionBase objects and offers
 * static lookups. Each lookup passes ConfigHelper<ConfTableMissionBase> the AssetBundle table
 * type, the current confName and Create as the row factory.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableMissionBase
	{
		public readonly int sn;
		public readonly string task_name;
		public readonly string des;
		public readonly int logicType;
		public readonly int duationType;
		/// <summary>
		/// aimPhase is the only array, decoded from column 5; aimNum and awardId after it are plain
		/// ints from columns 6 and 7.
		/// </summary>
		public readonly int[] aimPhase;
		public readonly int aimNum;
		public readonly int awardId;

		public static List<ConfTableMissionBase> array => ConfigHelper<ConfTableMissionBase>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		public ConfTableMissionBase() { }
		public ConfTableMissionBase(int sn, string task_name, string des, int logicType, int duationType, int[] aimPhase, int aimNum, int awardId)
		{
            this.sn = sn;
            this.task_name = task_name;
            this.des = des;
            this.logicType = logicType;
            this.duationType = duationType;
            this.aimPhase = aimPhase;
            this.aimNum = aimNum;
            this.awardId = awardId;
		}

		/// <summary>
		/// Not readonly: every accessor reads it when called, so assigning a new value changes the
		/// table used by all later lookups for this type.
		/// </summary>
		public static string confName = "conf_TableMissionBase";

		public static bool GetConfig(int id, out ConfTableMissionBase config) => ConfigHelper<ConfTableMissionBase>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTableMissionBase Get(int id) => ConfigHelper<ConfTableMissionBase>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTableMissionBase> action) => ConfigHelper<ConfTableMissionBase>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		public static bool GetConfigByCondition(string condition, out List<ConfTableMissionBase> res) => ConfigHelper<ConfTableMissionBase>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTableMissionBase res) => ConfigHelper<ConfTableMissionBase>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// The table's column order must match reads 0 to 7. A row (4, "a", "b", 1, 2, aimPhase,
		/// 10, 9) gives sn 4, logicType 1, duationType 2, aimNum 10 and awardId 9.
		/// </summary>
		public static ConfTableMissionBase Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            string task_name_ = reader.GetString(1);
            string des_ = reader.GetString(2);
            int logicType_ = reader.GetInt32(3);
            int duationType_ = reader.GetInt32(4);
            int[] aimPhase_ = (int[])SqliteUtil.GetArrayData(reader, 5, EArrayType.INT);
            int aimNum_ = reader.GetInt32(6);
            int awardId_ = reader.GetInt32(7);
            return new ConfTableMissionBase(sn_, task_name_, des_, logicType_, duationType_, aimPhase_, aimNum_, awardId_);
		}
	}
}
