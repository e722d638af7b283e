/*
 * Turns rows of conf_TableItem into read-only ConfTableItem objects and offers static lookups. The
 * lookups pass ConfigHelper<ConfTableItem> the AssetBundle table type, confName and Create.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableItem
	{
		public readonly int sn;
		public readonly string itemName;
		public readonly int typeId;
		public readonly int cocosId;
		public readonly string ItemComment;

		public static List<ConfTableItem> array => ConfigHelper<ConfTableItem>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		/// <summary>
		/// Leaves every field at its default (0 or null), since the readonly fields are set only by
		/// the other constructor.
		/// </summary>
		public ConfTableItem() { }
		public ConfTableItem(int sn, string itemName, int typeId, int cocosId, string ItemComment)
		{
            this.sn = sn;
            this.itemName = itemName;
            this.typeId = typeId;
            this.cocosId = cocosId;
            this.ItemComment = ItemComment;
		}

		public static string confName = "conf_TableItem";

		/// <summary>
		/// GetConfig hands back the row through an out parameter with a bool result, while Get on
		/// the next line returns the object directly; both look up by id in the same table.
		/// </summary>
		public static bool GetConfig(int id, out ConfTableItem config) => ConfigHelper<ConfTableItem>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTableItem Get(int id) => ConfigHelper<ConfTableItem>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTableItem> action) => ConfigHelper<ConfTableItem>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		public static bool GetConfigByCondition(string condition, out List<ConfTableItem> res) => ConfigHelper<ConfTableItem>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTableItem res) => ConfigHelper<ConfTableItem>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Column positions 0 to 4 follow constructor order: a row (7, "x", 2, 3, "y") yields sn 7,
		/// itemName "x", typeId 2, cocosId 3 and ItemComment "y".
		/// </summary>
		public static ConfTableItem Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            string itemName_ = reader.GetString(1);
            int typeId_ = reader.GetInt32(2);
            int cocosId_ = reader.GetInt32(3);
            string ItemComment_ = reader.GetString(4);
            return new ConfTableItem(sn_, itemName_, typeId_, cocosId_, ItemComment_);
		}
	}
}
