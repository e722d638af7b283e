/*
 * Loads rows of conf_TablePassMission into read-only ConfTablePassMission objects and offers
 * static lookups. Each lookup passes ConfigHelper<ConfTablePassMission> the AssetBundle table
 * type, the current confName and Create, so they all share one column mapping.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTablePassMission
	{
		public readonly int sn;
		public readonly string missionComment;
		/// <summary>
		/// The only array field, decoded from column 2; param right after it is a string, unlike
		/// the int param field of ConfTableGuide.
		/// </summary>
		public readonly int[] missionBasicID;
		public readonly string param;
		public readonly int paramDisplay;
		public readonly int missionDiffLevel;
		public readonly int missionLimit;
		public readonly int missionLimitNum;
		public readonly int missionRewardId;

		/// <summary>
		/// Each access calls GetArrayList again instead of returning a list kept here.
		/// </summary>
		public static List<ConfTablePassMission> array => ConfigHelper<ConfTablePassMission>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		public ConfTablePassMission() { }
		public ConfTablePassMission(int sn, string missionComment, int[] missionBasicID, string param, int paramDisplay, int missionDiffLevel, int missionLimit, int missionLimitNum, int missionRewardId)
		{
            this.sn = sn;
            this.missionComment = missionComment;
            this.missionBasicID = missionBasicID;
            this.param = param;
            this.paramDisplay = paramDisplay;
            this.missionDiffLevel = missionDiffLevel;
            this.missionLimit = missionLimit;
            this.missionLimitNum = missionLimitNum;
            this.missionRewardId = missionRewardId;
		}

		public static string confName = "conf_TablePassMission";

		/// <summary>
		/// GetConfig returns a bool with the row in its out parameter, while Get on the next line
		/// returns the row itself; both look up by id in the same table.
		/// </summary>
		public static bool GetConfig(int id, out ConfTablePassMission config) => ConfigHelper<ConfTablePassMission>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTablePassMission Get(int id) => ConfigHelper<ConfTablePassMission>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTablePassMission> action) => ConfigHelper<ConfTablePassMission>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		public static bool GetConfigByCondition(string condition, out List<ConfTablePassMission> res) => ConfigHelper<ConfTablePassMission>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTablePassMission res) => ConfigHelper<ConfTablePassMission>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Reads columns 0 to 8 in constructor order. Columns 1 and 3 go through GetString, column
		/// 2 is an int array and the rest go through GetInt32, so reordering the table's columns
		/// breaks these reads.
		/// </summary>
		public static ConfTablePassMission Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            string missionComment_ = reader.GetString(1);
            int[] missionBasicID_ = (int[])SqliteUtil.GetArrayData(reader, 2, EArrayType.INT);
            string param_ = reader.GetString(3);
            int paramDisplay_ = reader.GetInt32(4);
            int missionDiffLevel_ = reader.GetInt32(5);
            int missionLimit_ = reader.GetInt32(6);
            int missionLimitNum_ = reader.GetInt32(7);
            int missionRewardId_ = reader.GetInt32(8);
            return new ConfTablePassMission(sn_, missionComment_, missionBasicID_, param_, paramDisplay_, missionDiffLevel_, missionLimit_, missionLimitNum_, missionRewardId_);
		}
	}
}
