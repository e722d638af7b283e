/*
 * Maps rows of conf_QualityType to ConfQualityType records that pair a quality key with its
 * display strings, and exposes lookups over them. Every accessor forwards to
 * ConfigHelper<ConfQualityType> with the Const table type, confName and Create. Create turns a row
 * into an instance by reading fixed column positions.
 */
using SqliteDriver;
using System.Collections.Generic;

namespace Common.Config
{
    public class ConfQualityType 
    {
        /// <summary>ID</summary>
		public readonly int sn;

        /// <summary>内部显示的名字</summary>
        public readonly string editor_name;

        /// <summary>装饰UI上品质显示的icon</summary>
        public readonly string quality_icon;

        /// <summary>品质</summary>
        public readonly int quality_name;

        /// <summary>框icon</summary>
        public readonly string quality_frame;

        /// <summary>抽卡</summary>
        public readonly string drawPrizeQualityTag;

        /// <summary>
        /// Leaves sn and quality_name at zero and the four strings null.
        /// </summary>
        public ConfQualityType()
        {
        }

        /// <summary>
        /// Takes its arguments in the same order as the table columns, which is how Create can pass
        /// them straight through.
        /// </summary>
        public ConfQualityType(int sn, string editor_name, string quality_icon, int quality_name, string quality_frame, string drawPrizeQualityTag)
        {

            this.sn = sn;
            this.editor_name = editor_name;
            this.quality_icon = quality_icon;
            this.quality_name = quality_name;
            this.quality_frame = quality_frame;
            this.drawPrizeQualityTag = drawPrizeQualityTag;
        }

		public static bool GetConfig(int id, out ConfQualityType config)
		{
			return ConfigHelper<ConfQualityType>.GetConfig(EDataTableType.Const, id, confName, Create, out config );
		}

		public static ConfQualityType Get(int id)
		{
			return ConfigHelper<ConfQualityType>.Get(EDataTableType.Const, id, confName, Create );
		}

		public static void ForEach(System.Action<ConfQualityType> action)
		{
			ConfigHelper<ConfQualityType>.ForEach(EDataTableType.Const, action, confName, Create );
		}

		/// <summary>
		/// 通过条件来查找配置，会用配置表里的值替换条件里的关键字
		/// 例如，配置表ConfA有一个属性num,那么condition为ConfA.num在具体配置的num为1时
		/// 条件就会替换为1，进而通过该条件来查找ConfA下所有num>1的配置．只能给基础数据类型
		/// 或者能转为基础数据类型的属性获取配置
		/// </summary>
		public static bool GetConfigByCondition(string condition, out List<ConfQualityType> res)
		{
			return ConfigHelper<ConfQualityType>.GetConfigByCondition(EDataTableType.Const, confName, condition, Create, out res );
		}

		/// <summary>
		/// The single-result form shares the condition mechanism of the list form. Which match it
		/// returns when several rows qualify is decided by ConfigHelper.
		/// </summary>
		public static bool GetConfigByCondition(string condition, out ConfQualityType res)
		{
			return ConfigHelper<ConfQualityType>.GetConfigByCondition(EDataTableType.Const, confName, condition,  Create, out res );
		}


        /// <summary>
        /// Calls GetArrayList on every read.
        /// </summary>
        public static List<ConfQualityType> array => ConfigHelper<ConfQualityType>.GetArrayList(EDataTableType.Const, confName, Create );

        /// <summary>
        /// Six columns in fixed order: sn at 0, the editor_name and quality_icon strings at 1 and
        /// 2, the quality_name int at 3, then the quality_frame and drawPrizeQualityTag strings at
        /// 4 and 5. Swapping two columns in the table would swap the matching fields, or fail where
        /// a string column is read as an int.
        /// </summary>
        public static ConfQualityType  Create(DataTable reader)
		{
			int sn =  reader.GetInt32(0);
			string editor_name =  reader.GetString(1);
			string quality_icon =  reader.GetString(2);
			int quality_name =  reader.GetInt32(3);
			string quality_frame =  reader.GetString(4);
			string drawPrizeQualityTag =  reader.GetString(5);
			ConfQualityType confQualityType = new ConfQualityType(sn, editor_name, quality_icon, quality_name, quality_frame, drawPrizeQualityTag);
			return confQualityType;
		}
	

		/// <summary>
		/// All accessors read this at call time.
		/// </summary>
		public static string confName = "conf_QualityType";

    }

}
