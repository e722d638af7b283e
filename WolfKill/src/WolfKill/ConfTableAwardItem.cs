/*
 * Maps rows of the conf_TableAwardItem table to immutable objects and forwards every static lookup
 * to ConfigHelper with EDataTableType.Data, confName and Create. Create reads seven columns by
 * position, mixing integers and strings, in constructor order.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill
{
	namespace Config
	{
		public class ConfTableAwardItem
		{
			public readonly int    sn;	///自身编号
			public readonly string name;	///名称ID
			public readonly int    type;	///奖励类型
			/// <summary>
			/// This field is distinct from sn; the id parameter of GetConfig and Get is a lookup
			/// argument and is not tied to this field by any code in this class.
			/// </summary>
			public readonly int    id;	///付费道具ID
			public readonly string icon;	///物品图片名称
			public readonly int    spShow;	///SP是否显示ID
			public readonly string spUrl;	///SP接入的URL

			/// <summary>
			/// Mutable; every accessor reads it at call time.
			/// </summary>
			public static string confName = "conf_TableAwardItem";

			public static List<ConfTableAwardItem> array
			{
				get
				{
					return ConfigHelper<ConfTableAwardItem>.GetArrayList(EDataTableType.Data, confName, Create);
				}
			}

			public ConfTableAwardItem()
			{
			}

			public ConfTableAwardItem(               
				int    sn,
				string name,
				int    type,
				int    id,
				string icon,
				int    spShow,
				string spUrl     
			)
			{
				this.sn = sn;
				this.name = name;
				this.type = type;
				this.id = id;
				this.icon = icon;
				this.spShow = spShow;
				this.spUrl = spUrl;
			}

			//////////////////////////////////////////////////////////////////////
			// per class functions
			//////////////////////////////////////////////////////////////////////
			#region per class functions

			public static bool GetConfig(int id, out ConfTableAwardItem config)
			{
				return ConfigHelper<ConfTableAwardItem>.GetConfig(EDataTableType.Data, id, confName, Create, out config);
			}

			/// <summary>
			/// Returns the row directly; GetConfig reports whether the lookup succeeded.
			/// </summary>
			public static ConfTableAwardItem Get(int id)
			{
				return ConfigHelper<ConfTableAwardItem>.Get(EDataTableType.Data, id, confName, Create);
			}

			public static void ForEach(System.Action<ConfTableAwardItem> action)
			{
				ConfigHelper<ConfTableAwardItem>.ForEach(EDataTableType.Data, action, confName, Create);
			}

			public static bool GetConfigByCondition(string condition, out List<ConfTableAwardItem> res)
			{
				return ConfigHelper<ConfTableAwardItem>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}

			public static bool GetConfigByCondition(string condition, out ConfTableAwardItem res)
			{
				return ConfigHelper<ConfTableAwardItem>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}
			#endregion //! per class functions

			//////////////////////////////////////////////////////////////////////
			// helper functions
			//////////////////////////////////////////////////////////////////////
			#region helper functions

			public static ConfTableAwardItem Create(DataTable reader)
			{
				// Integer reads at positions 0, 2, 3 and 5 and string reads at 1, 4 and 6 must
				// match the table's column types; since sn and id are both ints, swapping them in
				// the table would go unnoticed here.
				int sn = reader.GetInt32(0);;
				string name = reader.GetString(1);;
				int type = reader.GetInt32(2);;
				int id = reader.GetInt32(3);;
				string icon = reader.GetString(4);;
				int spShow = reader.GetInt32(5);;
				string spUrl = reader.GetString(6);;
				return new ConfTableAwardItem(sn,name,type,id,icon,spShow,spUrl);
			}
			#endregion //! helper functions
		} //! class ConfTableAwardItem
	} //! namespace Config
} //! namespace WolfKill
