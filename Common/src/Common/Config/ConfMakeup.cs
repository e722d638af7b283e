/*
 * Turns rows of the conf_Makeup table into ConfMakeup records and offers static lookups over them.
 * The single-id lookups, the visitor, the condition queries and the array property all forward to
 * ConfigHelper<ConfMakeup>. Each call passes the Const table type, confName and Create, and Create
 * is the only place that knows the column layout. Adding or reordering a column therefore means
 * changing Create and the constructor together.
 */
using SqliteDriver;
using System.Collections.Generic;

namespace Common.Config
{
    /// <summary>
    /// Every field is an int or a string and is readonly, so a built instance cannot change at all.
    /// </summary>
    public class ConfMakeup 
    {
        /// <summary>ID</summary>
		public readonly int sn;

        /// <summary>编辑器内显示的name</summary>
        public readonly string editor_name;

        /// <summary>配外观名字</summary>
        public readonly int makeup_name;

        /// <summary>材质用这个名字对应</summary>
        public readonly string texture_name;

        /// <summary>UI换装面板的icon</summary>
        public readonly string icon;

        /// <summary>眼睛瞳色</summary>
        public readonly string color_eye;

        /// <summary>嘴唇唇色</summary>
        public readonly int color_mouth;

        /// <summary>腮红色</summary>
        public readonly string color_rouge;

        /// <summary>货币类型</summary>
        public readonly int currency_type;

        /// <summary>花费</summary>
        public readonly int cost;

        /// <summary>服装性别</summary>
        public readonly int cloth_gender;

        /// <summary>品质等级</summary>
        public readonly int quality_level;

        /// <summary>是否显示在UI上</summary>
        public readonly int grounding;

        /// <summary>排序权重</summary>
        public readonly int sortWeight;

        /// <summary>默认不可取消的类型</summary>
        public readonly int default_type;

        /// <summary>更新时间</summary>
        public readonly string release_time;

        /// <summary>
        /// Leaves all ints at zero and all strings null.
        /// </summary>
        public ConfMakeup()
        {
        }

        /// <summary>
        /// Argument order matches the column order Create reads, so a new field must be added at
        /// the same position in the constructor, in the Create read and in the table.
        /// </summary>
        public ConfMakeup(int sn, string editor_name, int makeup_name, string texture_name, string icon, string color_eye, int color_mouth, string color_rouge, int currency_type, int cost, int cloth_gender, int quality_level, int grounding, int sortWeight, int default_type, string release_time)
        {

            this.sn = sn;
            this.editor_name = editor_name;
            this.makeup_name = makeup_name;
            this.texture_name = texture_name;
            this.icon = icon;
            this.color_eye = color_eye;
            this.color_mouth = color_mouth;
            this.color_rouge = color_rouge;
            this.currency_type = currency_type;
            this.cost = cost;
            this.cloth_gender = cloth_gender;
            this.quality_level = quality_level;
            this.grounding = grounding;
            this.sortWeight = sortWeight;
            this.default_type = default_type;
            this.release_time = release_time;
        }

		public static bool GetConfig(int id, out ConfMakeup config)
		{
			return ConfigHelper<ConfMakeup>.GetConfig(EDataTableType.Const, id, confName, Create, out config );
		}

		public static ConfMakeup Get(int id)
		{
			return ConfigHelper<ConfMakeup>.Get(EDataTableType.Const, id, confName, Create );
		}

		/// <summary>
		/// Passes action to ConfigHelper, which invokes it once per row it visits. The visiting
		/// order is ConfigHelper's, not this class's.
		/// </summary>
		public static void ForEach(System.Action<ConfMakeup> action)
		{
			ConfigHelper<ConfMakeup>.ForEach(EDataTableType.Const, action, confName, Create );
		}

		/// <summary>
		/// 通过条件来查找配置，会用配置表里的值替换条件里的关键字
		/// 例如，配置表ConfA有一个属性num,那么condition为ConfA.num在具体配置的num为1时
		/// 条件就会替换为1，进而通过该条件来查找ConfA下所有num>1的配置．只能给基础数据类型
		/// 或者能转为基础数据类型的属性获取配置
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfMakeup> res)
		{
			return ConfigHelper<ConfMakeup>.GetConfigByCondition(EDataTableType.Const, confName, condition, Create, out res );
		}

		public static bool GetConfigByCondition(string condition, out ConfMakeup res)
		{
			return ConfigHelper<ConfMakeup>.GetConfigByCondition(EDataTableType.Const, confName, condition,  Create, out res );
		}


        /// <summary>
        /// Each read of this property calls GetArrayList again; nothing is kept in this class.
        /// </summary>
        public static List<ConfMakeup> array => ConfigHelper<ConfMakeup>.GetArrayList(EDataTableType.Const, confName, Create );

        /// <summary>
        /// Reads columns 0 through 15 in declaration order with no array columns, so column n feeds
        /// the n-th constructor argument. makeup_name and color_mouth are read with GetInt32, while
        /// color_eye and color_rouge are read with GetString. release_time stays the raw string and
        /// is not parsed here.
        /// </summary>
        public static ConfMakeup  Create(DataTable reader)
		{
			int sn =  reader.GetInt32(0);
			string editor_name =  reader.GetString(1);
			int makeup_name =  reader.GetInt32(2);
			string texture_name =  reader.GetString(3);
			string icon =  reader.GetString(4);
			string color_eye =  reader.GetString(5);
			int color_mouth =  reader.GetInt32(6);
			string color_rouge =  reader.GetString(7);
			int currency_type =  reader.GetInt32(8);
			int cost =  reader.GetInt32(9);
			int cloth_gender =  reader.GetInt32(10);
			int quality_level =  reader.GetInt32(11);
			int grounding =  reader.GetInt32(12);
			int sortWeight =  reader.GetInt32(13);
			int default_type =  reader.GetInt32(14);
			string release_time =  reader.GetString(15);
			ConfMakeup confMakeup = new ConfMakeup(sn, editor_name, makeup_name, texture_name, icon, color_eye, color_mouth, color_rouge, currency_type, cost, cloth_gender, quality_level, grounding, sortWeight, default_type, release_time);
			return confMakeup;
		}
	

		/// <summary>
		/// Every accessor reads this name when it is called, so reassigning it redirects all
		/// lookups.
		/// </summary>
		public static string confName = "conf_Makeup";

    }

}
