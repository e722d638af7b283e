/*
 * Turns rows of the conf_TableGiftMagicShow table into read-only objects of eight values from
 * columns 0 to 7. Only columns 0 and 2 are integers; the rest are strings. The static accessors
 * forward to ConfigHelper with the Lite table type, confName and Create.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SqliteDriver;

namespace WolfKill.Config
{
	public class ConfTableGiftMagicShow
	{
		public readonly int sn ;
		public readonly string name ;
		/// <summary>
		/// emojiId is read from column 2 with GetInt32, between the string columns name (1) and
		/// icon (3).
		/// </summary>
		public readonly int emojiId ;
		public readonly string icon ;
		/// <summary>
		/// prefabName, startName, moveName and endName are columns 4 to 7 in that order, each read
		/// with GetString and stored as is.
		/// </summary>
		public readonly string prefabName ;
		public readonly string startName ;
		public readonly string moveName ;
		public readonly string endName ;

		/// <summary>
		/// The getter asks ConfigHelper for the list on every access.
		/// </summary>
		public static System.Collections.Generic.List<ConfTableGiftMagicShow> array {
			get { return ConfigHelper<ConfTableGiftMagicShow>.GetArrayList(SqliteDriver.EDataTableType.EDataTableType_Lite, confName, Create); }
		}

		/// <summary>
		/// Gives an object with sn and emojiId at 0 and all six strings null.
		/// </summary>
		public ConfTableGiftMagicShow ()
		{
		}

		public ConfTableGiftMagicShow (int sn
			,string name
			,int emojiId
			,string icon
			,string prefabName
			,string startName
			,string moveName
			,string endName)
		{
			this.sn = sn;
			this.name = name;
			this.emojiId = emojiId;
			this.icon = icon;
			this.prefabName = prefabName;
			this.startName = startName;
			this.moveName = moveName;
			this.endName = endName;
		}

		/// <summary>
		/// Returns whether ConfigHelper yielded a value and passes it out through config; Get
		/// returns the value directly.
		/// </summary>
		public static bool GetConfig (int id, out ConfTableGiftMagicShow config)
		{
			return ConfigHelper<ConfTableGiftMagicShow>.GetConfig(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create, out config);
		}
		public static ConfTableGiftMagicShow Get (int id)
		{
			return ConfigHelper<ConfTableGiftMagicShow>.Get(SqliteDriver.EDataTableType.EDataTableType_Lite, id, confName, Create);
		}

		public static void ForEach (Action<ConfTableGiftMagicShow> action)
		{
			ConfigHelper<ConfTableGiftMagicShow>.ForEach(SqliteDriver.EDataTableType.EDataTableType_Lite, action, confName, Create);
		}

		/// <summary>
		/// Forwards the condition string verbatim; the out type chooses a list or one object.
		/// </summary>
		public static bool GetConfigByCondition (string condition, out System.Collections.Generic.List<ConfTableGiftMagicShow> res)
		{
			return ConfigHelper<ConfTableGiftMagicShow>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		public static bool GetConfigByCondition (string condition, out ConfTableGiftMagicShow res)
		{
			return ConfigHelper<ConfTableGiftMagicShow>.GetConfigByCondition(EDataTableType.EDataTableType_Lite, confName, condition, Create, out res);
		}

		/// <summary>
		/// A table that puts a string where column 0 or 2 is expected fails in GetInt32. Swapped
		/// string columns, such as startName and endName, would go through without error but assign
		/// the wrong names.
		/// </summary>
		public static ConfTableGiftMagicShow Create (SqliteDriver.DataTable reader)
		{
			var sn = reader.GetInt32(0);
			var name = reader.GetString(1);
			var emojiId = reader.GetInt32(2);
			var icon = reader.GetString(3);
			var prefabName = reader.GetString(4);
			var startName = reader.GetString(5);
			var moveName = reader.GetString(6);
			var endName = reader.GetString(7);
			return new ConfTableGiftMagicShow (sn
				,name
				,emojiId
				,icon
				,prefabName
				,startName
				,moveName
				,endName);
		}

		/// <summary>
		/// Every accessor reads this field at call time, so changing it retargets all of them.
		/// </summary>
		public static string confName = "conf_TableGiftMagicShow";
	}
}
