/*
 * Maps rows of conf_Suit to ConfSuit records, each of which lists part ids in avatarparts_list,
 * and offers static lookups over the table. Every accessor forwards to ConfigHelper<ConfSuit>,
 * passing the Const table type, confName and Create as the row factory. Create reads two array
 * columns and eleven scalar columns by position.
 */
using SqliteDriver;
using System.Collections.Generic;

namespace Common.Config
{
    /// <summary>
    /// Fields are readonly, but avatarparts_list and act_id are arrays whose elements stay
    /// writable. Code that modifies them changes the record every other holder sees.
    /// </summary>
    public class ConfSuit 
    {
        /// <summary>ID</summary>
		public readonly int sn;

        /// <summary>内部名字</summary>
        public readonly string editor_name;

        /// <summary>名字</summary>
        public readonly int makeup_name;

        /// <summary>icon</summary>
        public readonly string icon;

        /// <summary>部位列表</summary>
        public readonly int[] avatarparts_list;

        /// <summary>货币类型</summary>
        public readonly int currency_type;

        /// <summary>cost</summary>
        public readonly int cost;

        /// <summary>服装性别</summary>
        public readonly int cloth_gender;

        /// <summary>品质等级</summary>
        public readonly int quality_level;

        /// <summary>是否上架</summary>
        public readonly int grounding;

        /// <summary>排序权重</summary>
        public readonly int sortWeight;

        /// <summary>限时时装id</summary>
        public readonly int[] act_id;

        /// <summary>更新时间</summary>
        public readonly string release_time;

        /// <summary>
        /// Leaves both arrays and all strings null and the ints at zero.
        /// </summary>
        public ConfSuit()
        {
        }

        /// <summary>
        /// Both arrays are stored as given, not copied.
        /// </summary>
        public ConfSuit(int sn, string editor_name, int makeup_name, string icon, int[] avatarparts_list, int currency_type, int cost, int cloth_gender, int quality_level, int grounding, int sortWeight, int[] act_id, string release_time)
        {

            this.sn = sn;
            this.editor_name = editor_name;
            this.makeup_name = makeup_name;
            this.icon = icon;
            this.avatarparts_list = avatarparts_list;
            this.currency_type = currency_type;
            this.cost = cost;
            this.cloth_gender = cloth_gender;
            this.quality_level = quality_level;
            this.grounding = grounding;
            this.sortWeight = sortWeight;
            this.act_id = act_id;
            this.release_time = release_time;
        }

		public static bool GetConfig(int id, out ConfSuit config)
		{
			return ConfigHelper<ConfSuit>.GetConfig(EDataTableType.Const, id, confName, Create, out config );
		}

		public static ConfSuit Get(int id)
		{
			return ConfigHelper<ConfSuit>.Get(EDataTableType.Const, id, confName, Create );
		}

		public static void ForEach(System.Action<ConfSuit> action)
		{
			ConfigHelper<ConfSuit>.ForEach(EDataTableType.Const, action, confName, Create );
		}

		/// <summary>
		/// 通过条件来查找配置，会用配置表里的值替换条件里的关键字
		/// 例如，配置表ConfA有一个属性num,那么condition为ConfA.num在具体配置的num为1时
		/// 条件就会替换为1，进而通过该条件来查找ConfA下所有num>1的配置．只能给基础数据类型
		/// 或者能转为基础数据类型的属性获取配置
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfSuit> res)
		{
			return ConfigHelper<ConfSuit>.GetConfigByCondition(EDataTableType.Const, confName, condition, Create, out res );
		}

		/// <summary>
		/// Returns a single match for condition. When several rows qualify, ConfigHelper decides
		/// which one comes back.
		/// </summary>
		public static bool GetConfigByCondition(string condition, out ConfSuit res)
		{
			return ConfigHelper<ConfSuit>.GetConfigByCondition(EDataTableType.Const, confName, condition,  Create, out res );
		}


        /// <summary>
        /// Each read calls GetArrayList anew.
        /// </summary>
        public static List<ConfSuit> array => ConfigHelper<ConfSuit>.GetArrayList(EDataTableType.Const, confName, Create );

        /// <summary>
        /// Trace of the layout: column 0 is sn, 1 editor_name, 2 makeup_name and 3 icon. Column 4
        /// is the avatarparts_list array, 5 to 10 are the six int scalars from currency_type to
        /// sortWeight, 11 is the act_id array and 12 is release_time. Both arrays take one column
        /// each through SqliteUtil.GetArrayData, so the scalar indices continue without a gap after
        /// them.
        /// </summary>
        public static ConfSuit  Create(DataTable reader)
		{
			int sn =  reader.GetInt32(0);
			string editor_name =  reader.GetString(1);
			int makeup_name =  reader.GetInt32(2);
			string icon =  reader.GetString(3);
			int[] avatarparts_list =  SqliteUtil.GetArrayData<int>(reader, 4, 11);
			int currency_type =  reader.GetInt32(5);
			int cost =  reader.GetInt32(6);
			int cloth_gender =  reader.GetInt32(7);
			int quality_level =  reader.GetInt32(8);
			int grounding =  reader.GetInt32(9);
			int sortWeight =  reader.GetInt32(10);
			int[] act_id =  SqliteUtil.GetArrayData<int>(reader, 11, 11);
			string release_time =  reader.GetString(12);
			ConfSuit confSuit = new ConfSuit(sn, editor_name, makeup_name, icon, avatarparts_list, currency_type, cost, cloth_gender, quality_level, grounding, sortWeight, act_id, release_time);
			return confSuit;
		}
	

		/// <summary>
		/// Reassigning this retargets every accessor.
		/// </summary>
		public static string confName = "conf_Suit";

    }

}
