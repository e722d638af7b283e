/*
 * Loads rows of conf_TableLuxuryRoomStarLevel into read-only ConfTableLuxuryRoomStarLevel objects.
 * Each row holds seven scalar values followed by three int arrays. All static accessors pass
 * ConfigHelper the AssetBundle table type, confName and Create, so they share the same column
 * mapping.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableLuxuryRoomStarLevel
	{
		public readonly int sn;
		public readonly string name;
		public readonly string uiTextName;
		public readonly int season;
		public readonly int starLevel;
		public readonly string rewardListBtnIcon;
		public readonly int exp;
		/// <summary>
		/// awardItemId, awardNum and awardTimeUnit come from three separate columns (7, 8 and 9);
		/// Create reads each on its own and does not compare their lengths.
		/// </summary>
		public readonly int[] awardItemId;
		public readonly int[] awardNum;
		public readonly int[] awardTimeUnit;

		/// <summary>
		/// Expression-bodied, so every access runs GetArrayList again instead of returning a stored
		/// list.
		/// </summary>
		public static List<ConfTableLuxuryRoomStarLevel> array => ConfigHelper<ConfTableLuxuryRoomStarLevel>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		/// <summary>
		/// Leaves all fields at 0 or null, because only the other constructor assigns the readonly
		/// fields.
		/// </summary>
		public ConfTableLuxuryRoomStarLevel() { }
		public ConfTableLuxuryRoomStarLevel(int sn, string name, string uiTextName, int season, int starLevel, string rewardListBtnIcon, int exp, int[] awardItemId, int[] awardNum, int[] awardTimeUnit)
		{
            this.sn = sn;
            this.name = name;
            this.uiTextName = uiTextName;
            this.season = season;
            this.starLevel = starLevel;
            this.rewardListBtnIcon = rewardListBtnIcon;
            this.exp = exp;
            this.awardItemId = awardItemId;
            this.awardNum = awardNum;
            this.awardTimeUnit = awardTimeUnit;
		}

		/// <summary>
		/// Read by every accessor at call time and not readonly, so reassigning it switches which
		/// table all later lookups use.
		/// </summary>
		public static string confName = "conf_TableLuxuryRoomStarLevel";

		public static bool GetConfig(int id, out ConfTableLuxuryRoomStarLevel config) => ConfigHelper<ConfTableLuxuryRoomStarLevel>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTableLuxuryRoomStarLevel Get(int id) => ConfigHelper<ConfTableLuxuryRoomStarLevel>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTableLuxuryRoomStarLevel> action) => ConfigHelper<ConfTableLuxuryRoomStarLevel>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		public static bool GetConfigByCondition(string condition, out List<ConfTableLuxuryRoomStarLevel> res) => ConfigHelper<ConfTableLuxuryRoomStarLevel>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTableLuxuryRoomStarLevel res) => ConfigHelper<ConfTableLuxuryRoomStarLevel>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Scalars come from columns 0 to 6 and the three int arrays from columns 7 to 9. For
		/// example, a row with 3 in column 4 and 500 in column 6 produces starLevel 3 and exp 500.
		/// </summary>
		public static ConfTableLuxuryRoomStarLevel Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            string name_ = reader.GetString(1);
            string uiTextName_ = reader.GetString(2);
            int season_ = reader.GetInt32(3);
            int starLevel_ = reader.GetInt32(4);
            string rewardListBtnIcon_ = reader.GetString(5);
            int exp_ = reader.GetInt32(6);
            // Each cast throws InvalidCastException if GetArrayData returns something other than
            // an int[], and passes a null result through as null.
            int[] awardItemId_ = (int[])SqliteUtil.GetArrayData(reader, 7, EArrayType.INT);
            int[] awardNum_ = (int[])SqliteUtil.GetArrayData(reader, 8, EArrayType.INT);
            int[] awardTimeUnit_ = (int[])SqliteUtil.GetArrayData(reader, 9, EArrayType.INT);
            return new ConfTableLuxuryRoomStarLevel(sn_, name_, uiTextName_, season_, starLevel_, rewardListBtnIcon_, exp_, awardItemId_, awardNum_, awardTimeUnit_);
		}
	}
}
