/*
 * Maps rows of the conf_StrDictionary table to immutable objects and exposes static lookups that
 * all forward to ConfigHelper with EDataTableType.Data, confName and Create. Create is the single
 * row-to-object mapping, reading four columns by position.
 */
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill
{
	namespace Config
	{
		public class ConfStrDictionary
		{
			public readonly int    sn;	///对应id
			public readonly string str;	///对应描述
			public readonly int    location;	///配置在哪种数据结构中
			public readonly string AudioWithString;	///对应音频

			/// <summary>
			/// All lookups read this mutable name when they run, so changing it retargets the whole
			/// class.
			/// </summary>
			public static string confName = "conf_StrDictionary";

			public static List<ConfStrDictionary> array
			{
				get
				{
					return ConfigHelper<ConfStrDictionary>.GetArrayList(EDataTableType.Data, confName, Create);
				}
			}

			public ConfStrDictionary()
			{
			}

			public ConfStrDictionary(               
				int    sn,
				string str,
				int    location,
				string AudioWithString     
			)
			{
				this.sn = sn;
				this.str = str;
				this.location = location;
				this.AudioWithString = AudioWithString;
			}

			//////////////////////////////////////////////////////////////////////
			// per class functions
			//////////////////////////////////////////////////////////////////////
			#region per class functions

			public static bool GetConfig(int id, out ConfStrDictionary config)
			{
				return ConfigHelper<ConfStrDictionary>.GetConfig(EDataTableType.Data, id, confName, Create, out config);
			}

			/// <summary>
			/// The parameter is called id although the first field here is sn; which column the
			/// value is matched against is decided inside ConfigHelper.Get.
			/// </summary>
			public static ConfStrDictionary Get(int id)
			{
				return ConfigHelper<ConfStrDictionary>.Get(EDataTableType.Data, id, confName, Create);
			}

			public static void ForEach(System.Action<ConfStrDictionary> action)
			{
				ConfigHelper<ConfStrDictionary>.ForEach(EDataTableType.Data, action, confName, Create);
			}

			public static bool GetConfigByCondition(string condition, out List<ConfStrDictionary> res)
			{
				return ConfigHelper<ConfStrDictionary>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}

			/// <summary>
			/// Single-result form of the condition query, selected by the out type; the list form
			/// above takes the same condition string.
			/// </summary>
			public static bool GetConfigByCondition(string condition, out ConfStrDictionary res)
			{
				return ConfigHelper<ConfStrDictionary>.GetConfigByCondition(EDataTableType.Data, confName, condition, Create, out res);
			}
			#endregion //! per class functions

			//////////////////////////////////////////////////////////////////////
			// helper functions
			//////////////////////////////////////////////////////////////////////
			#region helper functions

			public static ConfStrDictionary Create(DataTable reader)
			{
				// Positions 0 and 2 are read as integers and 1 and 3 as strings; the table's
				// column types must follow this order, since a swap would ask a typed getter for
				// the wrong kind of value.
				int sn = reader.GetInt32(0);;
				string str = reader.GetString(1);;
				int location = reader.GetInt32(2);;
				string AudioWithString = reader.GetString(3);;
				return new ConfStrDictionary(sn,str,location,AudioWithString);
			}
			#endregion //! helper functions
		} //! class ConfStrDictionary
	} //! namespace Config
} //! namespace WolfKill
