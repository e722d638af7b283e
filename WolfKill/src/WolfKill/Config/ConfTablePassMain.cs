/*
 * Wraps each row of conf_TablePassMain in a read-only two-field ConfTablePassMain object. Lookups
 * are forwarded to ConfigHelper<ConfTablePassMain> with the AssetBundle table type, confName and
 * Create.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTablePassMain
	{
		public readonly int sn;
		public readonly int passColor;

		public static List<ConfTablePassMain> array => ConfigHelper<ConfTablePassMain>.GetArrayList(EDataTableType.AssetBundle, confName, Create);

		public ConfTablePassMain() { }
		public ConfTablePassMain(int sn, int passColor)
		{
            this.sn = sn;
            this.passColor = passColor;
		}

		/// <summary>
		/// Read by every accessor at call time and not readonly, so reassigning it redirects all
		/// later lookups.
		/// </summary>
		public static string confName = "conf_TablePassMain";

		public static bool GetConfig(int id, out ConfTablePassMain config) => ConfigHelper<ConfTablePassMain>.GetConfig(EDataTableType.AssetBundle, id, confName, Create, out config);

		public static ConfTablePassMain Get(int id) => ConfigHelper<ConfTablePassMain>.Get(EDataTableType.AssetBundle, id, confName, Create);
		
		public static void ForEach(System.Action<ConfTablePassMain> action) => ConfigHelper<ConfTablePassMain>.ForEach(EDataTableType.AssetBundle, action, confName, Create);

		public static bool GetConfigByCondition(string condition, out List<ConfTablePassMain> res) => ConfigHelper<ConfTablePassMain>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		public static bool GetConfigByCondition(string condition, out ConfTablePassMain res) => ConfigHelper<ConfTablePassMain>.GetConfigByCondition(EDataTableType.AssetBundle, confName, condition, Create, out res);

		/// <summary>
		/// Reads only two columns: a row (5, 2) yields sn 5 and passColor 2, and any further
		/// columns in the table are never read.
		/// </summary>
		public static ConfTablePassMain Create(DataTable reader)
		{
            int sn_ = reader.GetInt32(0);
            int passColor_ = reader.GetInt32(1);
            return new ConfTablePassMain(sn_, passColor_);
		}
	}
}
