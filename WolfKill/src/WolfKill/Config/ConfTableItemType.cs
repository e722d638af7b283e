/*
 * Builds read-only ConfTableItemType objects from rows of conf_TableItemType and offers static
 * lookups. The lookups pass ConfigHelper<ConfTableItemType> the AssetBundle table type, the
 * current confName and Create as the factory.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableItemType
	{
		public readonly int sn;
		public readonly string typeName;
		public readonly int managerType;
		/// <summary>
		/// Held as a string, unlike managerType, which is read as an int from column 2.
		/// </summary>
		public readonly string itemPlatType;
		public readonly string typeComment;

		/// <summary>
		/// Each access calls GetArrayList again, so repeated reads in a loop repeat that call.
		/// </summary>
		public static List<ConfTableItemType> array => ConfigHelper<ConfTableItemType>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		public ConfTableItemType() { }
		public ConfTableItemType(int sn, string typeName, int managerType, string itemPlatType, string typeComment)
		{
            this.sn = sn;
            this.typeName = typeName;
            this.managerType = managerType;
            this.itemPlatType = itemPlatType;
            this.typeComment = typeComment;
		}

		public static string confName = "conf_TableItemType";

		public static bool GetConfig(int id, out ConfTableItemType config) => ConfigHelper<ConfTableItemType>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTableItemType Get(int id) => ConfigHelper<ConfTableItemType>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTableItemType> action) => ConfigHelper<ConfTableItemType>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		/// <summary>
		/// Both GetConfigByCondition overloads pass the condition text unchanged to ConfigHelper;
		/// they differ only in whether the out result is a list or a single row.
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfTableItemType> res) => ConfigHelper<ConfTableItemType>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTableItemType res) => ConfigHelper<ConfTableItemType>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Reads columns 0 to 4 in constructor order. Columns 1, 3 and 4 go through GetString and
		/// columns 0 and 2 through GetInt32, so a type change in the table needs a matching change
		/// here.
		/// </summary>
		public static ConfTableItemType Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            string typeName_ = reader.GetString(1);
            int managerType_ = reader.GetInt32(2);
            string itemPlatType_ = reader.GetString(3);
            string typeComment_ = reader.GetString(4);
            return new ConfTableItemType(sn_, typeName_, managerType_, itemPlatType_, typeComment_);
		}
	}
}
